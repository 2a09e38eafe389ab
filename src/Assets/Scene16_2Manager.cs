/*
 * Controls scene 16_2: a well, a HOG entry and the door to scene 16, plus two child windows. Its
 * own flags for the rope, first well visit and angel journal page are loaded, saved and turned
 * into objects as in the other managers. The door and HOG states are read fresh from GSManager on
 * every load and never saved here. Dropping "P_B16-2Verevka" puts the rope in place and opens map
 * level ww17. After that, clicking the well leads to ww17; before that, a first click opens the
 * well window and later clicks show a hint.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene16_2Manager : BaseSceneManager
{
    private bool isDverScene16Open;

    public GameObject dver16Open;

    public GameObject dver16Close;

    public GameObject hOGCollider;

    public GameObject hogParticles;

    private bool isHogActive;

    private bool isAngelShowed;

    public Scene16_2WindowKalodec windowKalodec;

    /// <summary>
    /// Public and hidden in the inspector. It is set only by VstavlenVerevka and loaded from saved
    /// state.
    /// </summary>
    [HideInInspector]
    public bool isVerevkaNameste;

    public GameObject verevka;

    public GameObject svet_kalodca;

    private bool isKalodecWindowShowedFirstTime;

    public Scene16_2WindowListok windowListok;

    protected override void LoadSceneStates()
    {
        StateList sceneState = GSManager.Instance.GetSceneState(this.id);
        base.LoadSceneStatesForMorf(sceneState);
        if (sceneState == null)
        {
            this.isVerevkaNameste = false;
            this.isKalodecWindowShowedFirstTime = false;
            this.isAngelShowed = false;
        }
        else
        {
            if (!sceneState.TryGetBoolValue("isVerevkaNameste", out this.isVerevkaNameste))
            {
                this.isVerevkaNameste = false;
                print("isVerevkaNameste state missing");
            }
            if (!sceneState.TryGetBoolValue("isKalodecWindowShowedFirstTime", out this.isKalodecWindowShowedFirstTime))
            {
                this.isKalodecWindowShowedFirstTime = false;
                print("isKalodecWindowShowedFirstTime state missing");
            }
            if (!sceneState.TryGetBoolValue("isAngelShowed", out this.isAngelShowed))
            {
                this.isAngelShowed = false;
                print("isAngelShowed state missing");
            }
        }
        // Read after the saved flags and outside the null check, so both always reflect
        // GSManager's current values.
        this.isDverScene16Open = GSManager.Instance.GetScene16DverOpen();
        this.isHogActive = GSManager.Instance.GetHOGHaseActiveCase(2);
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
        // Adds journal page 31 only on the first fade-in. The flag is saved first so the page is
        // not added twice.
        if (!this.isAngelShowed)
        {
            this.isAngelShowed = true;
            this.SaveSceneStates();
            this.hudManager.AddJournalPage(31, false);
        }
    }

    protected override void SaveSceneStates()
    {
        StateList stateList = new StateList();
        stateList.Add("isMorfTaken", this.isMorfTaken);
        stateList.Add("isMorfVisible", this.isMorfVisible);
        stateList.Add("isVerevkaNameste", this.isVerevkaNameste);
        stateList.Add("isKalodecWindowShowedFirstTime", this.isKalodecWindowShowedFirstTime);
        stateList.Add("isAngelShowed", this.isAngelShowed);
        GSManager.Instance.SetSceneState(this.id, stateList);
    }

    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();
        if (this.isVerevkaNameste)
        {
            this.verevka.gameObject.SetActive(true);
            this.svet_kalodca.SetActive(true);
        }
        else
        {
            this.verevka.gameObject.SetActive(false);
            this.svet_kalodca.SetActive(false);
        }
        // The HOG collider and its particles are shown or hidden together, so the entry can never
        // be clickable without its effect, or the reverse.
        if (this.isHogActive)
        {
            this.hOGCollider.SetActive(true);
            this.hogParticles.SetActive(true);
        }
        else
        {
            this.hOGCollider.SetActive(false);
            this.hogParticles.SetActive(false);
        }
        if (this.isDverScene16Open)
        {
            this.dver16Open.SetActive(true);
            this.dver16Close.SetActive(false);
        }
        else
        {
            this.dver16Open.SetActive(false);
            this.dver16Close.SetActive(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        this.SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        return base.IsAllowOperation() && !this.windowKalodec.isInProcess && !this.windowListok.isInProcess;
    }

    protected override bool IsThereOpenedWindows()
    {
        return this.windowKalodec.isShow || this.windowListok.isShow;
    }

    /// <summary>
    /// Closes at most one window per call, the well window first. Callers stop when this returns
    /// true.
    /// </summary>
    public override bool CloseOpenedWindows()
    {
        if (this.windowKalodec.isShow)
        {
            this.HideKalodecWindow();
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
        this.SwitchToScene("ww7");
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    public override bool DragPredmetAndRemove(string name)
    {
        if (!this.IsAllowDragPredmet())
        {
            return false;
        }
        // Only this item name is handled here. Every other name goes to the base class.
        if (name == "P_B16-2Verevka")
        {
            this.VstavlenVerevka();
            return true;
        }
        return base.DragPredmetAndRemove(name);
    }

    public void ClickGoTo16()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        this.SwitchToScene("ww16", 150f, new Vector2(-150f, 0f));
    }

    public void ClickHOG()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        this.SwitchToScene("HOG2");
    }

    public void ClickKalodec()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }
        // Three cases: with the rope in place the well leads to ww17; after the first visit it
        // shows a hint; otherwise the flag is saved and the well window opens for the first and
        // only time.
        if (this.isVerevkaNameste)
        {
            this.SwitchToScene("ww17");
        }
        else if (this.isKalodecWindowShowedFirstTime)
        {
            this.ShowHintCloseWindow("scene16_2_well", null);
        }
        else
        {
            this.isKalodecWindowShowedFirstTime = true;
            this.SaveSceneStates();
            this.windowKalodec.ShowWindow();
        }
    }

    private void HideKalodecWindow()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        this.windowKalodec.HideWindow();
    }

    private void VstavlenVerevka()
    {
        // The flag is saved before the map level opens and the scene redraws, which shows verevka
        // and svet_kalodca. The hint then always appears.
        this.isVerevkaNameste = true;
        this.SaveSceneStates();
        this.hudManager.OpenMapLevel("ww17");
        this.UpdateSceneObjectStates();
        this.ShowHintAlways("scene16_2_putverevka", null);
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
}
