/*
 * Shows and updates a scene 48 close-up whose visible objects follow the manager's isNitPorvan,
 * isSpichkiPresent, isKatushkaNaUdochke and isGlazPresent flags. Dropping P_B48Lezvie or
 * P_B48Katushka first tells the manager to flip the matching flag. It then plays a chain of
 * animations linked through callBack delegates, and the last callback clears _otherProcesses and
 * redraws from the flags. Clicks on spichki and glaz also change the manager and then redraw.
 * Showing, hiding and clicking are refused while the manager's IsAllowOperation is false.
 */
using UnityEngine;

public class Scene48WindowSapog : SceneWindow {
    public Scene48Manager sceneManager;
    public GameObject mechDragHandler;
    public RotateMoveStepByStep nit;
    public RotateMoveStepByStep mech;
    public AudioClip klinkom_razrezaem_set;
    public GameObject spichki;
    public GameObject spichkiCollider;
    public GameObject katushkaDragHandler;
    public RotateMoveStepByStep katushka1Frame;
    public AudioClip odevaem_katushku;
    public FrameAnimate katushkaPovorochivanie;
    public RotateMoveStepByStep kruchok;
    public GameObject sapogPodVodoi;
    public RotateMoveStepByStep sapogAnim;
    public GameObject sapogNaLodke;
    public RotateMoveStepByStep udochka;
    public GameObject katushkaLastFrame;
    public GameObject glaz;
    public GameObject glazCollider;

    protected override void Start() {
        base.Start();
    }

    protected override void Update() {
        base.Update();
    }

    /// <summary>
    /// Draws from the current flags before calling the base show, so the window opens already
    /// matching the state. Returns false and shows nothing when the manager refuses operations.
    /// </summary>
    public override bool ShowWindow() {
        if (!sceneManager.IsAllowOperation()) {
            return false;
        }

        DrawObjectByState();
        base.ShowWindow();

        return true;
    }

    /// <summary>
    /// Returns true after hiding. The closing clip plays only when zakrytieOknaAudio is assigned.
    /// </summary>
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
    /// Rebuilds visibility entirely from the manager's flags, so it can be called after any change.
    /// It ends by having the manager refresh the main scene objects as well.
    /// </summary>
    public override void DrawObjectByState() {
        target.gameObject.SetActive(true);
        back.SetActive(true);

        // Once isNitPorvan is true, nit and the mech drag target are hidden, and spichki can be
        // clicked only while isSpichkiPresent. Before that, spichki are visible but their collider
        // is off, so they can't be taken yet.
        if (sceneManager.isNitPorvan) {
            nit.gameObject.SetActive(false);
            mechDragHandler.SetActive(false);
          if (sceneManager.isSpichkiPresent) {
            spichki.SetActive(true);
            spichkiCollider.SetActive(true);
          } else {
            spichki.SetActive(false);
            spichkiCollider.SetActive(false);
          }
        } else {
            nit.gameObject.SetActive(true);
            mechDragHandler.SetActive(true);
            spichki.SetActive(true);
            spichkiCollider.SetActive(false);
        }

        // With the katushka attached, sapogNaLodke replaces sapogPodVodoi, and glaz with its
        // collider follows isGlazPresent. Otherwise glaz stays hidden and the katushka drop target
        // is live.
        if (sceneManager.isKatushkaNaUdochke) {
            udochka.gameObject.SetActive(false);
            sapogNaLodke.gameObject.SetActive(true);
            sapogPodVodoi.SetActive(false);
            katushkaDragHandler.SetActive(false);

            if (sceneManager.isGlazPresent) {
              glaz.SetActive(true);
              glazCollider.SetActive(true);
            } else {
              glaz.SetActive(false);
              glazCollider.SetActive(false);
            }

        } else {
            udochka.gameObject.SetActive(true);
            katushkaPovorochivanie.gameObject.SetActive(false);
            sapogNaLodke.gameObject.SetActive(false);
            sapogPodVodoi.SetActive(true);
            glaz.SetActive(false);
            glazCollider.SetActive(false);
            katushkaDragHandler.SetActive(true);
        }

        sceneManager.UpdateSceneObjectStates();
    }

