/*
 * Manages scene 43. A set of persistent flags decides which versions of the shkaf, vishelka,
 * tainik, shtorm, kluch and krishka objects are active. LoadSceneStates reads the flags from
 * GSManager with per-key defaults, then adjusts them from other scenes' results. Every action that
 * changes a flag calls SaveSceneStates right away, and OnDestroy saves again.
 * UpdateSceneObjectStates redraws everything from the flags after each animation callback. Clicks
 * are gated by IsAllowOperation, which also waits on windowElement, and an open element window is
 * closed by the first click instead of that click's own action.
 */
using UnityEngine;

[ RequireComponent( typeof( AudioSource ) ) ]
public class Scene43Manager : BaseSceneManager
{
	public GameObject pazl;
	public GameObject pazlKusok;
	public RotateMoveStepByStep shkafOpen;
	public RotateMoveStepByStep tainikOpen;
	public RotateMoveStepByStep tainikClose;
	public RotateMoveStepByStep vishelkaOpen;
	public RotateMoveStepByStep vishelkaClose;

	/// <summary>
	/// Persisted flags forming the progression shkaf open, then vishelka open, then tainik open.
	/// isTainikOpen overrides the other two when drawing.
	/// </summary>
	private bool isShkafOpen;
	private bool isKluchPresent = true;
	private bool isVishelkaOpen;
	private bool isPazlKusokPresent;
	private bool isTainikOpen;
	
	[HideInInspector] public bool isMonetaPresent = true;
	
	public RotateMoveStepByStep pol_shkaf_zakrit; // шкаф пооткрывался
	public RotateMoveStepByStep pol_tainik_otkrit;
	public RotateMoveStepByStep pol_veshelka_otkrito; // открылась вешалка
	public RotateMoveStepByStep pol_veshelka_zakrit; // закрылась вешалка
	
	public AudioClip otkryvaem_shkaf; // 1
	public AudioClip otodvigaem_veshalki; // 2
	
	// штора
	private bool isShtormOpen;
	public RotateMoveStepByStep shtormOpen;
	public RotateMoveStepByStep shtormClose;
	public GameObject shtormCollider;
	public AudioClip klikaem_po_shtore; // 3

	public GameObject kluch;

	public GameObject hOGCollider;
	public GameObject hogParticles;

	/// <summary>
	/// Not saved with the scene: read from GSManager for case 43 on load, and set locally when the
	/// shtorm animation ends.
	/// </summary>
	private bool isHogActive;

	// К16
	[HideInInspector] public bool isKrishkaOpen;
	public GameObject krishkaOpen;
	public GameObject krishkaClose;
	public GameObject element;
	[HideInInspector] public bool isElementPresent = true;

	public Scene43WindowElement windowElement;
	
