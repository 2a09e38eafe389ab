/*
 * A popup window tied to Scene19Manager that shows or hides the molekul object and its collider
 * according to the manager's isMolekulNaStulePresent flag. ShowWindow and HideWindow both refuse
 * and return false while the manager disallows operations, and ShowWindow redraws from the flag
 * before the base class starts showing. Clicking the molekul hands the pickup to the manager and
 * then redraws, so the manager owns the flag and this window only mirrors it.
 */
using UnityEngine;


public class Scene19WindowStul : SceneWindow {
	//----------------------------------------------------------------------
	public Scene19Manager sceneManager;
	public GameObject molekul;
	public GameObject molekulCollider;

	//----------------------------------------------------------------------
	public Scene19WindowStul() {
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
		return true;
	}
    //----------------------------------------------------------------------
    public override void DrawObjectByState() {
        // The root and backdrop are switched on again on every redraw because AfterFadeWindow
        // turns the root off after the hiding fade; without this a reopened window would stay
        // invisible.
        target.gameObject.SetActive(true);
        back.SetActive(true);
        //------------------------------
        if (sceneManager.isMolekulNaStulePresent) {
            molekul.SetActive(true);
            molekulCollider.SetActive(true);
        } else {
            molekul.SetActive(false);
            molekulCollider.SetActive(false);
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
            // Only the end-to-start fade deactivates the root; DrawObjectByState reactivates it on
            // the next show.
            target.gameObject.SetActive(false);
        }
    }
    //----------------------------------------------------------------------
    public override bool DragPredmetAndRemove(string predmetName) {
        //------------------------------
        return false;
    }
    //----------------------------------------------------------------------
    public void ClickMolekul() {
        // The manager changes its flag first, so the redraw below reads the value it has just set.
        sceneManager.VziatMolekulNaStule();
        DrawObjectByState();
    }
    //----------------------------------------------------------------------
}