    /// <summary>
    /// When isFadeStartToEnd is false, target is deactivated. When it is true, nothing runs beyond
    /// the base.
    /// </summary>
    public override void AfterFadeWindow(bool isFadeStartToEnd) {
        base.AfterFadeWindow(isFadeStartToEnd);

        if (isFadeStartToEnd) {

        } else {
            target.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true only for the two item names handled here, each of which starts its animation.
    /// Any other name, or any name while IsAllowDragPredmet is false, returns false.
    /// </summary>
    public override bool DragPredmetAndRemove(string predmetName) {
        if (!sceneManager.IsAllowDragPredmet()) {
            return false;
        }
 
        if (predmetName == "P_B48Lezvie") {
            StartMechAnim();
            return true;
        } else if (predmetName == "P_B48Katushka") {
            StartKatushkaAnim();
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// The manager is told about the change before the animation begins. mech starts fully
    /// transparent (alpha 0) and is activated just before it runs.
    /// </summary>
    private void StartMechAnim() {
        _otherProcesses = true;
        sceneManager.NitPorvan();
        audio.PlayOneShot(klinkom_razrezaem_set);
        nit.StartCalculate();

        SetValueRecursively.SetAlpha(mech.transform, 0, true);
        mech.gameObject.SetActive(true);

        // Setting callBack before StartCalculate makes AfterMechAnim the end of this chain. nit's
        // animation runs without a callback.
        mech.callBack = AfterMechAnim;
        mech.StartCalculate();
    }

    /// <summary>
    /// Hides the animated mech and redraws, which now takes the isNitPorvan branch.
    /// </summary>
    private void AfterMechAnim() {
        mech.gameObject.SetActive(false);
        _otherProcesses = false;
        DrawObjectByState();
    }

    /// <summary>
    /// The manager records the pickup. The redraw then shows or hides spichki and their collider by
    /// whatever isSpichkiPresent now holds.
    /// </summary>
    public void ClickSpichki() {
        if (!sceneManager.IsAllowOperation()) {
            return;
        }

        sceneManager.VziatSpichki();
        DrawObjectByState();
    }

    /// <summary>
    /// Chain: katushka1Frame, then the katushkaPovorochivanie frame animation, then sapogAnim.
    /// _otherProcesses stays true across all three steps.
    /// </summary>
    private void StartKatushkaAnim() {
        _otherProcesses = true;
        sceneManager.KatushkaNaUdochke();
        audio.PlayOneShot(odevaem_katushku);

        SetValueRecursively.SetAlpha(katushka1Frame.transform, 0, true);
        katushkaPovorochivanie.gameObject.SetActive(true);

        katushka1Frame.gameObject.SetActive(true);

        katushka1Frame.callBack = AfterKatushka1FrameAnim;
        katushka1Frame.StartCalculate();
    }

    private void AfterKatushka1FrameAnim() {
        katushkaPovorochivanie.gameObject.SetActive(true);
        katushkaPovorochivanie.callBack = AfterKatushkaPovorotAnim;
        katushkaPovorochivanie.StartAnimate();
    }

    /// <summary>
    /// Starts udochka without a callback and swaps sapogPodVodoi for sapogAnim. sapogAnim starts at
    /// alpha 0.5 rather than 0.
    /// </summary>
    private void AfterKatushkaPovorotAnim() {
        katushkaLastFrame.SetActive(true);
        udochka.StartCalculate();
        sapogPodVodoi.SetActive(false);

        SetValueRecursively.SetAlpha(sapogAnim.transform, 0.5f, true);
        sapogAnim.gameObject.SetActive(true);

        sapogAnim.callBack = AfterSapogAnim;
        sapogAnim.StartCalculate();
    }

    /// <summary>
    /// Ends the chain. The redraw now takes the isKatushkaNaUdochke branch, so udochka is hidden
    /// and sapogNaLodke is shown.
    /// </summary>
    private void AfterSapogAnim() {
        sapogAnim.gameObject.SetActive(false);
        _otherProcesses = false;
        DrawObjectByState();
    }

    /// <summary>
    /// Same pattern as ClickSpichki: the manager records the pickup, and the redraw follows
    /// isGlazPresent.
    /// </summary>
    public void ClickGlaz() {
        if (!sceneManager.IsAllowOperation()) {
            return;
        }

        sceneManager.VziatGlaz();
        DrawObjectByState();
    }
}
