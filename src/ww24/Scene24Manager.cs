/*
 * Runs scene ww24. It restores the puzzle flags from GSManager, applies them to the scene objects,
 * sends clicks to six detail windows and plays two full-screen videos. Each window's drag or click
 * handler calls a setter here, which changes one flag and saves the whole state at once. The
 * window then calls UpdateSceneObjectStates through DrawObjectByState so the room matches. Input
 * is gated by IsAllowOperation, which refuses while any window reports isInProcess. The HOG and
 * window click handlers first close an already open window instead of acting. The opening video is
 * skipped once isRolikProigrovan has been saved.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]//註冊Audio元件
public class Scene24Manager : BaseSceneManager
{
    /// <summary>
    /// Tells AndroidVideoPlayBackFinish which video ended. It is true only from PlayVideoAndroid
    /// until the first finish call, so any later finish is treated as the end of the demon death
    /// video.
    /// </summary>
    private bool isFirstVideo;
    
    public GameObject demon;
    
    public GameObject hOGCollider;
    public GameObject hogParticles;
    /// <summary>
    /// Read from GSManager in LoadSceneStates rather than from this scene's StateList, and not
    /// written by SaveSceneStates.
    /// </summary>
    private bool isHogActive;
    
    /// <summary>
    /// Hint texts that ClickDemon picks from at random; the array must hold at least one entry, or
    /// the indexing there fails.
    /// </summary>
    public string[] demonHintsList;
    public GameObject demonHintCollider;

    public Scene24WindowKlyuch windowKlyuch;
    public Scene24WindowListok windowListok;
    public Scene24WindowMagnitafon windowMagnitafon;
    /// <summary>
    /// The HideInInspector flags below are puzzle progress. The windows read them directly, and
    /// LoadSceneStates and SaveSceneStates persist them under keys spelled exactly as the field
    /// names.
    /// </summary>
    [HideInInspector] public bool isMagnitafonPresent;
    public GameObject magnitafon;
    public GameObject magnitafonCollider;
    public Scene24WindowOkno windowOkno;
    [HideInInspector] public bool isOknoOtkrito;
    public RotateMoveStepByStep oknoOpen;
    public RotateMoveStepByStep oknoClose;
    public GameObject oknoRuchag;
    [HideInInspector] public bool isShlangOknaPresent;
    public Scene24WindowTumba windowTumba;
    public GameObject tumbaCollider;
    /// <summary>
    /// The true initialisers here match the defaults LoadSceneStates applies when no state or key
    /// exists.
    /// </summary>
    [HideInInspector] public bool isKasetaVTumbePresent = true;
    [HideInInspector] public bool isTumbaOpen;
    public GameObject tumbaOpen;
    public GameObject tumbaClose;
    public Scene24WindowTv windowTv;
    [HideInInspector] public bool isAtveorkaPresent = true;
    [HideInInspector] public bool isTVRazbit;
    public GameObject tvShum;
    public GameObject razbiti_tv;
    public GameObject tvCollider;
    
    public ParticleSystem ps;
    /// <summary>
    /// Set and saved before the opening video starts, so Start skips the video on later visits.
    /// </summary>
    private bool isRolikProigrovan;

    /// <summary>
    /// Fills the flags from the StateList saved for this scene id. With no saved state, every flag
    /// takes its starting value. With a saved state, a missing key falls back to that same value
    /// and is logged, so a partial state still loads.
    /// </summary>
    protected override void LoadSceneStates()
    {
        StateList state=GSManager.Instance.GetSceneState(id);
        // The morf flags are restored before the null check, so this helper also receives null
        // when nothing is saved.
        LoadSceneStatesForMorf(state);
        
        if(state==null)
        {
            isTumbaOpen=false;
            isKasetaVTumbePresent=true;
            isOknoOtkrito=false;
            isShlangOknaPresent=false;
            isMagnitafonPresent=false;
            isTVRazbit=false;
            isAtveorkaPresent=true;
            isRolikProigrovan=false;
        }
        else
        {
            if(!state.TryGetBoolValue("isTumbaOpen",out isTumbaOpen))
            {
                isTumbaOpen=false;
                print("isTumbaOpen state missing");
            }
            if(!state.TryGetBoolValue("isKasetaVTumbePresent",out isKasetaVTumbePresent))
            {
                isKasetaVTumbePresent=true;
                print("isKasetaVTumbePresent state missing");
            }
            if(!state.TryGetBoolValue("isOknoOtkrito",out isOknoOtkrito))
            {
                isOknoOtkrito=false;
                print("isOknoOtkrito state missing");
            }
            if(!state.TryGetBoolValue("isShlangOknaPresent",out isShlangOknaPresent))
            {
                isShlangOknaPresent=false;
                print("isShlangOknaPresent state missing");
            }
            if(!state.TryGetBoolValue("isMagnitafonPresent",out isMagnitafonPresent))
            {
                isMagnitafonPresent=false;
                print("isMagnitafonPresent state missing");
            }
            if(!state.TryGetBoolValue("isTVRazbit",out isTVRazbit))
            {
                isTVRazbit=false;
                print("isTVRazbit state missing");
            }
            if(!state.TryGetBoolValue("isAtveorkaPresent",out isAtveorkaPresent))
            {
                isAtveorkaPresent=true;
                print("isAtveorkaPresent state missing");
            }
            if(!state.TryGetBoolValue("isRolikProigrovan",out isRolikProigrovan))
            {
                isRolikProigrovan=false;
                print("isRolikProigrovan state missing");
            }
        }
        
        // HOG case 9 decides whether hOGCollider and hogParticles show. It is queried again on
        // every load.
        isHogActive=GSManager.Instance.GetHOGHaseActiveCase(9);
    }
        
	/// <summary>
	/// Object states are applied before the choice of video, so the room is already correct behind
	/// the black fader either way. When the video has already been seen, the scene simply fades in
	/// through SceneHideBlack.
	/// </summary>
	protected override void Start ()
    {	
		base.Start();
        
        UpdateSceneObjectStates();
        
        if (!isRolikProigrovan)
        {
            PlayVideoAndroid();
        }
        else
        {
            SceneHideBlack();
        }
	}
    
    void PlayVideoAndroid()
    {
        // Journal pages 50 and 51 are added as soon as the intro starts.
        hudManager.AddJournalPage(new int[]{50,51},true);
        
        // Saved before playback, so leaving the scene mid-video does not replay the intro.
        isRolikProigrovan=true;
        SaveSceneStates();
        
        BaseSceneManager.StopAudioSoundManager();
        
        // isCustomOperation and AllowClick.allowClick stay blocked until
        // AndroidVideoPlayBackFinish restores them.
        isCustomOperation=true;
        
        AllowClick.allowClick=false;
        isFirstVideo=true;
        // If PlayVideo returns false, the else branch below runs the finish handler at once, so
        // input is not left disabled.
        bool isSuccess=VideoPlayer.PlayVideo("demon_leni_start.mp4");         
        if(isSuccess)//Если видео проигрывается на устройстве, маскирующий прямоугольник отображается после фиксированной задержки
        {
            Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
        }
        else
        {
            PrepareAndroidVideoPlayBackFinish();
        }
    }
    /// <summary>
    /// Invoke calls methods by name without arguments, so this wrapper passes an empty file name to
    /// AndroidVideoPlayBackFinish, which does not read that argument.
    /// </summary>
    void PrepareAndroidVideoPlayBackFinish()
    {
        AndroidVideoPlayBackFinish(string.Empty);
    }
    /// <summary>
    /// Handles the end of either video. Example: Start calls PlayVideoAndroid, which sets
    /// isFirstVideo, and the first finish clears the flag, hides the fader and restores audio and
    /// clicks. After the kaseta step, PlayVideoAndroid2 leaves the flag false, so the second finish
    /// takes the else branch.
    /// </summary>
    public override void AndroidVideoPlayBackFinish(string videoFileName)
    {
        if(isFirstVideo)
        {
            isFirstVideo=false;
        
            SceneFaderBlack.Instance.SetHideState();
            AfterSceneFadeBlack();
            
            BaseSceneManager.PlayAudioSoundManager();
            
            isCustomOperation=false;
        
            AllowClick.allowClick=true;
        }
        else
        {
            DemonDiePlayBackFinish();
        }
    }
    
    /// <summary>
    /// Builds a fresh StateList on each call, so every persisted flag must be added here. Each key
    /// must match the one read in LoadSceneStates, or that value resets to its default on the next
    /// load.
    /// </summary>
    protected override void SaveSceneStates()
    {
        StateList state=new StateList();
        
        state.Add("isMorfTaken",isMorfTaken);
        state.Add("isMorfVisible",isMorfVisible);
        
        state.Add("isTumbaOpen",isTumbaOpen);
        state.Add("isKasetaVTumbePresent",isKasetaVTumbePresent);
        state.Add("isOknoOtkrito",isOknoOtkrito);
        state.Add("isShlangOknaPresent",isShlangOknaPresent);
        state.Add("isMagnitafonPresent",isMagnitafonPresent);
        state.Add("isTVRazbit",isTVRazbit);
        state.Add("isAtveorkaPresent",isAtveorkaPresent);
        
        state.Add("isRolikProigrovan",isRolikProigrovan);
        GSManager.Instance.SetSceneState(id,state);
    }
    
    /// <summary>
    /// Derives the visibility of the scene objects purely from the flags. Calling it again changes
    /// nothing, which is why the windows can call it after every change.
    /// </summary>
    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();
        
        // While the kaseta is inside, isTumbaOpen picks the closed or open tumba. Once the kaseta
        // is taken, the tumba is forced open and its collider is turned off, whatever isTumbaOpen
        // says.
        if(isKasetaVTumbePresent)
        {
            tumbaCollider.SetActive(true);
            if(isTumbaOpen)
            {
                tumbaClose.SetActive(false);
                tumbaOpen.SetActive(true);
            }
            else
            {
                tumbaClose.SetActive(true);
                tumbaOpen.SetActive(false);
            }
        }
        else
        {
            tumbaClose.SetActive(false);
            tumbaOpen.SetActive(true);
            tumbaCollider.SetActive(false);
        }
        
        if(isOknoOtkrito)
        {
            oknoClose.gameObject.SetActive(false);
            oknoOpen.gameObject.SetActive(true);
        }
        else
        {
            oknoClose.gameObject.SetActive(true);
            oknoOpen.gameObject.SetActive(false);
        }
        
        if(isMagnitafonPresent)
        {
            magnitafon.SetActive(true);
        }
        else
        {
            magnitafon.SetActive(false);
        }
        
        // Broken TV: particles emit and magnitafonCollider goes off. tvCollider is on only while
        // the atveorka is still present; for example, isTVRazbit true and isAtveorkaPresent false
        // turn tvCollider off.
        if(isTVRazbit)
        {
            ps.enableEmission=true;
            magnitafonCollider.SetActive(false);
            tvShum.SetActive(false);
            razbiti_tv.SetActive(true);
            if(isAtveorkaPresent)
            {
                tvCollider.SetActive(true);
            }
            else
            {
                tvCollider.SetActive(false);
            }
        }
        else
        {
            magnitafonCollider.SetActive(true);
            tvShum.SetActive(true);
            razbiti_tv.SetActive(false);
            tvCollider.SetActive(false);
            ps.enableEmission=false;
        }
        
        // The demon and its hint collider exist only until the TV is broken.
        if(isTVRazbit)
        {
            demon.SetActive(false);
            demonHintCollider.SetActive(false);
        }
        else
        {
            demon.SetActive(true);
            demonHintCollider.SetActive(true);
        }
        
        if(isHogActive)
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
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        SaveSceneStates();
    }
    
    /// <summary>
    /// Refuses when the base refuses or when any of the six windows reports isInProcess. One
    /// window's animation therefore blocks clicks on all the others and on the scene.
    /// </summary>
    public override bool IsAllowOperation()
    {
        if(!base.IsAllowOperation())
        {
            return false;
        }
        
        if(windowKlyuch.isInProcess)
        {
            return false;
        }
        if(windowListok.isInProcess)
        {
            return false;
        }
        if(windowMagnitafon.isInProcess)
        {
            return false;
        }
        if(windowOkno.isInProcess)
        {
            return false;
        }
        if(windowTumba.isInProcess)
        {
            return false;
        }
        if(windowTv.isInProcess)
        {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// True if any window is showing; the windows are checked in the same order as in
    /// CloseOpenedWindows.
    /// </summary>
    protected override bool IsThereOpenedWindows()
    {
        if (windowKlyuch.isShow)
        {
            return true;
        }
        if (windowListok.isShow)
        {
            return true;
        }
        if (windowMagnitafon.isShow)
        {
            return true;
        }
        if (windowOkno.isShow)
        {
            return true;
        }
        if (windowTumba.isShow)
        {
            return true;
        }
        if (windowTv.isShow)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Closes only the first showing window, in the order Klyuch, Listok, Magnitafon, Okno, Tumba,
    /// Tv. It returns true, which the click handlers treat as the click being used up. True is
    /// returned even when the Hide helper's IsAllowOperation gate declines.
    /// </summary>
    public override bool CloseOpenedWindows()
    {
        if (windowKlyuch.isShow)
        {
            HideKlyuchWindow();
            return true;
        }
        if (windowListok.isShow)
        {
            HideListokWindow();
            return true;
        }
        if (windowMagnitafon.isShow)
        {
            HideMagnitafonWindow();
            return true;
        }
        if (windowOkno.isShow)
        {
            HideOknoWindow();
            return true;
        }
        if (windowTumba.isShow)
        {
            HideTumbaWindow();
            return true;
        }
        if (windowTv.isShow)
        {
            HideTvWindow();
            return true;
        }
        return false;
    }
    
    public override void ClickBackButton()
    {
        if(!IsAllowOperation())//Выполнить только операции, только когда можно нажимать на кнопку.
        {
            return;
        }
        
        // The back button leads to scene ww26.
        SwitchToScene("ww26");
    }
    public override void ClickBackground()
    {
        base.ClickBackground();
    }
    public override bool DragPredmetAndRemove(string name)
    {
        if(!IsAllowDragPredmet())//Проверка диалогового окна,Прогресс анимации,Скрыть малюсенькое сообщение подсказки
        {
            return false;
        }
        return base.DragPredmetAndRemove(name);
    }
    public void ClickHOG()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        if (CloseOpenedWindows())
        {
            return;
        }
        
        SwitchToScene("HOG9");
    }
    public void ClickDemon()
    {
        // Random.Range with int arguments excludes the upper bound, so with 3 hints the index is
        // 0, 1 or 2.
        int hintNum=Random.Range(0,demonHintsList.Length);
        ShowHintCloseWindow(demonHintsList[hintNum],null);
    }
    public void ClickKlyuchWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        if (CloseOpenedWindows())
        {
            return;
        }
        
        // The fade callback is set on every open, so AfterKluchWindowFade follows this window's
        // fades from then on.
        windowKlyuch.callBackAfterFadeAnimated=AfterKluchWindowFade;
        windowKlyuch.ShowWindow();
    }
    void HideKlyuchWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        windowKlyuch.HideWindow();
    }
    /// <summary>
    /// Ignores the fade direction: whenever isShlangOknaPresent is true it leaves for ww32. This is
    /// how attaching the shlang in the Klyuch window ends in a scene change.
    /// </summary>
    void AfterKluchWindowFade(bool isFadeStartToEnd)
    {
        if(isShlangOknaPresent)
        {
            SwitchToScene("ww32");
        }
    }
    public void ClickListokWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        if (CloseOpenedWindows())
        {
            return;
        }
        
        windowListok.ShowWindow();
    }
    void HideListokWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        windowListok.HideWindow();
    }
    public void ClickMagnitafonWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        if (CloseOpenedWindows())
        {
            return;
        }
        
        windowMagnitafon.ShowWindow();
    }
    void HideMagnitafonWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        windowMagnitafon.HideWindow();
    }
    /// <summary>
    /// Each of these setters is called by a window. It changes one flag and saves the full state
    /// straight away, so progress is kept even if the scene is destroyed mid-animation.
    /// </summary>
    public void MagnitafonVstavlen()
    {
        isMagnitafonPresent=true;
        SaveSceneStates();
    }
    public void TVRazbit()
    {
        isTVRazbit=true;
        SaveSceneStates();
    }
    
    /// <summary>
    /// Called by the Magnitafon window once the kaseta animation ends.
    /// </summary>
    public void StartDemonDiveVideo()
    {
        PlayVideoAndroid2();
    }
    /// <summary>
    /// Mirrors PlayVideoAndroid without saving a flag or adding journal pages. isFirstVideo stays
    /// false, so the finish handler routes to DemonDiePlayBackFinish.
    /// </summary>
    void PlayVideoAndroid2()
    {
        BaseSceneManager.StopAudioSoundManager();
        
        isCustomOperation=true;
        AllowClick.allowClick=false;
        
        bool isSuccess=VideoPlayer.PlayVideo("demon_leni_death.mp4");         
        if(isSuccess)
        {
            Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
        }
        else
        {
            PrepareAndroidVideoPlayBackFinish();
        }
    }
    /// <summary>
    /// Undoes only what PlayVideoAndroid2 blocked. Unlike the intro finish, it leaves the black
    /// fader alone.
    /// </summary>
    void DemonDiePlayBackFinish()
    {
        BaseSceneManager.PlayAudioSoundManager();
        
        isCustomOperation=false;
    
        AllowClick.allowClick=true;
    }
    
    public void ClickOknoWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        if (CloseOpenedWindows())
        {
            return;
        }
        
        // Three outcomes. If the okno is closed, windowOkno opens with AfterOknoFadeWindow as its
        // fade callback. If it is open and isShlangOknaPresent is true, the scene switches to
        // ww32. If it is open without the shlang, the Klyuch window opens instead.
        if(isOknoOtkrito)
        {
            if(isShlangOknaPresent)
            {
                SwitchToScene("ww32",150f,new Vector2(150f,50f));
            }
            else
            {
                // The nested call repeats the IsAllowOperation and CloseOpenedWindows checks; both
                // pass again, since nothing changed in between.
                ClickKlyuchWindow();
            }
        }
        else
        {
            windowOkno.callBackAfterFadeAnimated=AfterOknoFadeWindow;
            windowOkno.ShowWindow();
        }
    }
    void HideOknoWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        windowOkno.HideWindow();
    }
    
    /// <summary>
    /// Called by the Okno window when its ruchka animation ends.
    /// </summary>
    public void ShowRuchkaNaOkne()
    {
        oknoRuchag.SetActive(true);
    }
    /// <summary>
    /// Runs after a windowOkno fade and acts only once VstavilOknoRuchka has set isOknoOtkrito. It
    /// makes oknoOpen fully transparent, shows it and starts the open and close animations
    /// together. isCustomOperation stays set until oknoOpen reports it is done.
    /// </summary>
    void AfterOknoFadeWindow(bool isFadeStartToEnd)
    {
        if(isOknoOtkrito)
        {
            SetValueRecursively.SetAlpha(oknoOpen.transform,0f,true);
            oknoOpen.gameObject.SetActive(true);
            
            oknoOpen.callBack=AfterOknoOpenAnim;
            oknoOpen.StartCalculate();
            oknoClose.StartCalculate();
            
            isCustomOperation=true;
        }
    }
    /// <summary>
    /// Reapplying the flags hides oknoClose and leaves oknoOpen active, which settles the room in
    /// its open layout.
    /// </summary>
    void AfterOknoOpenAnim()
    {
        isCustomOperation=false;
        
        UpdateSceneObjectStates();
    }
    public void VstavilOknoRuchka()
    {
        isOknoOtkrito=true;
        SaveSceneStates();
    }
    public void VstavilShlang()
    {
        isShlangOknaPresent=true;
        SaveSceneStates();
    }
    public void ClickTumbaWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        if (CloseOpenedWindows())
        {
            return;
        }
        
        windowTumba.ShowWindow();
    }
    void HideTumbaWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        windowTumba.HideWindow();
    }
    
    public void TubmaOtkrit()
    {
        isTumbaOpen=true;
        SaveSceneStates();
    }
    public void VziatKasetaIzTumbi()
    {
        // The flag is cleared and saved before the item reaches the HUD. HideTumbaWindow is passed
        // to AddPredmet as its callback.
        isKasetaVTumbePresent=false;
        SaveSceneStates();
        
        hudManager.AddPredmet("P_B27Videokfsseta","obj24_kaseta",HideTumbaWindow);
    }
    
    public void ClickTvWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        if (CloseOpenedWindows())
        {
            return;
        }
        
        windowTv.ShowWindow();
    }
    void HideTvWindow()
    {
        if(!IsAllowOperation())
        {
            return;
        }
        
        windowTv.HideWindow();
    }
    public void VziatAtveorka()
    {
        isAtveorkaPresent=false;
        SaveSceneStates();
        
        hudManager.AddPredmet("P_B36Otvertka","obj24_otveorka",HideTvWindow);
        
        
        // Besides handing over the atveorka, this marks HOG cases 10 and 11 active in GSManager
        // with value 1.
        GSManager.Instance.SetHOGCaseActive(10,1);
        GSManager.Instance.SetHOGCaseActive(11,1);
    }
}
