/*
 * A popup window in scene 47 with a book and two paper items. Like the other windows, it refuses
 * to open or close while the manager blocks operations. The book and its collider are drawn from
 * the manager's isKnigaPresent flag, and clicking the book makes the manager record the pickup
 * before the window redraws. Clicking either paper activates its Bumaga and fades it in, without
 * touching any saved state.
 */
using UnityEngine;

public class Scene47WindowKniga : SceneWindow {

	public Scene47Manager sceneManager;

	public GameObject kniga;
	public GameObject knigaCollider;
	public Bumaga garaskop;
	public Bumaga svitok;
	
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
		
		return true;
	}

	/// <summary>
	/// The book and its collider are toggled together, and the main scene is refreshed afterwards.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if(sceneManager.isKnigaPresent) {
			kniga.SetActive(true);
			knigaCollider.SetActive(true);
		} else {
			kniga.SetActive(false);
			knigaCollider.SetActive(false);
		}

		sceneManager.UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// The target is deactivated only after the hide fade has finished.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd){
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			//show
			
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
	/// VziatKniga clears the flag and saves before the redraw, so the book disappears from the
	/// window straight away.
	/// </summary>
	public void ClickKniga() {
		sceneManager.VziatKniga();
		DrawObjectByState();
	}

	/// <summary>
	/// This only shows the paper. Nothing is recorded, so it can be opened again any number of
	/// times.
	/// </summary>
	public void ClickGaraskop() {
		garaskop.gameObject.SetActive(true);
		garaskop.ShowFade();
	}

	public void ClickSvitok() {
		svitok.gameObject.SetActive(true);
		svitok.ShowFade();
	}
}
