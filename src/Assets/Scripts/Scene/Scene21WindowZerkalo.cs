/*
 * Runs a close-up window that goes through three state-driven stages: taking the moneti, pouring
 * liquid from a dragged item, and laying steklo to form a zerkalo that can then be picked up. Each
 * drop records the change on sceneManager, fades in an animation, and redraws in the callback
 * while _otherProcesses is held. DrawObjectByState checks the flags in a fixed order, so each
 * stage becomes reachable only after the one before it.
 */
using UnityEngine;

public class Scene21WindowZerkalo : SceneWindow
{
    public Scene21Manager sceneManager;
    public GameObject moneti;
    public GameObject monetiCollider;

    public GameObject jitkostDragHandler;
    public RotateMoveStepByStep jitkost;
    public AudioClip vylivaem_serebro;

    public GameObject stekloDragHandler;
    public AudioClip kladem_steklo;
    public GameObject zerkalo;
    public RotateMoveStepByStep zerkaloAnim;
    public GameObject zerkaloCollider;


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

        // The moneti come first. While they are present, the liquid drop target is off and the
        // later stages are not evaluated.
        if (sceneManager.isMonetiPresent)
        {
            moneti.SetActive(true);
            monetiCollider.SetActive(true);

            jitkostDragHandler.SetActive(false);
        }
        else
        {
            moneti.SetActive(false);
            monetiCollider.SetActive(false);

            // The steklo stage is only reachable once the liquid is in.
            if (sceneManager.isZerkaloJitkostPresent)
            {
                jitkostDragHandler.SetActive(false);
                jitkost.gameObject.SetActive(true);

                // There are three cases. With isZerkaloSozdano true and isZerkaloPresent false,
                // everything is hidden, since the zerkalo has been made and taken. With
                // isZerkaloPresent true, the zerkalo is shown and clickable. Otherwise, the steklo
                // drop target is active.
                if (sceneManager.isZerkaloSozdano && !sceneManager.isZerkaloPresent)
                {
                    stekloDragHandler.SetActive(false);
                    zerkaloCollider.SetActive(false);
                    zerkalo.SetActive(false);
                }
                else if (sceneManager.isZerkaloPresent)
                {
                    stekloDragHandler.SetActive(false);
                    zerkalo.gameObject.SetActive(true);
                    zerkaloCollider.SetActive(true);
                }
                else
                {
                    zerkalo.gameObject.SetActive(false);
                    zerkaloCollider.SetActive(false);

                    stekloDragHandler.SetActive(true);
                }
            }
            else
            {
                jitkostDragHandler.SetActive(true);
                jitkost.gameObject.SetActive(false);
            }

            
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

        // Two item names are accepted, one per stage. Any other name returns false.
        if (predmetName == "P_B21KotelokSerebro")
        {
            StartJitkostAnim();

            return true;
        }

        if (predmetName == "P_B22Steklo")
        {
            StartStekloAnim();

            return true;
        }

        return false;
    }

    public void ClickMoneti()
    {
        sceneManager.VziatMoneti();
        DrawObjectByState();
    }

    void StartJitkostAnim()
    {
        _otherProcesses = true;

        // The manager is notified before the animation, so AfterJitkostAnim redraws with whatever
        // it records.
        sceneManager.VstavilKateolSerebrom();

        audio.PlayOneShot(vylivaem_serebro);

        // Alpha is zeroed on jitkost before activation, so it starts invisible when the animation
        // begins.
        SetValueRecursively.SetAlpha(jitkost.transform, 0, true);
        jitkost.gameObject.SetActive(true);

        // The callback is set before StartCalculate so that the animation's end releases
        // _otherProcesses and redraws.
        jitkost.callBack = AfterJitkostAnim;
        jitkost.StartCalculate();
    }

    void AfterJitkostAnim()
    {
        _otherProcesses = false;

        DrawObjectByState();
    }

    public void StartStekloAnim()
    {
        _otherProcesses = true;

        sceneManager.VstavilSteklo();

        audio.PlayOneShot(kladem_steklo);

        // The zerkaloAnim hierarchy starts at alpha 0 before the animation runs.
        SetValueRecursively.SetAlpha(zerkaloAnim.transform, 0, true);
        zerkalo.SetActive(true);

        zerkaloAnim.callBack = AfterZerkaloAnim;
        zerkaloAnim.StartCalculate();
    }

    void AfterZerkaloAnim()
    {
        _otherProcesses = false;

        DrawObjectByState();
    }

    public void ClickZerkalo()
    {
        // The redraw after taking the zerkalo falls into whichever of the three steklo cases the
        // manager's flags now select.
        sceneManager.VziatZerkalo();
        DrawObjectByState();
    }
}
