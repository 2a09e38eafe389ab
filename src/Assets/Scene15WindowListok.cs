/// <summary>
/// Plain scene 15 window with no objects of its own. Show and hide are gated by the manager's
/// IsAllowOperation. Drawing activates target and back and refreshes the manager's scene objects. A
/// finished fade-out deactivates target, and every dropped item is refused.
/// </summary>
public class Scene15WindowListok : SceneWindow
{
    public Scene15Manager sceneManager;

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
        return true;
    }

    public override void DrawObjectByState()
    {
        this.target.gameObject.SetActive(true);
        this.back.SetActive(true);
        this.sceneManager.UpdateSceneObjectStates();
    }

    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);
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
        // Always false, so no item is consumed while this window is the drop target.
        return false;
    }
}
