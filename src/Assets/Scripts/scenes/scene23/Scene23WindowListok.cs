/*
 * Controls scene 23's listok close-up window, which has no state of its own. Showing it turns on
 * target and back and refreshes the manager's objects. Hiding it plays zakrytieOknaAudio if one is
 * assigned, and target is switched off after the closing fade. Every dragged item is rejected
 * without any check.
 */
using UnityEngine;

public class Scene23WindowListok : SceneWindow {

    public Scene23Manager sceneManager;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    //Переопределяем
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
    //Переопределяем
    public override bool HideWindow()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return false;
        }

        base.HideWindow();
        // A UnityEngine.Object converts to false when unassigned or destroyed, so the clip plays
        // only if one is set.
        if (zakrytieOknaAudio)
            this.audio.PlayOneShot(this.zakrytieOknaAudio);
        return true;
    }

    //переопределяем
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

    //переопределяем
    public override bool DragPredmetAndRemove(string predmetName)
    {
        // Returns false for every item, with no IsAllowOperation check, since this window takes
        // nothing.
        return false;
    }
}
