/*
 * Close-up window whose door starts closed. The green button and the pincet can be taken at any
 * time, while moneta and pazl show only once the manager records isPolkaOtkrito. Dropping
 * P_B41Kluch records the opening at once. It then chains three animations through callbacks, the
 * kluchTransAnim motion, the kluchOtkrivanieAnim frames and the dverOpen motion, before the window
 * redraws. _otherProcesses stays true for the whole chain. Each click checks the manager's
 * IsAllowOperation, calls the matching pickup and redraws.
 */
using UnityEngine;

public class Scene41WindowPolka : SceneWindow
{
	public Scene41Manager sceneManager = null;

	public GameObject button = null;
	
	public GameObject buttonCallider = null;
	
	public GameObject pincet = null;
	
	public GameObject pincetCollider = null;
	
	public GameObject kluchDragHandler = null;
	
	public RotateMoveStepByStep kluchTransAnim = null;
	
	public AudioClip klyuchom_otkryvaem_polku = null;
	
	public FrameAnimate kluchOtkrivanieAnim = null;
	
	public RotateMoveStepByStep dverOpen = null;
	
	public RotateMoveStepByStep dverClose = null;
	
	public GameObject moneta = null;
	
	public GameObject monetaBlik = null;
	
	public GameObject monetaCollider = null;
	
	public GameObject pazl = null;
	
	public GameObject pazlCollider = null;

    protected override void Start()
    {
        base.Start();
    }

    // можно добавить обработку событий, инициированных в потомке
    protected override void Update()
    {
        base.Update();
    }

    public override bool ShowWindow()
    {
        if ( ! sceneManager.IsAllowOperation() )
        { return false; }
		
		DrawObjectByState();

        base.ShowWindow();

        return true;
    }

    // возвращает true если операция была выполнена успешно
    public override bool HideWindow()
    {
        if ( ! sceneManager.IsAllowOperation() )
        { return false; }
		
		base.HideWindow();
		
        if (zakrytieOknaAudio) audio.PlayOneShot(zakrytieOknaAudio);

		return true;
    }
    
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if (sceneManager.isPincetPresent)
		{	pincet.SetActive(true); pincetCollider.SetActive(true);		}
		else
		{	pincet.SetActive(false); pincetCollider.SetActive(false);	}
		
		if (sceneManager.isButtonGreenPresent)
		{	button.SetActive(true); buttonCallider.SetActive(true);		}
		else
		{	button.SetActive(false); buttonCallider.SetActive(false);	}
		
		
		// With the door open, the drag handler is off and moneta and pazl follow their own flags.
		// With it closed, both stay hidden whatever their flags say, and the handler is active.
		if (sceneManager.isPolkaOtkrito)
		{
			dverOpen.gameObject.SetActive(true);
			dverClose.gameObject.SetActive(false);
			
			kluchDragHandler.SetActive(false);
			
			if (sceneManager.isMonetaPresent)
			{	moneta.SetActive(true); monetaBlik.SetActive(true); monetaCollider.SetActive(true);	}
			else
			{	moneta.SetActive(false); monetaBlik.SetActive(false); monetaCollider.SetActive(false);	}
			
			if (sceneManager.isPazlPresent)
			{	pazl.SetActive(true); pazlCollider.SetActive(true); }
			else
			{	pazl.SetActive(false); pazlCollider.SetActive(false);	}
			
		}
		else
		{
			dverOpen.gameObject.SetActive(false);
			dverClose.gameObject.SetActive(true);
			
			kluchDragHandler.SetActive(true);
			
			moneta.SetActive(false); monetaBlik.SetActive(false); monetaCollider.SetActive(false);
			
			pazl.SetActive(false); pazlCollider.SetActive(false);
		}
		
        sceneManager.UpdateSceneObjectStates();
    }


    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);

        if (isFadeStartToEnd) // был стрелочный режим
        {
        }
        else // был режим полного экрана
        {
            // скрыть target
            target.gameObject.SetActive(false);
        }
    }
    
    public override bool DragPredmetAndRemove(string predmetName)
    {
        if (! sceneManager.IsAllowDragPredmet())
        { return false; }

		// Only P_B41Kluch is accepted, and any other name returns false.
		if (predmetName == "P_B41Kluch")
        {
			StartKluchAnim();
            return true;
        }
        
        return false;
    }

    public void ClickButton()
    {
        if (! sceneManager.IsAllowOperation())
        { return; }

		sceneManager.VziatButtonGreen();
		
		DrawObjectByState();
    }

    public void ClickPincet()
    {
        if (! sceneManager.IsAllowOperation())
        { return; }

		sceneManager.VziatPincet();
		
		DrawObjectByState();
    }
    
    private void StartKluchAnim()
    {
		 // _otherProcesses marks the window busy until AfterDverOpenAnim clears it at the end of
		 // the chain.
		 _otherProcesses = true;
	
		audio.PlayOneShot(klyuchom_otkryvaem_polku);
		
		// The open state is saved before any animation starts.
		sceneManager.PolkaOtkrito();
		
		// меняем прозрачность до нуля
        SetValueRecursively.SetAlpha(kluchTransAnim.transform, 0f, true); 
	
		// The object is made fully transparent before activation, so it starts invisible when its
		// motion begins.
		kluchTransAnim.gameObject.SetActive(true);
		
		// The callback is assigned before starting, so the next step is attached before the motion
		// runs.
		kluchTransAnim.callBack = AfterKluchTransAnim;
		kluchTransAnim.StartCalculate();
		
		kluchTransAnim.StartCalculate();
    }

    /// <summary>
    /// Second step: swaps the moving object for the frame animation and chains
    /// AfterKluchOktrivanieAnim.
    /// </summary>
    private void AfterKluchTransAnim()
    {
        kluchTransAnim.gameObject.SetActive(false);
        kluchOtkrivanieAnim.gameObject.SetActive(true);

        kluchOtkrivanieAnim.callBack = AfterKluchOktrivanieAnim;
        kluchOtkrivanieAnim.StartAnimate();
    }

    /// <summary>
    /// Third step: makes dverOpen transparent, activates moneta and pazl ahead of the final redraw,
    /// and starts both door objects with AfterDverOpenAnim as the callback of dverOpen.
    /// </summary>
    private void AfterKluchOktrivanieAnim()
    {
        kluchOtkrivanieAnim.gameObject.SetActive(false);
        
        SetValueRecursively.SetAlpha(dverOpen.transform, 0f, true); 
        
        moneta.SetActive(true);
        pazl.SetActive(true);

        dverOpen.gameObject.SetActive(true);

        dverOpen.callBack = AfterDverOpenAnim;
		
        dverOpen.StartCalculate();
		dverClose.StartCalculate();
    }
    
    /// <summary>
    /// Ends the chain. It clears the busy flag, then redraws so the open-door layout replaces the
    /// animation objects.
    /// </summary>
    private void AfterDverOpenAnim()
    {
        _otherProcesses = false;
        DrawObjectByState();
    }

    /// <summary>
    /// Once moneta, pazl, the pincet and the green button are all taken, the redraw's manager
    /// refresh turns off polkaCollider in the main scene.
    /// </summary>
    public void ClickMoneta()
    {
        if (! sceneManager.IsAllowOperation())
        { return; }

		sceneManager.VziatMoneta();
		
		DrawObjectByState();
    }

    public void ClickPazl()
    {
        if (! sceneManager.IsAllowOperation())
        { return; }

		sceneManager.VziatPazl();
		
		DrawObjectByState();
    }    
}
