/*
 * Runs a window where items must be placed in order, keeping progress as flags on Scene38Manager.
 * DrawObjectByState rebuilds the layout from those flags. The plastinka drop comes first; its drop
 * target is on only while it is absent. The rykoyatka drop target appears only after that. The
 * rykoyatka drop starts a callback chain: ruchkaNamesteState, ruchkaAnim, the igla animations,
 * then yashik, which ends with a redraw. Once the yashik flag is set, runa can be taken, after
 * which the bumaga collider becomes clickable.
 */
using UnityEngine;

public class Scene38WindowRuna : SceneWindow 
{

	/// <summary>
	/// Owns every flag this window reads and writes; the window only tracks _otherProcesses while a
	/// chain runs.
	/// </summary>
	public Scene38Manager sceneManager;

	//---------------------------------------------------------------
	
	public RotateMoveStepByStep iglaUp;
	/// <summary>
	/// DrawObjectByState keeps exactly one of these active, iglaDown when isYashikOtkrit is true
	/// and iglaUp otherwise.
	/// </summary>
	public RotateMoveStepByStep iglaDown;

	//-----------------
	
	public RotateMoveStepByStep plastinkaOstanovleno;
	public GameObject plastinkaDragHandler;
	public AudioClip kladem_plastinku;

	/// <summary>
	/// Active only when the plastinka is placed and the rykoyatka is not, which enforces the drop
	/// order.
	/// </summary>
	public GameObject rykoyatkaDragHandler;
	
	public FrameAnimate ruchkaAnim;
	public RotateMoveStepByStep ruchkaNamesteState;
	
	public AudioClip grammofon;
	
	/// <summary>
	/// Enabled by AfterRuchkaAnim; DrawObjectByState never changes it.
	/// </summary>
	public FrameAnimate plastinkaKrutiashi;
	
	//-----------------
	
	public RotateMoveStepByStep yashik;
	
	//----------------
	
	public GameObject tolkoYashik;
	public GameObject runa;
	public GameObject runaCollider;

	//----------------
	
	public Bumaga bumaga;
	
	/// <summary>
	/// Enabled only while the yashik flag is set and runa has already been taken.
	/// </summary>
	public GameObject bumagaCollider;

    
    //-----------------------------------------------

    protected override void Start() 
	{
        base.Start();
	}
	
	protected override void Update()
	{
        base.Update();
	}
	
    //----------------------------------------------
	
	public override bool ShowWindow()
	{
		// Refuses while the manager forbids operations; the layout is drawn before the base show.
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
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}
	
	//-----------------------------------------------
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		//------------------------------------------
		
		if (sceneManager.isPlastinkaPresent)	//если проигрыватель с пластинкой
		{
			plastinkaOstanovleno.gameObject.SetActive(true);

			plastinkaDragHandler.SetActive(false);

			// Within a placed plastinka, the rykoyatka drop target and the placed rykoyatka object
			// are mutually exclusive.
			if (sceneManager.isRykoyatkaPresent)	//если рукоятка на месте
			{
				rykoyatkaDragHandler.SetActive(false);

      			ruchkaNamesteState.gameObject.SetActive(true);
			}
			else
			{
				rykoyatkaDragHandler.SetActive(true);

				ruchkaNamesteState.gameObject.SetActive(false);
			}

		}
		else
		{
			plastinkaOstanovleno.gameObject.SetActive(false);
			plastinkaDragHandler.SetActive(true);

			// Without the plastinka the rykoyatka cannot be dropped.
			rykoyatkaDragHandler.SetActive(false);
		}
		
		//--------------------------------------
		
		bumagaCollider.SetActive(false);

		// bumagaCollider was reset just above, so this branch is the only place it comes back on.
		if (sceneManager.isYashikOtkrit)	//открыт комод
		{
			iglaDown.gameObject.SetActive(true);
			iglaUp.gameObject.SetActive(false);
			
			tolkoYashik.SetActive(true);

			if (sceneManager.isRunaPresent)		//если в комоде есть руна
			{
				runa.SetActive(true);
				runaCollider.SetActive(true);
			}
			else
			{
				runa.SetActive(false);
				runaCollider.SetActive(false);

				bumagaCollider.SetActive(true);
			}
		}
		else
		{
			iglaDown.gameObject.SetActive(false);
			iglaUp.gameObject.SetActive(true);
			
			yashik.gameObject.SetActive(false);
		}