	protected override void LoadSceneStates()
	{
		StateList saveList = GSManager.Instance.GetSceneState( id );
		// No saved state is handled like a new scene, so every flag takes its default. The same
		// defaults are used below for each single missing key, along with a printed message.
		if ( saveList == null )
		{
			isMonetaPresent = true;
			isKrishkaOpen = false;
			isElementPresent = true;
			isShkafOpen = false;
			isVishelkaOpen = false;
			isPazlKusokPresent = false;
			isTainikOpen = false;
			isKluchPresent = true;
			isShtormOpen = false;
		}
		else
		{
			if ( !saveList.TryGetBoolValue( "isMonetaPresent", out isMonetaPresent ) )
			{
				isMonetaPresent = true;
				print( "isMonetaPresent state missing" );
			}

			if ( !saveList.TryGetBoolValue( "isKrishkaOpen", out isKrishkaOpen ) )
			{
				isKrishkaOpen = false;
				print( "isKrishkaOpen state missing" );
			}

			if ( !saveList.TryGetBoolValue( "isElementPresent", out isElementPresent ) )
			{
				isElementPresent = true;
				print( "isElementPresent state missing" );
			}

			if ( !saveList.TryGetBoolValue( "isShkafOpen", out isShkafOpen ) )
			{
				isShkafOpen = false;
				print( "isShkafOpen state missing" );
			}

			if ( !saveList.TryGetBoolValue( "isVishelkaOpen", out isVishelkaOpen ) )
			{
				isVishelkaOpen = false;
				print( "isVishelkaOpen state missing" );
			}
			
			if ( !saveList.TryGetBoolValue( "isPazlKusokPresent", out isPazlKusokPresent ) )
			{
				isPazlKusokPresent = false;
				print( "isPazlKusokPresent state missing" );
			}
			
			if ( !saveList.TryGetBoolValue( "isTainikOpen", out isTainikOpen ) )
			{
				isTainikOpen = false;
				print( "isTainikOpen state missing" );
			}
			
			if ( !saveList.TryGetBoolValue( "isKluchPresent", out isKluchPresent ) )
			{
				isKluchPresent = true;
				print( "isKluchPresent state missing" );
			}
			
			if ( !saveList.TryGetBoolValue( "isShtormOpen", out isShtormOpen ) )
			{
				isShtormOpen = false;
				print( "isShtormOpen state missing" );
			}
		}
		
		// собирают в другой игре.
		if ( !isPazlKusokPresent && GSManager.Instance.GetMG16PazlPresent() )
		{
			// Results from other scenes are applied after the saved values, so they win. For
			// example, a saved isPazlKusokPresent of false with GetMG16PazlPresent true ends as
			// true, and nothing here turns it back to false.
			isPazlKusokPresent = true;
		}
		
		// нашли через дыру.
		if ( !isTainikOpen && GSManager.Instance.GetMG16Done() )
		{
			// Runs only while isTainikOpen is still false, so the map levels open on the load that
			// first sees MG16 done. The flag reaches the save on the next SaveSceneStates.
			hudManager.OpenMapLevel( new string[]{ "ww44", "ww45", "ww46", "MG15" } );
			isTainikOpen = true;
		}

		// This check can only clear the kluch, never restore it: a saved true becomes false when
		// GetMG12KluchPresent is false.
		if ( isKluchPresent && !GSManager.Instance.GetMG12KluchPresent() )
		{
			isKluchPresent = false;
		}
		
		// штора
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase( 43 );
	}

	protected override void Start()
	{
		base.Start();
	
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		
		// Adds journal page 73 after the base fade handling has run.
		hudManager.AddJournalPage( 73, true );
	}

	protected override void SaveSceneStates()
	{
		// A fresh list is built on every save and stored under the scene id. A key dropped from
		// here would read as missing on the next load and fall back to its default.
		StateList saveList = new StateList();
		saveList.Add( "isMonetaPresent", isMonetaPresent );
		saveList.Add( "isKrishkaOpen", isKrishkaOpen );
		saveList.Add( "isElementPresent", isElementPresent );
		saveList.Add( "isShkafOpen", isShkafOpen );
		saveList.Add( "isVishelkaOpen", isVishelkaOpen );
		saveList.Add( "isPazlKusokPresent", isPazlKusokPresent );
		saveList.Add( "isTainikOpen", isTainikOpen );
		saveList.Add( "isKluchPresent", isKluchPresent );
		saveList.Add( "isShtormOpen", isShtormOpen );
		
		GSManager.Instance.SetSceneState( id, saveList );
	}
	
