/*
 * Shows a window whose content follows Scene26Manager.isDverSkluchomOtkrit. Dropping "P_B26Kluch"
 * marks the door open in the manager, opens map level ww24, and plays the key animation. When the
 * key animation ends, the window hides and redraws. Show and hide both refuse to act while the
 * manager disallows operations.
 */
using UnityEngine;

public class Scene26WindowDver : SceneWindow
{
    public Scene26Manager sceneManager;

    public GameObject kluchDragHandler;
    public FrameAnimate key;

    public AudioClip vstavlyaem_klyuch;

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
        // Content is set before base.ShowWindow so the window appears in its current state.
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
        // Plays only when a clip is assigned.
        if (zakrytieOknaAudio)
        {
            audio.PlayOneShot(zakrytieOknaAudio);
        }
        return true;
    }
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);
        if (sceneManager.isDverSkluchomOtkrit)
        {
            kluchDragHandler.SetActive(false);
        }
        else
        {
            kluchDragHandler.SetActive(true);
        }

        // Also refreshes the scene behind the window, since the door objects there depend on the
        // same flag.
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
            // The target is deactivated only after the fade toward the hidden state finishes.
            target.gameObject.SetActive(false);
        }
    }

    public override bool DragPredmetAndRemove(string predmetName)
    {
        if (!sceneManager.IsAllowDragPredmet()) return false;

        if (predmetName == "P_B26Kluch")
        {
            StartKeyAnim();
            return true;
        }


        return false;
    }

    private void StartKeyAnim()
    {
        // Stays true until AfterKeyAnim clears it.
        _otherProcesses = true;
        // The door flag is saved before the animation, so it holds even if the animation is
        // interrupted.
        sceneManager.DverOtkrit();
        sceneManager.hudManager.OpenMapLevel("ww24");

        key.gameObject.SetActive(true);
        key.callBack = AfterKeyAnim;
        key.StartAnimate();

        audio.PlayOneShot(vstavlyaem_klyuch);
    }
    private void AfterKeyAnim()
    {
        _otherProcesses = false;
        // Hides first, then redraws, so the key drag handler is already off for the next time the
        // window opens.
        HideWindow();
        DrawObjectByState();
    }
}
