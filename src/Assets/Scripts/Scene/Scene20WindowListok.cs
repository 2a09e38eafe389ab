/*
 * Runs a listok pop-up in scene 20 that has no interactive content. Showing and hiding are gated
 * by Scene20Manager.IsAllowOperation, each redraw refreshes the manager's scene objects, and every
 * dragged item is refused.
 */
using UnityEngine;

public class Scene20WindowListok : SceneWindow
{
    // var
    public Scene20Manager sceneManager;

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
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);

        // update scene objects
        sceneManager.UpdateSceneObjectStates();
    }
    /// <summary>
    /// After a fade-out the target is deactivated. The fade-in branch adds nothing to the base
    /// behaviour.
    /// </summary>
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
}
