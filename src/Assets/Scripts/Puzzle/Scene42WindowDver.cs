/*
 * Runs the four-button door window of scene 42. Buttons are dropped in as items until the first
 * three are present; after that, clicks record which buttons were pressed and in what order.
 * DrawObjectByState rebuilds each button's graphic and collider from the manager's presence flags
 * and from pushList, so handlers change state first and redraw after. Animations report back
 * through RotateMoveStepByStep callbacks, with _otherProcesses raised at the start and cleared in
 * the callback. Once all four buttons are pressed, CheckForAllPushes either resets them or, for
 * order 4, 2, 3, 1 with isRisunokNaListok set, opens the door and hides the window.
 */
using UnityEngine;
using System.Collections;

public class Scene42WindowDver : SceneWindow
{
	/// <summary>
	/// Supplies the permission checks, the button presence and isRisunokNaListok flags, and the
	/// calls that record inserted buttons and the opened door.
	/// </summary>
	public Scene42Manager sceneManager;
	public RotateMoveStepByStep ruchka; // 1

	public AudioClip klikaem_po_rukoyatke; // 2

	public RotateMoveStepByStep button1Normal; // 3
	public RotateMoveStepByStep button2Normal; // 4
	public RotateMoveStepByStep button3Normal; // 5
	public RotateMoveStepByStep button4Normal; // 6
	public GameObject button1Down; // 7
	public GameObject button2Down; // 8
	public GameObject button3Down; // 9
	public GameObject button4Down; // 10
	public GameObject buttonDragHandler; // 11
	public AudioClip vstavlyaem_knopku; // 12
	public GameObject button1Collider; // 13
	public GameObject button2Collider; // 14
	public GameObject button3Collider; // 15
	public GameObject button4Collider; // 16

	public AudioClip najimaem_na_knopku; // 17
	public AudioClip knopki_sbrosilis; // 18
	public AudioClip vse_knopki_vklyucheny; // 19

	public RotateMoveStepByStep svet1; // 20
	public RotateMoveStepByStep svet2; // 21
	public RotateMoveStepByStep svet3; // 22
	public RotateMoveStepByStep svet4; // 24
	
	/// <summary>
	/// Order of presses as boxed ints 1 to 4, one entry per click; CheckForAllPushes casts each
	/// back to int to compare against 4, 2, 3, 1.
	/// </summary>
	private ArrayList pushSort = new ArrayList();
	/// <summary>
	/// Pressed flag per button, index 0 to 3 for buttons 1 to 4. It is always cleared together with
	/// pushSort, so four true flags imply at least four recorded presses.
	/// </summary>
	private bool[] pushList = new bool[ 4 ];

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

		// A partial sequence from an earlier opening is discarded, so each showing starts with
		// every button raised.
		pushList[ 0 ] = false;
		pushList[ 1 ] = false;
		pushList[ 2 ] = false;
		pushList[ 3 ] = false;
		pushSort.Clear();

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

