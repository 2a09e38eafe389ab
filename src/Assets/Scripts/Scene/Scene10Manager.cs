/*
 * Runs one scene from a set of flags restored from GSManager's saved state list for this scene id,
 * or from defaults when no list exists yet. On first entry it plays feedback_02.mp4 with clicks
 * blocked; later entries just fade in. UpdateSceneObjectStates turns those flags into which scene
 * objects and colliders are active. ZamokOtkrit, KnigaVziata, VstavilStrelku and
 * ChasiPravelnoSobrano each change a flag and save at once; the clock window shown here calls the
 * last two. Most click handlers check IsAllowOperation first, and every navigation or window click
 * except the back button spends itself closing an open window if one is showing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene10Manager : BaseSceneManager
{
	/// <summary>
	/// Not stored in this scene's state list. It is read again from GSManager on every load, picks
	/// which of the two light objects is shown, and gates ClickGoTo23.
	/// </summary>
	private bool isSvetEtaja2Vkluchen=false;
	public GameObject svetVkluchen;
	public GameObject svetVikluchen;
	
	/// <summary>
	/// Saved before the video starts, so coming back after playback has begun goes straight to the
	/// fade-in.
	/// </summary>
	private bool isRolikProigrovan=false;
	
	[HideInInspector]
	public bool isKnigaPresent=true;
	[HideInInspector]
	public bool isCepPresent=true;
	public Scene10WindowListok windowListok;
	public Scene10WindowStul windowKniga;
	public GameObject kniga;
	public GameObject cep;
	public GameObject stulCollider;
	public Scene10WindowKartina windowKartina;
	public Scene10WindowChasi windowChasi;
	public GameObject minStrelka;
	public GameObject chasiCollider;
	/// <summary>
	/// Scene10WindowChasi reads these two flags to choose what it draws and what happens when it
	/// closes.
	/// </summary>
	[HideInInspector]
	public bool isStrelkaPresent;
	[HideInInspector]
	public bool isChasePravilnoStavleni;
	public GameObject chasiWindowCollider;
	
	public AudioClip ustanovleno_pravilnoe_vremya;

	protected override void LoadSceneStates()
	{
		StateList sceneState=GSManager.Instance.GetSceneState(id);
		// Called before the null check, so it receives the list even when the list is null.
		LoadSceneStatesForMorf(sceneState);
		if(sceneState==null)
		{
			isKnigaPresent=true;
			isCepPresent=true;
			isStrelkaPresent=false;
			isRolikProigrovan=false;
			isChasePravilnoStavleni=false;
		}
		else
		{
			// A key missing from an existing list falls back to the same default as the first
			// visit and logs the key name.
			if(!sceneState.TryGetBoolValue("isKnigaPresent",out isKnigaPresent))
			{
				isKnigaPresent=true;
				print("isKnigaPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isCepPresent",out isCepPresent))
			{
				isCepPresent=true;
				print("isCepPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isStrelkaPresent",out isStrelkaPresent))
			{
				isStrelkaPresent=false;
				print("isStrelkaPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isRolikProigrovan",out isRolikProigrovan))
			{
				isRolikProigrovan=false;
				print("isRolikProigrovan state missing");
			}
			if(!sceneState.TryGetBoolValue("isChasePravilnoStavleni",out isChasePravilnoStavleni))
			{
				isChasePravilnoStavleni=false;
				print("isChasePravilnoStavleni state missing");
			}
		}
		
		// GetScene11DverSChasamiIsOpen returns the flag that ChasiPravelnoSobrano sets through
		// GSManager. If that flag is already true while the hand is in but the clock is not yet
		// set, the clock is treated as set.
		if(isStrelkaPresent && !isChasePravilnoStavleni)
		{
			bool isDoorOpen=GSManager.Instance.GetScene11DverSChasamiIsOpen();
			if(isDoorOpen)
			{
				isChasePravilnoStavleni=true;
			}
		}
		
		isSvetEtaja2Vkluchen=GSManager.Instance.GetScene10IsSvet2EtajaVkluchon();
	}

   // Use this for initialization
   protected override void Start ()
   {
		base.Start();
   
   	// Objects are laid out before the video or fade starts, so the scene is already correct when
   	// it appears.
   	UpdateSceneObjectStates();
   	
		if(!isRolikProigrovan)
		{
			PlayVideoAndroid();
		}
		else
		{
			SceneHideBlack();
		}
   }
   
   /// <summary>
   /// Adds a journal page, marks the video as played and saves, then silences the sound manager. It
   /// blocks input through isCustomOperation and AllowClick until AndroidVideoPlayBackFinish lifts
   /// both.
   /// </summary>
   void PlayVideoAndroid()
	{
		hudManager.AddJournalPage(23,false);
		isRolikProigrovan=true;
		SaveSceneStates();
		StopAudioSoundManager();
		isCustomOperation=true;
		AllowClick.allowClick=false;
		if(VideoPlayer.PlayVideo("feedback_02.mp4"))
		{
		    // Invoke looks the method up by its string name, so renaming
		    // PrepareAndroidVideoPlayBackFinish breaks this call without a compile error. If
		    // PlayVideo returns false, the finish runs at once and the scene is not left locked.
		    Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
		}
		else
		{
		    PrepareAndroidVideoPlayBackFinish();
		}
	}
	
	void PrepareAndroidVideoPlayBackFinish()
	{
		// The override below ignores its argument, so an empty name is enough.
		AndroidVideoPlayBackFinish(string.Empty);
	}
	
	/// <summary>
	/// Reverses each lock taken in PlayVideoAndroid: it hides the black fader, runs the post-fade
	/// step, restores sound and re-enables clicks.
	/// </summary>
	public override void AndroidVideoPlayBackFinish(string videoFileName)
	{
		SceneFaderBlack.Instance.SetHideState();
		AfterSceneFadeBlack ();
		PlayAudioSoundManager();
		isCustomOperation=false;
		AllowClick.allowClick=true;
	}
   
   protected override void SaveSceneStates()
	{
		// A fresh list is built on every save, so any key not added here is dropped. Keys must
		// match the names read in LoadSceneStates.
		StateList sceneState=new StateList();
		sceneState.Add("isMorfTaken",isMorfTaken);
		sceneState.Add("isMorfVisible",isMorfVisible);
		sceneState.Add("isKnigaPresent",isKnigaPresent);
		sceneState.Add("isCepPresent",isCepPresent);
		sceneState.Add("isStrelkaPresent",isStrelkaPresent);
		sceneState.Add("isRolikProigrovan",isRolikProigrovan);
		sceneState.Add("isChasePravilnoStavleni",isChasePravilnoStavleni);
		GSManager.Instance.SetSceneState(id,sceneState);
	}
   
   public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		
		// The stul collider follows kniga: it is active whenever kniga is present, with cep shown
		// or hidden, and it goes off together with kniga and cep.
		if(isKnigaPresent)
		{
			if(isCepPresent)
			{
				kniga.SetActive(true);
				cep.SetActive(true);
			}
			else
			{
				kniga.SetActive(true);
				cep.SetActive(false);
			}
			stulCollider.SetActive(true);
		}
		else
		{
			stulCollider.SetActive(false);
			kniga.SetActive(false);
			cep.SetActive(false);
		}
		
		if(isStrelkaPresent)
		{
			minStrelka.SetActive(true);
		}
		else
		{
			minStrelka.SetActive(false);
		}
		
		// Once the clock is set, the clock window collider is turned off.
		if(isChasePravilnoStavleni)
		{
			chasiWindowCollider.SetActive(false);
		}
		else
		{
			chasiWindowCollider.SetActive(true);
		}
		
		// Exactly one of the two light objects is active at any time.
		if(isSvetEtaja2Vkluchen)
		{
			svetVkluchen.SetActive(true);
			svetVikluchen.SetActive(false);
		}
		else
		{
			svetVkluchen.SetActive(false);
			svetVikluchen.SetActive(true);
		}
		
	}
   
   protected override void OnDestroy ()
   {
		base.OnDestroy();
		
		// Saves last, so the flags at exit are the ones kept.
		SaveSceneStates();
   }
   
   public override bool IsAllowOperation()
	{
		if(!base.IsAllowOperation())
		{
			return false;
		}
		
		// While any of the four windows is mid-transition, every guarded action is refused,
		// including the Hide helpers below.
		if(windowListok.isInProcess || windowKniga.isInProcess || windowKartina.isInProcess || windowChasi.isInProcess)
		{
			return false;
		}
		
		return true;
	}
	
	//Есть ли открытое окно
	protected override bool IsThereOpenedWindows()
	{
		if(windowListok.isShow)
			return true;
		if(windowKniga.isShow)
			return true;
		if(windowKartina.isShow)
			return true;
		if(windowChasi.isShow)
			return true;
		
		return false;
	}
	
	//Закрывает активное окно
	public override bool CloseOpenedWindows()
	{
		// Closes only the first open window, in the order listed. It returns true so the calling
		// click does nothing else.
		if(windowListok.isShow)
		{
			HideListokWindow();
			return true;
		}

		if(windowKniga.isShow)
		{
			HideKnigaWindow();
			return true;
		}
		
		if(windowKartina.isShow)
		{
			HideKartinaWindow();
			return true;
		}
		
		if(windowChasi.isShow)
		{
			HideChasiWindow();
			return true;
		}

		return false;
	}
	
	public override void ClickBackButton()
	{
		if(!IsAllowOperation())
			return;

		// Unlike the other navigation clicks, this one leaves the scene without first closing an
		// open window.
		SwitchToScene("ww4");
	}
	
	public override void ClickBackground()
	{
		base.ClickBackground();
	}
	
	public void ClickGoTo23()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows ())
			return;
		
		// Leaving for ww23 needs isSvetEtaja2Vkluchen; otherwise only the hint keyed
		// scene10_2floortoodark is shown.
		if(isSvetEtaja2Vkluchen)
		{
			SwitchToScene("ww23");
		}
		else
		{
			ShowHintCloseWindow("scene10_2floortoodark");
		}
	}
	
	public void ClickGoTo11()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows ())
			return;
			
		SwitchToScene("ww11");
	}
	
	
	public void ClickListokWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows ())
			return;
		
		windowListok.ShowWindow();
	}
	
	void HideListokWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowListok.HideWindow();
	}
	
	public void ClickKnigaWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows ())
			return;
		
		windowKniga.ShowWindow();
	}
	
	void HideKnigaWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowKniga.HideWindow();
	}
	
	/// <summary>
	/// Only clears the flag and saves. The objects change at the next UpdateSceneObjectStates call.
	/// </summary>
	public void ZamokOtkrit()
	{
		isCepPresent=false;
		SaveSceneStates();
	}
	
	/// <summary>
	/// The flag is saved before the item goes to hudManager. HideKnigaWindow is handed to
	/// AddPredmet as a callback.
	/// </summary>
	public void KnigaVziata()
	{
		isKnigaPresent=false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B11Kniga2","obj10_kniga",HideKnigaWindow);
	}
	
	public void ClickKartinaWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows ())
			return;
		
		windowKartina.ShowWindow();
	}
	
	void HideKartinaWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowKartina.HideWindow();
	}
	
	public void ClickChasiWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows ())
			return;
		
		windowChasi.ShowWindow();
	}
	
	void HideChasiWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowChasi.HideWindow();
	}
	
	/// <summary>
	/// Only sets the flag and saves; the clock window redraws itself right after calling this.
	/// </summary>
	public void VstavilStrelku()
	{
		isStrelkaPresent=true;
		SaveSceneStates();
	}
	
	/// <summary>
	/// Order matters: flag and save first, then the refresh that turns off the clock collider, then
	/// the GSManager flag that LoadSceneStates checks. After that it opens ww12 and ww15 on the
	/// map, closes the clock window and plays the clip. The window's HideWindow still checks
	/// IsAllowOperation.
	/// </summary>
	public void ChasiPravelnoSobrano()
	{
		isChasePravilnoStavleni=true;
		SaveSceneStates();
		UpdateSceneObjectStates();
		GSManager.Instance.SetScene11DverSChasamiOpen();
		hudManager.OpenMapLevel(new string[]{"ww12","ww15"});
		windowChasi.HideWindow();
		audio.PlayOneShot(ustanovleno_pravilnoe_vremya);
	}
}
