/*
 * Shows a close-up window whose contents follow Scene8Manager.isKolbaPresent. Clicking kolba takes
 * it and redraws, and clicking the note shows bumaga; no dragged item is accepted.
 */
using UnityEngine;

public class Scene8WindowKolba : SceneWindow {
	public Scene8Manager sceneManager;
	public GameObject kolba;
	public GameObject kolbaCollider;
	public Bumaga bumaga;
	
	
	// Use this for initialization
	protected override void Start() {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	
	public override bool ShowWindow() {
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		
		DrawObjectByState();
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		
		base.HideWindow();
		
		if (zakrytieOknaAudio != null) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		sceneManager.hint.HideAnimated();
		
		return true;
	}
	

	
	/// <summary>
	/// The whole scene is redrawn through the manager too, so the scene's kolba object follows the
	/// same flag.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		
		back.SetActive(true);
		

		// колба 
		if (sceneManager.isKolbaPresent) {
			kolba.SetActive(true);
			kolbaCollider.SetActive(true);
		} else {
			kolba.SetActive(false);
			kolbaCollider.SetActive(false);
		}
		
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// After a hide fade, target is deactivated; DrawObjectByState reactivates it on the next show.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			
		} else {
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName) {
		return false;
	}

	
	public void ClickKolba() {
		if (!sceneManager.IsAllowOperation()) {
			return;
		}
		
		// The flag must be cleared before KolbaVziat, which saves the manager's state; the redraw
		// then hides kolba and its collider here and in the scene.
		sceneManager.isKolbaPresent = false;
		sceneManager.KolbaVziat();
		
		DrawObjectByState();
	}
	
	public void ClickZapiska() {
		if (!sceneManager.IsAllowOperation()) {
			return;
		}
		
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
	}
}
