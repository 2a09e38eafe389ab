/*
 * A popup window in scene 47 that shows the lever the player can take. Its drawing and pickup
 * match the other lever window. In addition, once the show fade ends it asks the manager to keep
 * the "scene47_karta" hint visible, and on hiding it hides that hint with an animation. Opening
 * and closing are refused while the manager blocks operations.
 */
using UnityEngine;

public class Scene47WindowRichag : SceneWindow {

	public Scene47Manager sceneManager;

	public GameObject richag;
	public GameObject richagCollider;// дополнительный объект для того, чтобы кликать и брать рычаг

	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}

	public override bool ShowWindow() {
		if(!sceneManager.IsAllowOperation()) {return false;}

		DrawObjectByState();

		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if(!sceneManager.IsAllowOperation()) {return false;}

		base.HideWindow();
		
		if (zakrytieOknaAudio){
			audio.PlayOneShot(zakrytieOknaAudio);
		}

		// The hint is hidden here, and only after a close that was allowed, because it was shown
		// when the window opened.
		sceneManager.hint.HideAnimated();
		
		return true;
	}

	/// <summary>
	/// The lever and its collider follow isRichagPresent, and then the main scene is refreshed.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);

		if(sceneManager.isRichagPresent) {
			richag.SetActive(true);
			richagCollider.SetActive(true);
		} else {
			richag.SetActive(false);
			richagCollider.SetActive(false);
		}

		sceneManager.UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// The hint appears only after the show fade has completed. The hide fade deactivates the
	/// target.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd){
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			//show
			sceneManager.ShowHintAlways("scene47_karta");
		} else {
			//hide
			target.gameObject.SetActive(false);	
		}
	}


	//returns true if the drop is not default
	public override bool DragPredmetAndRemove(string predmetName){
		
		if(!sceneManager.IsAllowDragPredmet()) { return false; }

		return false;
	}

	/// <summary>
	/// The manager clears the flag and saves first, so the redraw hides the lever.
	/// </summary>
	public void ClickRichag() {
		sceneManager.VziatRichag();
		DrawObjectByState();
	}
}