	public override void UpdateSceneObjectStates()
	{
		if ( isKrishkaOpen )
		{
			krishkaOpen.SetActive( true );
			krishkaClose.SetActive( false );

			if ( isElementPresent )
			{
				element.SetActive( true );
			}
			else
			{
				element.SetActive( false );
			}
		}
		else
		{
			krishkaOpen.SetActive( false );
			krishkaClose.SetActive( true );
			element.SetActive( false );
		}
		
		// The tainik branch takes precedence: once it is open, the shkaf and vishelka flags are
		// ignored and the pazl objects are hidden.
		if ( isTainikOpen )
		{
			shkafOpen.gameObject.SetActive( true );
			vishelkaOpen.gameObject.SetActive( true );
			vishelkaClose.gameObject.SetActive( false );
			pazl.SetActive( false );
			pazlKusok.SetActive( false );
			tainikOpen.gameObject.SetActive( true );
			tainikClose.gameObject.SetActive( true );

			pol_shkaf_zakrit.gameObject.SetActive( false );
			pol_tainik_otkrit.gameObject.SetActive( true );
			pol_veshelka_otkrito.gameObject.SetActive( false );
			pol_veshelka_zakrit.gameObject.SetActive( false );
		}
		else
		{		
			tainikOpen.gameObject.SetActive( false );
			// Without the tainik, the shkaf and vishelka flags pick one floor state. A closed
			// shkaf gives pol_shkaf_zakrit, an open shkaf with a closed vishelka gives
			// pol_veshelka_zakrit, and both open gives pol_veshelka_otkrito.
			if ( isShkafOpen )
			{
				shkafOpen.gameObject.SetActive( true );
				if ( isVishelkaOpen )
				{
					vishelkaOpen.gameObject.SetActive( true );
					vishelkaClose.gameObject.SetActive( false );
					pazl.SetActive( true );

					pol_shkaf_zakrit.gameObject.SetActive( false );
					pol_tainik_otkrit.gameObject.SetActive( false );
					pol_veshelka_otkrito.gameObject.SetActive( true );
					pol_veshelka_zakrit.gameObject.SetActive( false );
					
					if ( isPazlKusokPresent )
					{
						pazlKusok.SetActive( true );
					}
					else
					{
						pazlKusok.SetActive( false );
					}
				}
				else
				{
					vishelkaOpen.gameObject.SetActive( false );
					vishelkaClose.gameObject.SetActive( true );
					pazl.SetActive( false );
					pazlKusok.SetActive( false );
					tainikClose.gameObject.SetActive( true );

					pol_shkaf_zakrit.gameObject.SetActive( false );
					pol_tainik_otkrit.gameObject.SetActive( false );
					pol_veshelka_otkrito.gameObject.SetActive( false );
					pol_veshelka_zakrit.gameObject.SetActive( true );
				}
			}
			else
			{
				shkafOpen.gameObject.SetActive( false );
				vishelkaOpen.gameObject.SetActive( false );
				vishelkaClose.gameObject.SetActive( false );
				pazl.SetActive( false );
				pazlKusok.SetActive( false );
				tainikClose.gameObject.SetActive( false );

				pol_shkaf_zakrit.gameObject.SetActive( true );
				pol_tainik_otkrit.gameObject.SetActive( false );
				pol_veshelka_otkrito.gameObject.SetActive( false );
				pol_veshelka_zakrit.gameObject.SetActive( false );
			}
		}
		
		if ( isKluchPresent )
		{
			kluch.SetActive( true );
		}
		else
		{
			kluch.SetActive( false );
		}

		if ( isShtormOpen )
		{
			shtormOpen.gameObject.SetActive( true );
			shtormClose.gameObject.SetActive( false );
			shtormCollider.SetActive( false );
		}
		else
		{
			shtormOpen.gameObject.SetActive( false );
			shtormClose.gameObject.SetActive( true );
			shtormCollider.SetActive( true );
		}

		if ( isHogActive )
		{
			hOGCollider.SetActive( true );
			hogParticles.SetActive( true );
		}
		else
		{
			hOGCollider.SetActive( false );
			hogParticles.SetActive( false );
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		SaveSceneStates();
	}

	/// <summary>
	/// Adds one condition to the base checks: no operation while windowElement reports a process
	/// running.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if ( !base.IsAllowOperation() )
		{
			return false;
		}

		if ( windowElement.isInProcess )
		{
			return false;
		}

		return true;
	}

	protected override bool IsThereOpenedWindows()
	{
		if ( windowElement.isShow )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the element window was shown. Click handlers stop on true, so a click
	/// while that window is shown only closes it.
	/// </summary>
	public override bool CloseOpenedWindows()
	{
		if ( windowElement.isShow )
		{
			HideElementWindow();
			return true;
		}
		
		return false;
	}
	
	public override void ClickBackButton()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
		
		SwitchToScene( "ww42" );
	}

	public override void ClickBackground()
	{
		base.ClickBackground();

	}

