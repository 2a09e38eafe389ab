/*
 * Runs scene 49's luk close-up. Dropping P_B49Maslenka sets isMasloPresent and plays the maslenica
 * and maslo animations, after which richag becomes clickable. Clicking richag opens map level ww50
 * and sets isLukOpen. It then chains richag, lukOpen and lukClose before hiding the window.
 * DrawObjectByState always starts from the closed pose and varies only by isMasloPresent.
 */
using UnityEngine;

public class Scene49WindowLuk : SceneWindow {
    public Scene49Manager sceneManager;
    public RotateMoveStepByStep maslenica;
    public GameObject maslenicaDragHandler;
    public RotateMoveStepByStep maslo;
    public AudioClip smazyvaem_zatvor;
    public RotateMoveStepByStep richag;
    public RotateMoveStepByStep lukOpen;
    public RotateMoveStepByStep lukClose;
    public GameObject richagCollider;
    public AudioClip klikaem_po_zatvorke;

    protected override void Start() {
        base.Start();
    }

    protected override void Update() {
        base.Update();
    }

    /// <summary>
    /// Draws from state before the base show. Returns false without showing when the manager
    /// refuses operations.
    /// </summary>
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

        if (zakrytieOknaAudio) {
          audio.PlayOneShot(zakrytieOknaAudio);
        }

        return true;
    }

    /// <summary>
    /// The closed pose is set on every redraw. The manager sends clicks to ww50 instead of this
    /// window once isLukOpen is true.
    /// </summary>
    public override void DrawObjectByState() {
        target.gameObject.SetActive(true);
        back.SetActive(true);
        lukOpen.gameObject.SetActive(false);
        lukClose.gameObject.SetActive(true);
        richag.gameObject.SetActive(true);

        // richagCollider is active only after maslo is applied, so richag can't be clicked before
        // that step.
        if (sceneManager.isMasloPresent) {
            maslenicaDragHandler.SetActive(false);
            maslo.gameObject.SetActive(true);
            richagCollider.SetActive(true);
        } else {
            maslenicaDragHandler.SetActive(true);
            maslo.gameObject.SetActive(false);
            richagCollider.SetActive(false);
        }

        sceneManager.UpdateSceneObjectStates();
    }

    public override void AfterFadeWindow(bool isFadeStartToEnd) {
        base.AfterFadeWindow(isFadeStartToEnd);

        if (isFadeStartToEnd) {

        } else {
            target.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only P_B49Maslenka is accepted, and only while IsAllowDragPredmet is true.
    /// </summary>
    public override bool DragPredmetAndRemove(string predmetName) {
        if (!sceneManager.IsAllowDragPredmet()) {
            return false;
        }
 
        if (predmetName == "P_B49Maslenka") {
            StartMaslenicaAnim();
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// maslo fades in from alpha 0 without a callback. AfterMaslenicaAnim hides it together with
    /// maslenica, and the following redraw shows maslo again as the lasting state.
    /// </summary>
    void StartMaslenicaAnim() {
        _otherProcesses = true;
        sceneManager.MasloNameste();
        audio.PlayOneShot(smazyvaem_zatvor);

        SetValueRecursively.SetAlpha(maslenica.transform, 0, true);
        maslenica.gameObject.SetActive(true);

        maslenica.callBack = AfterMaslenicaAnim;
        maslenica.StartCalculate();

        SetValueRecursively.SetAlpha(maslo.transform, 0, true);
        maslo.gameObject.SetActive(true);
        maslo.StartCalculate();
    }

    void AfterMaslenicaAnim() {
        maslo.gameObject.SetActive(false);
        maslenica.gameObject.SetActive(false);
        _otherProcesses = false;
        DrawObjectByState();
    }

    /// <summary>
    /// The map level and isLukOpen are updated before the animation. richagCollider is switched off
    /// so richag stops taking clicks.
    /// </summary>
    public void ClickRichag() {
        _otherProcesses = true;
        sceneManager.hudManager.OpenMapLevel("ww50");
        sceneManager.LukOpen();
        audio.PlayOneShot(klikaem_po_zatvorke);
        richagCollider.SetActive(false);

        richag.callBack = AfterRichagAnim;
        richag.StartCalculate();
    }

    /// <summary>
    /// lukOpen fades in from alpha 0 while lukClose plays its own animation. Only lukOpen carries
    /// the callback.
    /// </summary>
    void AfterRichagAnim() {
        SetValueRecursively.SetAlpha(lukOpen.transform, 0, true);
        lukOpen.gameObject.SetActive(true);

        lukOpen.callBack = AfterLukOpenAnim;
        lukOpen.StartCalculate();

        lukClose.StartCalculate();
    }

    /// <summary>
    /// Refreshing the scene objects switches lukOpen, lukClose and lukSvet in the main scene to the
    /// open look, and then the window closes.
    /// </summary>
    void AfterLukOpenAnim() {
        _otherProcesses = false;
        lukClose.gameObject.SetActive(false);
        sceneManager.UpdateSceneObjectStates();
        HideWindow();
    }
}
