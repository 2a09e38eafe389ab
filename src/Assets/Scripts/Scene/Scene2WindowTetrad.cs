/*
 * Popup for the tetrad that keeps no state of its own: it shows the current player name in a
 * TextMesh, adds journal page 5 when opened and hides the manager's hint when closed. Opening and
 * closing are refused while the manager disallows operations, and dragged items are never
 * accepted.
 */
using UnityEngine;


public class Scene2WindowTetrad : SceneWindow {
	//----------------------------------------------------------------------
	public Scene2Manager sceneManager;
	public TextMesh playerName;

	//----------------------------------------------------------------------
	public Scene2WindowTetrad() {
	}
	//----------------------------------------------------------------------
	protected override void Start() {
		// The name is read once at Start and is not refreshed when the window is shown again.
		base.Start();
		//------------------------------
		playerName.text = GSManager.Instance.CurrentPlayerName;
	}
	//----------------------------------------------------------------------
	protected override void Update() {
		base.Update();
	}
	//----------------------------------------------------------------------
	public override bool ShowWindow() {
        if (!sceneManager.IsAllowOperation()) return false;
        //------------------------------
		sceneManager.hudManager.AddJournalPage(5, true);
		DrawObjectByState();
		//------------------------------
		base.ShowWindow();
		return true;
	}
	//----------------------------------------------------------------------
	public override bool HideWindow() {
        // Unlike the other windows of this scene, closing this one also hides the manager's hint,
        // after the base hide and the closing clip.
        if (!sceneManager.IsAllowOperation()) return false;
        //------------------------------
        base.HideWindow();
		//------------------------------
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		//------------------------------
		sceneManager.hint.HideAnimated();
		//------------------------------
		return true;
	}
	//----------------------------------------------------------------------
	public override void DrawObjectByState() {
		// Only the root and backdrop need switching on; the call to the manager keeps the scene
		// objects in step.
		target.gameObject.SetActive(true);
		back.SetActive(true);
		//------------------------------
		sceneManager.UpdateSceneObjectStates();
	}
	//----------------------------------------------------------------------
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		//------------------------------
		if (isFadeStartToEnd) {
		} else {
            // The end-to-start fade deactivates the root; DrawObjectByState turns it on again on
            // the next show.
            target.gameObject.SetActive(false);
        }
	}
	//----------------------------------------------------------------------
	public override bool DragPredmetAndRemove(string predmetName) {
        if (!sceneManager.IsAllowOperation()) return false;
		//------------------------------
		return false;
	}
	//----------------------------------------------------------------------
}
