/*
 * Scene manager for a scene that persists only the morph keys and has a single listok window.
 * Start always calls SceneHideBlack with no video. Navigation goes to "ww10", "ww25" or "ww26",
 * and every action is gated by IsAllowOperation, which also blocks input while the window is busy.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene23Manager : BaseSceneManager {

    public Scene23WindowListok windowListok;

    //Переопределяем метод
    protected override void LoadSceneStates()
    {
        StateList sceneState = GSManager.Instance.GetSceneState(this.id);
        this.LoadSceneStatesForMorf(sceneState);
        // Both branches are empty; the only state restored is what LoadSceneStatesForMorf reads.
        if (sceneState==null)
        {
            
        }
        else
        {
            
        }
    }
    //Переопределяем метод
    protected override void Start()
    {
        base.Start();
        this.UpdateSceneObjectStates();
        SceneHideBlack();
    }

    //Переопределяем метод
    protected override void SaveSceneStates()
    {
        // A new StateList with only the two morph keys replaces the saved scene state each time.
        StateList state = new StateList();
        state.Add("isMorfTaken",isMorfTaken);
        state.Add("isMorfVisible",isMorfVisible);
        
        GSManager.Instance.SetSceneState(this.id, state);
    }
    //Переопределяем метод
    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        this.SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        if(!base.IsAllowOperation())
            return false;

        // Input is blocked while the listok window is still running its own process.
        if (this.windowListok.isInProcess)
            return false;

        return true;
    }

    //Переопределяем метод
    protected override bool IsThereOpenedWindows() {
        if (this.windowListok.isShow)
        {
            return true;
        }

        return false;
    }

    //Переопределяем метод
    public override bool CloseOpenedWindows()
    {
        // Returns true after asking the window to hide, so the calling click handler stops there.
        if (this.windowListok.isShow)
        {
            this.HideListokWindow();
            return true;
        }

        return false;
    }

    //переопределяем метод
    public override void ClickBackButton()
    {
        // Unlike ClickGoTo25 and ClickGoTo26, the back button does not close an open window before
        // switching scenes.
        if (!this.IsAllowOperation())
        {
            return;
        }

        this.SwitchToScene("ww10");
    }
    //переопределяем метод
    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    public void ClickGoTo25()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        // With the window open, the first click only closes it; a second click switches to "ww25".
        if (this.CloseOpenedWindows())
        {
            return;
        }

        this.SwitchToScene("ww25");
    }

    public void ClickGoTo26()
    {
        if (!this.IsAllowOperation())
        {
            return;
        }
        if (this.CloseOpenedWindows())
        {
            return;
        }

        this.SwitchToScene("ww26");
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
