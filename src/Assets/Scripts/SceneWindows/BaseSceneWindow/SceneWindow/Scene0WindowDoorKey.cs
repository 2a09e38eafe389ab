/*
 * Runs the door-lock close-up, where the syringe pushes the key out and the key opens the door.
 * Dragging the syringe works only once the poster lies back side up under the door
 * (underDoorPoster 2). It plays a two-part animation and moves the key onto the poster through
 * KeyFallToPoster. Dragging the key works only once it has left the far side of the lock. The key
 * then saves the open door, fades in, hides the window and hands over to LevelCompleted.
 * _otherProcesses blocks further drags while either animation runs.
 */
using UnityEngine;

public class Scene0WindowDoorKey : SceneWindow {
	public Scene0Manager sceneManager;

	public GameObject key;
	public GameObject keyImg1;
	public GameObject keyImg2;
	public GameObject syringe;
	public GameObject syringeOriginal;
	public GameObject syringeShadow;
	public GameObject keyOtherSide;

	public AudioClip Shpricom_vytalkivaem_klyuch;
	public AudioClip vstavlyaem_klyuch_v_dver;

	#region  INIT
	protected override void Start () {
		base.Start();
	}

	protected override void Update () {
		base.Update();
	}
	#endregion

	#region MAIN

	/// <summary>
	/// Unlike the other two windows, this one checks only its own isInProcess and not the manager's
	/// IsAllowOperation.
	/// </summary>
	public override bool ShowWindow() {
		if (isInProcess)
			return false;
		//prepareToShow
		DrawObjectByState();		
		//Show
		base.ShowWindow();
		//hud Invisible(), in base
		return true;
	}
	public override bool HideWindow() {
		if (isInProcess)
			return false;
		base.HideWindow();
		//hud visible(),in base
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		sceneManager.hint.HideAnimated();
		return true;
	}
	#endregion

	#region DRAW_BY_STATE

	/// <summary>
	/// The animation-only objects start hidden, and the far-side key follows the manager's flag.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		syringe.SetActive(false);
		key.SetActive(false);
		keyOtherSide.SetActive(sceneManager.isOtherSideKeyPresent);
	}
	#endregion

	#region AFTER_FADE

	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			back.SetActive(false);
			syringe.SetActive(false);
			key.SetActive(false);
			keyOtherSide.SetActive(false);
		}
	}

	#endregion

	#region  DRAG_PREDMET

	/// <summary>
	/// Returns true only for the key. Every syringe branch returns false: underDoorPoster 2 starts
	/// the animation, 0 shows a hint, and 1 does nothing.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName) {
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		if (_otherProcesses)
			return false;
		
		if (predmetName == "P_B01Shpric") {
			if (sceneManager.underDoorPoster == 2) { //под дверью лежит плакат задом
				SyringeAnimate();
				return false;
			} else if (sceneManager.underDoorPoster == 0) {
				sceneManager.ShowHintAlways("scene0_shpricnoposter");
				return false;
			} else {
				return false;
			}
		} else if (predmetName == "P_B01Kluch" && !sceneManager.isOtherSideKeyPresent) {
			KeyOpenDoorAnimate();
			return true;
		}
		return false;
	}

	public void ClickOnDirka() {
		if (!sceneManager.IsAllowOperation())
			return;
		if (_otherProcesses)
			return;
	}
	#endregion

	#region SYRINGE_ANIMATION

	/// <summary>
	/// _otherProcesses blocks drags until AfterSyringeAnimate runs. The shadow and the syringe are
	/// started together. The state is saved straight away, before the animation ends.
	/// </summary>
	private void SyringeAnimate() {
		_otherProcesses = true;
		if (Shpricom_vytalkivaem_klyuch) {
			audio.PlayOneShot(Shpricom_vytalkivaem_klyuch);
		}
		syringe.SetActive(true);
		RotateMoveStepByStep syringeShadowRMSBS = syringeShadow.GetComponent<RotateMoveStepByStep>();
		RotateMoveStepByStep syringeOriginalRMSBS = syringeOriginal.GetComponent<RotateMoveStepByStep>();
		syringeOriginalRMSBS.callBack = AfterSyringeAnimate;

		// At step 2 of the syringe path, the far-side key disappears.
		syringeOriginalRMSBS.SetStepCallBack(2, CallBackKeyOnPoster);
		
		syringeShadowRMSBS.StartCalculate();
		syringeOriginalRMSBS.StartCalculate();

		sceneManager.KeyFallToPoster();
	}
	
	public void CallBackKeyOnPoster() {
		keyOtherSide.SetActive(false);
	}

	/// <summary>
	/// Redrawing hides the syringe again, and with the flag now false the far-side key stays
	/// hidden.
	/// </summary>
	private void AfterSyringeAnimate() {
		DrawObjectByState();
		_otherProcesses = false;
		sceneManager.ShowHint("scene0_keyfellout");
	}


	#endregion

	#region KEY_OPEN_DOOR_ANIMATION

	/// <summary>
	/// The open door is saved before any visuals run. The key images start at alpha 0, then
	/// FadeListImgs runs on the key with AfterKeyOpenDoorAnimate as its callback.
	/// </summary>
	private void KeyOpenDoorAnimate() {
		_otherProcesses = true;
		sceneManager.SetDoorOpened();

		sceneManager.hudManager.OpenMapLevel("ww1");
		sceneManager.hudManager.OpenMapLevel("MG0");

		GSManager.Instance.SetHOGCaseActive(4, 1);
		GSManager.Instance.SetHOGCaseActive(5, 1);
		GSManager.Instance.SetHOGCaseActive(6, 3);
		GSManager.Instance.SetHOGCaseActive(8, 1);

		audio.PlayOneShot(vstavlyaem_klyuch_v_dver);
		SetValueRecursively.SetAlpha(keyImg1.transform, 0f, true);
		SetValueRecursively.SetAlpha(keyImg2.transform, 0f, true);
		key.SetActive(true);
		FadeListImgs fLI = key.GetComponent<FadeListImgs>();
		fLI.callBack = AfterKeyOpenDoorAnimate;
		fLI.StartCalculate();
	}

	/// <summary>
	/// The fade callback is set before HideWindow, so the scene switch in LevelCompleted happens
	/// only after this window has hidden.
	/// </summary>
	private void AfterKeyOpenDoorAnimate() {
		_otherProcesses = false;
		key.SetActive(false);
		callBackAfterFadeAnimated = sceneManager.LevelCompleted;
		HideWindow();
	}

	

	#endregion

	#region CLICK_KEY_SPACE

	/// <summary>
	/// The hint depends on whether the key is still in the lock from the other side.
	/// </summary>
	public void ClickKeySpace() {
		if (sceneManager.isOtherSideKeyPresent) {
			sceneManager.ShowHint("scene0_tapkeyspace");
		} else {
			sceneManager.ShowHint("scene0_tapneedkey");
		}
	}


	#endregion

}