	public override void ClickMorf()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
	}

	/// <summary>
	/// Each click advances one step: a closed shkaf opens, then the vishelka opens and MG16 is
	/// unlocked on the map, and after that the click leaves the scene. Example: with the vishelka
	/// open, isPazlKusokPresent true and isTainikOpen true go to ww44; any other case once the
	/// vishelka is open goes to MG16.
	/// </summary>
	public void ClickShkaf()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
		
		if ( CloseOpenedWindows() )
		{
			return;
		}
		
		if ( !isShkafOpen )
		{
			// isCustomOperation stays set until AfterShkafOpenAnim. The new flag is saved
			// immediately rather than when the animation ends.
			isCustomOperation = true;
			audio.PlayOneShot( otkryvaem_shkaf );
			shkafOpen.transform.SetAlpha( 0.0f, true );
			shkafOpen.gameObject.SetActive( true );
			isShkafOpen = true;
			SaveSceneStates();
			shkafOpen.callBack = new RotateMoveStepByStep.CallBackMethod( AfterShkafOpenAnim );
			shkafOpen.StartCalculate();
			// The floor image animates alongside the shkaf with no callback of its own; the redraw
			// in AfterShkafOpenAnim then settles the floor objects.
			pol_shkaf_zakrit.StartCalculate();
			ShowHintAlways( "scene43_shkaf", null );
		}
		else if ( !isVishelkaOpen )
		{
			isCustomOperation = true;
			hudManager.OpenMapLevel( "MG16" );
			isVishelkaOpen = true;
			SaveSceneStates();
			pazl.SetActive( true );
			audio.PlayOneShot( otodvigaem_veshalki );
			vishelkaClose.StartCalculate();
			vishelkaOpen.transform.SetAlpha( 0.0f, true );
			vishelkaOpen.gameObject.SetActive( true );
			vishelkaOpen.callBack = new RotateMoveStepByStep.CallBackMethod( AfterVishelkaOpenAnim );
			vishelkaOpen.StartCalculate();
			pol_veshelka_zakrit.StartCalculate();
			ShowHintAlways( "scene43_veshelka", null );
		}
		else if ( !isPazlKusokPresent )
		{
			SwitchToScene( "MG16" );
		}
		else if ( isTainikOpen )
		{
			SwitchToScene( "ww44", 150.0f, Vector2.zero );
		}
		else
		{
			SwitchToScene( "MG16" );
		}
	}
	
	private void AfterShkafOpenAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}

	private void AfterVishelkaOpenAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}

	public void ClickMG12()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
	
		if ( CloseOpenedWindows() )
		{
			return;
		}
		
		SwitchToScene( "MG12" );
	}

	public void ClickShtorm()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
	
		if ( CloseOpenedWindows() )
		{
			return;
		}
		
		// The HOG case is recorded with GSManager before any animation, while isHogActive flips to
		// true only when the shtorm close animation ends.
		GSManager.Instance.SetHOGCaseActive( 43, 2 );

		isCustomOperation = true;
		isShtormOpen = true;
		SaveSceneStates();
		
		shtormCollider.SetActive( false );
		audio.PlayOneShot( klikaem_po_shtore );
		
		shtormOpen.transform.SetAlpha( 0.0f, true );
		shtormOpen.gameObject.SetActive( true );
		
		shtormOpen.StartCalculate();
		
		// shtormClose carries the callback and shtormOpen runs without one. The end of shtormClose
		// clears isCustomOperation and turns on the HOG collider and particles.
		shtormClose.callBack = new RotateMoveStepByStep.CallBackMethod( AfterShtormCloseAnim );
		shtormClose.StartCalculate();
		
		ShowHintAlways( "scene43_shtori", null );
	}

	private void AfterShtormCloseAnim()
	{
		isCustomOperation = false;
		isHogActive = true;
		UpdateSceneObjectStates();
	}

	public void ClickHOG()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
		
		SwitchToScene( "HOG43" );
	}

	public void ClickElementWindow()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
	
		if ( CloseOpenedWindows() )
		{
			return;
		}

		windowElement.ShowWindow();
	}

	private void HideElementWindow()
	{
		if ( !IsAllowOperation() )
		{
			return;
		}
		
		windowElement.HideWindow();
	}

	/// <summary>
	/// Saves the removal at once, then adds P_B46Moneta8 to the HUD under obj43_moneta.
	/// </summary>
	public void VziatMoneta()
	{
		isMonetaPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet( "P_B46Moneta8", "obj43_moneta" );
	}
	
	/// <summary>
	/// Only records and saves the flag; the krishka objects change on the next
	/// UpdateSceneObjectStates.
	/// </summary>
	public void KrishkaOtkrit()
	{
		isKrishkaOpen = true;
		SaveSceneStates();
	}

	/// <summary>
	/// Saves the removal at once, then adds P_B45Batareyka to the HUD under obj43_batareyka. The
	/// element object stays visible until the next UpdateSceneObjectStates.
	/// </summary>
	public void VziatElement()
	{
		isElementPresent = false;
		SaveSceneStates();

		hudManager.AddPredmet( "P_B45Batareyka", "obj43_batareyka" );
	}
}
