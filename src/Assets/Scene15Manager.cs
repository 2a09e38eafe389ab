/*
 * Controls scene 15: a refrigerator that has to be opened, a demon, a skalpel, and two child
 * windows. Persistent flags are loaded by LoadSceneStates, written by SaveSceneStates after each
 * change and on destroy, and turned into visible objects by UpdateSceneObjectStates. Two
 * full-screen videos share one finish path, and isPlayingFirstVideo decides which follow-up runs.
 * While a video or the handle animation plays, isCustomOperation and AllowClick.allowClick block
 * input. Dropping "P_B15RuchkaHolodilnika" opens the refrigerator. Dropping "P_B15Tort" removes
 * the demon, which uncovers the skalpel.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene15Manager : BaseSceneManager
{
    /// <summary>
    /// Public so Scene15WindowXaladilnik can read this flag, and isKeyPresent below, when it draws.
    /// </summary>
    [HideInInspector]
    public bool isChesnikPresent = true;

    [HideInInspector]
    public bool isKeyPresent = true;

    private bool isSkalpelPresent = true;

    private bool isDemonPresent = true;

    /// <summary>
    /// Set only while the intro video plays. AndroidVideoPlayBackFinish uses it to tell the two
    /// videos apart.
    /// </summary>
    private bool isPlayingFirstVideo;

    public GameObject skalpel;

    public GameObject skalpelCollider;

    public GameObject demon;

    public GameObject demonDragHandler;

    private bool isRolikProigrovan;

    public Scene15WindowXaladilnik windowXaladilnik;

    public RotateMoveStepByStep dverXaladilnikaOtkrit;

    public RotateMoveStepByStep dverXaladilnikaZakrit;

    public RotateMoveStepByStep dverXaladilnikaRuchka;

    private bool isXaladilnikOtkrit;

    public AudioClip prikreplyaem_rukoyatku;

    public Scene15WindowListok windowListok;

    /// <summary>
    /// ClickDemon picks one entry at random, so the array must hold at least one key.
    /// </summary>
    public string[] demonHintslist;

    private bool isEnterFirstTime = true;

    protected override void LoadSceneStates()
    {
        StateList sceneState = GSManager.Instance.GetSceneState(this.id);
        base.LoadSceneStatesForMorf(sceneState);
        // A null state means the scene was never saved, so every flag gets its first-visit value.
        // In the other branch each missing key falls back on its own and logs which one was
        // absent.
        if (sceneState == null)
        {
            this.isChesnikPresent = true;
            this.isKeyPresent = true;
            this.isXaladilnikOtkrit = false;
            this.isSkalpelPresent = true;
            this.isDemonPresent = true;
            this.isRolikProigrovan = false;
            this.isEnterFirstTime = true;
        }
        else
        {
            if (!sceneState.TryGetBoolValue("isChesnikPresent", out this.isChesnikPresent))
            {
                this.isChesnikPresent = true;
                print("isChesnikPresent state missing");
            }
            if (!sceneState.TryGetBoolValue("isKeyPresent", out this.isKeyPresent))
            {
                this.isKeyPresent = true;
                print("isKeyPresent state missing");
            }
            if (!sceneState.TryGetBoolValue("isXaladilnikOtkrit", out this.isXaladilnikOtkrit))
            {
                this.isXaladilnikOtkrit = false;
                print("isXaladilnikOtkrit state missing");
            }
            if (!sceneState.TryGetBoolValue("isSkalpelPresent", out this.isSkalpelPresent))
            {
                this.isSkalpelPresent = false;
                print("isSkalpelPresent state missing");
            }
            if (!sceneState.TryGetBoolValue("isDemonPresent", out this.isDemonPresent))
            {
                this.isDemonPresent = true;
                print("isDemonPresent state missing");
            }
            if (!sceneState.TryGetBoolValue("isRolikProigrovan", out this.isRolikProigrovan))
            {
                this.isRolikProigrovan = false;
                print("isRolikProigrovan state missing");
            }
            if (!sceneState.TryGetBoolValue("isEnterFirstTime", out this.isEnterFirstTime))
            {
                this.isEnterFirstTime = true;
                print("isEnterFirstTime state missing");
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        this.UpdateSceneObjectStates();
        // The intro video plays only on the first visit. Later visits just fade in from black.
        if (!this.isRolikProigrovan)
        {
            this.PlayVideoAndroid();
        }
        else
        {
            this.SceneHideBlack();
        }
    }

    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
        if (this.isEnterFirstTime)
        {
            // Delays the first-enter hint by 2 seconds after the fade. ShowHintFirstEnter clears
            // the flag so the hint appears once.
            base.Invoke("ShowHintFirstEnter", 2f);
        }
    }

    private void PlayVideoAndroid()
    {
        this.hudManager.AddJournalPage(new int[]
        {
            21,
            24
        }, false);
        // The played flag is saved before the video starts. A later Start then skips the video
        // even if the scene is left during it.
        this.isRolikProigrovan = true;
        this.SaveSceneStates();
        BaseSceneManager.StopAudioSoundManager();
        this.isCustomOperation = true;
        AllowClick.allowClick = false;
        this.isPlayingFirstVideo = true;
        // If PlayVideo returns false, the finish handler runs at once, so input is not left
        // blocked. If it returns true, the handler runs after Constants.VIDEO_TIME_FOR_BLACK
        // seconds.
        if (VideoPlayer.PlayVideo("demon_obzhorstva_start.mp4"))
        {
            base.Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
        }
        else
        {
            PrepareAndroidVideoPlayBackFinish();
        }
    }

    private void PrepareAndroidVideoPlayBackFinish()
    {
        this.AndroidVideoPlayBackFinish(string.Empty);
    }

    /// <summary>
    /// Both videos end here. After the intro, the black fader is hidden at once and
    /// AfterSceneFadeBlack is called directly, because no normal fade ran; that call is what
    /// schedules the first-enter hint. Any other call unblocks input through
    /// DemonDivePlayBackFinish.
    /// </summary>
    public override void AndroidVideoPlayBackFinish(string videoFileName)
    {
        if (this.isPlayingFirstVideo)
        {
            this.isPlayingFirstVideo = false;
            SceneFaderBlack.Instance.SetHideState();
            this.AfterSceneFadeBlack();
            BaseSceneManager.PlayAudioSoundManager();
            this.isCustomOperation = false;
            AllowClick.allowClick = true;
        }
        else
        {
            this.DemonDivePlayBackFinish();
        }
    }

    protected override void SaveSceneStates()
    {
        // Writes the full list every time. Key names must match those read in LoadSceneStates.
        StateList stateList = new StateList();
        stateList.Add("isMorfTaken", this.isMorfTaken);
        stateList.Add("isMorfVisible", this.isMorfVisible);
        stateList.Add("isChesnikPresent", this.isChesnikPresent);
        stateList.Add("isKeyPresent", this.isKeyPresent);
        stateList.Add("isXaladilnikOtkrit", this.isXaladilnikOtkrit);
        stateList.Add("isSkalpelPresent", this.isSkalpelPresent);
        stateList.Add("isDemonPresent", this.isDemonPresent);
        stateList.Add("isRolikProigrovan", this.isRolikProigrovan);
        stateList.Add("isEnterFirstTime", this.isEnterFirstTime);
        GSManager.Instance.SetSceneState(this.id, stateList);
    }

    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();
        // The handle object is always turned off here. Only StartXaladilnikAnim shows it, for its
        // animation.
        if (this.isXaladilnikOtkrit)
        {
            this.dverXaladilnikaOtkrit.gameObject.SetActive(true);
            this.dverXaladilnikaZakrit.gameObject.SetActive(false);
            this.dverXaladilnikaRuchka.gameObject.SetActive(false);
        }
        else
        {
            this.dverXaladilnikaOtkrit.gameObject.SetActive(false);
            this.dverXaladilnikaZakrit.gameObject.SetActive(true);
            this.dverXaladilnikaRuchka.gameObject.SetActive(false);
        }
        // skalpel and its collider can appear only after the demon is gone. With the demon present
        // they are off whatever isSkalpelPresent says.
        if (this.isDemonPresent)
        {
            this.demonDragHandler.SetActive(true);
            this.demon.SetActive(true);
            this.skalpel.SetActive(false);
            this.skalpelCollider.SetActive(false);
        }
        else
        {
            this.demonDragHandler.SetActive(false);
            this.demon.SetActive(false);
            if (this.isSkalpelPresent)
            {
                this.skalpel.SetActive(true);
                this.skalpelCollider.SetActive(true);
            }
            else
            {
                this.skalpel.SetActive(false);
                this.skalpelCollider.SetActive(false);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        this.SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        // Also refuses operations while either window is mid-transition.
        return base.IsAllowOperation() && !this.windowXaladilnik.isInProcess && !this.windowListok.isInProcess;
    }

    protected override bool IsThereOpenedWindows()
    {
        return this.windowXaladilnik.isShow || this.windowListok.isShow;
    }

    /// <summary>
    /// Closes at most one window per call, checking the refrigerator window first. Click handlers
    /// return when this is true, so a click made while a window is open only closes that window.
    /// </summary>
    public override bool CloseOpenedWindows()
    {
        if (this.windowXaladilnik.isShow)
        {
            this.HideXaladilnikWindow();
            return true;
        }
        if (this.windowListok.isShow)
        {
            this.HideListokWindow();
            return true;
        }
        return false;
    }

    public override void ClickBackButton()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        this.SwitchToScene("ww11");
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    /// <summary>
    /// Handles two items here and passes every other name to the base class.
    /// </summary>
    public override bool DragPredmetAndRemove(string name)
    {
        if (!this.IsAllowDragPredmet())
        {
            return false;
        }
        if (name == "P_B15Tort")
        {
            this.StartDemonAnim();
            return true;
        }
        if (name == "P_B15RuchkaHolodilnika")
        {
            this.StartXaladilnikAnim();
            return true;
        }
        return base.DragPredmetAndRemove(name);
    }

    public void ClickSkalpel()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        // Clears the flag and saves before adding the item and redrawing, which hides the skalpel
        // and its collider.
        this.isSkalpelPresent = false;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B11Skalpel", "obj15_skalpel");
        this.UpdateSceneObjectStates();
    }

    private void StartDemonAnim()
    {
        this.PlayVideoAndroid2();
    }

    private void PlayVideoAndroid2()
    {
        // The demon is removed, saved and redrawn before the video, so the skalpel is already
        // showing when input returns. isPlayingFirstVideo stays false, so the finish path runs
        // DemonDivePlayBackFinish.
        this.isDemonPresent = false;
        this.SaveSceneStates();
        this.UpdateSceneObjectStates();
        this.hudManager.AddJournalPage(27, true);
        BaseSceneManager.StopAudioSoundManager();
        this.isCustomOperation = true;
        AllowClick.allowClick = false;
        if (VideoPlayer.PlayVideo("demon_obzhorstva_death.mp4"))
        {
            base.Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
        }
        else
        {
            PrepareAndroidVideoPlayBackFinish();
        }
    }

    private void DemonDivePlayBackFinish()
    {
        BaseSceneManager.PlayAudioSoundManager();
        this.isCustomOperation = false;
        AllowClick.allowClick = true;
    }

    public void ClickGoTo12()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        this.SwitchToScene("ww12", 100f, new Vector2(-100f, 40f));
    }

    public void ClickXaladilnik()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        // A closed refrigerator gives a hint and no window, and it does not close any open window.
        if (!this.isXaladilnikOtkrit)
        {
            this.ShowHintCloseWindow("scene15_ruchka", null);
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        this.windowXaladilnik.ShowWindow();
    }

    private void HideXaladilnikWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        this.windowXaladilnik.HideWindow();
    }

    public void VziatChesnik()
    {
        this.isChesnikPresent = false;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B12Chesnok", "obj15_chesnok");
    }

    public void VziatKey()
    {
        this.isKeyPresent = false;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B10SiniyKluch", "obj15_key");
    }

    public void StartXaladilnikAnim()
    {
        // The open flag is saved before the animation starts. The handle starts at alpha 0 and
        // animates in, and isCustomOperation blocks input until the door animation reports
        // completion.
        this.isXaladilnikOtkrit = true;
        this.SaveSceneStates();
        SetValueRecursively.SetAlpha(this.dverXaladilnikaRuchka.transform, 0f, true);
        this.dverXaladilnikaRuchka.gameObject.SetActive(true);
        this.dverXaladilnikaRuchka.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterRuchkaAnim);
        this.dverXaladilnikaRuchka.StartCalculate();
        this.isCustomOperation = true;
        base.audio.PlayOneShot(this.prikreplyaem_rukoyatku);
    }

    /// <summary>
    /// Animates both door objects together, but only the open door has a callback. Its completion
    /// alone releases isCustomOperation.
    /// </summary>
    private void AfterRuchkaAnim()
    {
        SetValueRecursively.SetAlpha(this.dverXaladilnikaOtkrit.transform, 0f, true);
        this.dverXaladilnikaOtkrit.gameObject.SetActive(true);
        this.dverXaladilnikaOtkrit.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterDverXaladilnikaOtkritAnim);
        this.dverXaladilnikaZakrit.StartCalculate();
        this.dverXaladilnikaOtkrit.StartCalculate();
    }

    private void AfterDverXaladilnikaOtkritAnim()
    {
        this.isCustomOperation = false;
    }

    public void ClickListokWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        this.windowListok.ShowWindow();
    }

    private void HideListokWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        this.windowListok.HideWindow();
    }

    public void ClickDemon()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        // Random.Range with int arguments excludes the upper bound. With three entries the index
        // is 0, 1 or 2.
        int num = UnityEngine.Random.Range(0, this.demonHintslist.Length);
        this.ShowHintCloseWindow(this.demonHintslist[num], null);
    }

    /// <summary>
    /// Called by name through Invoke from AfterSceneFadeBlack. It clears and saves the flag so the
    /// hint is not shown on later visits.
    /// </summary>
    private void ShowHintFirstEnter()
    {
        this.ShowHintAlways("scene15_onenter", null);
        this.isEnterFirstTime = false;
        this.SaveSceneStates();
    }
}
