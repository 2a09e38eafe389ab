/*
 * Runs one game scene and its three pop-up windows. It loads saved boolean flags from GSManager,
 * turns them into which scene objects are active, and saves them again after each change and on
 * destroy. The public setters flip these flags, and each window redraw calls
 * UpdateSceneObjectStates, so the scene is rebuilt from the flags every time. Two videos share one
 * finish callback, and isFirstVideo decides whether the intro branch or the demon-death branch
 * runs. IsAllowOperation blocks input while any window is animating. CloseOpenedWindows makes the
 * first click on a hotspot only close an open window.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(AudioSource))]
public class Scene20Manager : BaseSceneManager
{

    /// <summary>
    /// Start sets this when it records a fresh MG8 win. AfterSceneFadeBlack then opens the tainik
    /// window 1.5 s after the fade.
    /// </summary>
    private bool isOpenWindowAfterUpdate = false;
    /// <summary>
    /// True only while the intro video plays. This lets AndroidVideoPlayBackFinish tell the intro
    /// apart from the demon-death video, which leaves this false.
    /// </summary>
    private bool isFirstVideo = false;

    // GO var
    // =======
    public GameObject demon;
    public GameObject hOGCollider;
    public GameObject hogParticles;
    /// <summary>
    /// Not part of the saved state list. LoadSceneStates reads it from GSManager for HOG case 8 on
    /// every load, and VziatRuna sets it.
    /// </summary>
    private bool isHogActive = false;
    /// <summary>
    /// Saved. Once true, the intro video is skipped on later loads.
    /// </summary>
    private bool isRolikProigrovan;
    /// <summary>
    /// ClickDemon picks one entry with Random.Range(0, Length), so the array needs at least one
    /// element.
    /// </summary>
    public string[] demonHints;
    public GameObject demonHintCollider;

    public Scene20WindowKletka windowKletka;
    /// <summary>
    /// Scene20WindowKletka reads this to choose its drag target. The scene shows the money only
    /// while isKletkaOtkrito is also true.
    /// </summary>
    [HideInInspector]
    public bool isMoneyPresent;
    public GameObject money;

    /// <summary>
    /// Defaults to true. VstavilVechnoePlamie clears it, which hides the demon, the money and the
    /// kletka collider and brings the tainik objects into play.
    /// </summary>
    [HideInInspector]
    public bool isKletkaOtkrito;
    public GameObject dverKletkiOtkrito;
    public GameObject dverKletkiZakrito;
    public GameObject kletkaCollider;

    public Scene20WindowListok windowListok;

    public Scene20WindowTainik windowTainik;
    public GameObject taikikCollider;
    public GameObject tainikKartina;
    /// <summary>
    /// Start sets this from GSManager's MG8 result. Until it is true, ClickTainikWindow sends the
    /// player to scene MG8 instead of opening the window.
    /// </summary>
    private bool _isMGDone;
    public GameObject okritayaDverTainika;
    public GameObject zakritayaDverTainika;
    /// <summary>
    /// Defaults to true and is cleared by VziatSvechi. Together with isRunaNameste it decides
    /// whether the tainik collider stays clickable.
    /// </summary>
    [HideInInspector]
    public bool isSvechiNameste;
    public GameObject svechi;
    /// <summary>
    /// Defaults to true and is cleared by VziatRuna.
    /// </summary>
    [HideInInspector]
    public bool isRunaNameste;

    //BaseSceneManager
    // ======
    protected override void LoadSceneStates()
    {
        // A null list means nothing was saved, so every flag takes its default. Otherwise each
        // missing key falls back to that same default and is logged.
        StateList savedSceneStateData = GSManager.Instance.GetSceneState(this.id);

        //morf
        LoadSceneStatesForMorf(savedSceneStateData);

        if (savedSceneStateData == null)
        {
            // default data
            isMoneyPresent = false;
            isKletkaOtkrito = true;
            _isMGDone = false;
            isSvechiNameste = true;
            isRunaNameste = true;
            isRolikProigrovan = false;
        }
        else
        {
            if (!savedSceneStateData.TryGetBoolValue("isMoneyPresent", out isMoneyPresent))
            {
                isMoneyPresent = false;
                print("isMoneyPresent state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isKletkaOtkrito", out isKletkaOtkrito))
            {
                isKletkaOtkrito = true;
                print("isKletkaOtkrito state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("_isMGDone", out _isMGDone))
            {
                _isMGDone = false;
                print("_isMGDone state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isSvechiNameste", out isSvechiNameste))
            {
                isSvechiNameste = true;
                print("isSvechiNameste state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isRunaNameste", out isRunaNameste))
            {
                isRunaNameste = true;
                print("isRunaNameste state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isRolikProigrovan", out isRolikProigrovan))
            {
                isRolikProigrovan = false;
                print("isRolikProigrovan state missing");
            }
        }

        // Read apart from the saved list, so the HOG hotspot follows the global case state.
        isHogActive = GSManager.Instance.GetHOGHaseActiveCase(8);
    }
    protected override void Start()
    {
        base.Start();

        // Picks up a win in the MG8 minigame. When the kletka is closed, this scene has not
        // recorded the win, but GSManager reports it, the win is recorded and the tainik window is
        // scheduled to open. Only OnDestroy or a later save writes it to storage.
        if (!isKletkaOtkrito && !_isMGDone && GSManager.Instance.GetMG8Done())
        {
            _isMGDone = true;
            isOpenWindowAfterUpdate = true;
        }
        // Must run after the check above so the tainik door reflects the newly set _isMGDone.
        UpdateSceneObjectStates();

        // On later visits SceneHideBlack handles the fade-in. The video path calls
        // AfterSceneFadeBlack itself when playback finishes.
        if (!isRolikProigrovan)
        {
            PlayVideoAndroid();
        }
        else
        {
            SceneHideBlack();
        }
    }
    private void PlayVideoAndroid()
    {
        hudManager.AddJournalPage(new int[] { 42, 43 }, true);

        // Saved before playback starts, so a later load skips the intro even if the scene is left
        // during the video.
        isRolikProigrovan = true;
        SaveSceneStates();

        // Audio and input stay off until AndroidVideoPlayBackFinish turns them back on.
        BaseSceneManager.StopAudioSoundManager();
        isCustomOperation = true;
        AllowClick.allowClick = false;
        isFirstVideo = true;
        bool isVideoPLaying = VideoPlayer.PlayVideo("demon_alchnost_start.mp4");
        // If playback starts, the finish runs after Constants.VIDEO_TIME_FOR_BLACK seconds. If it
        // does not, the finish runs at once, so input is turned back on either way.
        if (isVideoPLaying)
        {
            Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
        }
        else
        {
            PrepareAndroidVideoPlayBackFinish();
        }
    }
    /// <summary>
    /// Parameterless wrapper so that Invoke, which takes a method name, can reach
    /// AndroidVideoPlayBackFinish.
    /// </summary>
    void PrepareAndroidVideoPlayBackFinish()
    {
        AndroidVideoPlayBackFinish("");
    }
    /// <summary>
    /// The file name is ignored; only isFirstVideo chooses the branch. The intro branch hides the
    /// black fader and runs AfterSceneFadeBlack, which may schedule the tainik window. Any other
    /// call is handled as the end of the demon-death video.
    /// </summary>
    public override void AndroidVideoPlayBackFinish(string videoFileName)
    {
        if (isFirstVideo)
        {
            isFirstVideo = false;

            SceneFaderBlack.Instance.SetHideState();
            AfterSceneFadeBlack();
            BaseSceneManager.PlayAudioSoundManager();
            isCustomOperation = false;
            AllowClick.allowClick = true;
        }
        else
        {
            DemonDiePlayBackFinish();
        }
    }
    /// <summary>
    /// Opens the tainik window only after a fresh MG8 win found in Start. ClickTainikWindow still
    /// runs its own checks when it fires.
    /// </summary>
    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
        if (isOpenWindowAfterUpdate)
        {
            Invoke("ClickTainikWindow", 1.5f);
        }
    }

    /// <summary>
    /// Builds a new StateList from every flag, including the morf pair, and hands it to GSManager
    /// under this.id. The keys must match those read in LoadSceneStates; isHogActive is not
    /// written.
    /// </summary>
    protected override void SaveSceneStates()
    {
        StateList sceneState = new StateList();

        // morf
        sceneState.Add("isMorfTaken", this.isMorfTaken);
        sceneState.Add("isMorfVisible", this.isMorfVisible);

        sceneState.Add("isMoneyPresent", isMoneyPresent);
        sceneState.Add("isKletkaOtkrito", isKletkaOtkrito);
        sceneState.Add("_isMGDone", _isMGDone);
        sceneState.Add("isSvechiNameste", isSvechiNameste);
        sceneState.Add("isRunaNameste", isRunaNameste);
        sceneState.Add("isRolikProigrovan", isRolikProigrovan);

        GSManager.Instance.SetSceneState(this.id, sceneState);
    }
    /// <summary>
    /// Visibility depends only on the flags, so repeated calls give the same result. Example:
    /// kletka closed, MG not done, both items in place gives the closed tainik door, no svechi, and
    /// an active tainik collider.
    /// </summary>
    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();

        if (isKletkaOtkrito)
        {
            kletkaCollider.SetActive(true);

            // Money needs both flags. Once the kletka is closed, the money is hidden whatever
            // isMoneyPresent says.
            if (isMoneyPresent)
            {
                money.SetActive(true);
            }
            else
            {
                money.SetActive(false);
            }
            dverKletkiOtkrito.SetActive(true);
            dverKletkiZakrito.SetActive(false);
            demonHintCollider.SetActive(true);
        }
        else
        {
            money.SetActive(false);

            kletkaCollider.SetActive(false);
            dverKletkiOtkrito.SetActive(false);
            dverKletkiZakrito.SetActive(true);
            demonHintCollider.SetActive(false);
        }

        // While the kletka is open, the tainik collider, both tainik doors and the svechi are
        // hidden, and only tainikKartina shows.
        if (isKletkaOtkrito)
        {
            taikikCollider.SetActive(false);
            tainikKartina.SetActive(true);
            okritayaDverTainika.SetActive(false);
            zakritayaDverTainika.SetActive(false);
            svechi.SetActive(false);
        }
        else
        {
            // The collider stays active until both items are taken, so an emptied tainik no longer
            // responds to clicks.
            if (isSvechiNameste || isRunaNameste)
            {
                taikikCollider.SetActive(true);
            }
            else
            {
                taikikCollider.SetActive(false);
            }

            tainikKartina.SetActive(false);
            // Svechi show only behind the opened door, and only while they have not been taken.
            if (_isMGDone)
            {
                okritayaDverTainika.SetActive(true);
                zakritayaDverTainika.SetActive(false);

                if (isSvechiNameste)
                {
                    svechi.SetActive(true);
                }
                else
                {
                    svechi.SetActive(false);
                }
            }
            else
            {
                okritayaDverTainika.SetActive(false);
                zakritayaDverTainika.SetActive(true);
                svechi.SetActive(false);
            }
        }

        if (isKletkaOtkrito)
        {
            demon.SetActive(true);
        }
        else
        {
            demon.SetActive(false);
        }

        if (isHogActive)
        {
            hOGCollider.SetActive(true);
            hogParticles.SetActive(true);
        }
        else
        {
            hOGCollider.SetActive(false);
            hogParticles.SetActive(false);
        }
    }
    /// <summary>
    /// Saving here also keeps changes that were never saved on their own, such as the _isMGDone set
    /// in Start.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        SaveSceneStates();
    }
    /// <summary>
    /// On top of the base checks, input is refused while any of the three windows is in the middle
    /// of a transition.
    /// </summary>
    public override bool IsAllowOperation()
    {
        if (!base.IsAllowOperation())
        {
            return false;
        }

        if (windowKletka.isInProcess)
        {
            return false;
        }
        if (windowListok.isInProcess)
        {
            return false;
        }
        if (windowTainik.isInProcess)
        {
            return false;
        }

        return true;
    }
    protected override bool IsThereOpenedWindows()
    {
        if (windowKletka.isShow)
        {
            return true;
        }
        if (windowListok.isShow)
        {
            return true;
        }
        if (windowTainik.isShow)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Closes at most one window per call, checking kletka, listok and tainik in that order. It
    /// returns true when one was open, and the click handlers then stop, so a click that closes a
    /// window does nothing else.
    /// </summary>
    public override bool CloseOpenedWindows()
    {
        // close if window Open
        if (windowKletka.isShow)
        {
            HideKletkaWindow();
            return true;
        }
        if (windowListok.isShow)
        {
            HideListokWindow();
            return true;
        }
        if (windowTainik.isShow)
        {
            HideTainikWindow();
            return true;
        }

        return false;
    }
    public override void ClickBackButton()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        SwitchToScene("ww18");
    }
    public override void ClickBackground()
    {
        base.ClickBackground();
    }
    public override bool DragPredmetAndRemove(string name)
    {
        return base.DragPredmetAndRemove(name);
    }

    /// <summary>
    /// Leads to scene HOG8. As with the window hotspots, a click that only closes an open window
    /// stops here.
    /// </summary>
    public void ClickHOG()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }
        SwitchToScene("HOG8");
    }
    public void ClickDemon()
    {
        int r = UnityEngine.Random.Range(0, demonHints.Length);
        ShowHintCloseWindow(demonHints[r], null);
    }
    //kletka
    public void ClickKletkaWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }

        windowKletka.ShowWindow();
    }
    /// <summary>
    /// The hide helpers check IsAllowOperation again, so a window that is still animating is left
    /// open, while CloseOpenedWindows still returns true.
    /// </summary>
    private void HideKletkaWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowKletka.HideWindow();
    }
    /// <summary>
    /// Called by the kletka window when money is dropped; that window redraws itself afterwards.
    /// </summary>
    public void DengiNameste()
    {
        isMoneyPresent = true;
        SaveSceneStates();
    }
    /// <summary>
    /// Only saves the flag. Scene objects are refreshed later, when the kletka window's
    /// AfterBlueFire runs after its sound clip.
    /// </summary>
    public void VstavilVechnoePlamie()
    {
        isKletkaOtkrito = false;
        SaveSceneStates();
    }
    /// <summary>
    /// Last step of the kletka sequence. It adds journal page 48 and then plays the demon-death
    /// video.
    /// </summary>
    public void AfterBlueFire()
    {
        hudManager.AddJournalPage(48, true);

        // play demon die
        PlayVideoAndroid2();
    }
    /// <summary>
    /// Follows the PlayVideoAndroid pattern but leaves isFirstVideo false, so the shared finish
    /// goes to DemonDiePlayBackFinish.
    /// </summary>
    private void PlayVideoAndroid2()
    {
        BaseSceneManager.StopAudioSoundManager();
        isCustomOperation = true;
        AllowClick.allowClick = false;
        bool isVideoPLaying = VideoPlayer.PlayVideo("demon_alchnost_death.mp4");
        if (isVideoPLaying)
        {
            Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
        }
        else
        {
            PrepareAndroidVideoPlayBackFinish();
        }
    }
    /// <summary>
    /// Turns audio and input back on. Unlike the intro branch, it does not touch the fader.
    /// </summary>
    private void DemonDiePlayBackFinish()
    {
        BaseSceneManager.PlayAudioSoundManager();
        isCustomOperation = false;
        AllowClick.allowClick = true;
    }

    //listok
    public void ClickListokWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }

        windowListok.ShowWindow();
    }
    private void HideListokWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowListok.HideWindow();
    }
    // tainik
    public void ClickTainikWindow()
    {
        print("ddd");
        if (!IsAllowOperation())
        {
            return;
        }
        print("ddd");
        if (CloseOpenedWindows())
        {
            return;
        }
        print("ddd");

        // The window opens only after the minigame. Before that the click leads to MG8, and Start
        // records the result on return.
        if (!_isMGDone)
        {
            SwitchToScene("MG8");
            return;
        }
        print("ddd");

        windowTainik.ShowWindow();
    }
    private void HideTainikWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowTainik.HideWindow();
    }
    /// <summary>
    /// The flag is cleared and saved before the item is added. The callback then closes the window
    /// once both items are gone.
    /// </summary>
    public void VziatSvechi()
    {
        isSvechiNameste = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B27SvechiMaslyanie", "obj20_svecha", new PredmetAdder.CallBackMethod(AfterVziatPredmetiIzTainika));
    }
    /// <summary>
    /// Taking the runa also calls SetHOGCaseActive for case 8 and redraws at once, so the HOG
    /// hotspot and particles appear without a reload.
    /// </summary>
    public void VziatRuna()
    {
        isRunaNameste = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B6Runa8", "obj20_runa", new PredmetAdder.CallBackMethod(AfterVziatPredmetiIzTainika));

        GSManager.Instance.SetHOGCaseActive(8, 2);
        isHogActive = true;
        UpdateSceneObjectStates();
    }
    /// <summary>
    /// Runs after either item is added and closes the window only when both are taken. Example:
    /// runa taken while svechi remain, so the window stays open.
    /// </summary>
    void AfterVziatPredmetiIzTainika()
    {
        if (!isSvechiNameste && !isRunaNameste)
        {
            HideTainikWindow();
        }
    }
}
