/*
 * A puzzle window that belongs to Scene39Manager and opens or closes only when the manager allows
 * operations. Every show redraws by activating target and back and refreshing the scene. Dropping
 * the key item marks the door open and opens ww40 on the map, then chains three animations:
 * kluchStart fades in, the kluch frame animation plays, then kluchEnd plays. The last step sets
 * isOtkrivatDver and closes the window. _otherProcesses is held true for the whole chain.
 */
using UnityEngine;

public class Scene39WindowDver : SceneWindow {
	public Scene39Manager sceneManager;
	public AudioClip vorota_v_sklep;
	
	public FrameAnimate kluch;
	public RotateMoveStepByStep kluchStart;
	public RotateMoveStepByStep kluchEnd;
	public GameObject kluchDragHandler;
	
	
	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}
	
	public override bool ShowWindow() {
		if (sceneManager.IsAllowOperation() == false) {
			return false;
		}
		DrawObjectByState();
		
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if (sceneManager.IsAllowOperation() == false) {
			return false;
		}
		
		base.HideWindow();
		
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}
	
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		
		back.SetActive(true);
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// The hide fade deactivates target, so DrawObjectByState has to reactivate it on the next
	/// show.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName) {
		if (sceneManager.IsAllowDragPredmet() == false) {
			return false;
		}
		
		if (predmetName == "P_B39KluchSklep") {
			StartKluchAnim();
			return true;
		}
		
		return false;
	}
	
	private void StartKluchAnim() {
		// The drag handler is hidden first, so the key item cannot be dropped a second time while
		// the chain runs.
		kluchDragHandler.SetActive(false);
		sceneManager.hudManager.OpenMapLevel("ww40");
		
		audio.PlayOneShot(vorota_v_sklep);
		
		sceneManager.isDverOtkrit = true;
		_otherProcesses = true;
		
		// kluchStart is set fully transparent before it is activated and animated.
		SetValueRecursively.SetAlpha(kluchStart.transform, 0, true);
		kluchStart.gameObject.SetActive(true);
		kluchStart.callBack = AfterKluchStartAnim;
		kluchStart.StartCalculate();
	}
	
	private void AfterKluchStartAnim() {
		kluch.callBack = AfterKluchAnim;
		kluch.gameObject.SetActive(true);
		kluch.StartAnimate();
	}
	
	private void AfterKluchAnim() {
		kluchEnd.gameObject.SetActive(true);
		kluchEnd.callBack = AfterKluchEndAnim;
		kluchEnd.gameObject.SetActive(true);
		kluchEnd.StartCalculate();
	}
	
	private void AfterKluchEndAnim() {
		sceneManager.isOtkrivatDver = true;
		// _otherProcesses is cleared before HideWindow is called.
		_otherProcesses = false;
		HideWindow();
	}
}
