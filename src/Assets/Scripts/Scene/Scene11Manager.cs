using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene11Manager : BaseSceneManager
{
	// references ...
	public GameObject goTo10Collider;
	
	/// <summary>
	/// Besides the saved value, this is also set in LoadSceneStates when GSManager reports MG4
	/// done.
	/// </summary>
	private bool isDverKnigamiOtkirto = false;

	/// <summary>
	/// The two kniga flags are never written to the scene state; they are read from GSManager's MG4
	/// values on each load while the door is closed.
	/// </summary>
	private bool isKniga1Nameste;
	private bool isKniga2Nameste;
	
	public GameObject dverKnigamiOtkirto;
	public GameObject dverKnigami_kniga_1;
	public GameObject dverKnigami_kniga_2;
	public GameObject knigi_ostalnoe;
	public GameObject knigiCollider;

	public GameObject goTo13Collider;

	/// <summary>
	/// Saved with the scene, so RatePromptTrigger passes its first check at most until it has once
	/// set this flag.
	/// </summary>
	private bool ratePromtpShowed;
	//
	// Save ways
	//
	
	protected override void LoadSceneStates()
	{
		// A null state is treated as a first visit, and every flag gets its default.
		StateList state = GSManager.Instance.GetSceneState(id);
		
		// Morf state is loaded before the null check, so it is handled the same on a first visit.
		LoadSceneStatesForMorf(state);

		if (state == null)
		{
			isStatoskopPresent = true;
			isKartinaNameste = false;
			isTainikOtkrit = false;
			isGoTo15DverOtkrit = false;
			isKaveorRazrezan = false;
			isDverPodvalaOtkrito = false;
			isDverKnigamiOtkirto = false;
			isKniga1Nameste = false;
			isKniga2Nameste = false;
			isShitNameste = true;
			isPincetNameste = true;
			isMask1Nameste = false;
			isMask2Nameste = false;
			isMask3Nameste = false;
			isStrelkaNameste = true;
			ratePromtpShowed = false;
		}
		else
		{
			// Each missing key falls back to the same default as the first-visit branch and logs
			// the key name, so old saves that lack newer keys still load.
			if (!state.TryGetBoolValue("isStatoskopPresent", out isStatoskopPresent))
			{
				isStatoskopPresent = true;
				print("isStatoskopPresent state missing");
			}
			
			if (!state.TryGetBoolValue("isKartinaNameste", out isKartinaNameste))
			{
				isKartinaNameste = false;
				print("isKartinaNameste state missing");
			}
			
			if (!state.TryGetBoolValue("isTainikOtkrit", out isTainikOtkrit))
			{
				isTainikOtkrit = false;
				print("isTainikOtkrit state missing");
			}
			
			if (!state.TryGetBoolValue("isGoTo15DverOtkrit", out isGoTo15DverOtkrit))
			{
				isGoTo15DverOtkrit = false;
				print("isGoTo15DverOtkrit state missing");
			}
			
			if (!state.TryGetBoolValue("isKaveorRazrezan", out isKaveorRazrezan))
			{
				isKaveorRazrezan = false;
				print("isKaveorRazrezan state missing");
			}
			
			if (!state.TryGetBoolValue("isDverPodvalaOtkrito", out isDverPodvalaOtkrito))
			{
				isDverPodvalaOtkrito = false;
				print("isDverPodvalaOtkrito state missing");
			}
			
			if (!state.TryGetBoolValue("isDverKnigamiOtkirto", out isDverKnigamiOtkirto))
			{
				isDverKnigamiOtkirto = false;
				print("isDverKnigamiOtkirto state missing");
			}

			if (!state.TryGetBoolValue("isShitNameste", out isShitNameste))
			{
				isShitNameste = true;
				print("isShitNameste state missing");
			}

			if (!state.TryGetBoolValue("isPincetNameste", out isPincetNameste))
			{
				isPincetNameste = true;
				print("isPincetNameste state missing");
			}

			if (!state.TryGetBoolValue("isMask1Nameste", out isMask1Nameste))
			{
				isMask1Nameste = false;
				print("isMask1Nameste state missing");
			}

			if (!state.TryGetBoolValue("isMask2Nameste", out isMask2Nameste))
			{
				isMask2Nameste = false;
				print("isMask2Nameste state missing");
			}

			if (!state.TryGetBoolValue("isMask3Nameste", out isMask3Nameste))
			{
				isMask3Nameste = false;
				print("isMask3Nameste state missing");
			}

			if (!state.TryGetBoolValue("isStrelkaNameste", out isStrelkaNameste))
			{
				isStrelkaNameste = true;
				print("isStrelkaNameste state missing");
			}

			if (!state.TryGetBoolValue("ratePromtpShowed", out ratePromtpShowed))
			{
				ratePromtpShowed = false;
				print("ratePromtpShowed state missing");
			}
		}
		
		// This runs only while the door is closed. If MG4 is done, it opens the ww13 and MG5 map
		// levels, marks the door open and saves at once. Later loads then skip this block.
		if (!isDverKnigamiOtkirto)
		{
			isKniga1Nameste = GSManager.Instance.GetMG4IsKniga1Nameste();
			isKniga2Nameste = GSManager.Instance.GetMG4IsKniga2Nameste();
			
			bool isMG4Done = GSManager.Instance.GetMG4Done();
			if (isMG4Done)
			{
				hudManager.OpenMapLevel(new string[]{"ww13", "MG5"});
				isDverKnigamiOtkirto = true;
				
				SaveSceneStates();
			}
		}
	}
	
	protected override void Start ()
	{
		base.Start();
		
		// Objects are drawn from the flags before the fade from black starts.
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();

		// The rate check waits until the scene has faded in.
		RatePromptTrigger();
	}
	
	protected override void SaveSceneStates()
	{
		// A fresh list replaces the whole stored state each time, so any flag not added here is
		// not kept.
		StateList state = new StateList();
		
		state.Add("isMorfTaken", isMorfTaken);
		state.Add("isMorfVisible", isMorfVisible);
		
		state.Add("isStatoskopPresent", isStatoskopPresent);
		state.Add("isKartinaNameste", isKartinaNameste);
		state.Add("isTainikOtkrit", isTainikOtkrit);
		state.Add("isGoTo15DverOtkrit", isGoTo15DverOtkrit);
		state.Add("isKaveorRazrezan", isKaveorRazrezan);
		state.Add("isDverPodvalaOtkrito", isDverPodvalaOtkrito);
		state.Add("isDverKnigamiOtkirto", isDverKnigamiOtkirto);
		state.Add("isShitNameste", isShitNameste);
		state.Add("isPincetNameste", isPincetNameste);
		state.Add("isMask1Nameste", isMask1Nameste);
		state.Add("isMask2Nameste", isMask2Nameste);
		state.Add("isMask3Nameste", isMask3Nameste);
		state.Add("isStrelkaNameste", isStrelkaNameste);
		state.Add("ratePromtpShowed", ratePromtpShowed);
		
		GSManager.Instance.SetSceneState( id, state);
	}

	public override void UpdateSceneObjectStates ()
	{
		base.UpdateSceneObjectStates ();

		if (isStatoskopPresent)
		{
			stastoskop.SetActive(true);
		}
		else
		{
			stastoskop.SetActive(false);
		}

		// If the kartina is not placed, only mg3Collider is on. If it is placed but the tainik is
		// closed, the kartina shows and mg3Collider stays on. If the tainik is open, the tainik
		// and its collider replace mg3Collider.
		if (isKartinaNameste)
		{
			if (isTainikOtkrit)
			{
				tainik.SetActive(true);

				kartina.SetActive(true);
				
				mg3Collider.SetActive(false);
				tainikCollider.SetActive(true);
			}
			else
			{
				tainik.SetActive(false);

				kartina.SetActive(true);
				
				mg3Collider.SetActive(true);
				tainikCollider.SetActive(false);
			}
		}
		else
		{
			tainik.SetActive(false);
			kartina.SetActive(false);
			
			mg3Collider.SetActive(true);
			tainikCollider.SetActive(false);
		}
		
		if (isGoTo15DverOtkrit)
		{
			dverSteklomOtkirto.SetActive(true);
		}
		else
		{
			dverSteklomOtkirto.SetActive(false);
		}
		
		// Once the carpet is cut, the scalpel drag handler goes off. With the basement door
		// closed, the closed door and podvalCollider show. With it open, podvalCollider stays only
		// while the shit or the pincet is still there, and goes off once both are taken.
		if (isKaveorRazrezan)
		{
			skalpelDragHandler.SetActive(false);

			if (isDverPodvalaOtkrito)
			{
				razrezani_kaver.SetActive(true);
				dvercf_atkrita.SetActive(true);
				dvercf_zakrita.SetActive(false);

				if (isShitNameste || isPincetNameste)
				{
					podvalCollider.SetActive(true);
				}
				else
				{
					podvalCollider.SetActive(false);
				}
			}
			else
			{
				razrezani_kaver.SetActive(false);
				dvercf_atkrita.SetActive(false);
				dvercf_zakrita.SetActive(true);
				
				podvalCollider.SetActive(true);
			}
		}
		else
		{
			razrezani_kaver.SetActive(false);
			dvercf_atkrita.SetActive(false);
			dvercf_zakrita.SetActive(false);
			
			skalpelDragHandler.SetActive(true);
			
			podvalCollider.SetActive(false);
		}

		// With the book door open, the exit to 13 replaces the book objects. With it closed, each
		// book shows by its own flag.
		if (isDverKnigamiOtkirto)
		{
			knigiCollider.SetActive(false);
			dverKnigamiOtkirto.SetActive(true);
			goTo13Collider.SetActive(true);
			knigi_ostalnoe.SetActive(false);
			dverKnigami_kniga_1.SetActive(false);
			dverKnigami_kniga_2.SetActive(false);
		}
		else
		{
			knigiCollider.SetActive(true);
			goTo13Collider.SetActive(false);
			dverKnigamiOtkirto.SetActive(false);
			knigi_ostalnoe.SetActive(true);
			if (isKniga1Nameste)
			{
				dverKnigami_kniga_1.SetActive(true);
			}
			else
			{
				dverKnigami_kniga_1.SetActive(false);
			}
			if (isKniga2Nameste)
			{
				dverKnigami_kniga_2.SetActive(true);
			}
			else
			{
				dverKnigami_kniga_2.SetActive(false);
			}
		}

		// This runs last so bleskManager checks the objects in their final state.
		bleskManager.CheckForActivate();
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();

		// Saving on destroy keeps the flags when the scene is left by any path.
		SaveSceneStates();
	}

	public override bool IsAllowOperation()
	{
		if (!base.IsAllowOperation())
			return false;

		// Operations are blocked while any of the four windows is mid-transition, even if the base
		// allows them.
		if (windowGazeta.isInProcess ||
		    windowTaynik.isInProcess ||
		    windowList.isInProcess ||
		    windowPodval.isInProcess)
			return false;
		
		return true;
	}
	protected override bool IsThereOpenedWindows()
	{
		if (windowGazeta.isShow)
			return true;
		
		if (windowTaynik.isShow)
			return true;
		
		if (windowList.isShow)
			return true;
		
		if (windowPodval.isShow)
			return true;
		
		return false;
	}
	/// <summary>
	/// Only the first open window in this fixed order is closed, and true tells the caller to stop
	/// there, so one click closes at most one window.
	/// </summary>
	public override bool CloseOpenedWindows()
	{
		if (windowGazeta.isShow)
		{
			HideGazetaWindow();
			return true;
		}
		
		if (windowTaynik.isShow)
		{
			HideTaynikWindow();
			return true;
		}
		
		if (windowList.isShow)
		{
			HideListWindow();
			return true;
		}
		
		if (windowPodval.isShow)
		{
			HidePodvalWindow();
			return true;
		}
		
		return false;
	}
	public override void ClickBackButton ()
	{
		if (!IsAllowOperation())
			return;

		SwitchToScene("ww10");
	}
	
	public override void ClickBackground()
	{
		base.ClickBackground();
	}
	
	public override bool DragPredmetAndRemove (string name)
	{
		if (!IsAllowDragPredmet())
			return false;
		
		if (name == "P_B11Skalpel")
		{
			StartSkalpelAnim();
			
			return false;
		}
		
		return false;
	}
	
	public void ClickGoTo10()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		SwitchToScene("ww10");
	}
	
	public void ClickGoTo13()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		SwitchToScene("ww13", 100, new Vector2(-100, 50));
	}
	
	public void ClickKnigiNaDvere ()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;

		SwitchToScene("MG4");
	}
	
	private void RatePromptTrigger()
	{
		if (ratePromtpShowed)
			return;
		
		// With the pref missing or 0, dontRate is true, and the flag is set and saved, so later
		// calls return at the first check. Any nonzero value returns without setting it.
		bool dontRate = PlayerPrefs.GetInt("dontRate", 0) == 0 ? true : false;
		if (!dontRate)
			return;

		ratePromtpShowed = true;
		SaveSceneStates();
	}
	
	//
	// SCENE OBJECTS
	//
	
	// windows
	public Scene11WindowGazeta windowGazeta;
	[HideInInspector]
	public bool isStatoskopPresent = true;
	public GameObject stastoskop;
	public void ClickGazetaWindow()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		windowGazeta.ShowWindow();
	}
	
	private void HideGazetaWindow()
	{
		if (!IsAllowOperation())
			return;

		windowGazeta.HideWindow();
	}
	
	public void VziatStatoskop()
	{
		// The flag is cleared and saved before the HUD calls, so the item cannot be collected
		// again after a reload.
		isStatoskopPresent = false;
		SaveSceneStates();
		
		GSManager.Instance.SetHOGCaseActive(1, 3);
		hudManager.AddJournalPage(19, true);
		hudManager.AddPredmet("P_B08Statoskop", "obj11_statoskop");
	}

	public Scene11WindowTaynik windowTaynik;
	[HideInInspector]
	public bool isStrelkaNameste = true;
	private bool isKartinaNameste = false;
	private bool isTainikOtkrit = false;
	public GameObject mg3Collider;
	public GameObject tainikCollider;
	public GameObject kartina;
	public GameObject tainik;

	public void StrelkaVziat ()
	{
		isStrelkaNameste = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B10Strelka", "obj11_strelka");
	}

	public void ClickMG3()
	{
		if (!IsAllowOperation())
			return;

		SwitchToScene("MG3");
	}

	public void ClickTaynikWindow()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		windowTaynik.ShowWindow();
	}
	
	private void HideTaynikWindow()
	{
		if (!IsAllowOperation())
			return;

		windowTaynik.HideWindow();
	}

	public Scene11WindowList windowList;
	private bool isGoTo15DverOtkrit = false;
	public GameObject dverSteklomOtkirto;
	public void ClickGoTo15()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;

		// With the door closed, this shows a hint and windowList instead of leaving.
		if (isGoTo15DverOtkrit)
		{
			SwitchToScene("ww15", 130, new Vector2(100, 100));
		}
		else
		{
			ShowHintCloseWindow("scene11_timedoor", null);
			windowList.ShowWindow();
		}
	}
	
	private void HideListWindow()
	{
		if (!IsAllowOperation())
			return;

		windowList.HideWindow();
	}

	public Scene11WindowPodval windowPodval;
	public GameObject skalpelDragHandler;
	private bool isKaveorRazrezan = false;
	[HideInInspector]
	public bool isDverPodvalaOtkrito = false;
	public GameObject podvalCollider;
	public GameObject razrezani_kaver;
	public GameObject dvercf_atkrita;
	public GameObject dvercf_zakrita;

	public void ClickPodvalWindow()
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;
		windowPodval.ShowWindow();
	}
	
	private void HidePodvalWindow()
	{
		if (!IsAllowOperation())
			return;

		windowPodval.HideWindow();
	}

	[HideInInspector]
	public bool isMask1Nameste = false;
	[HideInInspector]
	public bool isMask2Nameste = false;
	[HideInInspector]
	public bool isMask3Nameste = false;
	public RotateMoveStepByStep skalpel1Anim;
	public RotateMoveStepByStep skalpel2Anim;
	public RotateMoveStepByStep dvercaZakritaAnim;

	public AudioClip nojom_razrezaem_kover;
	
	private void StartSkalpelAnim()
	{
		// isCustomOperation stays true across the three chained animations and is cleared in
		// AfterRezaniKaveorAnim.
		isCustomOperation = true;

		// The cut is saved before the animations play, so it is kept even if the scene is left
		// mid-animation. The scene objects are redrawn only at the end.
		isKaveorRazrezan = true;
		SaveSceneStates();

		// Each of the three animations starts fully transparent, and each callback starts the
		// next: skalpel1, then skalpel2, then dvercaZakrita.
		SetValueRecursively.SetAlpha(skalpel1Anim.transform, 0, true);
		skalpel1Anim.gameObject.SetActive(true);
		skalpel1Anim.callBack = AfterSkalpel1Anim;
		skalpel1Anim.StartCalculate();

		audio.PlayOneShot(nojom_razrezaem_kover);
	}
	
	private void AfterSkalpel1Anim()
	{
		SetValueRecursively.SetAlpha(skalpel2Anim.transform, 0, true);
		skalpel2Anim.gameObject.SetActive(true);
		skalpel2Anim.callBack = AfterSkalpel2Anim;
		skalpel2Anim.StartCalculate();
	}
	
	private void AfterSkalpel2Anim()
	{
		SetValueRecursively.SetAlpha(dvercaZakritaAnim.transform, 0, true);
		dvercaZakritaAnim.gameObject.SetActive(true);
		dvercaZakritaAnim.callBack = AfterRezaniKaveorAnim;
		dvercaZakritaAnim.StartCalculate();
	}
	
	private void AfterRezaniKaveorAnim()
	{
		// Redrawing here swaps in the closed basement door and turns podvalCollider on.
		UpdateSceneObjectStates();

		isCustomOperation = false;
	}

	[HideInInspector]
	public bool isPincetNameste = true;
	[HideInInspector]
	public bool isShitNameste = true;

	public void PincetVziat()
	{
		isPincetNameste = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B7Pincet", "obj11_pincet");
		GSManager.Instance.SetHOGCaseActive(4, 2);
		GSManager.Instance.SetHOGCaseActive(6, 2);
	}
	
	public void VstavilMask1()
	{
		isMask1Nameste = true;
		SaveSceneStates();
	}
	
	public void VstavilMask2()
	{
		isMask2Nameste = true;
		SaveSceneStates();
	}
	
	public void VstavilMask3()
	{
		isMask3Nameste = true;
		SaveSceneStates();
	}
	
	public void ShitVziat()
	{
		isShitNameste = false;
		SaveSceneStates();
		
		// HidePodvalWindow is passed to AddPredmet as a callback, unlike the other item pickups.
		hudManager.AddPredmet("P_B7Shit", "obj11_shit", HidePodvalWindow);
	}
	
	public void EnterToMG13()
	{
		// No IsAllowOperation check is made here; windowPodval.ClickMG13 makes it before calling.
		SwitchToScene("MG13");
	}
}
