/*
 * Runs the tainik pop-up in scene 20, which holds two items, svechi and runa. Each item and its
 * collider show only while the matching Scene20Manager flag says it is in place. A click asks the
 * manager to take the item, which clears and saves the flag and adds it to the HUD, and then the
 * window redraws. The manager closes the window once both items are taken.
 */
using UnityEngine;

public class Scene20WindowTainik : SceneWindow
{
    // var
    public Scene20Manager sceneManager;

    public GameObject runa;
    public GameObject runaCollider;
    public GameObject svechi;
    public GameObject svechiCollider;

    // SceneWindow
    // ===========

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
        if (!sceneManager.IsAllowOperation())
        {
            return false;
        }

        DrawObjectByState();
        base.ShowWindow();

        return true;
    }
    public override bool HideWindow()
    {
        if (!sceneManager.IsAllowOperation())
        {
            return false;
        }

        base.HideWindow();
        if (zakrytieOknaAudio)
        {
            this.audio.PlayOneShot(zakrytieOknaAudio);
        }
        return true;
    }
    /// <summary>
    /// The visual and its collider toggle together, so a taken item can no longer be clicked.
    /// </summary>
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);

        if (sceneManager.isSvechiNameste)
        { 
            svechi.SetActive(true);
            svechiCollider.SetActive(true);
        }
        else
        {
            svechi.SetActive(false);
            svechiCollider.SetActive(false);
        }
        if (sceneManager.isRunaNameste)
        {
            runa.SetActive(true);
            runaCollider.SetActive(true);
        }
        else
        {
            runa.SetActive(false);
            runaCollider.SetActive(false);
        }

        // update scene objects
        sceneManager.UpdateSceneObjectStates();
    }
    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);
        if (isFadeStartToEnd)
        {

        }
        else
        {
            target.gameObject.SetActive(false);
        }
    }
    public override bool DragPredmetAndRemove(string predmetName)
    {
        return false;
    }

    
    // Methods
    // ======

    
    public void ClickSvechi()
    {
        // The redraw after the manager call makes the taken item disappear at once.
        if (!sceneManager.IsAllowOperation())
        {
            return;
        }
        sceneManager.VziatSvechi();
        DrawObjectByState();
    }
    public void ClickRuna()
    {
        if (!sceneManager.IsAllowOperation())
        {
            return;
        }
        sceneManager.VziatRuna();
        DrawObjectByState();
    }
}
