/*
 * Runs a scene 48 close-up of a lock that is opened in two steps. Dropping P_B48Azot sets the
 * frozen state and plays the azot and izmoroz_bez_zamka animations. Dropping P_B48Molotok then
 * sets the open state and chains molotok, zamokZakrit and stvorka_open. DrawObjectByState rebuilds
 * visibility from the manager's isZamokZamarojen and isZamokOtkrit flags, and each chain's final
 * callback clears _otherProcesses and redraws. The last step also hides the window.
 */
using UnityEngine;

public class Scene48WindowZamok : SceneWindow {
    public Scene48Manager sceneManager;
    public RotateMoveStepByStep zamokZakrit;
    public RotateMoveStepByStep azot;
    public GameObject azotDragHandler;
    public AudioClip azotom_ohlajdaem_zamok;
    public RotateMoveStepByStep izmoroz_bez_zamka;
    public RotateMoveStepByStep molotok;
    public GameObject molotokDragHandler;
    public AudioClip molotkom_sbivaem_zamok;
    public RotateMoveStepByStep zamok_led;
    public RotateMoveStepByStep stvorka_open;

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
    /// There are three states: not frozen, with only the azot target live; frozen but closed, with
    /// the molotok target live and the frost shown; and frozen and open, with stvorka_open shown
    /// and both targets off. isZamokOtkrit is read only inside the frozen branch.
    /// </summary>
    public override void DrawObjectByState() {
        target.gameObject.SetActive(true);
        back.SetActive(true);

        if (sceneManager.isZamokZamarojen) {
            if (sceneManager.isZamokOtkrit) {
                stvorka_open.gameObject.SetActive(true);
                molotokDragHandler.SetActive(false);
                azotDragHandler.SetActive(false);
                zamokZakrit.gameObject.SetActive(false);
            } else {
                zamokZakrit.gameObject.SetActive(true);
                izmoroz_bez_zamka.gameObject.SetActive(true);
                molotokDragHandler.SetActive(true);
                azotDragHandler.SetActive(false);
            }
        } else {
            zamokZakrit.gameObject.SetActive(true);
            azotDragHandler.SetActive(true);
        }

        sceneManager.UpdateSceneObjectStates();
    }

    /// <summary>
    /// When isFadeStartToEnd is false, target is deactivated. Otherwise only the base runs.
    /// </summary>
    public override void AfterFadeWindow(bool isFadeStartToEnd) {
        base.AfterFadeWindow(isFadeStartToEnd);

        if (isFadeStartToEnd) {

        } else {
            target.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true only for P_B48Azot or P_B48Molotok. Everything else, and every drop while
    /// IsAllowDragPredmet is false, returns false.
    /// </summary>
    public override bool DragPredmetAndRemove(string predmetName) {
        if (!sceneManager.IsAllowDragPredmet()) {
            return false;
        }
 
        if (predmetName == "P_B48Azot") {
            StartAzotAnim();
            return true;
        } else if (predmetName == "P_B48Molotok") {
            StartMolotokAnim();
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// The manager is told first and the azot target is hidden at once. izmoroz_bez_zamka fades in
    /// from alpha 0 alongside azot but without a callback, so AfterAzotAnim alone ends this step.
    /// </summary>
    private void StartAzotAnim() {
        _otherProcesses = true;
        sceneManager.ZamokZamarojet();
        audio.PlayOneShot(azotom_ohlajdaem_zamok);
        azotDragHandler.SetActive(false);

        SetValueRecursively.SetAlpha(azot.transform, 0, true);
        azot.gameObject.SetActive(true);

        azot.callBack = AfterAzotAnim;
        azot.StartCalculate();

        SetValueRecursively.SetAlpha(izmoroz_bez_zamka.transform, 0, true);
        izmoroz_bez_zamka.gameObject.SetActive(true);
        izmoroz_bez_zamka.StartCalculate();
    }

    private void AfterAzotAnim() {
        _otherProcesses = false;
        azot.gameObject.SetActive(false);
        DrawObjectByState();
    }

    /// <summary>
    /// The molotok target is not hidden here. It goes away on the final redraw, when isZamokOtkrit
    /// is true. zamok_led animates in parallel without a callback.
    /// </summary>
    private void StartMolotokAnim() {
        _otherProcesses = true;
        sceneManager.ZamokOtkrit();
        audio.PlayOneShot(molotkom_sbivaem_zamok);

        SetValueRecursively.SetAlpha(molotok.transform, 0, true);
        molotok.gameObject.SetActive(true);

        molotok.callBack = AfterMolotokAnim;
        molotok.StartCalculate();

        zamok_led.StartCalculate();
    }

    /// <summary>
    /// Second link: molotok and zamok_led are hidden, zamokZakrit runs its own animation, and
    /// stvorka_open fades in from alpha 0 and carries the final callback.
    /// </summary>
    private void AfterMolotokAnim() {
        molotok.gameObject.SetActive(false);
        zamok_led.gameObject.SetActive(false);

        zamokZakrit.StartCalculate();

        SetValueRecursively.SetAlpha(stvorka_open.transform, 0, true);
        stvorka_open.gameObject.SetActive(true);

        stvorka_open.callBack = AfterStvorkaAnim;
        stvorka_open.StartCalculate();
    }

    /// <summary>
    /// Redraws into the open state and then closes the window. HideWindow still returns false if
    /// the manager refuses operations at that moment.
    /// </summary>
    private void AfterStvorkaAnim() {
        _otherProcesses = false;
        DrawObjectByState();
        HideWindow();
    }
}
