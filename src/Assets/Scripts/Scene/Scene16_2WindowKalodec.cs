/*
 * Manages a window that opens only when sceneManager.IsAllowOperation() is true and then redraws
 * target, back and the manager's scene objects. When a fade ends with false, target is
 * deactivated. Any item dragged onto it is rejected.
 */
using UnityEngine;

public class Scene16_2WindowKalodec : SceneWindow {
	public Scene16_2Manager sceneManager;
	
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
		
		// zakrytieOknaAudio may be left unset, in which case hiding is silent.
		if(zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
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
		return(false);
	}	
}
