/*
 * Runs the floor window of scene 42. DrawObjectByState shows either listok or kartinkaCollider,
 * and shows or hides the karandash with its drop target, according to the manager's flags.
 * Dropping P_B42Pincet plays a two-part animation in which pincet1 hands over to pincet2 at its
 * step 2. Only when pincet2 ends is the karandash taken and the window redrawn. Clicking the
 * kartinka opens bumaga, which HideWindow prepares for hiding.
 */
using UnityEngine;

public class Scene42WindowPol : SceneWindow
{
	public Scene42Manager sceneManager;
	public GameObject listok; // лист бумаги на полу
	public GameObject listokCollider;
	public GameObject karandash;
	public GameObject karandashDragHandler;
	public RotateMoveStepByStep pincet1; // анимка вытаскивания карандаша
	public RotateMoveStepByStep pincet2; // анимка вытаскивания карандаша
	public Renderer pincet2_02;
	public AudioClip vytaskivaem_karandash;
	public GameObject kartinkaCollider;

	public Bumaga bumaga;

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	public override bool ShowWindow()
	{
		if ( !sceneManager.IsAllowOperation() )
		{
			return false;
		}

		DrawObjectByState();
		
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow()
	{
		if ( !sceneManager.IsAllowOperation() )
		{
			return false;
		}

		base.HideWindow();

		if ( zakrytieOknaAudio )
		{
			audio.PlayOneShot( zakrytieOknaAudio );
		}
		// Runs after base.HideWindow on every successful close, whether or not bumaga was opened
		// during this showing.
		bumaga.PrepareForHide();
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive( true );
		back.SetActive( true );

		// listok and kartinkaCollider are exclusive: the picture becomes clickable only once
		// listok is no longer on the floor.
		if ( sceneManager.isListokNaPoly )
		{
			listok.SetActive( true );
			listokCollider.SetActive( true );
			kartinkaCollider.SetActive( false );
		}
		else
		{
			listok.SetActive( false );
			listokCollider.SetActive( false );
			kartinkaCollider.SetActive( true );
		}
		
		if ( sceneManager.isKarandashNaPoly )
		{
			karandash.SetActive( true );
			karandashDragHandler.SetActive( true );
		}
		else
		{
			karandash.SetActive( false );
			karandashDragHandler.SetActive( false );
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow( bool isFadeStartToEnd )
	{
		base.AfterFadeWindow( isFadeStartToEnd );

		if ( isFadeStartToEnd )
		{
			// пофэйдилось "в"
		}
		else
		{
			// пофэйдилось "из"
			target.gameObject.SetActive( false );
		}
	}
	public override bool DragPredmetAndRemove( string predmetName )
	{ // кидаю предмет -> если там есть этот, то запустить соответствующую анимку для него
		if ( !sceneManager.IsAllowDragPredmet() )
		{
			return false;
		}
		
		if ( predmetName == "P_B42Pincet" )
		{
			StartPincetAnim();
			return true;
		}
		
		return false;
	}

	public void ClickListok()
	{
		if ( !sceneManager.IsAllowOperation() )
		{
			return;
		}
		// The journal page is added before the manager records listok as taken; the redraw then
		// swaps listok for kartinkaCollider.
		sceneManager.hudManager.AddJournalPage( 72, true );
		sceneManager.VziatListokNaPoly();
		DrawObjectByState();
	}

	private void StartPincetAnim()
	{
		_otherProcesses = true;
		audio.PlayOneShot( vytaskivaem_karandash );
		
		// Switched off at once rather than waiting for the redraw in AfterPincet2Anim.
		karandashDragHandler.SetActive( false );

		pincet1.transform.SetAlpha( 0.0f, true );
		pincet1.gameObject.SetActive( true );
		
		// pincet1 reports reaching step 2 instead of its end, so pincet2 starts partway through
		// pincet1's animation.
		pincet1.SetStepCallBack( 2, new RotateMoveStepByStep.CallBackMethod( AfterPincet1AnimStep ) );
		
		pincet1.StartCalculate();
	}
	
	private void AfterPincet1AnimStep()
	{
		pincet2.transform.SetAlpha( 0.0f, true );
		pincet2.gameObject.SetActive( true );
		pincet2_02.enabled = true;
		
		pincet2.callBack = new RotateMoveStepByStep.CallBackMethod( AfterPincet2Anim );
		
		pincet2.StartCalculate();
	}

	private void AfterPincet2Anim()
	{
		// The manager records the karandash before the redraw reads its flags. Both pincet objects
		// are also hidden, since DrawObjectByState does not touch them.
		sceneManager.VziatKarandash();
		_otherProcesses = false;
		pincet2.gameObject.SetActive( false );
		pincet1.gameObject.SetActive( false );
		DrawObjectByState();
	}

	public void ClickKartinka()
	{
		if ( !sceneManager.IsAllowOperation() )
		{
			return;
		}
		bumaga.gameObject.SetActive( true );
		bumaga.ShowFade();
	}
}
