/*
 * Runs a hidden-object scene with one custom case in which the money object is dragged by finger
 * onto a target. ClickMoney attaches a DragGOFinger to moneyNaMesta and shows the drag handler. A
 * drag that doesn't happen comes back through AfterMoneyDragGOFinger, which restores the scene. A
 * drop named "Money" reaches DragPredmetAndRemove and completes the case through StartMonyAnim.
 * UpdateSceneObjectStates derives every object's visibility from cases[0].isActionActive and
 * activeCaseIndex, so it runs at Start and after each outcome.
 */
using UnityEngine;

public class HOG42Manager : BaseHOGManager {

    public GameObject moneyCollider;
    public GameObject moneyDragHandler;
    public GameObject moneyNaMesta;
    public GameObject kashelokOtkrit;

    public AudioClip dengi_popadayut;
    public AudioClip dengi_kladem_v_koshelek;

    protected override StateList LoadSceneStates() {
        StateList sl = base.LoadSceneStates();

        return sl;
    }

    protected override void Start() {
        base.Start();

        UpdateSceneObjectStates();
        SceneHideBlack();
    }

    protected override void SaveSceneState(StateList sl) {
        base.SaveSceneState(null);
    }

    protected override void UpdateSceneObjectStates() {
        base.UpdateSceneObjectStates();

        UpdateSceneObjectStatesCase1();
    }

    /// <summary>
    /// The "Money" string matches the DragName set in ClickMoney; any other name goes to the base
    /// handling.
    /// </summary>
    public override bool DragPredmetAndRemove(string name) {
        if(!IsAllowDragPredmet())
            return false;

        //custom function
        if(name == "Money") {
            StartMonyAnim();
            return true;
        }

        return base.DragPredmetAndRemove(name);
    }

    void UpdateSceneObjectStatesCase1() {
        if(cases[0].isActionActive) {
            moneyCollider.SetActive(false);
            moneyNaMesta.SetActive(false);
            kashelokOtkrit.SetActive(false);
        }
        else {
            moneyCollider.SetActive(true);
            moneyNaMesta.SetActive(true);
            kashelokOtkrit.SetActive(true);
        }
        // This runs after the if/else and overrides it, so the collider is clickable only when
        // case 0 is unfinished and is also the active case; for example, activeCaseIndex 1 leaves
        // it off.
        if(activeCaseIndex != 0)
            moneyCollider.SetActive(false);
        // The handler is always hidden here, which is how a drag that didn't happen closes the
        // handler opened in ClickMoney.
        moneyDragHandler.SetActive(false);
    }

    public void ClickMoney() {
        if(!IsAllowOperation())
            return;
        StartActionHOGCameraGesture();
        DragGOFinger dgf = moneyNaMesta.AddComponent<DragGOFinger>();
        dgf.go = moneyNaMesta.transform;
        dgf.DragName = "Money";
        dgf.callBack = AfterMoneyDragGOFinger;
        dgf.jumpFactor = 0.3f;
        if(objectZTarget != null)
            dgf.transformZValue = objectZTarget.position.z;
        dgf.StartTransforming();
        moneyCollider.SetActive(false);
        moneyDragHandler.SetActive(true);
    }

    void AfterMoneyDragGOFinger(DragGOFinger me, bool isDragHappend) {
        if(!isDragHappend) {
            UpdateSceneObjectStates();
            audio.PlayOneShot(dengi_popadayut);
            EndActionHOGCameraGesture();
        }
    }

    /// <summary>
    /// Marks whichever case is active, not cases[0], then finishes at once through AfterMoneyAnime,
    /// so isCustomOperation stays true only for this one synchronous call.
    /// </summary>
    void StartMonyAnim() {
        isCustomOperation = true;
        moneyNaMesta.SetActive(false);
        cases[activeCaseIndex].isActionActive = true;
        audio.PlayOneShot(dengi_kladem_v_koshelek);
        AfterMoneyAnime();
    }

    void AfterMoneyAnime() {
        textContainer.ActionActivated();
        UpdateSceneObjectStates();
        isCustomOperation = false;
        EndActionHOGCameraGesture();
    }
}
