/*
 * Runs the grate window of scene 14. The window first shows reshotka, its four bolti and its drag
 * handlers. Dropping the "P_B14GaechKluch" item on it runs four kluchAnim frame animations in a
 * chain, and each step hides one bolt. Once the manager reports reshotka gone, the window shows
 * the maska, zapiska and litok colliders instead. All visibility is derived from sceneManager
 * flags. Showing, hiding, drops and clicks are refused while the manager disallows operations.
 */
using UnityEngine;

public class Scene14WindowReshotka : SceneWindow
{
    public Scene14Manager sceneManager;

    public GameObject reshotka;

    public GameObject[] reshotkaDragHandler;

    public GameObject[] bolti;

    public GameObject maska;

    public GameObject maskaCollider;

    public GameObject zapiskaCollider;

    public FrameAnimate[] kluchAnim;

    public AudioClip otkruchivaem_reshetku;

    public GameObject litokCollider;

    public Bumaga bumaga;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool ShowWindow()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return false;
        }
        this.DrawObjectByState();
        base.ShowWindow();
        return true;
    }

    public override bool HideWindow()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return false;
        }
        base.HideWindow();
        if (this.zakrytieOknaAudio)
        {
            base.audio.PlayOneShot(this.zakrytieOknaAudio);
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the whole window from sceneManager flags, so it can be called after any state
    /// change. The fixed loops need bolti and reshotkaDragHandler to hold at least four entries
    /// each.
    /// </summary>
    public override void DrawObjectByState()
    {
        this.target.gameObject.SetActive(true);
        this.back.SetActive(true);
        // While reshotka is present, maska is drawn but its collider and the zapiska and litok
        // colliders stay off. Only the drag handlers can take input in this state.
        if (this.sceneManager.isReshotkaPresent)
        {
            this.reshotka.SetActive(true);
            for (int i = 0; i < 4; i++)
            {
                this.bolti[i].SetActive(true);
            }
            this.maska.SetActive(true);
            this.maskaCollider.SetActive(false);
            this.zapiskaCollider.SetActive(false);
            for (int j = 0; j < 4; j++)
            {
                this.reshotkaDragHandler[j].SetActive(true);
            }
            this.litokCollider.gameObject.SetActive(false);
        }
        else
        {
            this.reshotka.SetActive(false);
            for (int k = 0; k < 4; k++)
            {
                this.bolti[k].SetActive(false);
            }
            for (int l = 0; l < 4; l++)
            {
                this.reshotkaDragHandler[l].SetActive(false);
            }
            this.zapiskaCollider.SetActive(true);
            // After reshotka is gone, maska stays clickable only while the manager still reports
            // it under reshotka. ClickMaska clears that flag through VziatMaskaPodReshotke and
            // then redraws.
            if (this.sceneManager.isMaskaPodReshotke)
            {
                this.maska.SetActive(true);
                this.maskaCollider.SetActive(true);
            }
            else
            {
                this.maska.SetActive(false);
                this.maskaCollider.SetActive(false);
            }
            this.litokCollider.SetActive(true);
        }
        // Each redraw also refreshes the manager's own scene objects, so both views stay
        // consistent.
        this.sceneManager.UpdateSceneObjectStates();
    }

    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);
        // Only a fade toward hidden deactivates target. A fade in leaves it as DrawObjectByState
        // set it.
        if (isFadeStartToEnd)
        {
        }
        else
        {
            this.target.gameObject.SetActive(false);
        }
    }

    public override bool DragPredmetAndRemove(string predmetName)
    {
        if (!this.sceneManager.IsAllowDragPredmet())
        {
            return false;
        }
        // This is the only item name the window accepts. Returning true tells the caller the item
        // was used.
        if (predmetName == "P_B14GaechKluch")
        {
            this.StartReshotkaAnim();
            return true;
        }
        return false;
    }

    public void ClickMaska()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return;
        }
        this.sceneManager.VziatMaskaPodReshotke();
        this.DrawObjectByState();
    }

    /// <summary>
    /// Sets _otherProcesses for the whole chain. It also calls OtkritReshotku before any animation,
    /// so the manager's state changes as soon as the drop is accepted. The unscrewing sound plays
    /// once for all four steps.
    /// </summary>
    private void StartReshotkaAnim()
    {
        this._otherProcesses = true;
        this.sceneManager.OtkritReshotku();
        this.kluchAnim[0].gameObject.SetActive(true);
        this.kluchAnim[0].callBack = new FrameAnimate.CallBackMethod(this.AfterKluch0Anim);
        this.kluchAnim[0].StartAnimate();
        this.bolti[0].SetActive(false);
        base.audio.PlayOneShot(this.otkruchivaem_reshetku);
    }

    /// <summary>
    /// Each After handler follows the same pattern: hide the finished kluchAnim, activate the next
    /// one, register the following handler as its callback, start it and hide the matching bolt.
    /// The chain runs 0 to 1 to 2 to 3, so kluchAnim needs four entries.
    /// </summary>
    private void AfterKluch0Anim()
    {
        this.kluchAnim[0].gameObject.SetActive(false);
        this.kluchAnim[1].gameObject.SetActive(true);
        this.kluchAnim[1].callBack = new FrameAnimate.CallBackMethod(this.AfterKluch1Anim);
        this.kluchAnim[1].StartAnimate();
        this.bolti[1].SetActive(false);
    }

    private void AfterKluch1Anim()
    {
        this.kluchAnim[1].gameObject.SetActive(false);
        this.kluchAnim[2].gameObject.SetActive(true);
        this.kluchAnim[2].callBack = new FrameAnimate.CallBackMethod(this.AfterKluch2Anim);
        this.kluchAnim[2].StartAnimate();
        this.bolti[2].SetActive(false);
    }

    private void AfterKluch2Anim()
    {
        this.kluchAnim[2].gameObject.SetActive(false);
        this.kluchAnim[3].gameObject.SetActive(true);
        this.kluchAnim[3].callBack = new FrameAnimate.CallBackMethod(this.AfterKluch3Anim);
        this.kluchAnim[3].StartAnimate();
        this.bolti[3].SetActive(false);
    }

    /// <summary>
    /// Last step of the chain: the redraw now shows the state after OtkritReshotku, and only then
    /// is _otherProcesses cleared.
    /// </summary>
    private void AfterKluch3Anim()
    {
        this.kluchAnim[3].gameObject.SetActive(false);
        this.DrawObjectByState();
        this._otherProcesses = false;
    }

    public void ClickZapiska()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return;
        }
        // bumaga is activated before ShowFade so the fade runs on an active object.
        this.bumaga.gameObject.SetActive(true);
        this.bumaga.ShowFade();
    }

    public void HideHintZapiska()
    {
        this.sceneManager.hint.HideAnimated();
    }
}
