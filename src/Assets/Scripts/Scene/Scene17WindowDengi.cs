/*
 * Shows one of two states, chosen by sceneManager.isMoneyPresent: dengi with dengiCollider, or
 * only bumagaCollider. ClickDengi tells the manager to take the item and then redraws, which swaps
 * the two states. ClickZapiska shows bumaga. Showing, hiding and clicks all do nothing unless the
 * manager allows operation.
 */
using UnityEngine;

public class Scene17WindowDengi : SceneWindow {
	public Scene17Manager sceneManager;
	
	public GameObject dengiCollider;
	public GameObject dengi;
	
	public Bumaga bumaga;
	public GameObject bumagaCollider;
	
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
		
		if(zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return(true);
	}
	
	public override void DrawObjectByState() {
		this.target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// bumagaCollider becomes active only after the money is taken.
		if(sceneManager.isMoneyPresent) {
			dengiCollider.SetActive(true);
			dengi.SetActive(true);
			
			bumagaCollider.SetActive(false);
		} else {
			dengiCollider.SetActive(false);
			dengi.SetActive(false);
			
			bumagaCollider.SetActive(true);
		}
		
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
		return(false);
	}	

	public void ClickDengi() {
		if(!sceneManager.IsAllowOperation()) return;
		
		// The manager clears isMoneyPresent first, so the redraw that follows hides dengi and
		// enables bumagaCollider.
		sceneManager.VziatMoney();
		DrawObjectByState();
	}
	
	public void ClickZapiska() {
		if(!sceneManager.IsAllowOperation()) return;
		
		// Activated before ShowFade is called on it.
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
	}
}
