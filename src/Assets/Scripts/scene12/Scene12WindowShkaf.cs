/*
 * A scene 12 cupboard popup window that shows maslo and korica with their colliders according to
 * the manager's flags. Clicking either item has the manager save it and add it as an item, and
 * then the window redraws. The manager closes this window once both items are gone. Showing,
 * hiding and clicks are gated by sceneManager.IsAllowOperation().
 */
using UnityEngine;

public class Scene12WindowShkaf : SceneWindow {

	public Scene12Manager sceneManager;

	public GameObject maslo, masloCollider, korica, koricaCollider;
	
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
		
		
		if (sceneManager.isKoricaNameste) {
			korica.SetActive(true);
			koricaCollider.SetActive(true);
		} else {
			korica.SetActive(false);
			koricaCollider.SetActive(false);
		}
		
		if (sceneManager.isMasloNameste) {
			maslo.SetActive(true);
			masloCollider.SetActive(true);			
		} else {
			maslo.SetActive(false);
			masloCollider.SetActive(false);			
		}
		// Also refreshes the scene, where the cupboard collider turns off once both items are
		// taken.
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
	
	
	/// <summary>
	/// Every dragged item is refused here.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName) {
		return false;
	}

	public void ClickMaslo() {
		if (!sceneManager.IsAllowOperation()) return;
		
		// The manager saves the flag first, so DrawObjectByState hides the taken item at once.
		sceneManager.VziatMaslo();
		
		DrawObjectByState();
	}
	
	public void ClickKorica() {
		if (!sceneManager.IsAllowOperation()) return;
		
		sceneManager.VziatKorica();
		
		DrawObjectByState();
	}
}
