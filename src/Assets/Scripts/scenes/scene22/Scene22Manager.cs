/*
 * Runs the interactive state of one scene as a set of booleans. LoadSceneStates reads them from
 * GSManager's per-scene StateList, SaveSceneStates writes them back after every change and in
 * OnDestroy, and UpdateSceneObjectStates turns them into active or inactive GameObjects. On the
 * first visit Start plays an intro video. Dropping "P_B22Zerkalo" runs the zerkalo animation and
 * then a second video, and both videos end in AndroidVideoPlayBackFinish, where isFirstVideo picks
 * the finish path. The three window components read this manager's public flags, call back into it
 * to hand out items, and use IsAllowOperation to gate input.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene22Manager : BaseSceneManager {

    /// <summary>
    /// True only between PlayVideoAndroid and its finish callback, which makes
    /// AndroidVideoPlayBackFinish run the intro branch; every other finish goes to
    /// DemonDiePlayBackFinish.
    /// </summary>
    private bool isFirstVideo = false;
    public GameObject demon;
    /// <summary>
    /// While true, redBack, demon, zerkaloDragHandler and tapDemon are shown and richag stays
    /// hidden whatever _isRichagPresent says.
    /// </summary>
    private bool isDemonPresent = false;
    //Объект - остальная комната
    public GameObject back;
    //Объект - задняя комната
    public GameObject redBack;
    public GameObject zerkaloDragHandler;
    //анимированный объект зеркала который нужно расположить
	public RotateMoveStepByStep zerkalo;
    public AudioClip vstavlyaem_zerkalo_v_opravu;
    public GameObject richag;
    public GameObject richagCollider;
    /// <summary>
    /// Only consulted once isDemonPresent is false.
    /// </summary>
    private bool _isRichagPresent;
    public AudioClip skidyvaem_pokryvalo;
    public RotateMoveStepByStep triapkaNaverxu;
    public RotateMoveStepByStep triapkaVnezy;
    public GameObject triapkaCollider;
    /// <summary>
    /// Until this is true, bochkaCollider stays off, so the bochka window can only be opened after
    /// ClickTriapka's animation has finished.
    /// </summary>
    private bool _isTriapkaVnizy = false;

    public RopePhysic lampa;
    public AudioClip pokachivaetsya_fonarik;
    
    /// <summary>
    /// Persisted so the intro video plays once per saved scene state, not on every load.
    /// </summary>
    private bool isRolikProigrovan = false;
    //Подсказки личности находящиеся под лампой
    public GameObject tapDemon;
    /// <summary>
    /// Must hold at least one entry: ClickDemon indexes it at Random.Range(0, Length), which gives
    /// 0 for an empty array and that index then fails.
    /// </summary>
    public string[] demonHintsList;
    public Scene22WindowBochka windowBochka;
    public GameObject bochkaCollider;
    public Scene22WindowListok windowListok;
    public Scene22WindowPolka windowPolka;
    public GameObject steklo;
    public GameObject redWine;
    public GameObject whiteWine;
    public GameObject polkaCollider;
    [HideInInspector]
    public bool isRunaPresent = true;
    [HideInInspector]
    public bool isStekloNameste;
    [HideInInspector]
    public bool isStekloVzial = false;
    [HideInInspector]
    public bool isRedWineNameste;
    [HideInInspector]
    public bool isWhiteWineNameste;
    //Переопределяем метод
    protected override void LoadSceneStates()
    {
        // A null result is treated as a first visit; LoadSceneStatesForMorf is given the state
        // before that check, so it receives null as well in that case.
        StateList sceneState = GSManager.Instance.GetSceneState(this.id);
        this.LoadSceneStatesForMorf(sceneState);
        // These defaults must match the fallbacks in the else branch, so that a fresh scene and a
        // save missing a key load the same way.
        if (sceneState==null)
        {
            isRunaPresent = true;
            isStekloNameste = true;
            isStekloVzial = false;
            isRedWineNameste = true;
            isWhiteWineNameste = true;

            isDemonPresent = true;
            _isRichagPresent = true;
            _isTriapkaVnizy = false;

            isRolikProigrovan = false;
        }
        else
        {
            // Each failed lookup falls back to its default and logs a message, so a saved state
            // that lacks a newer key still loads.
            if (!sceneState.TryGetBoolValue("isRunaPresent", out this.isRunaPresent))
            {
                this.isRunaPresent = true;
                print("isRunaPresent state missing");
            }
            if (!sceneState.TryGetBoolValue("isStekloNameste", out this.isStekloNameste))
            {
                this.isStekloNameste = true;
                print("isStekloNameste state missing");
            }
            if (!sceneState.TryGetBoolValue("isStekloVzial", out this.isStekloVzial))
            {
                this.isStekloVzial = false;
                print("isStekloVzial state missing");
            }
            if (!sceneState.TryGetBoolValue("isRedWineNameste", out this.isRedWineNameste))
            {
                this.isRedWineNameste = true;
                print("isRedWineNameste state missing");
            }
            // The key string here must be the same as the one written in SaveSceneStates,
            // otherwise the value falls back to true on every load.
            if (!sceneState.TryGetBoolValue("_isWhiteWineNameste", out this.isWhiteWineNameste))
            {
                this.isWhiteWineNameste = true;
                print("_isWhiteWineNameste state missing");
            }

            if (!sceneState.TryGetBoolValue("isDemonPresent", out this.isDemonPresent))
            {
                this.isDemonPresent = true;
                print("isDemonPresent state missing");
            }
            if (!sceneState.TryGetBoolValue("_isRichagPresent", out this._isRichagPresent))
            {
                this._isRichagPresent = true;
                print("_isRichagPresent state missing");
            }
            if (!sceneState.TryGetBoolValue("_isTriapkaVnizy", out this._isTriapkaVnizy))
            {
                this._isTriapkaVnizy = false;
                print("_isTriapkaVnizy state missing");
            }

            if (!sceneState.TryGetBoolValue("isRolikProigrovan", out this.isRolikProigrovan))
            {
                this.isRolikProigrovan = false;
                print("isRolikProigrovan state missing");
            }
        }
    }
    //Переопределяем метод
    protected override void Start()
    {
        base.Start();
        // Objects are placed from the loaded flags before the video decision, so the scene behind
        // the video already matches the saved state.
        this.UpdateSceneObjectStates();
        // The intro video plays only while isRolikProigrovan is false; later visits go straight to
        // SceneHideBlack.
        if (!isRolikProigrovan)
            this.PlayVideoAndroid();
        else
            SceneHideBlack();

    }

    private void PlayVideoAndroid()
    {
        // The flag is set and saved before the video starts, so leaving the scene during the video
        // does not replay it next time.
        isRolikProigrovan = true;
        SaveSceneStates();
        hudManager.AddJournalPage(new int[] { 40, 41 }, true);

        UpdateSceneObjectStates();
        StopAudioSoundManager();
        // Input stays locked until AndroidVideoPlayBackFinish resets these two values.
        isCustomOperation = true;
        AllowClick.allowClick = false;
        isFirstVideo = true;
        // When PlayVideo returns true, the finish is scheduled by name after
        // Constants.VIDEO_TIME_FOR_BLACK seconds; when it returns false, the finish runs at once
        // so that input is not left locked.
        if (VideoPlayer.PlayVideo("demon_gnev_start.mp4")) {
            Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
        } else {
            PrepareAndroidVideoPlayBackFinish();
        }
    }

    private void PrepareAndroidVideoPlayBackFinish()
    {
        // Invoke can only call methods without parameters, so this wrapper supplies the empty file
        // name; AndroidVideoPlayBackFinish does not read that argument.
        AndroidVideoPlayBackFinish(string.Empty);
    }

    public override void AndroidVideoPlayBackFinish(string videoFileName)
    {
        // The branch is chosen only by isFirstVideo, which PlayVideoAndroid2 never sets, so the
        // death video always ends in DemonDiePlayBackFinish.
        if (isFirstVideo) {
            isFirstVideo = false;
            SceneFaderBlack.Instance.SetHideState();
            AfterSceneFadeBlack();

            PlayAudioSoundManager();
            isCustomOperation = false;
            AllowClick.allowClick = true;
        } else {
            DemonDiePlayBackFinish();
        }
    }

    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
        // Covers a cutter animation that was left unfinished: isStekloNameste was already saved as
        // false but VziatSteklo never ran, so the item is given here, and isStekloVzial is saved
        // first so this happens only once.
        if (!isStekloNameste && !isStekloVzial)
        {
            isStekloVzial = true;
            SaveSceneStates();
            this.hudManager.AddPredmet("P_B22Steklo", "obj22_steklo");
        }
    }

    //Переопределяем метод
    protected override void SaveSceneStates()
    {
        // A new StateList is built on each save, so every key has to be added here or it
        // disappears from the saved state.
        StateList state = new StateList();
        state.Add("isMorfTaken",isMorfTaken);
        state.Add("isMorfVisible",isMorfVisible);
        
        state.Add("isRunaPresent", this.isRunaPresent);
        state.Add("isStekloNameste", this.isStekloNameste);
        state.Add("isStekloVzial", this.isStekloVzial);
        state.Add("isRedWineNameste", this.isRedWineNameste);
        state.Add("_isWhiteWineNameste", this.isWhiteWineNameste);

        state.Add("isDemonPresent", this.isDemonPresent);
        state.Add("_isRichagPresent", this._isRichagPresent);
        state.Add("_isTriapkaVnizy", this._isTriapkaVnizy);
        state.Add("isRolikProigrovan", this.isRolikProigrovan);
        GSManager.Instance.SetSceneState(this.id, state);
    }
    //Переопределяем метод
    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();
        // The polka collider goes off only when all three objects are gone; otherwise each object
        // follows its own flag, e.g. steklo cut and red wine taken leaves the collider on with
        // only whiteWine shown.
        if (!isStekloNameste && !isRedWineNameste && !isWhiteWineNameste)
        {
            this.steklo.SetActive(false);
            this.redWine.SetActive(false);
            this.whiteWine.SetActive(false);
            this.polkaCollider.SetActive(false);
        }
        else
        {
            this.polkaCollider.SetActive(true);
            if (this.isStekloNameste)
            {
                this.steklo.SetActive(true);
            }
            else
            {
                this.steklo.SetActive(false);
            }
            if (this.isRedWineNameste)
            {
                this.redWine.SetActive(true);
            }
            else
            {
                this.redWine.SetActive(false);
            }
            if (this.isWhiteWineNameste)
            {
                this.whiteWine.SetActive(true);
            }
            else
            {
                this.whiteWine.SetActive(false);
            }
        }

        // The demon layout replaces the whole back room, and richag is only offered once the demon
        // is gone.
        if (this.isDemonPresent)
        {
            this.back.SetActive(false);
            this.redBack.SetActive(true);
            this.demon.SetActive(true);
            this.richag.SetActive(false);
            this.richagCollider.SetActive(false);
            this.zerkaloDragHandler.SetActive(true);
            this.tapDemon.SetActive(true);
        }
        else
        {
            this.tapDemon.SetActive(false);
            this.back.SetActive(true);
            this.redBack.SetActive(false);
            this.demon.SetActive(false);
            this.zerkaloDragHandler.SetActive(false);
            if (this._isRichagPresent)
            {
                this.richag.SetActive(true);
                this.richagCollider.SetActive(true);
            }
            else
            {
                this.richag.SetActive(false);
                this.richagCollider.SetActive(false);
            }
        }
        // zerkalo is visible only while its animation runs in ZerkaloVstavleno; each refresh,
        // including the one after the death video, hides it again.
        this.zerkalo.gameObject.SetActive(false);

        // Once the triapka is down, the top version and its collider are hidden, and
        // bochkaCollider depends on whether runa is still there.
        if (_isTriapkaVnizy)
        {
            triapkaNaverxu.gameObject.SetActive(false);
            triapkaVnezy.gameObject.SetActive(true);
            triapkaCollider.SetActive(false);
            if (this.isRunaPresent)
            {
                bochkaCollider.SetActive(true);
            }
            else
            {
                bochkaCollider.SetActive(false);
            }
        }
        else
        {
            triapkaNaverxu.gameObject.SetActive(true);
            triapkaVnezy.gameObject.SetActive(false);
            triapkaCollider.SetActive(true);
            bochkaCollider.SetActive(false);
        }

     
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Saving after base.OnDestroy keeps the last flags even when the scene is left in the
        // middle of an animation.
        this.SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        // Any of the three windows still running its own process blocks every scene action that
        // checks this.
        if(!base.IsAllowOperation())
            return false;

        if (this.windowBochka.isInProcess)
            return false;

        if (this.windowListok.isInProcess)
            return false;

        if (this.windowPolka.isInProcess)
            return false;

        return true;
    }
    //Переопределяем метод
    protected override bool IsThereOpenedWindows() {
        if (this.windowBochka.isShow)
        {
            return true;
        }

        if (this.windowListok.isShow)
        {
            return true;
        }

        if (this.windowPolka.isShow)
        {
            return true;
        }

        return false;
    }

    //Переопределяем метод
    public override bool CloseOpenedWindows()
    {
        // At most one window is closed per call, checked in the order bochka, listok, polka. The
        // true result makes the calling click handler stop, even when the Hide method's own
        // IsAllowOperation check skipped the hide.
        if (this.windowBochka.isShow)
        {
            this.HideBochkaWindow();
            return true;
        }

        if (this.windowListok.isShow)
        {
            this.HideListokWindow();
            return true;
        }
        
        if (this.windowPolka.isShow)
        {
            this.HidePolkaWindow();
            return true;
        }

        return false;
    }

    //переопределяем метод
    public override void ClickBackButton()
    {
        this.SwitchToScene("ww19");
    }
    //переопределяем метод
    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    //переопределяем метод
    public override bool DragPredmetAndRemove(string name)
    {
        if (!this.IsAllowDragPredmet())
        {
            return false;
        }

        // Only "P_B22Zerkalo" is handled here, and it returns true without reaching the base
        // handler; every other name goes to base.
        if(name=="P_B22Zerkalo"){
            this.ZerkaloVstavleno();
            return true;
        }

        return base.DragPredmetAndRemove(name);
    }

    private void ZerkaloVstavleno()
    {
        // Cleared and saved before the animation, so leaving mid-animation reloads the scene with
        // the demon gone.
        this.isDemonPresent = false;
        SaveSceneStates();
        // zerkalo is made fully transparent before it is activated and animated.
        SetValueRecursively.SetAlpha(this.zerkalo.transform, 0, true);
        this.zerkalo.gameObject.SetActive(true);
		// The callback has to be set before StartCalculate so that AfterZerkaloAnim runs when the
		// animation completes.
		this.zerkalo.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterZerkaloAnim);
		this.zerkalo.StartCalculate();
        this.audio.PlayOneShot(this.vstavlyaem_zerkalo_v_opravu);
    }

    public void AfterZerkaloAnim()
    {
        print("play video demons_gnev_death");
        // Adds journal page 44 before the death video starts.
        hudManager.AddJournalPage(44, true);
        StopAudioSoundManager();
        PlayVideoAndroid2();
    }

    /// <summary>
    /// Same flow as PlayVideoAndroid, but isFirstVideo stays false, so its finish goes to
    /// DemonDiePlayBackFinish.
    /// </summary>
    private void PlayVideoAndroid2()
    {
        StopAudioSoundManager();
        isCustomOperation = true;
        AllowClick.allowClick = false;
        if (VideoPlayer.PlayVideo("demons_gnev_death.mp4")) {
            Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
        } else {
            PrepareAndroidVideoPlayBackFinish();
        }
    }

    private void DemonDiePlayBackFinish()
    {
        // This refresh applies the isDemonPresent change made in ZerkaloVstavleno: back shown,
        // demon and redBack hidden, and richag shown if _isRichagPresent is true.
        this.UpdateSceneObjectStates();

        PlayAudioSoundManager();
        isCustomOperation = false;
        AllowClick.allowClick = true;
    }

    public void ClickRichag()
    {
        // The flag is cleared and saved before the item is added, and the refresh then hides
        // richag and its collider.
        this._isRichagPresent = false;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B19Richag", "obj22_richag");
        GSManager.Instance.SetHOGCaseActive(7, 2);
        this.UpdateSceneObjectStates(); 
    }

    /// <summary>
    /// Like the other click handlers, a click while a window is open only closes that window.
    /// </summary>
    public void ClickTriapka()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        
        this.audio.PlayOneShot(this.skidyvaem_pokryvalo);
        // Kept true through the animation and cleared in AfterTriapkaAnim.
        this.isCustomOperation = true;
        // Only triapkaNaverxu gets a callback; triapkaVnezy starts from zero alpha and animates at
        // the same time with no callback of its own.
        this.triapkaNaverxu.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterTriapkaAnim);
        this.triapkaNaverxu.StartCalculate();
        SetValueRecursively.SetAlpha(this.triapkaVnezy.transform, 0, true);
        this.triapkaVnezy.gameObject.SetActive(true);
        this.triapkaVnezy.StartCalculate();
    }

    public void AfterTriapkaAnim()
    {
        // Set only after the animation ends; leaving the scene earlier keeps it false, so the top
        // triapka is shown again on return.
        this._isTriapkaVnizy = true;
        this.SaveSceneStates();
        this.UpdateSceneObjectStates();
        this.isCustomOperation = false;
    }


    public void ClickLampa()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }

        // Uses Play on the assigned clip rather than PlayOneShot, so a repeated click restarts the
        // sound instead of layering it.
        this.audio.clip = pokachivaetsya_fonarik;
        this.audio.Play();
        // Stopping first lets a click during a swing start the swing over.
        this.lampa.StopAnimate();
        this.lampa.StartAnimate();
    }


    public void ClickDemon()
    {
        // The integer overload of Random.Range excludes its maximum, so every index from 0 to
        // Length - 1 can come up.
        int rand = UnityEngine.Random.Range(0, this.demonHintsList.Length);
        this.ShowHintCloseWindow(this.demonHintsList[rand],null);
    }

    public void ClickBochkaWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }

        this.windowBochka.ShowWindow();
    }

    private void HideBochkaWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }

        this.windowBochka.HideWindow();
    }

    public void VziatRuna()
    {
        // Cleared and saved before AddPredmet; the callback then closes the bochka window once the
        // item has been added.
        this.isRunaPresent = false;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B6Runa3", "obj22_runa", new PredmetAdder.CallBackMethod(HideBochkaWindow));
        GSManager.Instance.SetHOGCaseActive(2, 1);
        GSManager.Instance.SetHOGCaseActive(4, 3);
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

    public void ClickPolkaWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }

        this.windowPolka.ShowWindow();
    }

    private void HidePolkaWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }

        this.windowPolka.HideWindow();
    }

    public void VziatRedWine()
    {
        // Like VziatWhiteWine, the flag is saved first, and AfterTakeButilka runs after the item
        // is added.
        this.isRedWineNameste = false;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B35VinoKrasnoe", "obj22_redwine", new PredmetAdder.CallBackMethod(AfterTakeButilka));
    }

    public void VziatWhiteWine()
    {
        this.isWhiteWineNameste = false;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B35VinoBeloe", "obj22_whitewine", new PredmetAdder.CallBackMethod(AfterTakeButilka));
    }

    /// <summary>
    /// Only marks the glass as cut; the steklo item is handed out later by VziatSteklo or by
    /// AfterSceneFadeBlack.
    /// </summary>
    public void VstavilSteklorez()
    {
        this.isStekloNameste = false;
        this.SaveSceneStates();
        print("777777");
    }

    public void VziatSteklo()
    {
        print("8888");
        this.isStekloVzial = true;
        this.SaveSceneStates();
        this.hudManager.AddPredmet("P_B22Steklo", "obj22_steklo");
    }

    public void AfterTakeButilka()
    {
        // The polka window closes only when both bottles are taken; after one bottle the other is
        // still clickable, so the window stays open.
        if (!isRedWineNameste && !isWhiteWineNameste)
            HidePolkaWindow();
    }
}
