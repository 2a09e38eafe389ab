/*
 * Popup for the zerkalo with three visual stages taken from the manager's flags: unbroken (mrachni
 * objects and zerkaloCollider), broken with the malekula present (dirka, malekula and
 * molekulCollider), and broken after the malekula is taken (dirka only). ClickZerkalo breaks it:
 * the manager flag is set and saved, the broken objects switch on at once and the padaushieOskolki
 * animation plays, with _otherProcesses held until the animation ends and a full redraw.
 * ClickMoleku hands the pickup to the manager, whose HUD callback then closes this window.
 */
using UnityEngine;


public class Scene2WindowZerkalo : SceneWindow {
	//----------------------------------------------------------------------
	public Scene2Manager sceneManager;

	public GameObject zerkaloCollider;
	public GameObject molekulCollider;

	public GameObject dirka;
	public RotateMoveStepByStep padaushieOskolki;
	public AudioClip razbivaetsya_zerkalo;
	public GameObject malekula;

	public GameObject mrachniFon;
	public GameObject mrachniDevochka;

	//----------------------------------------------------------------------
	public Scene2WindowZerkalo() {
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
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		//------------------------------
		return true;
    }
    //----------------------------------------------------------------------
    public override void DrawObjectByState() {
        target.gameObject.SetActive(true);
        back.SetActive(true);
        //------------------------------
        if (sceneManager.isZerkaloRazbita) {
            mrachniDevochka.SetActive(false);
            mrachniFon.SetActive(false);
            zerkaloCollider.SetActive(false);
            dirka.SetActive(true);

            if (sceneManager.isMalekulaPresent) {
                malekula.SetActive(true);
                molekulCollider.SetActive(true);
            } else {
                malekula.SetActive(false);
                molekulCollider.SetActive(false);
            }
        } else {
            mrachniDevochka.SetActive(true);
            mrachniFon.SetActive(true);
            zerkaloCollider.SetActive(true);
            // molekulCollider is off while unbroken, so the malekula cannot be taken before the
            // zerkalo is broken.
            molekulCollider.SetActive(false);

            dirka.SetActive(false);
            malekula.SetActive(false);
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
        if (!sceneManager.IsAllowOperation()) return false;
        //------------------------------
        return false;
    }
    //----------------------------------------------------------------------
    public void ClickZerkalo() {
        if (!sceneManager.IsAllowOperation()) return;
        //------------------------------
        _otherProcesses = true;
        //-----
        sceneManager.ZerkaloRazbit();
        // The flag is saved first; the objects below are switched directly rather than through
        // DrawObjectByState, and zerkaloCollider and molekulCollider are only updated by the
        // redraw after the animation.
        dirka.SetActive(true);
		mrachniDevochka.SetActive(false);
		mrachniFon.SetActive(false);
		malekula.SetActive(true);
		padaushieOskolki.gameObject.SetActive(true);
		// The callback is set before StartCalculate so the end of the fall triggers the redraw.
		padaushieOskolki.callBack = new RotateMoveStepByStep.CallBackMethod(AfterPadaushieOskolkiAnim);
		padaushieOskolki.StartCalculate();
		//-----
		audio.PlayOneShot(razbivaetsya_zerkalo);
    }
    //------------------------------
    private void AfterPadaushieOskolkiAnim() {
        // The full redraw runs before _otherProcesses is cleared, so the colliders are set for the
        // broken stage before input is allowed again.
        DrawObjectByState();
        _otherProcesses = false;
    }
    //----------------------------------------------------------------------
    public void ClickMoleku() {
        // VziatMolekul clears the flag and saves before this redraw, so the malekula and its
        // collider are hidden; the window itself is closed by the HUD callback the manager passes
        // along.
        sceneManager.VziatMolekul();
        DrawObjectByState();
    }
    //----------------------------------------------------------------------
}
