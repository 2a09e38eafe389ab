/*
 * Runs the kletka pop-up in scene 20. It shows the money drag target until money is placed, then
 * the fire drag target, and forwards each drop to Scene20Manager. Dropping the fire starts a timed
 * sequence: the sound plays, _otherProcesses is set for the clip's length, then the scene is
 * refreshed, the window hides, and the manager's AfterBlueFire plays the demon-death video. Each
 * redraw also refreshes the manager's scene objects.
 */
using UnityEngine;

public class Scene20WindowKletka : SceneWindow
{
    // var
    public Scene20Manager sceneManager;
    // drag
    public GameObject moneyDragHandler;
    public GameObject money;

    public GameObject vechnoePlamiaDragHandler;
    //sound
    public AudioClip kladem_meshok;
    public AudioClip nabiraem_vechnoe_plamya;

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
    /// <summary>
    /// Returns false without showing when the manager blocks operations. The content is drawn
    /// before the base show begins.
    /// </summary>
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
    /// The two drag handlers never show together: the fire target appears only after money has been
    /// placed.
    /// </summary>
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);

        if (sceneManager.isMoneyPresent)
        {
            money.SetActive(true);
            vechnoePlamiaDragHandler.SetActive(true);
            moneyDragHandler.SetActive(false);
        }
        else
        {
            money.SetActive(false);
            vechnoePlamiaDragHandler.SetActive(false);
            moneyDragHandler.SetActive(true);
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
    /// <summary>
    /// Accepts only the two named items, after IsAllowDragPredmet passes, and refuses every other
    /// item.
    /// </summary>
    public override bool DragPredmetAndRemove(string predmetName)
    {
        if (!sceneManager.IsAllowDragPredmet())
        {
            return false;
        }

        if (predmetName == "P_B20MeshokDeneg")
        {
            DengiNameste();
            return true;
        }
        if (predmetName == "P_B20VechnoePlamya")
        {
            VechnoePlamieNameste();
            return true;
        }

        return false;
    }

    // Methods
    // ======

    private void DengiNameste()
    {
        sceneManager.DengiNameste();
        DrawObjectByState();
        this.audio.PlayOneShot(kladem_meshok);
    }

    public void VechnoePlamieNameste()
    {
        sceneManager.VstavilVechnoePlamie();
        this.audio.PlayOneShot(nabiraem_vechnoe_plamya);

        // Held for exactly the clip's length through Invoke, so the steps that follow start when
        // the sound ends.
        _otherProcesses = true;
        Invoke("AfterBlueFire", nabiraem_vechnoe_plamya.length);
    }
    /// <summary>
    /// Order matters here. The scene refresh hides the demon and money now that the kletka is
    /// closed, the window hides, and only then does the video start.
    /// </summary>
    void AfterBlueFire()
    {
        _otherProcesses = false;

        sceneManager.UpdateSceneObjectStates();
        HideWindow();
        sceneManager.AfterBlueFire();
    }
}
