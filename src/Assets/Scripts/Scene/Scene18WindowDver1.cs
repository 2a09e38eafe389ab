/*
 * Accepts P_B18Moneta and runs a chain of animations. moneta plays first. Then monetaSvet and
 * uzorSvetli start together, and uzorSvetli's end starts svetKrugi. svetKrugi's end hides the
 * window. The manager flag and save happen before the chain starts, and _otherProcesses stays true
 * until its last step. Unlike the other windows, hiding plays no closing sound.
 */
using UnityEngine;

public class Scene18WindowDver1 : SceneWindow {
	public Scene18Manager sceneManager;
	
	public RotateMoveStepByStep moneta;
	public RotateMoveStepByStep monetaSvet;
	public RotateMoveStepByStep uzorSvetli;
	public RotateMoveStepByStep svetKrugi;
	
	override protected void Start() {
		base.Start();
	}
	
	override protected void Update() {
		base.Update();
	}
	
	public override bool ShowWindow() {
		if(!sceneManager.IsAllowOperation()) {
			return false;
		}
		
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow() {
		if(!sceneManager.IsAllowOperation()) {
			return(false);
		}
		
		base.HideWindow();
		
		return(true);
	}
	
	public override void DrawObjectByState() {
		this.target.gameObject.SetActive(true);
		back.SetActive(true);
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if(isFadeStartToEnd) {
			// после появления окна
		} else {
			// после отплытия окна
			
			target.gameObject.SetActive(false);
		}
	}		
	
	public override bool DragPredmetAndRemove(string predmetName) {
		if(!sceneManager.IsAllowDragPredmet()) return(false);
		
		if(predmetName == "P_B18Moneta") {
			VstavilMonety();
			
			return(true);
		}
		
		return false;
	}	
	
	private void VstavilMonety() {
		// Stays true until AfterSvetAnim, the last step of the chain.
		_otherProcesses = true;
		
		// isDver1Open is already true here, so Scene18Manager.AfterDver1Hide plays the door
		// animation once this window fades out.
		sceneManager.MonetaVstavlena();
		
		sceneManager.hudManager.OpenMapLevel("ww20");
		
		moneta.gameObject.SetActive(true);
		
		moneta.callBack = AfterMonetaAnim;
		moneta.StartCalculate();
	}
	
	void AfterMonetaAnim() {
		moneta.gameObject.SetActive(false);
		
		SetValueRecursively.SetAlpha(monetaSvet.transform, 0f, true);
		monetaSvet.gameObject.SetActive(true);
		// monetaSvet has no callBack of its own. uzorSvetli drives the next step.
		monetaSvet.StartCalculate();
		
		SetValueRecursively.SetAlpha(uzorSvetli.transform, 0f, true);
		uzorSvetli.gameObject.SetActive(true);
		uzorSvetli.callBack = AfterUzorSvetli;
		uzorSvetli.StartCalculate();
	}
	
	void AfterUzorSvetli() {
		SetValueRecursively.SetAlpha(svetKrugi.transform, 0f, true);
		svetKrugi.gameObject.SetActive(true);
		svetKrugi.callBack = AfterSvetAnim;
		svetKrugi.StartCalculate();
	}
	
	void AfterSvetAnim() {
		// Making svetKrugi a child of target means that deactivating target after the fade-out
		// also hides it.
		svetKrugi.transform.parent = target;
		
		_otherProcesses = false;
		
		HideWindow();
	}
}
