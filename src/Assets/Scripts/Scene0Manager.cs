/*
 * Runs one puzzle scene. Its puzzle state lives in fields: they are loaded from GSManager when the
 * scene starts, saved back after each change and again on destroy, and pushed onto the scene
 * objects by UpdateSceneObjectStates. The path through the puzzle is: take the wall poster, click
 * the door, slide the poster under the door, push the key out with the bear's syringe, pull the
 * poster back, take the key and open the door. Three close-up windows drive most of these steps by
 * calling the public methods here. On the first visit a video plays and clicks stay blocked until
 * it ends.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class Scene0Manager : BaseSceneManager {

	#region STATE

	/// <summary>
	/// Persisted. Once true, Start skips the video and only hides the black fade.
	/// </summary>
	private bool isVidoePlayed;
	/// <summary>
	/// Stays true until TakePoster runs. It decides whether the wall poster and its collider are
	/// active.
	/// </summary>
	private bool isWallPosterPresent;

	public GameObject posterOnWall;
	public GameObject posterOnWallCollider;
	public Transform posterFadeTr;

	/// <summary>
	/// The same duration drives both the iTween move and the iTween fade, so the poster ends its
	/// move fully transparent.
	/// </summary>
	public float posterFadeTime = 1f;

	//first click on rychka = false
	//after animatingRychka = true
	private bool isDoorClickedFirstTime;
	/// <summary>
	/// Active only until the first door click. After that, UpdateSceneObjectStates swaps it for
	/// rychkaCollider and underDoorClickHandler.
	/// </summary>
	public GameObject isDoorClickedFirstTimeCollider;

	public AudioClip doorFirstTimeClickAudio;

	//under door poster
	[HideInInspector]
	public int underDoorPoster;

	/// <summary>
	/// Becomes true when the syringe pushes the key out (KeyFallToPoster). It goes false when the
	/// key is taken in the under-door window.
	/// </summary>
	[HideInInspector]
	public bool isOnPosterPresentKey;
	public GameObject posterFrontView;
	public GameObject posterBackView;

	public GameObject underDoorClickHandler;

	//key on the other side
	public GameObject rychka;
	public GameObject rychkaCollider;
	/// <summary>
	/// True while the key is still on the far side of the door. The door-key window accepts the key
	/// item only after this is false.
	/// </summary>
	[HideInInspector]
	public bool isOtherSideKeyPresent;

	public GameObject doorOpened;
	public GameObject doorClosed;
	/// <summary>
	/// Only true is ever assigned, by SetDoorOpened and LevelCompleted. When it is true,
	/// UpdateSceneObjectStates shows the opened door and disables the door puzzle.
	/// </summary>
	[HideInInspector]
	public bool isDoorOpenedOrClosed;

	/// <summary>
	/// Active only while isDoorOpenedOrClosed is true.
	/// </summary>
	public GameObject goto1;

	//bear in aptechka
	[HideInInspector]
	public bool isSyringeOnBear;
	public GameObject syringe;

	#endregion

	#region WINDOW

	/// <summary>
	/// IsAllowOperation refuses input while any of these windows is isInProcess.
	/// </summary>
	public Scene0WindowDoorKey windowDoorKey;
	public Scene0WindowUnderDoor windowUnderDoor;
	public Scene0WindowBearSyringe windowBearSyringe;

	#endregion

	#region LOADSTATESYSTEM

	/// <summary>
	/// With no saved list, every field gets its first-visit value. Otherwise each key is read on
	/// its own, so a missing key falls back to a default and is logged, and the other keys still
	/// load.
	/// </summary>
	protected override void LoadSceneStates() {
		StateList stateList = GSManager.Instance.GetSceneState(id);
		if (stateList == null) {
			isWallPosterPresent = true;
			underDoorPoster = 0;
			isOnPosterPresentKey = false;
			isOtherSideKeyPresent = true;
			isSyringeOnBear = true;
			isDoorOpenedOrClosed = false;
			isDoorClickedFirstTime = false;

			isVidoePlayed = false;
		} else {
			if (!stateList.TryGetBoolValue("isWallPosterPresent", out isWallPosterPresent)) {
				isWallPosterPresent = true;
				print("isWallPosterPresent state missing");
			}

			if (!stateList.TryGetIntValue("underDoorPoster", out underDoorPoster)) {
				underDoorPoster = 0;
				print("underDoorPoster state missing");
			}

			if (!stateList.TryGetBoolValue("isOnPosterPresentKey", out isOnPosterPresentKey)) {
				isOnPosterPresentKey = false;
				print("isOnPosterPresentKey state missing");
			}

			if (!stateList.TryGetBoolValue("isOtherSideKeyPresent", out isOtherSideKeyPresent)) {
				isOtherSideKeyPresent = true;
				print("isOtherSideKeyPresent state missing");
			}

			if (!stateList.TryGetBoolValue("isSyringeOnBear", out isSyringeOnBear)) {
				isSyringeOnBear = false;
				print("isSyringeOnBear state missing");
			}

			if (!stateList.TryGetBoolValue("isDoorOpenedOrClosed", out isDoorOpenedOrClosed)) {
				isDoorOpenedOrClosed = false;
				print("isDoorOpenedOrClosed state missing");
			}

			if (!stateList.TryGetBoolValue("isDoorClickedFirstTime", out isDoorClickedFirstTime)) {
				isDoorClickedFirstTime = false;
				print("isDoorClickedFirstTime state missing");
			}

			if (!stateList.TryGetBoolValue("isVidoePlayed", out isVidoePlayed)) {
				isVidoePlayed = false;
				print("isVidoePlayed state missing");
			}
		}
	}

	#endregion

	//---START---

	#region INIT

	protected override void Start() {
		base.Start();

		hudManager.AddJournalPage(1,false);
		hudManager.OpenMapLevel("ww0");

		// The objects are set before the video decision, so the scene behind the fade already
		// matches the saved state.
		UpdateSceneObjectStates();

		if (isVidoePlayed) {
			SceneHideBlack();
		} else {
			PlayVideoAndroid();
		}
	}

	/// <summary>
	/// Stops the sound manager and blocks clicks through isCustomOperation and AllowClick. If
	/// PlayVideo returns true, the finish runs after Constants.VIDEO_TIME_FOR_BLACK seconds. If it
	/// returns false, the finish runs at once, so a failed start does not leave clicks blocked.
	/// </summary>
	private void PlayVideoAndroid() {
		StopAudioSoundManager();
		isCustomOperation = true;
		AllowClick.allowClick = false;
		if (VideoPlayer.PlayVideo("rolik_01.mp4")) {
			// Invoke looks the method up by its string name, so renaming
			// PrepareAndroidVideoPlayBackFinish would stop the finish from ever running.
			Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
		} else {
			AndroidVideoPlayBackFinish(string.Empty);
		}
	}

	private void PrepareAndroidVideoPlayBackFinish() {
		AndroidVideoPlayBackFinish(string.Empty);
	}

	/// <summary>
	/// The played flag is saved first, so leaving the scene afterwards will not replay the video.
	/// Then the fade, audio and click permissions that PlayVideoAndroid took away are restored.
	/// </summary>
	public override void AndroidVideoPlayBackFinish(string videoFileName) {
		isVidoePlayed = true;
		SaveSceneStates();
		SceneFaderBlack.Instance.SetHideState();
		AfterSceneFadeBlack();
		PlayAudioSoundManager();
		isCustomOperation = false;
		AllowClick.allowClick = true;
	}

	#endregion

	#region SAVESTATE

	/// <summary>
	/// Builds a new list holding all eight keys. The key strings must match LoadSceneStates
	/// exactly, or the loaded value falls back to its default.
	/// </summary>
	protected override void SaveSceneStates() {
		StateList stateList = new StateList();
		stateList.Add("isWallPosterPresent", isWallPosterPresent);
		stateList.Add("underDoorPoster", underDoorPoster);
		stateList.Add("isOnPosterPresentKey", isOnPosterPresentKey);
		stateList.Add("isOtherSideKeyPresent", isOtherSideKeyPresent);
		stateList.Add("isSyringeOnBear", isSyringeOnBear);
		stateList.Add("isDoorOpenedOrClosed", isDoorOpenedOrClosed);
		stateList.Add("isDoorClickedFirstTime", isDoorClickedFirstTime);
		stateList.Add("isVidoePlayed", isVidoePlayed);
		GSManager.Instance.SetSceneState(id, stateList);
	}

	#endregion

	#region  SETSTATE

	/// <summary>
	/// Derives every scene object from the flags alone, so it can be called any number of times.
	/// The door-key and under-door windows call it from their DrawObjectByState. An open door
	/// overrides every other puzzle object.
	/// </summary>
	public override void UpdateSceneObjectStates() {
		if (isWallPosterPresent) {
			posterOnWall.SetActive(true);
			posterOnWallCollider.SetActive(true);
		} else {
			posterOnWall.SetActive(false);
			posterOnWallCollider.SetActive(false);
		}

		if (isDoorOpenedOrClosed) {
			goto1.SetActive(true);
			doorOpened.SetActive(true);
			doorClosed.SetActive(false);
			isDoorClickedFirstTimeCollider.SetActive(false);
			rychka.SetActive(false);
			rychkaCollider.SetActive(false);
			posterFrontView.SetActive(true);
			posterBackView.SetActive(false);
			underDoorClickHandler.SetActive(false);
		} else {
			goto1.SetActive(false);
			rychka.SetActive(true);

			// Before the first door click only the door collider responds. After it, the handle
			// collider and the under-door area respond instead.
			if (isDoorClickedFirstTime) {
				rychkaCollider.SetActive(true);
				isDoorClickedFirstTimeCollider.SetActive(false);
				underDoorClickHandler.SetActive(true);
			} else {
				rychkaCollider.SetActive(false);
				isDoorClickedFirstTimeCollider.SetActive(true);
				underDoorClickHandler.SetActive(false);
			}

			// underDoorPoster holds 0 for nothing under the door, 1 for the poster front side up
			// and 2 for back side up. In case 1 the under-door area stays clickable only while the
			// key still lies on the poster. For example, with 1 and isOnPosterPresentKey false,
			// the handler is off.
			switch (underDoorPoster) {
				case 0:
					posterFrontView.SetActive(false);
					posterBackView.SetActive(false);
					if (isDoorClickedFirstTime) {
						underDoorClickHandler.SetActive(true);
					} else {
						underDoorClickHandler.SetActive(false);
					}
					break;
				case 1:
					posterFrontView.SetActive(true);
					posterBackView.SetActive(false);
					underDoorClickHandler.SetActive(isOnPosterPresentKey);
					break;
				case 2:
					posterFrontView.SetActive(false);
					posterBackView.SetActive(true);
					underDoorClickHandler.SetActive(true);
					break;
			}
		}

		syringe.SetActive(isSyringeOnBear);

		bleskManager.CheckForActivate();
	}

	#endregion

	/// <summary>
	/// Saving here sends any in-memory change to GSManager when the scene unloads. LevelCompleted
	/// relies on this to store the open door.
	/// </summary>
	protected override void OnDestroy() {
		base.OnDestroy();
		SaveSceneStates();
	}

	#region VALIDATE

	/// <summary>
	/// On top of the base checks, input is refused while any window is mid-animation.
	/// </summary>
	public override bool IsAllowOperation() {
		if (!base.IsAllowOperation())
			return false;
		if (windowDoorKey.isInProcess || windowBearSyringe.isInProcess || windowUnderDoor.isInProcess)
			return false;
		return true;
	}

	public override bool IsAllowDragPredmet() {
		if (!base.IsAllowDragPredmet())
			return false;
		return true;
	}

	protected override bool IsThereOpenedWindows() {
		if (windowDoorKey.isShow) {
			return true;
		}

		if (windowUnderDoor.isShow) {
			return true;
		}

		if (windowBearSyringe.isShow) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks the windows in a fixed order, hides only the first open one, and returns true if it
	/// hid one. ClickOnBear uses that result to turn its click into just a close.
	/// </summary>
	public override bool CloseOpenedWindows() {
		if (windowDoorKey.isShow) {
			HideRuchkaWindow();
			return true;
		}
		if (windowUnderDoor.isShow) {
			HideUnderDoorWindow();
			return true;
		}
		if (windowBearSyringe.isShow) {
			HideBearWindow();
			return true;
		}
		return false;
	}

	#endregion

	#region CLICK

	public override void ClickBackButton() {
	}

	public override void ClickBackground() {
		if (!IsAllowOperation())
			return;
		hint.HideAnimated();
		CloseOpenedWindows();
	}

	public override void ClickMorf() {
		if (!IsAllowOperation())
			return;
	}

	#endregion

	#region SCENEACTION

	/// <summary>
	/// Set as the door-key window's fade callback, so it runs after that window finishes hiding.
	/// The argument is ignored. The flag set here is saved by OnDestroy as the scene switches.
	/// </summary>
	public void LevelCompleted(bool notUsed) {
		isDoorOpenedOrClosed = true;
		SwitchToScene("ww1", 100f, new Vector2(10f, 10f));
	}
	public void EnterTheDoor() {
		if (!IsAllowOperation())
			return;
		SwitchToScene("ww1", 100f, new Vector2(-40f, -40f));
	}

	

	/// <summary>
	/// The flag check keeps repeated clicks during the fade from adding the item twice. The
	/// collider is then disabled so the fading poster no longer responds.
	/// </summary>
	public void TakePoster() {
		if (!IsAllowOperation())
			return;
		if (isWallPosterPresent) {
			iTween.MoveTo(posterOnWall, posterFadeTr.position, posterFadeTime);
			iTween.FadeTo(posterOnWall, 0f, posterFadeTime);
			hudManager.AddPredmet("P_B01Plakat", "obj0_poster");
			isWallPosterPresent = false;
			SaveSceneStates();
			posterOnWallCollider.SetActive(false);
		}
	}

	/// <summary>
	/// Later clicks only refresh the objects. The first click saves the flag before the animation
	/// starts, so it stays set even if the scene is left mid-animation.
	/// </summary>
	public void ClickOnDoorFirstTime() {
		if (!IsAllowOperation())
			return;
		if (isDoorClickedFirstTime) {
			UpdateSceneObjectStates();
			return;
		}
		if (doorFirstTimeClickAudio) {
			audio.PlayOneShot(doorFirstTimeClickAudio);
		}
		isDoorClickedFirstTime = true;
		SaveSceneStates();
		StartRychkaAnimation();
	}

	/// <summary>
	/// The callback is assigned before StartAnimate, so it is in place when the animation ends.
	/// </summary>
	private void StartRychkaAnimation() {
		sceneElementInProcess = true;
		RychkaAnimation rychkaAnimation = rychka.GetComponent<RychkaAnimation>();
		rychkaAnimation.callBack = AfterRychkaAnimation;
		rychkaAnimation.StartAnimate();
	}

	/// <summary>
	/// Refreshing swaps the door collider for the handle collider before the close-up window opens.
	/// </summary>
	private void AfterRychkaAnimation() {
		UpdateSceneObjectStates();
		windowDoorKey.ShowWindow();
	}

	/// <summary>
	/// Called by the under-door window after it clears isOnPosterPresentKey. The save here stores
	/// that change, and the window closes once the item has been added.
	/// </summary>
	public void TakeKey() {
		SaveSceneStates();
		hudManager.AddPredmet("P_B01Kluch", "obj0_key", AfterTakeKey);
	}
	private void AfterTakeKey() {
		HideUnderDoorWindow();
	}

	#endregion

	#region CLICK_OBJECT

	public void ClickOnAptechka() {
		if (!IsAllowOperation())
			return;
		ShowHint("scene0_medicinebox");
	}

	public void ClickOnRychka() {
		if (!IsAllowOperation())
			return;
		windowDoorKey.ShowWindow();
	}

	public void HideRuchkaWindow() {
		windowDoorKey.HideWindow();
	}

	/// <summary>
	/// Called as the syringe animation starts. The key moves from the far side of the door onto the
	/// poster and is saved at once.
	/// </summary>
	public void KeyFallToPoster() {
		isOnPosterPresentKey = true;
		isOtherSideKeyPresent = false;
		SaveSceneStates();
	}

	public void SetDoorOpened() {
		isDoorOpenedOrClosed = true;
		SaveSceneStates();
	}

	#endregion

	#region UNDER_DOOR

	public void ClickOnUnderDoor() {
		if (!IsAllowOperation())
			return;
		windowUnderDoor.callBackAfterFadeAnimated = CallBackAfterFadeUnderDoorWindow;
		windowUnderDoor.ShowWindow();
	}

	public void HideUnderDoorWindow() {
		windowUnderDoor.HideWindow();
	}

	/// <summary>
	/// After the hide fade, the scene's poster views are set with the same mapping
	/// UpdateSceneObjectStates uses, so they match what was done in the window.
	/// </summary>
	public void CallBackAfterFadeUnderDoorWindow(bool isFadeToShow) {
		if (!isFadeToShow) {
			switch (underDoorPoster) {
				case 0:
					posterFrontView.SetActive(false);
					posterBackView.SetActive(false);
					break;
				case 1:
					posterFrontView.SetActive(true);
					posterBackView.SetActive(false);
					break;
				case 2:
					posterFrontView.SetActive(false);
					posterBackView.SetActive(true);
					break;
			}
		}
	}

	public void VstavilPasterPodDveru() {
		hudManager.AddJournalPage(2, true);
	}

	/// <summary>
	/// Sets underDoorPoster to 2 (back side up) as soon as the poster is dragged under the door.
	/// </summary>
	public void PlakatStavilPodDver() {
		underDoorPoster = 2;
		SaveSceneStates();
	}

	/// <summary>
	/// Sets underDoorPoster to 1 (front side up) as the poster is pulled back out.
	/// </summary>
	public void movePosterToFront() {
		underDoorPoster = 1;
		SaveSceneStates();
	}

	#endregion

	#region TEDDY_BEAR_SYRINGE

	/// <summary>
	/// If another window is open, this click only closes it, and the bear window is not shown.
	/// </summary>
	public void ClickOnBear() {
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;
		windowBearSyringe.callBackAfterFadeAnimated = CallBackAfterFadeBearWindow;
		windowBearSyringe.ShowWindow();
	}

	public void HideBearWindow() {
		windowBearSyringe.HideWindow();
	}

	public void CallBackAfterFadeBearWindow(bool isFadeToShow) {
		if (!isFadeToShow) {
			syringe.SetActive(isSyringeOnBear);
		}
	}

	/// <summary>
	/// The flag is cleared and saved before the item is added, so reloading cannot hand out the
	/// syringe twice.
	/// </summary>
	public void VziatShpric() {
		isSyringeOnBear = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B01Shpric", "obj0_shpric");
	}
	#endregion
}
