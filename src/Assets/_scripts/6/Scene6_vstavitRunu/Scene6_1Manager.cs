/*
 * Places items into seven pairs of in and out slots. DragPredmetAndRemove maps each dropped item
 * name to a slot and side. StartRunaIn or StartRunaOut then sets the presence flag and runs three
 * animations at once. Their callbacks redraw the placed objects, play vstavlyaetsy_runa, and
 * switch to "ww6". In-slot 6 instead ends with a video and a switch to "ww42". The flags are
 * written by SaveSceneStates from OnDestroy.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Scene6_1Manager : BaseSceneManager 
{
	public AudioClip vstavlyaetsy_runa;
	
	/// <summary>
	/// This holds the slot of the animation in progress and is -1 until the first drop.
	/// AfterRunaInAnim reads it to single out slot 6.
	/// </summary>
	private int _currentIndex = -1;
	private bool[] isRunaInPresent = new bool[ 7 ];
	private bool[] isRunaOutPresent = new bool[ 7 ];
	public GameObject[] runaInNaMeste = new GameObject[ 7 ];
	public GameObject[] runaOutNaMeste = new GameObject[ 7 ];
	public RotateMoveStepByStep[] runaInAnim = new RotateMoveStepByStep[ 7 ];
	public RotateMoveStepByStep[] runaOutAnim = new RotateMoveStepByStep[ 7 ];
	
	public RotateMoveStepByStep[] runaVozduxeAnim = new RotateMoveStepByStep[ 7 ];
	public Transform[] runaInVozduxePos = new Transform[ 7 ];
	public Transform[] runaOutVozduxePos = new Transform[ 7 ];
	
	public GameObject[] runaInZasvet = new GameObject[ 7 ];
	public GameObject[] runaOutZasvet = new GameObject[ 7 ];
	public RotateMoveStepByStep[] zasvetNaMesteIn = new RotateMoveStepByStep[ 7 ];
	public RotateMoveStepByStep[] zasvetNaMesteOut = new RotateMoveStepByStep[ 7 ];

	
	protected override void LoadSceneStates()
	{
		StateList state = GSManager.Instance.GetSceneState( id );
		
		// With no saved state, every slot starts empty.
		if ( state == null )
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
				if( !state.TryGetBoolValue( "isRuna" + i + "InPresent", out isRunaInPresent[i] ) )
				{
					isRunaInPresent[i] = false; 
					print( "isRuna" + i + "InPresent state missing" );
				}
				if( !state.TryGetBoolValue( "isRuna" + i + "OutPresent", out isRunaOutPresent[i] ) )
				{
					isRunaOutPresent[i] = false; 
					print( "isRuna" + i + "OutPresent state missing" );
				}
			}
		}
	}
	
	protected override void Start()
	{
		base.Start();
	
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	protected override void SaveSceneStates()
	{
		StateList state = new StateList();
		
		for( int i = 0; i < 7; ++i )
		{
			// For slot i=4 this writes "isRuna4InPresent" and "isRuna4OutPresent", the keys
			// Scene6Manager reads back.
			state.Add( "isRuna" + i + "InPresent", isRunaInPresent[i] );
			state.Add( "isRuna" + i + "OutPresent", isRunaOutPresent[i] );
		}
		
		GSManager.Instance.SetSceneState( id, state );
	}
	
	public override void UpdateSceneObjectStates()
	{
		for( int i = 0; i < 7; ++i )
		{
			// A present slot shows its NaMeste object and enables its Zasvet object at alpha 0. An
			// absent slot hides both.
			if( isRunaInPresent[i] )
			{
				runaInNaMeste[i].SetActive( true );
				SetValueRecursively.SetAlpha( runaInZasvet[i].transform, 0, true );
				runaInZasvet[i].SetActive( true );
			}
			else
			{
				runaInNaMeste[i].SetActive( false );
				runaInZasvet[i].SetActive( false );
			}
			
			if( isRunaOutPresent[i] )
			{
				runaOutNaMeste[i].SetActive( true );
				SetValueRecursively.SetAlpha( runaOutZasvet[i].transform, 0, true );
				runaOutZasvet[i].SetActive( true );
			}
			else
			{
				runaOutNaMeste[i].SetActive( false );
				runaOutZasvet[i].SetActive( false );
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
		if ( !base.IsAllowDragPredmet() )
			return false;
		
		return true;
	}
	
	protected override bool IsThereOpenedWindows()
	{
		return false;
	}
	
	public override bool CloseOpenedWindows()
	{
		return false;
	}
	
	public override void ClickBackButton()
	{
		if ( !IsAllowOperation() )
			return;
		
		SwitchToScene( "ww6" );
	}
	
	public override void ClickBackground()
	{
		if ( !IsAllowOperation() )
			return;
		
		CloseOpenedWindows();
		
		hint.HideAnimated();
	}
	
	public override void ClickMorf()
	{
	}
	
	public override bool DragPredmetAndRemove( string name )
	{
		if ( !IsAllowDragPredmet() )
			return false;
		
		// Odd-numbered names fill the in side and even ones the out side, in pairs: 1,2 to slot 3;
		// 3,4 to 0; 5,6 to 4; 7,8 to 2; 9,10 to 1; 11,12 to 5; 13,14 to 6. Any other name returns
		// false.
		if ( name == "P_B6Runa1" )
		{
			StartRunaIn( 3 );
			return true;
		}
		
		if ( name == "P_B6Runa2" )
		{
			StartRunaOut( 3 );
			return true;
		}
		
		if ( name == "P_B6Runa3" )
		{
			StartRunaIn( 0 );
			return true;
		}
		
		if ( name == "P_B6Runa4" )
		{
			StartRunaOut( 0 );
			return true;
		}
		
		if ( name == "P_B6Runa5" )
		{
			StartRunaIn( 4 );
			return true;
		}
		
		if ( name == "P_B6Runa6" )
		{
			StartRunaOut( 4 );
			return true;
		}
		
		if ( name == "P_B6Runa7" )
		{
			StartRunaIn( 2 );
			return true;
		}
		
		if ( name == "P_B6Runa8" )
		{
			StartRunaOut( 2 );
			return true;
		}
		
		if ( name == "P_B6Runa9" )
		{
			StartRunaIn( 1 );
			return true;
		}
		
		if ( name == "P_B6Runa10" )
		{
			StartRunaOut( 1 );
			return true;
		}
		
		if ( name == "P_B6Runa11" )
		{
			StartRunaIn( 5 );
			return true;
		}
		
		if ( name == "P_B6Runa12" )
		{
			StartRunaOut( 5 );
			return true;
		}
		
		if ( name == "P_B6Runa13" )
		{
			StartRunaIn( 6 );
			return true;
		}
		
		if ( name == "P_B6Runa14" )
		{
			StartRunaOut( 6 );
			return true;
		}
		
		return false;
	}
	
	private void StartRunaIn( int index )
	{
		// isCustomOperation is not cleared on this path. The scene switch or the video finish
		// follows it.
		isCustomOperation = true;
		_currentIndex = index;
		// The flag is set before the animations so the mid-animation refresh already draws the
		// slot as present.
		isRunaInPresent[ _currentIndex ] = true;
		// At step 3 of runaInAnim the slots are redrawn, so the placed object appears partway
		// through. The end callback chooses what happens next.
		runaInAnim[ _currentIndex ].SetStepCallBack( 3, AfterRunInAnimStep1 );
		runaInAnim[ _currentIndex ].callBack = AfterRunaInAnim;
		runaInAnim[ _currentIndex ].StartCalculate();
		
		// runaVozduxeAnim is shared by both sides of a slot, so it is moved to the in-side start
		// position before running. Its end plays vstavlyaetsy_runa.
		runaVozduxeAnim[ _currentIndex ].transform.position = runaInVozduxePos[ _currentIndex ].position;
		runaVozduxeAnim[ _currentIndex ].callBack = AfterInVozduxAnim;
		runaVozduxeAnim[ _currentIndex ].StartCalculate();
		
		// zasvetNaMesteIn starts fully transparent before it is enabled and animated.
		SetValueRecursively.SetAlpha( zasvetNaMesteIn[ _currentIndex ].transform, 0, true );
		zasvetNaMesteIn[ _currentIndex ].gameObject.SetActive( true );
		zasvetNaMesteIn[ _currentIndex ].StartCalculate();
	}
	
	private void AfterRunInAnimStep1()
	{
		UpdateSceneObjectStates();
	}
	
	private void AfterInVozduxAnim()
	{
		audio.PlayOneShot( vstavlyaetsy_runa );
	}
	
	private void AfterRunaInAnim()
	{
		// Only in-slot 6 ends with the video. P_B6Runa13 leads here, while P_B6Runa14 for out-slot
		// 6 returns to "ww6" like every other slot.
		if( _currentIndex == 6 )
		{
			FinishStandartVersion();
		}
		else
		{
			SwitchToScene( "ww6" );
		}
	}
	
	private void StartRunaOut( int index )
	{
		isCustomOperation = true;
		_currentIndex = index;
		isRunaOutPresent[ _currentIndex ] = true;
		// This mirrors StartRunaIn for the out side, with its own step-3 and end callbacks. Its
		// end always returns to "ww6".
		runaOutAnim[ _currentIndex ].SetStepCallBack( 3, AfterRunOutAnimStep1 );
		runaOutAnim[ _currentIndex ].callBack = AfterRunaOutAnim;
		runaOutAnim[ _currentIndex ].StartCalculate();
		
		runaVozduxeAnim[ _currentIndex ].transform.position = runaOutVozduxePos[ _currentIndex ].position;
		runaVozduxeAnim[ _currentIndex ].callBack = AfterOutVozduxAnim;
		runaVozduxeAnim[ _currentIndex ].StartCalculate();
		
		SetValueRecursively.SetAlpha( zasvetNaMesteOut[ _currentIndex ].transform, 0, true );
		zasvetNaMesteOut[ _currentIndex ].gameObject.SetActive( true );
		zasvetNaMesteOut[ _currentIndex ].StartCalculate();
	}
	
	private void AfterRunOutAnimStep1()
	{
		UpdateSceneObjectStates();
	}
	
	private void AfterOutVozduxAnim()
	{
		audio.PlayOneShot( vstavlyaetsy_runa );
	}
	
	private void AfterRunaOutAnim()
	{
		SwitchToScene( "ww6" );
	}
	
	private void FinishStandartVersion()
	{
		PlayVideoAndroid();
	}
	
	
	private void PlayVideoAndroid()
	{
		StopAudioSoundManager();
		isCustomOperation = true;
		AllowClick.allowClick = false;
		
		// This uses the same scheduling as Scene6Manager: a delayed finish through Invoke when
		// PlayVideo returns true, otherwise an immediate finish.
		if ( VideoPlayer.PlayVideo( "rolik_03_01_02.mp4" ) )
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
		// Sound and input are restored before leaving for "ww42".
		PlayAudioSoundManager();
		isCustomOperation = false;
		AllowClick.allowClick = true;

		SwitchToScene( "ww42" );
	}	
}
