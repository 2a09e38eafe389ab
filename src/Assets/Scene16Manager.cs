/*
 * Controls scene 16, whose gate opens once the MG6 flag in GSManager is set. isDverOtkrito is the
 * only flag of its own that the scene persists. UpdateSceneObjectStates switches between closed
 * gate with scales and MG6 collider, and open gate with the ww39 collider. When the scene fades in
 * with the flag newly set, a chain of RotateMoveStepByStep animations runs: scales first, then
 * gate. Input stays blocked from the first animation until the chain's last callback redraws the
 * scene.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene16Manager : BaseSceneManager
{
    private bool isDverOtkrito;

    public RotateMoveStepByStep varotaZakriti;

    public RotateMoveStepByStep vesiNepravilno;

    public RotateMoveStepByStep vesiPravilno;

    public RotateMoveStepByStep varotaOtkrito;

    public GameObject mgCollider;

    public GameObject goTo39Collider;

    public AudioClip otkryvayutsya_vorota2;

    protected override void LoadSceneStates()
    {
        StateList sceneState = GSManager.Instance.GetSceneState(this.id);
        base.LoadSceneStatesForMorf(sceneState);
        // A null state or a missing key both mean the gate is still closed.
        if (sceneState == null)
        {
            this.isDverOtkrito = false;
        }
        else if (!sceneState.TryGetBoolValue("isDverOtkrito", out this.isDverOtkrito))
        {
            this.isDverOtkrito = false;
            print("isDverOtkrito state missing");
        }
    }

    protected override void Start()
    {
        base.Start();
        this.UpdateSceneObjectStates();
        this.SceneHideBlack();
    }

    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
        // Opening happens at most once: the flag is set and saved, and map level ww39 is opened,
        // before the animation starts. A later visit therefore shows the open state without
        // replaying it.
        if (!this.isDverOtkrito)
        {
            bool mG6Done = GSManager.Instance.GetMG6Done();
            if (mG6Done)
            {
                this.isDverOtkrito = true;
                this.SaveSceneStates();
                this.hudManager.OpenMapLevel("ww39");
                this.StartDverOpenAnim();
            }
        }
    }

    protected override void SaveSceneStates()
    {
        StateList stateList = new StateList();
        stateList.Add("isMorfTaken", this.isMorfTaken);
        stateList.Add("isMorfVisible", this.isMorfVisible);
        stateList.Add("isDverOtkrito", this.isDverOtkrito);
        GSManager.Instance.SetSceneState(this.id, stateList);
    }

    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();
        if (this.isDverOtkrito)
        {
            this.varotaZakriti.gameObject.SetActive(false);
            this.vesiNepravilno.gameObject.SetActive(false);
            this.varotaOtkrito.gameObject.SetActive(true);
            this.mgCollider.SetActive(false);
            this.goTo39Collider.SetActive(true);
        }
        else
        {
            this.varotaZakriti.gameObject.SetActive(true);
            this.vesiNepravilno.gameObject.SetActive(true);
            this.vesiPravilno.gameObject.SetActive(false);
            this.varotaOtkrito.gameObject.SetActive(false);
            this.mgCollider.SetActive(true);
            this.goTo39Collider.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        this.SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        return base.IsAllowOperation();
    }

    protected override bool IsThereOpenedWindows()
    {
        return false;
    }

    public override bool CloseOpenedWindows()
    {
        return false;
    }

    public override void ClickBackButton()
    {
        // Uses the base check directly; this class adds no windows, so the result is the same as
        // its own override.
        if (!base.IsAllowOperation())
        {
            return;
        }
        this.SwitchToScene("ww16_2");
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    public void ClickGoTo39()
    {
        if (!base.IsAllowOperation())
        {
            return;
        }
        this.SwitchToScene("ww39");
    }

    public void ClickMG6()
    {
        if (!base.IsAllowOperation())
        {
            return;
        }
        this.SwitchToScene("MG6");
    }

    /// <summary>
    /// vesiPravilno fades in from alpha 0 while vesiNepravilno animates out. Only vesiPravilno has
    /// a callback, and it continues the chain.
    /// </summary>
    private void StartDverOpenAnim()
    {
        this.isCustomOperation = true;
        base.audio.PlayOneShot(this.otkryvayutsya_vorota2);
        SetValueRecursively.SetAlpha(this.vesiPravilno.transform, 0f, true);
        this.vesiPravilno.gameObject.SetActive(true);
        this.vesiPravilno.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterVesiAnim);
        this.vesiPravilno.StartCalculate();
        this.vesiNepravilno.StartCalculate();
    }

    /// <summary>
    /// Hides the old scales, starts the closed gate's animation and fades the open gate in from
    /// alpha 0. Only the open gate has a callback, which ends the chain.
    /// </summary>
    private void AfterVesiAnim()
    {
        this.vesiNepravilno.gameObject.SetActive(false);
        this.varotaZakriti.StartCalculate();
        SetValueRecursively.SetAlpha(this.varotaOtkrito.transform, 0f, true);
        this.varotaOtkrito.gameObject.SetActive(true);
        this.varotaOtkrito.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterVarotaAnim);
        this.varotaOtkrito.StartCalculate();
    }

    /// <summary>
    /// Releases input, then redraws so the colliders match the now open gate.
    /// </summary>
    private void AfterVarotaAnim()
    {
        this.isCustomOperation = false;
        this.UpdateSceneObjectStates();
    }
}
