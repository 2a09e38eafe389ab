/*
 * Manages scene 38 by keeping the puzzle flags for two stones, the wings, the rune, a record, a
 * handle and a box, and showing the matching objects. The flags are saved through GSManager after
 * each change and again on destroy. Public setters such as VstavilKrilya or YashikOtkrit only
 * change flags and save, and the objects follow on the next UpdateSceneObjectStates call. Clicks
 * open one of two windows at a time, and no operation is allowed while either window is in
 * process.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class Scene38Manager : BaseSceneManager 
{
	private bool ratePromtpShowed;

	public Scene38WindowKrilya windowKrilya;
	public GameObject krilyaWindowCollider;

	/// <summary>
	/// Each stone side has two flags: present decides whether any stone shows, and blue picks
	/// between its blue and green objects.
	/// </summary>
	[HideInInspector]
	public bool isLeftKamenPresent = false;
	[HideInInspector]
	public bool isLeftKamenBlue = false;
	[HideInInspector]
	public bool isRightKamenPresent = false;
	[HideInInspector]
	public bool isRightKamenBlue = false;
	public GameObject leftBlue;
	public GameObject leftGreen;
	public GameObject rightBlue;
	public GameObject rightGreen;

	/// <summary>
	/// MagiaSdelano replaces placed krilya with wings, and VziatVings later clears the wings when
	/// they are taken.
	/// </summary>
	[HideInInspector]
	public bool isKriklyaPresent = false;	
	public GameObject krilya;

	[HideInInspector]
	public bool isWingsPresent = false;
	public GameObject wings;

	[HideInInspector]
	public bool isMagiaKuvshinDone;

	public Scene38WindowRuna windowRuna;
	/// <summary>
	/// The rune starts in place, so a missing state or key defaults to true, unlike the other
	/// flags.
	/// </summary>
	[HideInInspector]
	public bool isRunaPresent = true;

	[HideInInspector]
	public bool isPlastinkaPresent = false;

	[HideInInspector]
	public bool isRykoyatkaPresent = false;
	[HideInInspector]
	public bool isYashikOtkrit = false;
	
	protected override void LoadSceneStates()
	{
		StateList sceneStateList = GSManager.Instance.GetSceneState(id);
		
		LoadSceneStatesForMorf(sceneStateList);
		
		// No saved state means all flags take their starting values. Otherwise each key is read on
		// its own, and a missing one gets the same default and logs its name.
		if(sceneStateList == null)
		{
			isPlastinkaPresent = false;
			isRykoyatkaPresent = false;
			isYashikOtkrit = false;
			isRunaPresent = true;
			isLeftKamenPresent = false;
			isLeftKamenBlue = false;
			isRightKamenPresent = false;
			isRightKamenBlue = false;
			isKriklyaPresent = false;
			isWingsPresent = false;
			isMagiaKuvshinDone = false;
			ratePromtpShowed = false;
		}
		else
		{
			if(!sceneStateList.TryGetBoolValue("isPlastinkaPresent", out isPlastinkaPresent))
			{
				isPlastinkaPresent = false;
				print("isPlastinkaPresent state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isRykoyatkaPresent", out isRykoyatkaPresent))
			{
				isRykoyatkaPresent = false;
				print("isRykoyatkaPresent state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isYashikOtkrit", out isYashikOtkrit))
			{
				isYashikOtkrit = false;
				print("isYashikOtkrit state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isRunaPresent", out isRunaPresent))
			{
				isRunaPresent = true;
				print("isRunaPresent state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isLeftKamenPresent", out isLeftKamenPresent))
			{
				isLeftKamenPresent = false;
				print("isLeftKamenPresent state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isLeftKamenBlue", out isLeftKamenBlue))
			{
				isLeftKamenBlue = false;
				print("isLeftKamenBlue state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isRightKamenPresent", out isRightKamenPresent))
			{
				isRightKamenPresent = false;
				print("isRightKamenPresent state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isRightKamenBlue", out isRightKamenBlue))
			{
				isRightKamenBlue = false;
				print("isRightKamenBlue state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isKriklyaPresent", out isKriklyaPresent))
			{
				isKriklyaPresent = false;
				print("isKriklyaPresent state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isWingsPresent", out isWingsPresent))
			{
				isWingsPresent = false;
				print("isWingsPresent state missing");
			}
			if(!sceneStateList.TryGetBoolValue("isMagiaKuvshinDone", out isMagiaKuvshinDone))
			{
				isMagiaKuvshinDone = false;
				print("isMagiaKuvshinDone state missing");
			}
			if(!sceneStateList.TryGetBoolValue("ratePromtpShowed", out ratePromtpShowed))
			{
				ratePromtpShowed = false;
				print("ratePromtpShowed state missing");
			}
		}
	}
	
	protected override void Start()
	{
		base.Start ();
		UpdateSceneObjectStates ();
		
		SceneHideBlack();
	}
	
	/// <summary>
	/// Adds journal page 66 after the base handling; no flag here limits it to the first visit.
	/// </summary>
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		
		hudManager.AddJournalPage(66, true /*putted*/);
	}
	
	protected override void SaveSceneStates()
	{
		// These key names must match those read in LoadSceneStates, or the flag quietly returns to
		// its default on the next load.
		StateList sceneStateList = new StateList();
		
		sceneStateList.Add("isMorfTaken", isMorfTaken);
		sceneStateList.Add("isMorfVisible", isMorfVisible);
		
		sceneStateList.Add("isPlastinkaPresent", isPlastinkaPresent);
		sceneStateList.Add("isRykoyatkaPresent", isRykoyatkaPresent);
		sceneStateList.Add("isYashikOtkrit", isYashikOtkrit);
		sceneStateList.Add("isRunaPresent", isRunaPresent);
		sceneStateList.Add("isLeftKamenPresent", isLeftKamenPresent);
		sceneStateList.Add("isLeftKamenBlue", isLeftKamenBlue);
		sceneStateList.Add("isRightKamenPresent", isRightKamenPresent);
		sceneStateList.Add("isRightKamenBlue", isRightKamenBlue);
		sceneStateList.Add("isKriklyaPresent", isKriklyaPresent);
		sceneStateList.Add("isWingsPresent", isWingsPresent);
		sceneStateList.Add("isMagiaKuvshinDone", isMagiaKuvshinDone);	
		sceneStateList.Add("ratePromtpShowed", ratePromtpShowed);	
		
		GSManager.Instance.SetSceneState(id, sceneStateList);
	}

	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();

		if(isLeftKamenPresent)
		{
			// Example: a present, non-blue left stone shows leftGreen and hides leftBlue, while an
			// absent one hides both.
			if(isLeftKamenBlue)
			{
				leftBlue.SetActive(true);
				leftGreen.SetActive(false);
			}
			else
			{
				leftBlue.SetActive(false);
				leftGreen.SetActive(true);
			}
		}
		else
		{
			leftBlue.SetActive(false);
			leftGreen.SetActive(false);
		}

		if(isRightKamenPresent)
		{
			if(isRightKamenBlue)
			{
				rightBlue.SetActive(true);
				rightGreen.SetActive(false);
			}
			else
			{
				rightBlue.SetActive(false);
				rightGreen.SetActive(true);
			}
		}
		else
		{
			rightBlue.SetActive(false);
			rightGreen.SetActive(false);
		}

		if(isKriklyaPresent)
		{
			krilya.SetActive(true);
		}
		else
		{
			krilya.SetActive(false);
		}

		if(isWingsPresent)
		{
			wings.SetActive(true);
		}
		else
		{
			wings.SetActive(false);
		}

		// The wings window stays clickable before the magic and while the wings lie there. Once
		// the magic is done and the wings are taken, its collider is turned off.
		if(isMagiaKuvshinDone && !isWingsPresent)
		{
			krilyaWindowCollider.SetActive(false);
		}
		else
		{
			krilyaWindowCollider.SetActive(true);
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		
		SaveSceneStates();
	}
	
	public override bool IsAllowOperation()
	{
		if(!base.IsAllowOperation())
		{
			return false;
		}
		
		// Either window being in process blocks every operation of the scene, including the back
		// button and window clicks.
		if(windowKrilya.isInProcess)
		{
			return false;
		}
		if(windowRuna.isInProcess)
		{
			return false;
		}
		
		return true;
	}
	
	protected override bool IsThereOpenedWindows()
	{
		if(windowKrilya.isShow)
		{
			return true;
		}
		if(windowRuna.isShow)
		{
			return true;
		}
		return false;
	}
	
	public override bool CloseOpenedWindows()
	{		
		// Closes at most one window per call, the wings window first, and returns true so the
		// click handler stops instead of opening another.
		if(windowKrilya.isShow)
		{
			HideKrilyaWindow();
			return true;
		}
		if(windowRuna.isShow)
		{
			HideRunaWindow();
			return true;
		}
		return false;
	}

	public override void ClickBackButton()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		SwitchToScene("ww3_1");
	}
	
	public override void ClickBackground()
	{
		base.ClickBackground();
	}
	
	private void RatePromptTrigger()
	{
		if(ratePromtpShowed)
		{
			return;
		}
		
		bool isRateEnable = (PlayerPrefs.GetInt("dontRate", /*defaultValue*/ 0) == 0);
		if(!isRateEnable)
		{
			return;
		}
		
		ratePromtpShowed = true;
		SaveSceneStates();
	}
	
	public void ClickKrilyaWindow()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		// A click while a window is open only closes that window.
		if(CloseOpenedWindows())
		{
			return;
		}
		
		windowKrilya.ShowWindow();
	}
	
	private void HideKrilyaWindow()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		windowKrilya.HideWindow();
	}

	public void VstavilKrilya()
	{
		isKriklyaPresent = true;
		SaveSceneStates();
	}
	
	public void MagiaSdelano()
	{
		isMagiaKuvshinDone = true;
		// The magic consumes the placed krilya and leaves wings in their place, all in one save.
		isKriklyaPresent = false;
		isWingsPresent = true;
		SaveSceneStates();
	}
	
	public void VziatVings()
	{
		isWingsPresent = false;
		SaveSceneStates();

		// HideKrilyaWindow is passed to AddPredmet as a callback; it does nothing while
		// IsAllowOperation is false.
		hudManager.AddPredmet("P_B3-1KrylyaJivie", "obj38_krilia", HideKrilyaWindow);
	}

	public void ClickRunaWindow()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		if(CloseOpenedWindows())
		{
			return;
		}
		
		windowRuna.ShowWindow();
	}
	
	private void HideRunaWindow()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		windowRuna.HideWindow();
	}
	
	public void PlastinkaVstavlen()
	{
		isPlastinkaPresent = true;
		SaveSceneStates();
	}
	
	public void RukayatkaVstavlen()
	{
		isRykoyatkaPresent = true;
		SaveSceneStates();
	}

	public void VziatRuna()
	{
		isRunaPresent = false;
		SaveSceneStates();

		// The rune flag is saved before the item is added, so the saved state already records it
		// as taken.
		hudManager.AddPredmet("P_B6Runa14", "obj38_runa");
	}

	public void YashikOtkrit()
	{
		isYashikOtkrit = true;
		SaveSceneStates();
	}
}