		return true;
	}

	public override void DrawObjectByState()
	{
		target.gameObject.SetActive( true );
		back.SetActive( true );

		// Button 4 has no presence flag here. Once buttons 1 to 3 are in, all four become
		// clickable and the drop target is switched off.
		if ( sceneManager.isButton1Present && sceneManager.isButton2Present && sceneManager.isButton3Present )
		{
			buttonDragHandler.SetActive( false );
			button1Collider.SetActive( true );
			button2Collider.SetActive( true );
			button3Collider.SetActive( true );
			button4Collider.SetActive( true );

			// Every collider was just switched on; a pressed button has its collider switched off
			// again, so it no longer offers a click target.
			if ( pushList[ 0 ] )
			{
				button1Normal.gameObject.SetActive( false );
				button1Down.SetActive( true );
				button1Collider.SetActive( false );
			}
			else
			{
				button1Normal.gameObject.SetActive( true );
				button1Down.SetActive( false );
				button1Collider.SetActive( true );
			}

			if ( pushList[ 1 ] )
			{
				button2Normal.gameObject.SetActive( false );
				button2Down.SetActive( true );
				button2Collider.SetActive( false );
			}
			else
			{
				button2Normal.gameObject.SetActive( true );
				button2Down.SetActive( false );
				button2Collider.SetActive( true );
			}

			if ( pushList[ 2 ] )
			{
				button3Normal.gameObject.SetActive( false );
				button3Down.SetActive( true );
				button3Collider.SetActive( false );
			}
			else
			{
				button3Normal.gameObject.SetActive( true );
				button3Down.SetActive( false );
				button3Collider.SetActive( true );
			}

			if ( pushList[ 3 ] )
			{
				button4Normal.gameObject.SetActive( false );
				button4Down.SetActive( true );
				button4Collider.SetActive( false );
			}
			else
			{
				button4Normal.gameObject.SetActive( true );
				button4Down.SetActive( false );
				button4Collider.SetActive( true );
			}

		}
		else
		{
			// While any of buttons 1 to 3 is missing, the panel only takes dropped items: every
			// collider is off and button 4's normal graphic is always shown.
			buttonDragHandler.SetActive( true );
			button1Collider.SetActive( false );
			button2Collider.SetActive( false );
			button3Collider.SetActive( false );
			button4Collider.SetActive( false );

			button4Normal.gameObject.SetActive( true );
						
			if ( sceneManager.isButton1Present )
			{
				button1Normal.gameObject.SetActive( true );
			}
			else 
			{
				button1Normal.gameObject.SetActive( false );
			}

			if ( sceneManager.isButton2Present )
			{
				button2Normal.gameObject.SetActive( true );
			}
			else 
			{
				button2Normal.gameObject.SetActive( false );
			}

			if ( sceneManager.isButton3Present )
			{
				button3Normal.gameObject.SetActive( true );
			}
			else 
			{
				button3Normal.gameObject.SetActive( false );
			}
		}

		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow( bool isFadeStartToEnd )
	{
		base.AfterFadeWindow( isFadeStartToEnd );

		// Only the fade-out branch acts: once the window has faded away, its target is
		// deactivated, undoing the SetActive(true) in DrawObjectByState.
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
		// Returns false without acting when dragging is not allowed, and for any item name other
		// than the three listed, so the caller sees the drop as rejected.
		if ( !sceneManager.IsAllowDragPredmet() )
		{
			return false;
		}
		
		// P_B42Knopka4 fills slot 1, P_B42Knopka3 slot 3 and P_B42Knopka2 slot 2.
		if ( predmetName == "P_B42Knopka4" )
		{
			StartButton1DragAnim();
			return true;
		}
		
		if ( predmetName == "P_B42Knopka3" )
		{
			StartButton3DragAnim();
			return true;
		}
		
		if ( predmetName == "P_B42Knopka2" )
		{
			StartButton2DragAnim();
			return true;
		}

		return false;
	}

	public void ClickRuchka()
	{
		if ( !sceneManager.IsAllowDragPredmet() )
		{
			return;
		}
		// Raised for the length of the ruchka animation and cleared in AfterRuchkaAnim; no puzzle
		// state changes on this path.
		_otherProcesses = true;
		audio.PlayOneShot( klikaem_po_rukoyatke );
		ruchka.callBack = new RotateMoveStepByStep.CallBackMethod( AfterRuchkaAnim );
		ruchka.StartCalculate();
	}

	private void AfterRuchkaAnim()
	{
		_otherProcesses = false;
	}

	private void StartButton1DragAnim()
	{
		_otherProcesses = true;
		audio.PlayOneShot( vstavlyaem_knopku );

		// The manager is told of the insertion before the animation starts, and the redraw in
		// AfterButton1NormalAnim runs only once the animation ends. The same order holds for
		// buttons 2 and 3.
		sceneManager.Vstavil1Button();
		// Alpha is set to 0 and the object is activated before StartCalculate runs. The callback
		// is assigned before the start so that completion comes back here.
		button1Normal.transform.SetAlpha( 0.0f, true );
		button1Normal.gameObject.SetActive( true );
		
		button1Normal.callBack = new RotateMoveStepByStep.CallBackMethod( AfterButton1NormalAnim );
		button1Normal.StartCalculate();
	}
	
	private void AfterButton1NormalAnim()
	{
		_otherProcesses = false;
		
		DrawObjectByState();
	}
	
	private void StartButton2DragAnim()
	{
		_otherProcesses = true;
		audio.PlayOneShot( vstavlyaem_knopku );

		sceneManager.Vstavil2Button();
		button2Normal.transform.SetAlpha( 0.0f, true );
		button2Normal.gameObject.SetActive( true );
		
		button2Normal.callBack = new RotateMoveStepByStep.CallBackMethod( AfterButton2NormalAnim );
		button2Normal.StartCalculate();
	}
	
	private void AfterButton2NormalAnim()
	{
		_otherProcesses = false;
		
		DrawObjectByState();
	}
	
	private void StartButton3DragAnim()
	{
		_otherProcesses = true;
		audio.PlayOneShot( vstavlyaem_knopku );

		sceneManager.Vstavil3Button();
		button3Normal.transform.SetAlpha( 0.0f, true );
		button3Normal.gameObject.SetActive( true );
		
		button3Normal.callBack = new RotateMoveStepByStep.CallBackMethod( AfterButton3NormalAnim );
		button3Normal.StartCalculate();
	}
	
	private void AfterButton3NormalAnim()
	{
		_otherProcesses = false;
		
		DrawObjectByState();
	}

	/// <summary>
	/// Sets the flag and redraws first, so the pressed graphic shows, then appends the press to
	/// pushSort and checks the full set. ClickButton2 to ClickButton4 do the same for indexes 1 to
	/// 3 and values 2 to 4.
	/// </summary>
	public void ClickButton1()
	{
		audio.PlayOneShot( najimaem_na_knopku );
		pushList[ 0 ] = true;
		DrawObjectByState();
		
		pushSort.Add( 1 );
		
		CheckForAllPushes();
	}
	
	public void ClickButton2()
	{
		audio.PlayOneShot( najimaem_na_knopku );
		pushList[ 1 ] = true;
		DrawObjectByState();

		pushSort.Add( 2 );
		
		CheckForAllPushes();
	}
	
	public void ClickButton3()
	{
		audio.PlayOneShot( najimaem_na_knopku );
		pushList[ 2 ] = true;
		DrawObjectByState();

		pushSort.Add( 3 );
		
		CheckForAllPushes();
	}
	
	public void ClickButton4()
	{
		audio.PlayOneShot( najimaem_na_knopku );
		pushList[ 3 ] = true;
		DrawObjectByState();

		pushSort.Add( 4 );
		
		CheckForAllPushes();
	}
	
	/// <summary>
	/// Does nothing until all four pushList flags are true. Example: presses 4, 2, 3, 1 give
	/// pushSort [4, 2, 3, 1] and, with isRisunokNaListok set, start StartMagiaButtons. Presses 1,
	/// 2, 3, 4 reach the else branch and reset the buttons with sound and animation.
	/// </summary>
	private void CheckForAllPushes()
	{
		if ( pushList[ 0 ] && pushList[ 1 ] && pushList[ 2 ] && pushList[ 3 ] )
		{// нажаты все клавиши
			// All four flags are set but more than four presses were recorded, so some button was
			// counted twice. This branch resets with only a redraw, with no sound or animation.
			if ( pushSort.Count != 4 )
			{// но одна из них была нажата 2 раза -- не работает.
				// обнуляем
				pushSort.Clear();
				pushList[ 0 ] = false;
				pushList[ 1 ] = false;
				pushList[ 2 ] = false;
				pushList[ 3 ] = false;
				DrawObjectByState();
				return;
			}

			if ( !sceneManager.isRisunokNaListok )
			{// пока рисунка на листке нет, кнопки сбрасываются при любой комбинации
				OtpuskatNajatieKnopki();
				return;
			}
			
			if ( (int)pushSort[ 0 ] == 4 && (int)pushSort[ 1 ] == 2 && (int)pushSort[ 2 ] == 3 && (int)pushSort[ 3 ] == 1 )
			{
				StartMagiaButtons();
			}
			else
			{// нажатие сброшено
				OtpuskatNajatieKnopki();
			}
		}
	}

	/// <summary>
	/// Clears the attempt at once, then makes all four normal graphics transparent, activates them
	/// and animates them together. Only button4Normal carries a completion callback, so
	/// AfterButtonsOtpuskat clears _otherProcesses and redraws when that animation ends.
	/// </summary>
	private void OtpuskatNajatieKnopki()
	{
		_otherProcesses = true;
		audio.PlayOneShot( knopki_sbrosilis );
		pushSort.Clear();		
		pushList[ 0 ] = false;
		pushList[ 1 ] = false;
		pushList[ 2 ] = false;
		pushList[ 3 ] = false;

		button1Normal.transform.SetAlpha( 0.0f, true );
		button1Normal.gameObject.SetActive( true );
		button1Normal.StartCalculate();

		button2Normal.transform.SetAlpha( 0.0f, true );
		button2Normal.gameObject.SetActive( true );
		button2Normal.StartCalculate();

		button3Normal.transform.SetAlpha( 0.0f, true );
		button3Normal.gameObject.SetActive( true );
		button3Normal.StartCalculate();
		
		button4Normal.transform.SetAlpha( 0.0f, true );
		button4Normal.gameObject.SetActive( true );
		button4Normal.callBack = new RotateMoveStepByStep.CallBackMethod( AfterButtonsOtpuskat );
		button4Normal.StartCalculate();
	}
	
	private void AfterButtonsOtpuskat()
	{
		_otherProcesses = false;
		DrawObjectByState();
	}

	
	private void StartMagiaButtons()
	{// кнопки нажаты в правильном порядке
		_otherProcesses = true;
		// The door and the map levels are changed immediately; only the light animations follow.
		sceneManager.DverOtkrit();
		
		sceneManager.hudManager.OpenMapLevel( new string[]{ "ww43", "MG12" } );
		audio.PlayOneShot( vse_knopki_vklyucheny );

		print( "magia" );

		// svet4 carries the callback, so AfterSvet4Anim clears _otherProcesses and hides the
		// window when svet4 finishes. svet1 to svet3 run without one.
		svet4.transform.SetAlpha( 0.0f, true );
		svet4.gameObject.SetActive( true );
		svet4.callBack = new RotateMoveStepByStep.CallBackMethod( AfterSvet4Anim );
		svet4.StartCalculate();

		svet3.transform.SetAlpha( 0.0f, true );
		svet3.gameObject.SetActive( true );
		svet3.StartCalculate();

		svet2.transform.SetAlpha( 0.0f, true );
		svet2.gameObject.SetActive( true );
		svet2.StartCalculate();

		svet1.transform.SetAlpha( 0.0f, true );
		svet1.gameObject.SetActive( true );
		svet1.StartCalculate();
	}

	private void AfterSvet4Anim()
	{
		_otherProcesses = false;
		HideWindow();
	}
}
