/*
 * Popup for the kniga that shows the krilja, its blesk and its collider while the manager's
 * isKriljaNaKnige is true. Opening it adds journal page 6 through the HUD before drawing. Clicking
 * the krilja makes the manager clear the flag, save and add the item, after which the redraw hides
 * all three objects. Dragged items are never accepted.
 */
using UnityEngine;


public class Scene2WindowKniga : SceneWindow {
	//----------------------------------------------------------------------
	public Scene2Manager sceneManager;
	public GameObject krilja;
    public GameObject kliljaBlesk;
    public GameObject kriljaCollider;

	//----------------------------------------------------------------------
	public Scene2WindowKniga() {
    }
    //----------------------------------------------------------------------
    protected override void Start() {
        base.Start();
    }
	//----------------------------------------------------------------------
	protected override void Update() {
        base.Update();
    }
    //----------------------------------------------------------------------
	public override bool ShowWindow() {
        if (!sceneManager.IsAllowOperation()) return false;
		//------------------------------
		sceneManager.hudManager.AddJournalPage(6, true);
		DrawObjectByState();
        //------------------------------
        base.ShowWindow();
        return true;
    }
    //----------------------------------------------------------------------
    public override bool HideWindow() {
        if (!sceneManager.IsAllowOperation()) return false;
        //------------------------------
        base.HideWindow();
        //------------------------------
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		//------------------------------
		return true;
    }
    //----------------------------------------------------------------------
    public override void DrawObjectByState() {		
        // The root and backdrop are switched on again here because AfterFadeWindow deactivates the
        // root after the hiding fade.
        target.gameObject.SetActive(true);
        back.SetActive(true);
        //------------------------------
        if (sceneManager.isKriljaNaKnige) {
            krilja.SetActive(true);
            kliljaBlesk.SetActive(true);
            kriljaCollider.SetActive(true);
        } else {
            krilja.SetActive(false);
            kliljaBlesk.SetActive(false);
            kriljaCollider.SetActive(false);
        }
        //------------------------------
        sceneManager.UpdateSceneObjectStates();
    }
    //----------------------------------------------------------------------
    public override void AfterFadeWindow(bool isFadeStartToEnd) {
        base.AfterFadeWindow(isFadeStartToEnd);
        //------------------------------
        if (isFadeStartToEnd) {
        } else {
            target.gameObject.SetActive(false);
        }
    }
    //----------------------------------------------------------------------
    public override bool DragPredmetAndRemove(string predmetName) {
        // The gate does not change the result; false is returned either way.
        if (!sceneManager.IsAllowOperation()) return false;
		//------------------------------
		return false;
    }
    //----------------------------------------------------------------------
	public void ClickKrilja() {
		if (!sceneManager.IsAllowOperation()) return;
		//------------------------------
		sceneManager.VzjalKrilja();
		DrawObjectByState();
	}
	//----------------------------------------------------------------------
}
