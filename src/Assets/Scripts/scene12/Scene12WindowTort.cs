/*
 * A scene 12 cake popup window where the pepper can be taken and the syringe item can be dropped
 * onto the cake. Dropping the syringe records the liquid with the manager, hides the syringe drag
 * handler and plays a staged syringe animation. When the animation ends, the window closes if the
 * pepper is already gone.
 */
using UnityEngine;

public class Scene12WindowTort : SceneWindow {

	public Scene12Manager sceneManager;

	public GameObject perec, perecCollider, sprichDragHandler;
	
	public RotateMoveStepByStep sprichAnim;
	public AudioClip vkalyvaem_so_shprica;
	public RotateMoveStepByStep sprichAnimPorshen;
	public RotateMoveStepByStep shpricZelie;
	
	protected override void Start() {
		base.Start();
	}


	protected override void Update() {
		base.Update();
	}


	public override bool ShowWindow() {
		if (!sceneManager.IsAllowOperation()) return false;
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow() {
		if (!sceneManager.IsAllowOperation()) return false;
		
		base.HideWindow();
		if (zakrytieOknaAudio) audio.PlayOneShot(zakrytieOknaAudio);											
		return true;
	}
	
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if (sceneManager.isPerecNameste) {
			perec.SetActive(true);
			perecCollider.SetActive(true);
		} else {
			perec.SetActive(false);
			perecCollider.SetActive(false);
		}
		
		// The drag handler is offered only until the liquid has been injected.
		if (sceneManager.isJitkostVTorte) {
			sprichDragHandler.SetActive(false);
		} else {
			sprichDragHandler.SetActive(true);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	/*
the method is called after the window fade in/out process.
(i.e. to make sure object invisible when the window fades out)
*/
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {	//if fade is from the visible(start) to hidden(end)
			
		} else {
			target.gameObject.SetActive(false);
		}
	}
	
	
	public override bool DragPredmetAndRemove(string predmetName) {
		// Gated by IsAllowDragPredmet rather than IsAllowOperation, and only P_B12ShpricZelye is
		// accepted.
		if (!sceneManager.IsAllowDragPredmet()) return false;
		
		if (predmetName == "P_B12ShpricZelye") {
			StartSprichAnim();
			return true;
		}		
		return false;
	}
	
	public void ClickPerec() {
		if (!sceneManager.IsAllowOperation()) return;
		
		sceneManager.VziatPerec();
		
		DrawObjectByState();
	}
	
	private void StartSprichAnim() {
		// Set for the length of the animation and cleared in AfterSprichAnim.
		_otherProcesses = true;
		
		sprichDragHandler.SetActive(false);
		// The liquid is recorded and saved before the animation plays.
		sceneManager.JitkostVTorte();
		
		sprichAnim.gameObject.SetActive(true);
		sprichAnim.callBack = AfterSprichAnim;
		// At step 2 of the syringe animation, the plunger and potion animations start alongside
		// it.
		sprichAnim.SetStepCallBack(2, AfterShpricStep1);
		sprichAnim.StartCalculate();
		
		DrawObjectByState();
		
		audio.PlayOneShot(vkalyvaem_so_shprica);
	}
	
	private void AfterShpricStep1() {
		sprichAnimPorshen.StartCalculate();
		shpricZelie.StartCalculate();
	}
	
	private void AfterSprichAnim() {
		// If the pepper is still in place, the window stays open so it can be taken; otherwise the
		// window closes.
		_otherProcesses = false;
		sprichAnim.gameObject.SetActive(false);
		if (!sceneManager.isPerecNameste) HideWindow();
	}
}
