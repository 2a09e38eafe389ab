/*
 * Runs a scene whose progress is held in flags restored from GSManager's state list for this id.
 * Two more values are read from GSManager on each load: whether HOG case 1 is active and whether
 * the ww2 door is open. Start adds a journal page, lays out objects and either fades in or, on
 * first entry, plays feedback_01.mp4. The video finish marks it played, activates HOG case 1,
 * saves, and shows the HOG entry again after 4 seconds. After a fade-in, a finished mini game with
 * the planet door still shut starts that door's reveal animation. TakeOgnetushitel and
 * StekloRazbito save at once, and OnDestroy saves every flag again.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene1Manager : BaseSceneManager
{
	public AudioClip ognetushitelTakeAudio;
	public GameObject ognetushitelGO;
	public GameObject ognetushitelGOCollider;
	[HideInInspector]
	public bool isStekloRazbita=false;
	public GameObject dverBlesk;
	public GameObject celoeOkno;
	public GameObject razbitoeOkno;
	public GameObject dverSSteklomCollider;
	public GameObject razbitoe_okno_otkritoe_dver;
	
	/// <summary>
	/// Not saved with this scene. It only picks which of the two broken-window objects is shown.
	/// </summary>
	private bool doorInww2Open=false;
	public GameObject enterTheDoorCollicer;
	public Scene1WindowDoorSteklom windowDverSteklom;
	
	/// <summary>
	/// Stored under the key "gameDone", not under the field's own name.
	/// </summary>
	private bool isMiniGameDone;
	private bool isDverPlanetamiOtkrito;
	public GameObject pravelniePlaneti;
	public GameObject nepravelniePlaneti;
	public RotateMoveStepByStep dverPlanetiOtkrito;
	public GameObject enterDverPlanetiCollider;
	public GameObject enterMiniGameCollider;
	private bool isVidoePlayed;
	public GameObject enterHOGCollider;
	public GameObject hogParticles;
	/// <summary>
	/// Not in this scene's saved list; it comes from GSManager and is set in
	/// AndroidVideoPlayBackFinish.
	/// </summary>
	private bool isHogActive;
	
	private bool isOgnetushitelOnWall;
   
	protected override void LoadSceneStates()
	{
		StateList sceneState=GSManager.Instance.GetSceneState(id);
		LoadSceneStatesForMorf(sceneState);
		if(sceneState==null)
		{
			isOgnetushitelOnWall=true;
			isStekloRazbita=false;
			isMiniGameDone=false;
			isDverPlanetamiOtkrito=false;
			isVidoePlayed=false;
		}
		else
		{
			// Each key missing from an existing list falls back to the default written here and
			// logs the key name.
			if(!sceneState.TryGetBoolValue("isOgnetushitelOnWall",out isOgnetushitelOnWall))
			{
				isOgnetushitelOnWall=true;
				print("isOgnetushitelOnWall state missing");
			}
			if(!sceneState.TryGetBoolValue("isStekloRazbita",out isStekloRazbita))
			{
				isStekloRazbita=true;
				print("isStekloRazbita state missing");
			}
			if(!sceneState.TryGetBoolValue("gameDone",out isMiniGameDone))
			{
				isMiniGameDone=false;
				print("gameDone state missing");
			}
			if(!sceneState.TryGetBoolValue("isDverPlanetamiOtkrito",out isDverPlanetamiOtkrito))
			{
				isDverPlanetamiOtkrito=false;
				print("isDverPlanetamiOtkrito state missing");
			}
			if(!sceneState.TryGetBoolValue("isVidoePlayed",out isVidoePlayed))
			{
				isVidoePlayed=false;
				print("isVidoePlayed state missing");
			}
		}
		// Assigned after both branches, so GSManager decides the value whether or not a state list
		// existed.
		isHogActive=GSManager.Instance.GetHOGHaseActiveCase(1);
		
		doorInww2Open=GSManager.Instance.GetDoorInww2IsOpen();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		// Runs on every entry, not only when the video plays.
		hudManager.AddJournalPage(3,false);
		UpdateSceneObjectStates();

		if(isVidoePlayed)
		{
			SceneHideBlack();
		}
		else
		{
			PlayVideoAndroid();
		}
	}
	
	void PlayVideoAndroid()
	{
		StopAudioSoundManager();
		isCustomOperation=true;
		AllowClick.allowClick=false;
		if(VideoPlayer.PlayVideo("feedback_01.mp4"))
		{
		    Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
		}
		else
		{
		    PrepareAndroidVideoPlayBackFinish();
		}
	}
	
	void PrepareAndroidVideoPlayBackFinish()
	{
		AndroidVideoPlayBackFinish(string.Empty);
	}

	/// <summary>
	/// isVidoePlayed is set and saved only here, after playback, so the video counts as played only
	/// once this has run.
	/// </summary>
	public override void AndroidVideoPlayBackFinish(string videoFileName)
	{
		SceneFaderBlack.Instance.SetHideState();
		PlayAudioSoundManager();
		// Runs while the scene is still unlocked for custom operations, and may start the planet
		// door animation.
		AfterSceneFadeBlack ();
		isCustomOperation=false;
		AllowClick.allowClick=true;
		isVidoePlayed=true;
		// Also stored in isHogActive, so later calls to UpdateSceneObjectStates keep the HOG entry
		// visible.
		GSManager.Instance.SetHOGCaseActive(1,1);
		isHogActive=true;
		SaveSceneStates();
		// Invoked by string name. The method switches the HOG objects on directly, without a full
		// refresh.
		Invoke("PlayVideoAfter4Seconds",4);
	}
	
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack ();
		// StartDverPlanetamiAnimate sets isDverPlanetamiOtkrito before animating, so later
		// fade-ins do not start the animation again.
		if(isMiniGameDone && !isDverPlanetamiOtkrito)
		{
			StartDverPlanetamiAnimate();
		}
	}
	
	void PlayVideoAfter4Seconds()
	{
		enterHOGCollider.SetActive(true);
		hogParticles.SetActive(true);
	}
	
	protected override void SaveSceneStates()
	{
		// The keys must match those read in LoadSceneStates, including "gameDone" for
		// isMiniGameDone.
		StateList sceneState=new StateList();
		sceneState.Add("isMorfTaken",isMorfTaken);
		sceneState.Add("isMorfVisible",isMorfVisible);
		sceneState.Add("isOgnetushitelOnWall",isOgnetushitelOnWall);
		sceneState.Add("isStekloRazbita",isStekloRazbita);
		sceneState.Add("gameDone",isMiniGameDone);
		sceneState.Add("isDverPlanetamiOtkrito",isDverPlanetamiOtkrito);
		sceneState.Add("isVidoePlayed",isVidoePlayed);
		GSManager.Instance.SetSceneState(id,sceneState);
	}
	
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		
		ognetushitelGO.SetActive(isOgnetushitelOnWall);
		ognetushitelGOCollider.SetActive(isOgnetushitelOnWall);
		
		// Broken glass hides the intact window and the glass-door collider and enables the enter
		// collider. doorInww2Open then picks which broken variant is shown.
		if(isStekloRazbita)
		{
			celoeOkno.SetActive(false);
			if(doorInww2Open)
			{
				razbitoeOkno.SetActive(false);
				razbitoe_okno_otkritoe_dver.SetActive(true);
			}
			else
			{
				razbitoeOkno.SetActive(true);
				razbitoe_okno_otkritoe_dver.SetActive(false);
			}
			dverSSteklomCollider.SetActive(false);
			enterTheDoorCollicer.SetActive(true);
		}
		else
		{
			celoeOkno.SetActive(true);
			razbitoeOkno.SetActive(false);
			razbitoe_okno_otkritoe_dver.SetActive(false);
			dverSSteklomCollider.SetActive(true);
			enterTheDoorCollicer.SetActive(false);
		}
		
		// The planet door has three states: open, with the open door and its enter collider; game
		// done but still shut, with the correct planets and no colliders until the animation runs;
		// and game not done, with the wrong planets and the mini game collider.
		if(isDverPlanetamiOtkrito)
		{
			dverPlanetiOtkrito.gameObject.SetActive(true);
			pravelniePlaneti.SetActive(false);
			nepravelniePlaneti.SetActive(false);
			enterDverPlanetiCollider.SetActive(true);
			enterMiniGameCollider.SetActive(false);
		}
		else
		{
			dverPlanetiOtkrito.gameObject.SetActive(false);
			if(isMiniGameDone)
			{
				pravelniePlaneti.SetActive(true);
				nepravelniePlaneti.SetActive(false);
				enterDverPlanetiCollider.SetActive(false);
				enterMiniGameCollider.SetActive(false);
			}
			else
			{
				pravelniePlaneti.SetActive(false);
				nepravelniePlaneti.SetActive(true);
				enterDverPlanetiCollider.SetActive(false);
				enterMiniGameCollider.SetActive(true);
			}
		}
		
		if(isHogActive)
		{
			enterHOGCollider.SetActive(true);
			hogParticles.SetActive(true);
		}
		else
		{
			enterHOGCollider.SetActive(false);
			hogParticles.SetActive(false);
		}
		// Runs last, after every object above has been set.
		bleskManager.CheckForActivate();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy();

		SaveSceneStates();
	}

	public override bool IsAllowOperation()
	{
		if(!base.IsAllowOperation())
		{
			return false;
		}
		
		if(windowDverSteklom.isInProcess)
		{
			return false;
		}
		
		return true;
	}
	
	//Есть ли открытое окно
	protected override bool IsThereOpenedWindows()
	{
		if(windowDverSteklom.isShow)
			return true;
			
		return false;
	}
	
	//Закрывает активное окно
	public override bool CloseOpenedWindows()
	{
		if(windowDverSteklom.isShow)
		{
			HideDverSteklomWindow();
			return true;
		}

		return false;
	}

	public override void ClickBackButton()
	{
		if(!IsAllowOperation())
			return;

		SwitchToScene("ww0");
	}
	
	public override void ClickBackground()
	{
		base.ClickBackground();
	}
	
	public void TakeOgnetushitel()
	{
		if(!IsAllowOperation())
			return;
		
		// Acts only while the flag is set, so repeated clicks add the item once.
		if(isOgnetushitelOnWall)
		{
			if(ognetushitelTakeAudio)
			{
				audio.PlayOneShot(ognetushitelTakeAudio);
			}
			isOgnetushitelOnWall=false;
			SaveSceneStates();
			UpdateSceneObjectStates();
			hudManager.AddPredmet("P_B13Ognetushitel","obj1_ognetushitel");
		}
	}
	
	public void ClickDverSteklom()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows ())
			return;
		
		windowDverSteklom.ShowWindow();
	}
	
	void HideDverSteklomWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowDverSteklom.HideWindow();
	}
	
	public void ClickEnterTheDoor()
	{
		if(!IsAllowOperation())
			return;
		
		SwitchToScene("ww2",100,new Vector2(50,20));
	}
	
	/// <summary>
	/// Only sets the flag and saves. The window redraws from the flag, and the scene layout changes
	/// on the next refresh.
	/// </summary>
	public void StekloRazbito()
	{
		isStekloRazbita=true;
		SaveSceneStates();
	}
	
	
	public void ClickDoorWithPlanets()
   {
      if(!IsAllowOperation())
         return;
   
      if(CloseOpenedWindows ())
         return;
   
      SwitchToScene("MG0");
   }
	
	/// <summary>
	/// The door starts fully transparent and active. Its callback, AfterFadeShowPlanetDoor,
	/// refreshes the scene, which hides both planet sets and enables the door collider. The flag is
	/// set in memory here and saved only by a later save.
	/// </summary>
	void StartDverPlanetamiAnimate()
	{
		isDverPlanetamiOtkrito=true;
		dverPlanetiOtkrito.transform.SetAlpha(0f,true);
		dverPlanetiOtkrito.gameObject.SetActive(true);
		dverPlanetiOtkrito.callBack=AfterFadeShowPlanetDoor;
		dverPlanetiOtkrito.StartCalculate();
	}
	
	void AfterFadeShowPlanetDoor()
	{
		UpdateSceneObjectStates();
	}
	
	public void EnterPlanetDoor()
	{
		if(!IsAllowOperation())
			return;
		
		SwitchToScene("ww8",100,new Vector2(-100,0));
	}
	
	public void ClickOnStul()
	{
		if(!IsAllowOperation())
			return;
		
		SwitchToScene("HOG1");
	}
}
