/*
 * Scene 15 refrigerator window that shows chesnok and key while the manager's flags say they are
 * still there. Clicking one calls the manager's Vziat method, which clears the flag, saves and
 * adds the item, and then redraws so it disappears. Show, hide and clicks are refused while the
 * manager disallows operations, and every dropped item is refused.
 */
using UnityEngine;

public class Scene15WindowXaladilnik : SceneWindow
{
    public Scene15Manager sceneManager;

    public GameObject chesnok;

    public GameObject chesnokCollider;

    public GameObject key;

    public GameObject keyCollider;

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
        // Each object is shown together with its collider, so a taken item can be neither seen nor
        // clicked.
        if (this.sceneManager.isChesnikPresent)
        {
            this.chesnok.SetActive(true);
            this.chesnokCollider.SetActive(true);
        }
        else
        {
            this.chesnok.SetActive(false);
            this.chesnokCollider.SetActive(false);
        }
        if (this.sceneManager.isKeyPresent)
        {
            this.key.SetActive(true);
            this.keyCollider.SetActive(true);
        }
        else
        {
            this.key.SetActive(false);
            this.keyCollider.SetActive(false);
        }
        // Also refreshes the manager's scene objects after redrawing the window contents.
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
        return false;
    }

    public void ClickChesnok()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return;
        }
        this.sceneManager.VziatChesnik();
        this.DrawObjectByState();
    }

    public void Clickkey()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return;
        }
        this.sceneManager.VziatKey();
        this.DrawObjectByState();
    }
}
