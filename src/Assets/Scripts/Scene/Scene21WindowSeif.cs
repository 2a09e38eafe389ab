/*
 * Runs the close-up window of a seif with four empty sockets. Each dragged piece is recorded on
 * sceneManager and then animated into place. When all four isMolekulNPresent flags are true, a
 * chain of animations runs: molekuliSvet, then krugHideAnim together with krishkaCelikom. After
 * that, the kamennayaRoza can be picked up and the note opened. _otherProcesses stays raised from
 * the start of each insertion until its callback ends, and through the whole chain until
 * AfterKrishkaCelikomAnim. DrawObjectByState rebuilds the view from the flags after each step.
 */
using UnityEngine;

public class Scene21WindowSeif : SceneWindow
{
    public Scene21Manager sceneManager;
    public GameObject krishka;

    public RotateMoveStepByStep molekul1;
    public RotateMoveStepByStep molekul2;
    public RotateMoveStepByStep molekul3;
    public RotateMoveStepByStep molekul4;
    public GameObject molekuliDragHandler;
    public AudioClip vstavlyaem_kusochek_molekuly;

    public RotateMoveStepByStep krugSvet;
    public RotateMoveStepByStep molekuliSvet;
    public AudioClip otodvigaetsya_tablichka;
    public RotateMoveStepByStep krishkaCelikom;
    public RotateMoveStepByStep krugHideAnim;

    public GameObject kamennayaRoza;
    public GameObject kamennayaRozaBlesk;
    public GameObject kamennayaRozaColliser;

    public Bumaga bumaga;
    public GameObject bumagaCollider;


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
            return false;

        DrawObjectByState();

        base.ShowWindow();

