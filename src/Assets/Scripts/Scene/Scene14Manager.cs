/*
 * Tracks one scene's puzzle progress as boolean flags, applies them to scene objects, and routes
 * clicks to four popup windows. LoadSceneStates reads the flags from GSManager's StateList for
 * this scene id, and falls back to a default for each flag it can't find. SaveSceneStates writes
 * all of them back, both after every pickup and in OnDestroy. The window classes read the public
 * flags when they draw and call back into the Vziat… methods, which clear a flag, save, and add an
 * item through hudManager. While any window is mid-process, IsAllowOperation returns false, and on
 * a first visit an Angel prefab is shown once after the fade.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class Scene14Manager : BaseSceneManager {

	/// <summary>
	/// True while molekul can still be picked up; ClickMolekul sets it to false.
	/// </summary>
	private bool isMolekulPresent = true;

	public GameObject molekul;
	public GameObject molekulCollider;

	/// <summary>
	/// These flags are public so the window classes can read them when drawing, but hidden from the
	/// Inspector because LoadSceneStates decides their values.
	/// </summary>
	[HideInInspector]
	public bool isMaskaSChuchelom = true;

	public Scene14WindowChuchel windowChuchel;

	[HideInInspector]
	public bool isMaskaNaKartine = true;

	public Scene14WindowKartina windowKartina;
	public GameObject maskaNaKartine;

	[HideInInspector]
	public bool isRunaPresent = true;

	public Scene14WindowManiken windowManiken;

	[HideInInspector]
	public bool isVerevkaRazrezani = false;

	public GameObject windowManikenCollider;
	public GameObject dirkaVManikene;


	[HideInInspector]
	public bool isReshotkaPresent = true;
	
	[HideInInspector]
	public bool isMaskaPodReshotke = true;
	
	public Scene14WindowReshotka windowReshotka;
	public GameObject reshotka;


	/// <summary>
	/// Saved along with the other flags, so the angel appears only while the stored state still
	/// holds false.
	/// </summary>
	private bool isAngelShowed = false;
	

	/// <summary>
	/// LoadSceneStatesForMorf runs before the null check, so the morph flags are handled even when
	/// nothing has been saved yet. A null list means this scene was never saved, and every flag
	/// gets its default. A missing key resets only that flag and prints a notice. For example, a
	/// list holding only isMolekulPresent=false keeps molekul gone and leaves every other flag at
	/// its default.
	/// </summary>
	protected override void LoadSceneStates()
	{
		StateList sl = GSManager.Instance.GetSceneState(id);
	
		LoadSceneStatesForMorf(sl);

		if (sl == null)
		{
			isMolekulPresent = true;
			isMaskaSChuchelom = true;
			isMaskaNaKartine = true;
			isRunaPresent = true;
			isVerevkaRazrezani = false;
			isReshotkaPresent = true;
			isMaskaPodReshotke = true;
			isAngelShowed = false;
		}
		else
		{
			if(!sl.TryGetBoolValue("isMolekulPresent", out isMolekulPresent))
			{
				isMolekulPresent = true;
				print("isMolekulPresent state missing");
			}
			if(!sl.TryGetBoolValue("isMaskaSChuchelom", out isMaskaSChuchelom))
			{
				isMaskaSChuchelom = true;
				print("isMaskaSChuchelom state missing");
			}
			if(!sl.TryGetBoolValue("isMaskaNaKartine", out isMaskaNaKartine))
			{
				isMaskaNaKartine = true;
				print("isMaskaNaKartine state missing");
			}
			if(!sl.TryGetBoolValue("isRunaPresent", out isRunaPresent))
			{
				isRunaPresent = true;
				print("isRunaPresent state missing");
			}
			if(!sl.TryGetBoolValue("isVerevkaRazrezani", out isVerevkaRazrezani))
			{
				isVerevkaRazrezani = false;
				print("isVerevkaRazrezani state missing");
			}
			if(!sl.TryGetBoolValue("isReshotkaPresent", out isReshotkaPresent))
			{
				isReshotkaPresent = true;
				print("isReshotkaPresent state missing");
			}
			if(!sl.TryGetBoolValue("isMaskaPodReshotke", out isMaskaPodReshotke))
			{
				isMaskaPodReshotke = true;
				print("isMaskaPodReshotke state missing");
			}
			if(!sl.TryGetBoolValue("isAngelShowed", out isAngelShowed))
			{
				isAngelShowed = false;
				print("isAngelShowed state missing");
			}
		}
	}

	/// <summary>
	/// Applies the loaded flags to scene objects before SceneHideBlack is called.
	/// </summary>
	protected override void Start ()
	{
		base.Start();
		UpdateSceneObjectStates ();
		SceneHideBlack();
	}

	/// <summary>
	/// Shows the angel only if it hasn't been shown yet, and only after the base fade handling has
	/// run.
	/// </summary>
	protected override void AfterSceneFadeBlack ()
	{
		base.AfterSceneFadeBlack ();

		if (!isAngelShowed)
			ShowAngle();
	}

	/// <summary>
	/// Builds a fresh list that holds every key, including the base morph flags, and replaces the
	/// stored list. Each key must match the one LoadSceneStates reads, or that flag silently
	/// returns to its default on the next load.
	/// </summary>
	protected override void SaveSceneStates()
	{
		StateList sl = new StateList();
		sl.Add("isMorfTaken", isMorfTaken);
		sl.Add("isMorfVisible", isMorfVisible);
		sl.Add("isMolekulPresent", isMolekulPresent);
		sl.Add("isMaskaSChuchelom", isMaskaSChuchelom);
		sl.Add("isMaskaNaKartine", isMaskaNaKartine);
		sl.Add("isRunaPresent", isRunaPresent);
		sl.Add("isVerevkaRazrezani", isVerevkaRazrezani);
		sl.Add("isReshotkaPresent", isReshotkaPresent);
		sl.Add("isMaskaPodReshotke", isMaskaPodReshotke);
		sl.Add("isAngelShowed", isAngelShowed);
		GSManager.Instance.SetSceneState(id, sl);
	}

	/// <summary>
	/// Maps flags to active states. Molekul and its collider follow isMolekulPresent,
	/// maskaNaKartine follows its flag, dirkaVManikene appears only once isVerevkaRazrezani is set,
	/// windowManikenCollider stays active while isRunaPresent, and reshotka follows
	/// isReshotkaPresent. Each window's DrawObjectByState also calls this.
	/// </summary>
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();

		if (isMolekulPresent)
		{
			molekul.SetActive(true);
			molekulCollider.SetActive(true);
		}
		else
		{
			molekul.SetActive(false);
			molekulCollider.SetActive(false);
		}

		if (isMaskaNaKartine)
		{
			maskaNaKartine.SetActive(true);
		}
		else
		{
			maskaNaKartine.SetActive(false);
		}

		if (isVerevkaRazrezani)
		{
			dirkaVManikene.SetActive(true);
		}
		else
		{
			dirkaVManikene.SetActive(false);
		}

		if (isRunaPresent)
		{
			windowManikenCollider.SetActive(true);
		}
		else
		{
			windowManikenCollider.SetActive(false);
		}

		if (isReshotkaPresent)
		{
			reshotka.SetActive(true);
		}
		else
		{
			reshotka.SetActive(false);
		}
	}

	/// <summary>
	/// Saving here keeps progress when the scene is left, for example through ClickBackButton.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		SaveSceneStates();
	}
	
	/// <summary>
	/// On top of the base checks, blocks input while any of the four windows reports isInProcess.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if(!base.IsAllowOperation())
			return false;


		if (windowChuchel.isInProcess || windowKartina.isInProcess || windowManiken.isInProcess || windowReshotka.isInProcess)
		{
			return false;
		}

		return true;
	}

	protected override bool IsThereOpenedWindows()
	{
		if (windowChuchel.isShow)
		{
			return true;
		}
		
		if (windowKartina.isShow)
		{
			return true;
		}

		if (windowManiken.isShow)
		{
			return true;
		}

		if (windowReshotka.isShow)
		{
			return true;
		}

		
		return false;
	}

	/// <summary>
	/// Closes only the first open window, in fixed order, and returns true so the calling click
	/// handler stops there. It still returns true if the Hide… call refused because an operation
	/// was in progress.
	/// </summary>
	public override bool CloseOpenedWindows()
	{
		if (windowChuchel.isShow)
		{
			HideChuchelWindow();
			return true;
		}
		
		if (windowKartina.isShow)
		{
			HideKartinaWindow();
			return true;
		}
	
		if (windowManiken.isShow)
		{
			HideManikenWindow();
			return true;
		}
		
		if (windowReshotka.isShow)
		{
			HideReshotkaWindow();
			return true;
		}
		
			
		return false;
	}

	/// <summary>
	/// Leaves for scene "ww13", unless input is currently blocked.
	/// </summary>
	public override void ClickBackButton()
	{
		if (!IsAllowOperation())
			return;
		
			SwitchToScene("ww13");
	}

	public override void ClickBackground()
	{
		base.ClickBackground();

	}

	/// <summary>
	/// The flag is set and saved before the prefab is created, so coming back to the scene won't
	/// replay it. isCustomOperation stays true until the Angel invokes AfterAngelShow. The prefab
	/// comes from Resources "Angel/Angel", is placed at z = -460, and has its alpha set to 0
	/// recursively.
	/// </summary>
	private void ShowAngle()
	{
		isAngelShowed = true;
		SaveSceneStates();

		isCustomOperation = true;
		GameObject ang = Instantiate(Resources.Load("Angel/Angel"), 
		                        new Vector3(0.0f, 0.0f, -460.0f),
		                        Quaternion.identity) as GameObject;
		
		
		SetValueRecursively.SetAlpha (ang.transform, 0.0f, true);
		
		Angel angel = ang.GetComponent<Angel>();
		angel.callBack = AfterAngelShow;
	}

	private void AfterAngelShow()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}

	/// <summary>
	/// If a window is open, the click only closes it. Otherwise the flag is cleared and saved
	/// before the item is added and the objects are refreshed.
	/// </summary>
	public void ClickMolekul()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;

		isMolekulPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B21Molekula3", "obj14_molekul");
		UpdateSceneObjectStates();
	}

	/// <summary>
	/// Opening this window also adds journal page 28 through hudManager.
	/// </summary>
	public void ClickChuchelWindow()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		
		windowChuchel.ShowWindow ();
		hudManager.AddJournalPage(28, true);
	}
	
	private void HideChuchelWindow()
	{
		if (!IsAllowOperation())
			return;
		
		windowChuchel.HideWindow ();
	}
	
	/// <summary>
	/// Called from the window's ClickMask, which has already checked IsAllowOperation. This method
	/// doesn't refresh objects; the window redraws itself afterward.
	/// </summary>
	public void VziatMaskSChuchelom()
	{
		isMaskaSChuchelom = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B11Kameshek3", "obj14_maskastola");
	}
	

	public void ClickKartinaWindow()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		
		windowKartina.ShowWindow ();
		hudManager.AddJournalPage(29, true);
	}

	private void HideKartinaWindow()
	{
		if (!IsAllowOperation())
			return;
		
		windowKartina.HideWindow ();
	}
	

	public void VziatMaskaNaKartine()
	{
		isMaskaNaKartine = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B11Kamushek1", "obj14_maskakartini");
	}
	

	public void ClickManikenWindow()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		
		windowManiken.ShowWindow ();
	}
	
	private void HideManikenWindow()
	{
		if (!IsAllowOperation())
			return;
		
		windowManiken.HideWindow ();
	}

	/// <summary>
	/// Passes HideManikenWindow to AddPredmet as a callback, so the maniken window is closed
	/// through hudManager after the runa is taken.
	/// </summary>
	public void VziatRuna()
	{
		isRunaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B6Runa4", "obj14_runa", HideManikenWindow);
	}

	/// <summary>
	/// Called at the start of the scalpel animation in the maniken window, so the cut is saved
	/// before the animation plays out.
	/// </summary>
	public void VerevkaRazrezan()
	{
		isVerevkaRazrezani = true;
		SaveSceneStates();
	}



	public void ClickReshotka()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		
		windowReshotka.ShowWindow ();
	}
	
	private void HideReshotkaWindow()
	{
		if (!IsAllowOperation())
			return;
		
		windowReshotka.HideWindow ();
	}

	/// <summary>
	/// Only clears and saves the flag; reshotka is hidden the next time UpdateSceneObjectStates
	/// runs.
	/// </summary>
	public void OtkritReshotku()
	{
		isReshotkaPresent = false;
		SaveSceneStates();
	}

	public void VziatMaskaPodReshotke()
	{
		isMaskaPodReshotke = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B11Kameshek2", "obj14_maskareshotka");
	}

}
