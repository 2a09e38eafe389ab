/*
 * Drives the main menu scene: on Start it fades in from black, applies fixed layout tweaks, shows
 * or hides the rate and purchase buttons from PlayerPrefs, and makes sure a current player exists.
 * Each Click method is gated by AllowAction, which refuses input while any popup window reports
 * IsShow or a scene switch has begun. Popup windows are loaded from Resources the first time they
 * are needed, using a phone prefab where AndroidNaturalOrientation reports a phone, and are then
 * cached in fields and reused. The player windows call back into this manager through their
 * mainMenuManager field, and the billing events subscribed in OnEnable feed PurchaseSucceeded.
 */
using System;
using UnityEngine;

/// <summary>
/// Main manager for main menu scene. Menu buttons call functions from this script.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
	/// <summary>
	/// Singltone. Attached instance of MainMenuManager
	/// </summary>
	public static MainMenuManager Instance;
	// is we click button and wait until new scene load
	private bool isPlayTapped = false;
	// instance of rateing
	private RateNow rateNow;
	// rate go
	public GameObject rateGO;
	// rate collider. Only for 2d. Where you can click
	public GameObject rateCollider;
	// options window instance
	private OptionsWindow optionsWindow;
	public Transform creditsButton;
	public Transform creditsButtonCollider;
	public Transform aboutButton;
	public Transform aboutButtonCollider;
	public GameObject dalvetraFaceBook;
	public GameObject freeGamesios;
	public GameObject freeGamesiosCollider;
	public GameObject freeGamesDalvetra;
	public GameObject purchaseGO;
	public GameObject purchaseCollider;
	private UnlockNowWinodw unlockNowWindow;
	/// <summary>
	/// Handed to the unlock window when that window is first created.
	/// </summary>
	public MeshRenderer backCover;
	private CreditsWindow creditsWindow;
	private AboutWindow aboutWindow;
	public GameObject save50;
	public GameObject save50Collider;
	public GameObject androidNewsLetters;

	private ChangePlayerWindow changePlayerWindow;
	public GUITexture changePlayerBtn;
	public GUIText currentPlayerName;
	
	private CreatePlayerWindow createPlayerWindow;
	/// <summary>
	/// These two flags are read and cleared by AfterHideCreatePlayerWindow to decide which window
	/// to open once the create-player window hides; OpenCreatePlayerWindow sets the first one.
	/// </summary>
	[HideInInspector] public bool isOpenCreatePlayerWindow = false;
	[HideInInspector] public bool isOpenDublicatePlayerWindow = false;
	
	private DeletePlayerWindow deletePlayerWindow;
	private DublicatePlayerWindow dublicatePlayerWindow;
	
	/// <summary>
	/// Store creditsAbout up dist
	/// </summary>
	public float creditsAboutUpDist = 100;
	
	/// <summary>
	/// Saves the instance.
	/// </summary>
	private void Awake()
	{
		// set singltone
		Instance = this;
	}
	
	/// <summary>
	/// Sets the Instance to null.
	/// </summary>
	private void OnDestroy()
	{
		// Ends the analytics session that Start opens with onStartSession.
		FlurryAgent.Instance.onEndSession();
		// set singltone			
		Instance = null;
	}
	// Use this for initialization
	private void Start()
	{
		// hide black color is finished
		SceneFaderBlack.Instance.HideBlack(AfterHideBlack);
	
		// delete SoundManager object from this scene to avoid doubles
		GameObject obj = GameObject.FindGameObjectWithTag("SoundManager");
		// Any object tagged SoundManager that is present when the menu starts is destroyed, so
		// only this scene's own audio remains.
		if (obj != null)
			Destroy(obj);

		print("agent vertion:" + FlurryAgent.Instance.getAgentVersion());
		// The analytics session is opened here and closed in OnDestroy, so it spans the lifetime
		// of this menu.
		FlurryAgent.Instance.onStartSession();
		FlurryAgent.Instance.setLogEnabled(true);
		
		// movce credits about positions up
		CheckCreditsAboutAndroidPositions();
		// chock for rate
		CheckForRate();
		// check for unlock now
		CheckForUnlockNow();
		// check for splash state
		CheckSplashState();
		// check for newsletters state
		CheckNewsLettersAndroid();
		// check for dalvetraFace
		CheckDalvetraFaceBook();
		// free games
		CheckForFreeGames();
		
		// Runs after the button setup, so if no player exists the first-player window opens over a
		// menu that is already laid out.
		InitPlayerStates();
		
		BFG.logMainMenuShown ();
	}
	/// <summary>
	/// Plays or stops the AudioSource on this object, through the audio property.
	/// </summary>
	public void ActivateSoundPlaying()
	{
		audio.Play ();
	}
	
	public void DeactivateSoundPlaying()
	{
		audio.Stop();
	}

	
	/// <summary>
	/// Callback when stops hide black animation
	/// </summary>
	private void AfterHideBlack()
	{
		// The flag is consumed once: it is cleared before the call, so later fades never reopen
		// the window. ClickUnlockNow still goes through AllowAction, so if another window is
		// showing at that moment nothing opens, yet the flag is already cleared.
		if (Globals.openNagScreen)
		{
			Globals.openNagScreen = false;
			ClickUnlockNow();
		}
	}
	
	/// <summary>
	/// Determines whether this instance is allow action the specified value.
	/// </summary>
	public bool AllowAction()
	{
		// A window that was never created (null field) counts as closed. Once isPlayTapped is set
		// every action is refused, and the RateController check applies even when all of the
		// windows here are closed.
		if ((rateNow != null && rateNow.IsShow) || (optionsWindow != null && optionsWindow.IsShow) 
			|| (unlockNowWindow != null && unlockNowWindow.IsShow) 
			|| (aboutWindow != null && aboutWindow.IsShow) 
			|| (creditsWindow != null && creditsWindow.IsShow) 
			|| (changePlayerWindow != null && changePlayerWindow.IsShow)
			|| (createPlayerWindow != null && createPlayerWindow.IsShow)
			|| (deletePlayerWindow != null && deletePlayerWindow.IsShow)
			|| (dublicatePlayerWindow != null && dublicatePlayerWindow.IsShow)
			|| isPlayTapped )
		{
			return false;
		}
		// if controller is showing
		if (RateController.Instance.isShowing)
			return false;
		
		return true; 
	}
	
	/// <summary>
	/// Clicks the play.
	/// </summary>
	public void ClickPlay()
	{
		if (!AllowAction())
			return;
		
		// if no users
		if (GSManager.Instance.CurrentPlayerName == string.Empty)
		{
			CreateFirstPlayer();
			return;
		}
		
		string currentSceneName = GSManager.Instance.GetCurrentSceneName();
		
		// if null then switch to feast scene
		if (currentSceneName == null)
		{
			// A null scene name from GSManager means there is no saved progress, so play starts at
			// "ww0".
			SceneFaderBlack.Instance.SwitchToScene("ww0");
		}
		else
		{
			// otherwise switch to current
			SceneFaderBlack.Instance.SwitchToScene(currentSceneName);
		}
		
		// Set only after the switch has been requested, and nothing here resets it, so the whole
		// menu stays locked while the next scene loads.
		isPlayTapped = true;
	}
	
	/// <summary>
	/// Clicks the save50.
	/// </summary>
	public void ClickSave50()
	{
		if (!AllowAction())
			return;
		print("save50");
	}
	
	/// <summary>
	/// Rated - controller call this method
	/// </summary>
	public void Rated()
	{
		CheckForRate();
	}
	
	/// <summary>
	/// Checks for rate now?
	/// </summary>
	private void CheckForRate()
	{
		// dontRate is seeded to 0 on the first run, so the rate button shows. Any nonzero value
		// hides the button and its collider together. Rated calls this again, so the controller
		// can hide the button after the user rates.
		if (!PlayerPrefs.HasKey("dontRate"))
			PlayerPrefs.SetInt("dontRate", 0);
		// check for dontRate key
		bool show = PlayerPrefs.GetInt("dontRate", 0) == 0 ? true : false;
		// if show then show, else dnt show
		if (show)
		{
			rateGO.SetActive(true);
			rateCollider.SetActive(true);
		}
		else
		{
			rateGO.SetActive(false);
			rateCollider.SetActive(false);
		}
	}
	
	/// <summary>
	/// Clicks the rate
	/// </summary>
	public void ClickRate()
	{
		Debug.Log("click rate");
		if (!AllowAction())
			return;
		// if window not created
		if (rateNow == null)
		{
			// create
			GameObject obj = null;
			// Phone devices get a separate prefab; every other device uses the default one.
			if (AndroidNaturalOrientation.Instance.IsPhone())
				obj = Instantiate(Resources.Load("Prefabs/RateNowAndroidPhone"), Vector3.zero, Quaternion.identity) as GameObject;
			else
				obj = Instantiate(Resources.Load("Prefabs/RateNow"), Vector3.zero, Quaternion.identity) as GameObject;
			
			// "as GameObject" yields null when the resource is missing or is not a GameObject. The
			// method then logs and returns without caching anything, so the next click tries to
			// load it again.
			if (obj == null)
			{
				Debug.LogError("RateNow cannot create");
				return;
			}
			// get component
			rateNow = obj.GetComponent<RateNow>();
			// Back reference that lets the rate window call back into this manager.
			rateNow.maianMenuManager = this;
		}
		// show rate window
		rateNow.ShowFade();
	}
	
	/// <summary>
	/// Clicks the options.
	/// </summary>
	public void ClickOptions()
	{
		if (!AllowAction())
			return;
		if (optionsWindow == null)
		{
			GameObject obj = null;
			if (AndroidNaturalOrientation.Instance.IsPhone())
				obj = Instantiate(Resources.Load("Prefabs/OptionsWindowAndroidPhone"), Vector3.zero, Quaternion.identity) as GameObject;
			else
				obj = Instantiate(Resources.Load("Prefabs/OptionsWindow"), Vector3.zero, Quaternion.identity) as GameObject;
			
			if (obj == null)
			{
				Debug.LogError("options cannot create");
				return;
			}
			optionsWindow = obj.GetComponent<OptionsWindow>();
		}
		optionsWindow.ShowFade();
	}
		
	private void CheckCreditsAboutAndroidPositions()
	{
		// Runs once from Start: the credits button and its collider are both raised by
		// creditsAboutUpDist, which defaults to 100 local units (y 20 becomes y 120). The about
		// button and its collider are then destroyed, so they no longer appear in the menu.
		creditsButton.localPosition += creditsAboutUpDist * Vector3.up;
		creditsButtonCollider.localPosition += creditsAboutUpDist * Vector3.up;
		
		Destroy(aboutButton.gameObject);
		Destroy(aboutButtonCollider.gameObject);
	}
	
	private void CheckDalvetraFaceBook()
	{
		dalvetraFaceBook.SetActive(true);
	}
	
	public void ClickDalvetraFaceBook()
	{
		if (!AllowAction())
			return;
		Application.OpenURL("http://www.facebook.com/ExampleStudioPage");
	}
	
	private void CheckForFreeGames()
	{
		// The free-games button with its collider is hidden, and freeGamesDalvetra is shown in its
		// place.
		freeGamesios.SetActive(false);
		freeGamesiosCollider.SetActive(false);
		freeGamesDalvetra.SetActive(true);
	}
	
	public void ClickFreeGames()
	{
		if (!AllowAction())
			return;
		print("saveFreeGames");
		FlurryAgent.Instance.logEvent("ButtonMoreGames");	
	DalvetraPlagins.ShowMoreGames();
	}
	
	private void CheckForUnlockNow()
	{
		// donePurchase is seeded to 0 on the first run. PurchaseSucceeded stores 777 under that
		// key and then calls this method again, which refreshes the purchase button.
		if (!PlayerPrefs.HasKey("donePurchase"))
			PlayerPrefs.SetInt("donePurchase", 0);
		bool purchase = Globals.IsPurchased();
		bool full = Globals.IsFullVersion();
		if (purchase || full)
		{
			purchaseGO.SetActive(false);
			purchaseCollider.SetActive(false);
		}
		else
		{
			purchaseGO.SetActive(true);
			purchaseCollider.SetActive(true);
			// A nonzero showUnlockNow is a one-shot request. The key is deleted before the window
			// opens, so the window appears on only one menu start.
			bool showPurchase = PlayerPrefs.GetInt("showUnlockNow", 0) == 0 ? false : true;
			if (showPurchase)
			{
				PlayerPrefs.DeleteKey("showUnlockNow");
				ShowUnlockNowWindow();
			}
		}
	}
	
	public void ClickUnlockNow()
	{
		if (!AllowAction())
			return;
		// The analytics events are logged before the window opens, even if ShowUnlockNowWindow
		// then refuses to open it.
		FlurryAgent.Instance.logEvent("PurchaseScreenPurchase");
		BFG.logPurchaseMainMenuShown ();
		ShowUnlockNowWindow();
	}
	
	private void ShowUnlockNowWindow()
	{
		
		// Checked here as well, because the call from CheckForUnlockNow in Start does not go
		// through a Click method.
		if (!AllowAction())
			return;
		if (unlockNowWindow == null)
		{
			GameObject obj = null;
			if (AndroidNaturalOrientation.Instance.IsPhone())
				obj = Instantiate(Resources.Load("Prefabs/UnlockNowAndroidPhone"), Vector3.zero, Quaternion.identity) as GameObject;
			else
				obj = Instantiate(Resources.Load("Prefabs/UnlockNow"), Vector3.zero, Quaternion.identity) as GameObject;
			
			if (obj == null)
			{
				Debug.LogError("Credits cannot create");
				return;
			}
			unlockNowWindow = obj.GetComponent<UnlockNowWinodw>();
			// The window receives the menu's backCover renderer before its first ShowFade.
			unlockNowWindow.backCover = backCover;
		}
		unlockNowWindow.ShowFade();
	}
	
	/// <summary>
	/// When purchase completed call this method
	/// </summary>
	public void PurchaseRestoredSucceded()
	{
		 print("PurchaseRestoredSucceded");
	    // A restored purchase takes exactly the same path as a new one.
	    PurchaseSucceeded();
	}
	
	public void PurchaseSucceeded()
	{
		print("PurchaseSucceeded()");
		PlayerPrefs.SetInt("donePurchase", 777);
		CheckForUnlockNow();
	}
	
	/// <summary>
	/// Clicks the banner.
	/// </summary>
	public void ClickBanner()
	{
		if (!AllowAction())
			return;
		print("saveBanner");
	}
	
	public void ClickCredits()
	{
		if (!AllowAction())
			return;
		if (creditsWindow == null)
		{
			GameObject obj = null;
			if (AndroidNaturalOrientation.Instance.IsPhone())
				obj = Instantiate(Resources.Load("Prefabs/CreditsWindowAndroidPhone"), Vector3.zero, Quaternion.identity) as GameObject;
			else
				obj = Instantiate(Resources.Load("Prefabs/CreditsWindow"), Vector3.zero, Quaternion.identity) as GameObject;
			
			if (obj == null)
			{
				Debug.LogError("Credits cannot create");
				return;
			}
			creditsWindow = obj.GetComponent<CreditsWindow>();
		}
		creditsWindow.ShowFade();
	}
	
	public void ClickAbout()
	{
		if (!AllowAction())
			return;
		if (aboutWindow == null)
		{
			
		    // The about window has only one prefab, with no phone variant.
		    GameObject obj = Instantiate(Resources.Load("Prefabs/AboutWindow"), Vector3.zero, Quaternion.identity) as GameObject;
			
			if (obj == null)
			{
				Debug.LogError("About cannot create");
				return;
			}
			aboutWindow = obj.GetComponent<AboutWindow>();
		}
		aboutWindow.ShowFade();
	}
	
	private void CheckSplashState()
	{
		// The save50 button and its collider are always hidden at start; Save50Send hides them the
		// same way.
		bool state = false;
		
		save50.SetActive(state);
		save50Collider.SetActive(state);
	}
	
	public void Save50Send()
	{
		save50.SetActive(false);
		save50Collider.SetActive(false);
	}
	
	public void Save50Canceled()
	{
	}
	
	private void CheckNewsLettersAndroid()
	{
		androidNewsLetters.gameObject.SetActive(true);
	}
	
	public void ClickNewsLettersAndroid()
	{
		if (!AllowAction())
			return;
		DalvetraPlagins.ShowNewsLetters();
		FlurryAgent.Instance.logEvent("ButtonNewsletter");
	}
	
	public void InitPlayerStates()
	{
		changePlayerBtn.gameObject.SetActive(true);
		// The label shows GSManager's current player name. An empty name opens the first-player
		// window here, and ClickPlay repeats the same check.
		currentPlayerName.text = GSManager.Instance.CurrentPlayerName;
		if (GSManager.Instance.CurrentPlayerName == string.Empty)
		{
			CreateFirstPlayer();
		}
	}

	public void ClickChangePlayer()
	{
		if (!AllowAction())
			return;
		if (changePlayerWindow == null)
		{
			GameObject obj = null;
			if (AndroidNaturalOrientation.Instance.IsPhone())
				obj = Instantiate(Resources.Load("Prefabs/ChangePlayerWindowAndroidPhone"), Vector3.zero, Quaternion.identity) as GameObject;
			else
				obj = Instantiate(Resources.Load("Prefabs/ChangePlayerWindow"), Vector3.zero, Quaternion.identity) as GameObject;
			if (obj == null)
			{
				Debug.LogError("ChangePlayerWindow cannot create");
				return;
			}
			changePlayerWindow = obj.GetComponent<ChangePlayerWindow>();
			changePlayerWindow.mainMenuManager = this;
		}
		// The window object is activated before ShowFade on every open, whether it was just
		// created or is being reused.
		changePlayerWindow.gameObject.SetActive(true);
		changePlayerWindow.ShowFade();
	}
	
	public void OpenCreatePlayerWindow()
	{
		// Unused assets are unloaded and a GC is forced on every call, even when the window is
		// already cached.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		if (createPlayerWindow == null)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/CreatePlayerWindow"), Vector3.zero, Quaternion.identity) as GameObject;
			if (obj == null)
			{
				Debug.LogError("createPlayerWindow cannot create");
				return;
			}
			createPlayerWindow = obj.GetComponent<CreatePlayerWindow>();
			createPlayerWindow.mainMenuManager = this;
		}
		// This tells AfterHideCreatePlayerWindow to reopen the change-player window once the
		// create window hides. dontCloseIfEmpty is false here, while CreateFirstPlayer sets it to
		// true.
		isOpenCreatePlayerWindow = true;
		createPlayerWindow.gameObject.SetActive(true);
		createPlayerWindow.dontCloseIfEmpty = false;
		createPlayerWindow.ShowFade();
	}
		
	public void DeletaUser(string userName, int deletingUserId)
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
		if (deletePlayerWindow == null)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/DeletePlayerWindow"), Vector3.zero, Quaternion.identity) as GameObject;
			if (obj == null)
			{
				Debug.LogError("DeletePlayerWindow cannot create");
				return;
			}
			deletePlayerWindow = obj.GetComponent<DeletePlayerWindow>();
			deletePlayerWindow.mainMenuManager = this;
		}
		deletePlayerWindow.gameObject.SetActive(true);
		// The name and id are passed in before ShowFade, so the window is filled in when it
		// appears.
		deletePlayerWindow.SetStatuses(userName, deletingUserId);
		deletePlayerWindow.ShowFade();
	}
	
	public void AfterHideCreatePlayerWindow()
	{
		// Both flags are checked on their own, and each is cleared before it acts, so a repeated
		// hide callback opens nothing.
		if (isOpenCreatePlayerWindow)
		{
			isOpenCreatePlayerWindow = false;
			ClickChangePlayer();
		}
		
		if (isOpenDublicatePlayerWindow)
		{
			isOpenDublicatePlayerWindow = false;
			if (dublicatePlayerWindow == null)
			{
				GameObject obj = Instantiate(Resources.Load("Prefabs/DublicatePlayerWindow"), Vector3.zero, Quaternion.identity) as GameObject;
				if (obj == null)
				{
					Debug.LogError("DublicatePlayerWindow cannot create");
					return;
				}
				dublicatePlayerWindow = obj.GetComponent<DublicatePlayerWindow>();
				dublicatePlayerWindow.mainMenuManager = this;
			}
			dublicatePlayerWindow.gameObject.SetActive(true);
			dublicatePlayerWindow.ShowFade();
		}
	}
	
	public void CreateFirstPlayer()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
		if (createPlayerWindow == null)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/CreatePlayerWindow"), Vector3.zero, Quaternion.identity) as GameObject;
			if (obj == null)
			{
				Debug.LogError("createPlayerWindow cannot create");
				return;
			}
			createPlayerWindow = obj.GetComponent<CreatePlayerWindow>();
			createPlayerWindow.mainMenuManager = this;
		}
		// Unlike OpenCreatePlayerWindow, this leaves isOpenCreatePlayerWindow unset, so hiding
		// this window does not lead on to the change-player window.
		createPlayerWindow.dontCloseIfEmpty = true;
		createPlayerWindow.ShowFade();
	}
	
	private void OnEnable()
	{
		// The static billing events are subscribed here and removed in OnDisable, so they hold no
		// reference to a disabled or destroyed manager.
		OpenIABBilling.handlersPurchaseSuccessed += this.androidNotificationPurchaseSucceded;
		OpenIABBilling.handlersPurchaseFailed += this.androidNotificationPurchaseFailed;
		OpenIABBilling.handlersRestoreSuccessed += this.androidNotificationRestoreSucceded;
		OpenIABBilling.handlersRestoreFailed += this.androidNotificationRestoreFailed;
	}
	void OnDisable()
	{
		OpenIABBilling.handlersPurchaseSuccessed -= this.androidNotificationPurchaseSucceded;
		OpenIABBilling.handlersPurchaseFailed -= this.androidNotificationPurchaseFailed;
		OpenIABBilling.handlersRestoreSuccessed -= this.androidNotificationRestoreSucceded;
		OpenIABBilling.handlersRestoreFailed -= this.androidNotificationRestoreFailed;
	}
	
	void androidNotificationPurchaseSucceded(string notification)
	{
		Debug.Log("*** androidNotificationPurchaseSucceded " + notification);
		// A purchase reported by the billing layer goes through the same path as any other
		// purchase.
		PurchaseSucceeded();
	}
	void androidNotificationPurchaseFailed(string notification)
	{
		// A failure is only logged, and the purchase button stays as it was.
		Debug.Log("*** androidNotificationPurchaseFailed " + notification);
	}
	void androidNotificationRestoreSucceded(string notification)
	{
		Debug.Log("*** androidNotificationRestoreSucceded " + notification);
		PurchaseRestoredSucceded();
	}
	void androidNotificationRestoreFailed(string notification)
	{
		Debug.Log("*** androidNotificationRestoreFailed " + notification);
	}
}
