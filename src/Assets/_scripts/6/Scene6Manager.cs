/*
 * Drives a scene that shows seven pairs of in and out slots, which Scene6_1Manager fills.
 * LoadSceneStates reads the slot presence flags under the key names Scene6_1Manager saves. It also
 * reads this scene's own flags: isRunaPresent, the opening-sequence flag, and per slot whether its
 * object was shown and whether it was taken. Start picks one opening: the first-visit
 * svechiAnimate and blackScreen sequence, a video when in-slot 3 is newly filled, or a plain
 * fade-in. AfterSceneFadeBlack then runs the two-stage spin for newly filled slots. After that,
 * UpdateSceneObjectStates reveals the objects that VziatObjectOnRunaIn and VziatObjectOnRunaOut
 * collect.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Scene6Manager : BaseSceneManager
{
	public GameObject goTo6_1Collider;
	public RotateMoveStepByStep krutyshe_runa_1;
	public RotateMoveStepByStep krutyshe_runa_2;
	public RotateMoveStepByStep krutyshe_zvezda_1;
	public RotateMoveStepByStep krutyshe_zvezda_2;
	public bool isShowedBlackScreenAndSvechi;
	public RotateMoveStepByStep blackScreen;
	public Scene6Svechi svechiAnimate;
	public Scene6WindowKniga windowKniga;

	/// <summary>
	/// This is public so Scene6WindowKniga can read it to draw its runa and clear it on click. It
	/// defaults to true when no state is saved.
	/// </summary>
	[HideInInspector]
	public bool isRunaPresent;
	public GameObject[] luch_runa_in = new GameObject[ 7 ];
	public GameObject[] luch_runa_out = new GameObject[ 7 ];
	/// <summary>
	/// The presence flags are only read here from the other scene's state and are never saved by
	/// this class, so Scene6_1Manager remains their owner.
	/// </summary>
	private bool[] isRunaInPresent = new bool[ 7 ];
	private bool[] isRunaOutPresent = new bool[ 7 ];
	public GameObject[] objectsOnRunaIn = new GameObject[ 7 ];
	public GameObject[] objectsOnRunaOut = new GameObject[ 7 ];
	/// <summary>
	/// Catched marks a slot whose object was collected, and Showed marks a slot whose appearance
	/// animation has run. An object is shown only when its slot is present, showed and not catched.
	/// </summary>
	private bool[] isRunaInCatched = new bool[ 7 ];
	private bool[] isRunaOutCatched = new bool[ 7 ];

	private bool[] isRunaInShowed = new bool[ 7 ];
	private bool[] isRunaOutShowed = new bool[ 7 ];

	protected override void LoadSceneStates()
	{
		// Presence flags come from the state stored under "6_1", using the same key pattern
		// Scene6_1Manager writes. For example, the slot 2 in-flag reads key "isRuna2InPresent".
		StateList runaPut = GSManager.Instance.GetSceneState( "6_1" );
		if ( runaPut == null )
		{
			for( int i = 0; i < 7; ++i )
			{
				isRunaInPresent[i] = false;
				isRunaOutPresent[i] = false;
			}
		}
		else
		{
			for( int i = 0; i < 7; ++i )
			{
				if( !runaPut.TryGetBoolValue( "isRuna" + i + "InPresent", out isRunaInPresent[i] ) )
				{
					isRunaInPresent[i] = false; 
					print( "isRuna" + i + "InPresent state missing" );
				}
				if( !runaPut.TryGetBoolValue( "isRuna" + i + "OutPresent", out isRunaOutPresent[i] ) )
				{
					isRunaOutPresent[i] = false; 
					print( "isRuna" + i + "OutPresent state missing" );
				}
			}
		}

		StateList state = GSManager.Instance.GetSceneState( id );

		// The base morf flags load from the same state, matching the isMorfTaken and isMorfVisible
		// keys written in SaveSceneStates.
		LoadSceneStatesForMorf( state );

		// No saved state means a first visit: the runa is still in windowKniga, the opening
		// sequence has not played, and no slot has been shown or collected.
		if ( state == null )
		{
			isRunaPresent = true;
			isShowedBlackScreenAndSvechi = false;
			for( int i = 0; i < 7; ++i )
			{
				isRunaInCatched[i] = false;
				isRunaOutCatched[i] = false;
				isRunaInShowed[i] = false;
				isRunaOutShowed[i] = false;
			}
		}
		else
		{
			if ( ! state.TryGetBoolValue( "isRunaPresent", out isRunaPresent ) )
			{
				isRunaPresent = true; print ( "isRunaPresent state missing" );
			}

			if ( ! state.TryGetBoolValue( "isShowedBlackScreenAndSvechi", out isShowedBlackScreenAndSvechi ) )
			{
				isShowedBlackScreenAndSvechi = false; print ( "isShowedBlackScreenAndSvechi state missing" );
			}
			
			for( int i = 0; i < 7; ++i )
			{
				if ( ! state.TryGetBoolValue( "isRunaInCatched" + i, out isRunaInCatched[i] ) )
				{
					isRunaInCatched[i] = false; print ( "isRunaInCatched" + i + " state missing" );
				}
				if ( ! state.TryGetBoolValue( "isRunaOutCatched" + i, out isRunaOutCatched[i] ) )
				{
					isRunaOutCatched[i] = false; print ( "isRunaOutCatched" + i + " state missing" );
				}
				if ( ! state.TryGetBoolValue( "isRunaInShowed" + i, out isRunaInShowed[i] ) )
				{
					isRunaInShowed[i] = false; print ( "isRunaInShowed" + i + " state missing" );
				}
				if ( ! state.TryGetBoolValue( "isRunaOutShowed" + i, out isRunaOutShowed[i] ) )
				{
					isRunaOutShowed[i] = false; print ( "isRunaOutShowed" + i + " state missing" );
				}
			}
		}

		// Slot 6 is forced to count as shown after every load. AfterSceneFadeBlack therefore never
		// animates it, and its objects appear as soon as the slot is present and not collected.
		isRunaInShowed[6] = true;
		isRunaOutShowed[6] = true;
	}
	
	protected override void Start()
	{
		base.Start();

		// Journal page 13 is added on every start of this scene.
		hudManager.AddJournalPage( 13, true );
		
		UpdateSceneObjectStates();

		// The three branches are exclusive. In the first, the flag is set and saved before the
		// sequence runs, so leaving partway through does not replay it.
		if ( !isShowedBlackScreenAndSvechi )
		{
			isShowedBlackScreenAndSvechi = true;
			SaveSceneStates();

			// The fader is hidden directly and AfterSceneFadeBlack is called by hand instead of
			// going through SceneHideBlack. Any slot already present but not yet shown is animated
			// here too.
			SceneFaderBlack.Instance.SetHideState();

			AfterSceneFadeBlack();
			StartShowBlackScreen();
		}
		else if( isRunaInPresent[3] && !isRunaInShowed[3] )
		{
			PlayVideoAndroid();
		}
		else
		{
			SceneHideBlack();
		}
	}
	
	private void PlayVideoAndroid()
	{
		// Slot 3 is marked shown and saved before the video, so the AfterSceneFadeBlack call in
		// AndroidVideoPlayBackFinish does not animate it a second time.
		isRunaInShowed[3] = true;
		SaveSceneStates();
		UpdateSceneObjectStates();
		
		StopAudioSoundManager();
		// isCustomOperation and AllowClick.allowClick block input during the video, and
		// AndroidVideoPlayBackFinish restores both.
		isCustomOperation = true;
		AllowClick.allowClick = false;
		
		// When PlayVideo returns true, the finish is scheduled Constants.VIDEO_TIME_FOR_BLACK
		// seconds later through Invoke, which looks the method up by its name string. When it
		// returns false, the finish runs at once so input is not left blocked.
		if( VideoPlayer.PlayVideo( "feedback_03.mp4" ) )
		{
			Invoke( "PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK );
		}
		else
		{
			PrepareAndroidVideoPlayBackFinish();
		}
	}
	
	private void PrepareAndroidVideoPlayBackFinish()
	{
		AndroidVideoPlayBackFinish( string.Empty );
	}
	
	public override void AndroidVideoPlayBackFinish( string videoFileName )
	{
		// This uses the same hide-then-call pattern as Start's first branch, so other newly filled
		// slots animate once the video ends.
		SceneFaderBlack.Instance.SetHideState();
		AfterSceneFadeBlack();

		PlayAudioSoundManager();
		isCustomOperation = false;
		AllowClick.allowClick = true;
	}	

	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		
		// Each newly present slot is flagged shown and saved at once, so its animation starts only
		// on the first pass that finds it. For example, in-slot 0 present with showed false is set
		// to true, saved, and then StartRunaPojavlenie runs.
		for( int i = 0; i < 7; ++i )
		{
			if( isRunaInPresent[i] && !isRunaInShowed[i] )
			{
				isRunaInShowed[i] = true;
				SaveSceneStates();
				StartRunaPojavlenie();
			}
			if( isRunaOutPresent[i] && !isRunaOutShowed[i] )
			{
				isRunaOutShowed[i] = true;
				SaveSceneStates();
				StartRunaPojavlenie();
			}
		}
	}

	protected override void SaveSceneStates()
	{
		// A fresh StateList replaces the stored one, so every flag this scene owns is rewritten
		// each time. The presence flags are left out because they live in the "6_1" state.
		StateList state = new StateList();
		
		state.Add( "isMorfTaken", isMorfTaken );
		state.Add( "isMorfVisible", isMorfVisible );
		
		state.Add( "isRunaPresent", isRunaPresent );
		state.Add( "isShowedBlackScreenAndSvechi", isShowedBlackScreenAndSvechi );
		
		for( int i = 0; i < 7; ++i )
		{
			state.Add( "isRunaInCatched" + i, isRunaInCatched[i] );
			state.Add( "isRunaOutCatched" + i, isRunaOutCatched[i] );
			state.Add( "isRunaInShowed" + i, isRunaInShowed[i] );
			state.Add( "isRunaOutShowed" + i, isRunaOutShowed[i] );
		}
		
		GSManager.Instance.SetSceneState( id, state );
	}
	
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		
		// The luch_runa objects follow presence alone, whether or not the slot was shown or its
		// object taken.
		for( int i = 0; i < 7; ++i )
		{
			luch_runa_in[i].SetActive( isRunaInPresent[i] );
			luch_runa_out[i].SetActive( isRunaOutPresent[i] );
		}
		
		// goTo6_1Collider starts enabled and is turned off by any slot whose object is shown but
		// not taken. For example, in-slot 2 present, shown and not catched keeps it off until
		// VziatObjectOnRunaIn(2, ...) marks it caught.
		goTo6_1Collider.SetActive(true);
		for( int i = 0; i < 7; ++i )
		{
			if( isRunaInPresent[i] )
			{
				if ( isRunaInCatched[i] )
				{
					objectsOnRunaIn[i].SetActive( false );
				}
				else if( isRunaInShowed[i] )
				{
					objectsOnRunaIn[i].SetActive( true );
					goTo6_1Collider.SetActive(false);
				}
			}
			if( isRunaOutPresent[i] )
			{
				if( isRunaOutCatched[i] )
				{
					objectsOnRunaOut[i].SetActive( false );
				}
				else if ( isRunaOutShowed[i] )
				{
					print("out go");
					objectsOnRunaOut[i].SetActive( true );
					goTo6_1Collider.SetActive(false);
				}
			}
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		SaveSceneStates();
	}
	
	public override bool IsAllowOperation()
	{
		if ( !base.IsAllowOperation() )
			return false;
		
		// While windowKniga is mid-transition, every scene action that checks this is refused.
		if ( windowKniga.isInProcess )
			return false;
		
		return true;
	}
	
	protected override bool IsThereOpenedWindows()
	{
		if ( windowKniga.isShow )
			return true;
		
		return false;
	}
	
	public override bool CloseOpenedWindows()
	{
		if ( windowKniga.isShow )
		{
			HideKnigaWindow();
			return true;
		}
		
		return false;
	}
	
	public override void ClickBackButton()
	{
		if ( !IsAllowOperation() )
			return;
		
		SwitchToScene( "ww5" );
	}
	
	public override void ClickBackground()
	{
		if ( !IsAllowOperation() )
			return;
		
		hint.HideAnimated();
		
		CloseOpenedWindows();
	}
	
	private void StartRunaPojavlenie()
	{
		// isCustomOperation stays true through both spin stages and is cleared only in
		// AfterKutyshiesyaZvezda.
		isCustomOperation = true;
		
		//stop goto6_1 collider to avoid entering while runa pojavlenie
		goTo6_1Collider.SetActive(false);
		
		// Both spinners start fully transparent before they are activated and animated.
		SetValueRecursively.SetAlpha( krutyshe_runa_1.transform, 0, true );
		SetValueRecursively.SetAlpha( krutyshe_runa_2.transform, 0, true );
		
		krutyshe_runa_1.gameObject.SetActive( true );
		krutyshe_runa_2.gameObject.SetActive( true );
		
		// Only krutyshe_runa_1 gets the callback, and both start together, so the next stage
		// begins when the first one finishes.
		krutyshe_runa_1.callBack = AfterKrutyshiesyaRuna;
		krutyshe_runa_1.StartCalculate();
		krutyshe_runa_2.StartCalculate();
	}
	
	private void AfterKrutyshiesyaRuna()
	{
		krutyshe_runa_1.gameObject.SetActive( false );
		krutyshe_runa_2.gameObject.SetActive( false );
		
		SetValueRecursively.SetAlpha( krutyshe_zvezda_1.transform, 0, true );
		SetValueRecursively.SetAlpha( krutyshe_zvezda_2.transform, 0, true );
		
		krutyshe_zvezda_1.gameObject.SetActive( true );
		krutyshe_zvezda_2.gameObject.SetActive( true );
		
		krutyshe_zvezda_1.callBack = AfterKutyshiesyaZvezda;
		krutyshe_zvezda_1.StartCalculate();
		krutyshe_zvezda_2.StartCalculate();
	}
	
	private void AfterKutyshiesyaZvezda()
	{
		krutyshe_zvezda_1.gameObject.SetActive( true );
		krutyshe_zvezda_2.gameObject.SetActive( true );
		
		// The refresh re-evaluates goTo6_1Collider and reveals the newly shown slot objects before
		// input is released.
		UpdateSceneObjectStates();
		
		isCustomOperation = false;
	}
	
	public void VziatObjectOnRunaIn( int index, string objectIdName, string objectName )
	{
		// Collecting from in-slot 1 also activates HOG cases 9 and 12, and in-slot 3 adds journal
		// page 15. Other slots only mark, save, refresh and give the item.
		if( index == 1 )
		{
			GSManager.Instance.SetHOGCaseActive(9, 1);
			GSManager.Instance.SetHOGCaseActive(12, 1);
		}
		
		if( index == 3 )
		{
			hudManager.AddJournalPage(15, true);
		}
		
		// The flag is saved before the refresh so the object hides and goTo6_1Collider can come
		// back on.
		isRunaInCatched[ index ] = true;
		SaveSceneStates();
		
		UpdateSceneObjectStates();
		
		hudManager.AddPredmet( objectIdName, objectName );
	}
	
	public void VziatObjectOnRunaOut( int index, string objectIdName, string objectName )
	{
		isRunaOutCatched[ index ] = true;
		SaveSceneStates();
		
		UpdateSceneObjectStates();
		
		hudManager.AddPredmet( objectIdName, objectName );
	}
	
	private void StartShowBlackScreen()
	{
		svechiAnimate.StartAnimate();
		
		isShowedBlackScreenAndSvechi = true;
		blackScreen.gameObject.SetActive( true );
		blackScreen.StartCalculate();
	}
	
	public void ClickMestoDliyaRuna()
	{
		if ( !IsAllowOperation() )
			return;
		
		SwitchToScene( "ww6_1" );
	}
	
	public void ClickKnigaWindow()
	{
		if ( !IsAllowOperation() )
			return;

		// A click while windowKniga is open just closes it, so the control acts as a toggle.
		if ( CloseOpenedWindows() )
			return;
		
		windowKniga.ShowWindow();
	}
	
	private void HideKnigaWindow()
	{
		windowKniga.HideWindow();
	}

	public void RunaVziat()
	{
		// isRunaPresent is already false from Scene6WindowKniga.ClickRuna, so this save records
		// it. The "P_B6Runa1" item later fills in-slot 3 in Scene6_1Manager, which triggers the
		// video branch in Start.
		SaveSceneStates();

		hudManager.AddPredmet( "P_B6Runa1", "obj6_runa" );
	}
}
