/*
 * The list window for Scene3_1Manager. Showing it adds a journal page and draws the planet and its
 * collider only while the manager's isPlanetaNaListe is set. Clicking the planet hands it over
 * through VziyalPlanety and redraws, which hides it. Each redraw also refreshes the scene's own
 * objects, and the window accepts no dragged items.
 */
using UnityEngine;

public class Scene3_1WindowList : SceneWindow {
	public Scene3_1Manager sceneManager;
	
	public GameObject planeta;
	public GameObject planetaCollider;
	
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
		// The journal page call runs on every successful show, before the redraw.
		sceneManager.hudManager.AddJournalPage(9, true);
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
		
		if (sceneManager.isPlanetaNaListe) {
			planeta.SetActive(true);
			planetaCollider.SetActive(true);
		} else {
			planeta.SetActive(false);
			planetaCollider.SetActive(false);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			
		} else {
			// The hide fade deactivates target, so DrawObjectByState has to reactivate it on the
			// next show.
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName) {
		if (sceneManager.IsAllowOperation() == false) {
			return false;
		}
		
		// Both paths return false, so no item is ever taken by this window.
		return false;
	}
	
	public void ClickPlaneta() {
		if (sceneManager.IsAllowOperation() == false) {
			return;
		}
		
		sceneManager.VziyalPlanety();
		DrawObjectByState();
	}
}
