/*
 * Shows the close-up of the boarded door. Dropping "P_B4Lom" runs a chain of five steps: crowbar
 * frame animation i plays, its callback hides shadow i and moves board i, and board i's callback
 * starts crowbar i+1. After board 5 the window redraws. _otherProcesses stays true through the
 * whole chain. The item najovka can only be clicked once the boards are gone and the door is still
 * closed, and clicking it hands over to the manager.
 */
using UnityEngine;

public class Scene4WindowDver : SceneWindow {
	public Scene4Manager sceneManager;
	
	public RotateMoveStepByStep doska1;
	public RotateMoveStepByStep doska2;
	public RotateMoveStepByStep doska3;
	public RotateMoveStepByStep doska4;
	public RotateMoveStepByStep doska5;
	public FrameAnimate lom1;
	public FrameAnimate lom2;
	public FrameAnimate lom3;
	public FrameAnimate lom4;
	public FrameAnimate lom5;
	public GameObject ten1;
	public GameObject ten2;
	public GameObject ten3;
	public GameObject ten4;
	public GameObject ten5;
	public GameObject lomHandler;
	
	public AudioClip lomom_otlamyvaem_doski;
	
	public GameObject najovka;
	public GameObject najovkaCollider;
	
	protected override void Start () {
		base.Start();
	}
	protected override void Update () {
		base.Update();
	}

	/// <summary>
	/// Draws from the current flags before the base show, so the window opens already matching the
	/// saved state. It returns false, without showing, while the manager is busy.
	/// </summary>
	public override bool ShowWindow () {
		if(!sceneManager.IsAllowOperation()) {
			return false;
		}
		DrawObjectByState();
		
		base.ShowWindow();
		return true;
	}
	public override bool HideWindow () {
		if(!sceneManager.IsAllowOperation()) {
			return false;
		}
		base.HideWindow();
		if(zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		// Closing the window also hides any hint shown over it.
		sceneManager.hint.HideAnimated();
		return true;
	}
	
	/// <summary>
	/// There are three cases. With boards present, najovka is visible but its collider is off, so
	/// it cannot be taken. With boards gone and the door closed, it can be taken. With the door
	/// open, it is hidden. Crowbars are always hidden here and are only shown one at a time by the
	/// chain.
	/// </summary>
	public override void DrawObjectByState () {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if (sceneManager.isDoskiNaDvere) {
			doska1.gameObject.SetActive(true);
			doska2.gameObject.SetActive(true);
			doska3.gameObject.SetActive(true);
			doska4.gameObject.SetActive(true);
			doska5.gameObject.SetActive(true);
			lomHandler.SetActive(true);
			
			najovka.SetActive(true);
			najovkaCollider.SetActive(false);
		} else {
			doska1.gameObject.SetActive(false);
			doska2.gameObject.SetActive(false);
			doska3.gameObject.SetActive(false);
			doska4.gameObject.SetActive(false);
			doska5.gameObject.SetActive(false);
			lomHandler.SetActive(false);
			
			if (sceneManager.isDverOtkrito) {
				najovka.SetActive(false);
				najovkaCollider.SetActive(false);
			} else {
				najovka.SetActive(true);
				najovkaCollider.SetActive(true);
			}
		}
		lom1.gameObject.SetActive(false);
		lom2.gameObject.SetActive(false);
		lom3.gameObject.SetActive(false);
		lom4.gameObject.SetActive(false);
		lom5.gameObject.SetActive(false);
		
		// Refreshes the main scene as well, so its boards match the window.
		sceneManager.UpdateSceneObjectStates();
	}
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);
		if (isFadeStartToEnd) {
			
		} else {
			target.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only "P_B4Lom" is accepted. Returning true tells the caller the item was used.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName) {
		if(!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		if(predmetName == "P_B4Lom") {
			StartDoskiAnim();
			return true;
		}
		return false;
	}
	private void StartDoskiAnim () {
		// Set first, so the manager's IsAllowOperation blocks other input until AfterDoska5Anim
		// clears it.
		_otherProcesses = true;
		
		// The flag is saved before any animation runs.
		sceneManager.UdalitDoskiOtDveri();
		lom1.callBack = AfterLom1Anim;
		lom1.gameObject.SetActive(true);
		lom1.StartAnimate();
		
		audio.PlayOneShot(lomom_otlamyvaem_doski);
	}
	private void AfterLom1Anim () {
		ten1.SetActive(false);
		doska1.callBack = AfterDoska1Anim;
		doska1.StartCalculate();
	}
	private void AfterDoska1Anim () {
		lom2.callBack = AfterLom2Anim;
		lom2.gameObject.SetActive(true);
		lom2.StartAnimate();
	}
	private void AfterLom2Anim () {
		ten2.SetActive(false);
		doska2.callBack = AfterDoska2Anim;
		doska2.StartCalculate();
	}
	private void AfterDoska2Anim () {
		lom3.callBack = AfterLom3Anim;
		lom3.gameObject.SetActive(true);
		lom3.StartAnimate();
	}
	private void AfterLom3Anim () {
		ten3.SetActive(false);
		doska3.callBack = AfterDoska3Anim;
		doska3.StartCalculate();
	}
	private void AfterDoska3Anim () {
		lom4.callBack = AfterLom4Anim;
		lom4.gameObject.SetActive(true);
		lom4.StartAnimate();
	}
	private void AfterLom4Anim () {
		ten4.SetActive(false);
		doska4.callBack = AfterDoska4Anim;
		doska4.StartCalculate();
	}
	private void AfterDoska4Anim () {
		lom5.callBack = AfterLom5Anim;
		lom5.gameObject.SetActive(true);
		lom5.StartAnimate();
	}
	private void AfterLom5Anim () {
		ten5.SetActive(false);
		doska5.callBack = AfterDoska5Anim;
		doska5.StartCalculate();
	}
	private void AfterDoska5Anim () {
		print("finish");
		
		// With isDoskiNaDvere now false and the door still closed, this redraw makes najovka and
		// its collider clickable.
		DrawObjectByState();
		
		_otherProcesses = false;
	}
	
	public void ClickNajovka () {
		if(!sceneManager.IsAllowOperation()) {
			return;
		}
		
		// Hidden here before the manager sets isDverOtkrito, which is what later keeps it hidden
		// on redraw.
		najovka.SetActive(false);
		najovkaCollider.SetActive(false);
		sceneManager.VzialNajovka();
	}
}