		//ограничители
		sceneManager.UpdateSceneObjectStates();

	}
	
	//-------------------------------------------------------------
		
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{		
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (!isFadeStartToEnd)		//если окно спрятали
		{
			target.gameObject.SetActive(false);
		}
	}
	
	//-------------------------------------------------------------
	
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
		{
			return false;
		}

		print( predmetName );

		// Each known name starts its chain and returns true; unknown names return false and leave
		// the item with the caller.
		if (predmetName == "P_B38Plastinka")
		{
			StartPlastinkaAnim ();
			
			return true;
		}
		else if (predmetName == "P_B38Rukoyatka")
		{
			StartRykoyatkaAnim ();
			
			return true;
		}
		
		return false;
	}
	
	//---------------------------------------

	private void StartPlastinkaAnim()	//анимация с пластинкой
	{
		//------------------------
		
		audio.PlayOneShot (kladem_plastinku);
		
		// The manager records the placement before the animation, so the redraw in
		// AfterPlastikaAnim sees it.
		sceneManager.PlastinkaVstavlen();

		//------------------------
		
		SetValueRecursively.SetAlpha (plastinkaOstanovleno.transform, 0f, true);		
		plastinkaOstanovleno.gameObject.SetActive(true);
		
		plastinkaOstanovleno.callBack = this.AfterPlastikaAnim;
		plastinkaOstanovleno.StartCalculate();
		
		_otherProcesses = true;
	}
	
	private void AfterPlastikaAnim()	//действия после анимации
	{
		_otherProcesses = false;
		
		DrawObjectByState();
	}
	
	//---------------------------------------

	private void StartRykoyatkaAnim()	//анимация рычага 
	{
		// _otherProcesses is set before anything else and stays true across every callback up to
		// AfterYashikAnim.
		_otherProcesses = true;
		
		//------------------------
		
		sceneManager.RukayatkaVstavlen();
		
		audio.PlayOneShot (grammofon);
		
		//------------------------
		
		SetValueRecursively.SetAlpha (ruchkaNamesteState.transform, 0f, true);
		ruchkaNamesteState.gameObject.SetActive(true);
		
		ruchkaNamesteState.callBack = this.AfterRuchkaNamesteStateAnim;
		ruchkaNamesteState.StartCalculate();
	}
	
	/// <summary>
	/// Second link of the chain: the frame animation starts after the rotation finishes.
	/// </summary>
	private void AfterRuchkaNamesteStateAnim()	// после анимации поворота рычага начать кадровую анимацию
	{	
		ruchkaAnim.gameObject.SetActive(true);
		ruchkaAnim.callBack = this.AfterRuchkaAnim;
		ruchkaAnim.StartAnimate();
		
		_otherProcesses = true;
	}

	private void AfterRuchkaAnim()	//после кадровой анимации ручки
	{
		// Swaps the still plastinka for plastinkaKrutiashi. It then starts iglaUp with no callback
		// and fades iglaDown in from alpha 0; only iglaDown continues the chain.
		plastinkaKrutiashi.gameObject.SetActive(true);
		plastinkaOstanovleno.gameObject.SetActive(false);
		
		ruchkaNamesteState.gameObject.SetActive(true);

		//-------
		
		iglaUp.StartCalculate();

		//-------
		
		SetValueRecursively.SetAlpha (iglaDown.transform, 0f, true);
		iglaDown.gameObject.SetActive(true);
		
		iglaDown.callBack = this.AfterIdlaDownAnim;
		iglaDown.StartCalculate();
	}

	private void AfterIdlaDownAnim()	//игла прошла
	{
		// YashikOtkrit is recorded before the yashik animation, so a later redraw takes the open
		// branch.
		sceneManager.YashikOtkrit ();
		
		//-------
		
		SetValueRecursively.SetAlpha (yashik.transform, 0f, true);
		yashik.gameObject.SetActive(true);
		
		yashik.callBack = this.AfterYashikAnim;
		yashik.StartCalculate();
	}
	
	private void AfterYashikAnim() 
	{
		//--------
		
		_otherProcesses = false;
		
		// Last link of the chain; clearing _otherProcesses here ends the busy period set in
		// StartRykoyatkaAnim.
		DrawObjectByState();

		//--------
	}
	
	//-----------------------------------------------
	
	public void ClickRuna ()
	{
		// Adds journal page 67 before VziatRuna, then redraws so runa hides and the bumaga
		// collider appears.
		sceneManager.hudManager.AddJournalPage(67, true);

		sceneManager.VziatRuna();
		DrawObjectByState();
	}

	//------------------------------------------
	
	public void ClickZapiska()
	{
		// Unlike ClickRuna, this checks IsAllowOperation first and silently ignores the click when
		// it is refused.
		if (!sceneManager.IsAllowOperation())
		{
			return;
		}
		
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
	}
}