        return true;
	}

	public override bool HideWindow()
	{
        if (!sceneManager.IsAllowOperation())
            return false;

        base.HideWindow();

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

        // This branch is the state after all four pieces are in place: the cover and the drag
        // target are gone, and the rose and note depend only on later flags.
        if (sceneManager.isMolekul1Present && sceneManager.isMolekul2Present && sceneManager.isMolekul3Present && sceneManager.isMolekul4Present)
        {
            molekuliDragHandler.SetActive(false);
            krishkaCelikom.gameObject.SetActive(false);
            // Once VziatKamennayaRoza has run, the rose, its blesk and its collider are all
            // hidden.
            if (sceneManager.isKamennayaRozaPresent)
            {
                kamennayaRoza.SetActive(true);
                kamennayaRozaBlesk.SetActive(true);
                kamennayaRozaColliser.SetActive(true);
            }
            else
            {
                kamennayaRoza.SetActive(false);
                kamennayaRozaBlesk.SetActive(false);
                kamennayaRozaColliser.SetActive(false);
            }

            // The note can be clicked only in the all-four state; the else branch turns its
            // collider off.
            bumagaCollider.SetActive(true);
        }
        else
        {
            krishkaCelikom.gameObject.SetActive(true);

            molekuliDragHandler.SetActive(true);

            krishka.gameObject.SetActive(true);
            kamennayaRoza.SetActive(false);
            kamennayaRozaBlesk.SetActive(false);
            kamennayaRozaColliser.SetActive(false);

            // Each piece is shown or hidden by its own flag. For example, with pieces 1 and 3
            // inserted, only molekul1 and molekul3 are active.
            if (sceneManager.isMolekul1Present)
            {
                molekul1.gameObject.SetActive(true);
            }
            else
            {
                molekul1.gameObject.SetActive(false);
            }

            if (sceneManager.isMolekul2Present)
            {
                molekul2.gameObject.SetActive(true);
            }
            else
            {
                molekul2.gameObject.SetActive(false);
            }

            if (sceneManager.isMolekul3Present)
            {
                molekul3.gameObject.SetActive(true);
            }
            else
            {
                molekul3.gameObject.SetActive(false);
            }

            if (sceneManager.isMolekul4Present)
            {
                molekul4.gameObject.SetActive(true);
            }
            else
            {
                molekul4.gameObject.SetActive(false);
            }

            bumagaCollider.SetActive(false);
        }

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
        if (!sceneManager.IsAllowDragPredmet())
            return false;

        // The four item names map one-to-one to the four insert methods; any other name returns
        // false.
        if (predmetName == "P_B21Molekula1")
        {
            StartMolekul1Anim();

            return true;
        }

        if (predmetName == "P_B21Molekula2")
        {
            StartMolekul2Anim();

            return true;
        }

        if (predmetName == "P_B21Molekula3")
        {
            StartMolekul3Anim();

            return true;
        }

        if (predmetName == "P_B21Molekula4")
        {
            StartMolekul4Anim();

            return true;
        }

        return false;
    }

    /// <summary>
    /// StartMolekul2Anim, StartMolekul3Anim and StartMolekul4Anim repeat this method with their own
    /// object and callback.
    /// </summary>
    public void StartMolekul1Anim()
    {
        _otherProcesses = true;

        // The manager is notified before the animation, so CheckForAllMolekult in the callback
        // reads the flags as they are after this call.
        sceneManager.VstavilMolekul1();

        audio.PlayOneShot(vstavlyaem_kusochek_molekuly);

        SetValueRecursively.SetAlpha(molekul1.transform, 0, true);
        molekul1.gameObject.SetActive(true);

        molekul1.callBack = AfterMolekul1Anim;
        molekul1.StartCalculate();
    }

    /// <summary>
    /// The flag is cleared here, and StartEffect raises it again straight away if this was the last
    /// piece.
    /// </summary>
    void AfterMolekul1Anim()
    {
        _otherProcesses = false;

        CheckForAllMolekult();
    }

    public void StartMolekul2Anim()
    {
        _otherProcesses = true;

        sceneManager.VstavilMolekul2();

        audio.PlayOneShot(vstavlyaem_kusochek_molekuly);

        SetValueRecursively.SetAlpha(molekul2.transform, 0, true);
        molekul2.gameObject.SetActive(true);

        molekul2.callBack = AfterMolekul2Anim;
        molekul2.StartCalculate();
    }

    void AfterMolekul2Anim()
    {
        _otherProcesses = false;

        CheckForAllMolekult();
    }

    public void StartMolekul3Anim()
    {
        _otherProcesses = true;

        sceneManager.VstavilMolekul3();

        audio.PlayOneShot(vstavlyaem_kusochek_molekuly);

        SetValueRecursively.SetAlpha(molekul3.transform, 0, true);
        molekul3.gameObject.SetActive(true);

        molekul3.callBack = AfterMolekul3Anim;
        molekul3.StartCalculate();
    }

    void AfterMolekul3Anim()
    {
        _otherProcesses = false;

        CheckForAllMolekult();
    }

    public void StartMolekul4Anim()
    {
        _otherProcesses = true;

        sceneManager.VstavilMolekul4();
        audio.PlayOneShot(vstavlyaem_kusochek_molekuly);

        SetValueRecursively.SetAlpha(molekul4.transform, 0, true);
        molekul4.gameObject.SetActive(true);

        molekul4.callBack = AfterMolekul4Anim;
        molekul4.StartCalculate();
    }

    void AfterMolekul4Anim()
    {
        _otherProcesses = false;

        CheckForAllMolekult();
    }

    /// <summary>
    /// After three pieces, one flag is still false, so the view is just redrawn. After the fourth
    /// piece, StartEffect runs instead, and the redraw is put off until AfterKrishkaCelikomAnim.
    /// </summary>
    void CheckForAllMolekult()
    {
        if (sceneManager.isMolekul1Present && sceneManager.isMolekul2Present && sceneManager.isMolekul3Present && sceneManager.isMolekul4Present)
        {
            StartEffect();
        }
        else
        {
            DrawObjectByState();
        }
    }

    void StartEffect()
    {
        // Raised again because the insert callback has just cleared it; it stays true through the
        // chained animations until AfterKrishkaCelikomAnim.
        _otherProcesses = true;

        // Journal page 45 is added once, when the last piece completes the set.
        sceneManager.hudManager.AddJournalPage(45, true);

        audio.PlayOneShot(otodvigaetsya_tablichka);

        // Hides the drop target so no further pieces can be dragged in during the effect.
        molekuliDragHandler.SetActive(false);

        SetValueRecursively.SetAlpha(krugSvet.transform, 0, true);
        krugSvet.gameObject.SetActive(true);
        krugSvet.StartCalculate();

        SetValueRecursively.SetAlpha(molekuliSvet.transform, 0, true);
        molekuliSvet.gameObject.SetActive(true);
        // krugSvet runs without a callback; the chain continues only when molekuliSvet ends.
        molekuliSvet.callBack = AfterMolekuliSvetAnim;
        molekuliSvet.StartCalculate();

        // Only the rose object is shown here; its blesk and collider come later, from the redraw
        // in AfterKrishkaCelikomAnim.
        kamennayaRoza.SetActive(true);
    }

    void AfterMolekuliSvetAnim()
    {
        // krugHideAnim and krishkaCelikom start together; only krishkaCelikom's callback ends the
        // chain.
        krugHideAnim.StartCalculate();

        krishkaCelikom.callBack = AfterKrishkaCelikomAnim;
        // The callback is assigned before activation and start, so it is in place when the
        // animation finishes.
        krishkaCelikom.gameObject.SetActive(true);
        krishkaCelikom.StartCalculate();
    }

    void AfterKrishkaCelikomAnim()
    {
        krugHideAnim.gameObject.SetActive(false);

        _otherProcesses = false;

        // All four flags are now set, so the redraw takes the first branch: it hides
        // krishkaCelikom and shows the rose according to isKamennayaRozaPresent.
        DrawObjectByState();
    }

    public void ClickRoze()
    {
        sceneManager.VziatKamennayaRoza();
        DrawObjectByState();
    }

    public void ClickZapiska()
    {
        // Unlike ClickRoze, opening the note checks IsAllowOperation first.
        if (!sceneManager.IsAllowOperation())
            return;

        bumaga.gameObject.SetActive(true);
        bumaga.ShowFade();
    }
}
