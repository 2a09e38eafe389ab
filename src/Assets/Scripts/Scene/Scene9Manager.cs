/*
 * Drives the scene-9 generator puzzle: the generator is assembled, a watering can is placed, fuel
 * is poured, the generator is started, then lever 1 is thrown and levers 2 and 3 are inserted and
 * turned. Each step sets a private flag and saves all flags with SaveSceneStates.
 * UpdateSceneObjectStates then rebuilds the active state of every object from those flags, so the
 * visuals are always derived from the flags. Animated steps hold isCustomOperation true until the
 * animation callback clears it. LoadSceneStates reads the flags under string keys, and
 * SaveSceneStates writes them back under the same keys.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene9Manager : BaseSceneManager 
{
	/// <summary>
	/// This class never sets this flag to true itself; it is only read back from the saved
	/// "gameDone" key.
	/// </summary>
	private bool _isGeneratorSobran = false;
	public GameObject sobratGeneratorCollider;
	public GameObject generatorSobran;
	public GameObject razborsannieChasti;
	public GameObject prapeler;
	
	private bool _isLeikaPresent = false;
	public RotateMoveStepByStep leika;
	public GameObject leikaDragHandler;
	
	public AudioClip vstavlyaem_leiku;
	
	private bool _isBenzinVGeneratore = false;
	public RotateMoveStepByStep kanista;
	public GameObject kanistaDragHandler;
	public RotateMoveStepByStep leikaFadeHide;
	
	public AudioClip zalivaem_benzin;
	public RotateMoveStepByStep benzin;
	
	public RotateMoveStepByStep generatorStartButton;
	public GameObject generatorStartButtonCollider;
	
	private bool _isGeneratorRunning = false;
	public FrameAnimate propellerAnim;
	public RotateMoveStepByStep redLightAnim;
	
	public AudioClip vklyuchaem_generator;
	
	private bool _isRichag2Present = false;
	private bool _isRichag3Present = false;
	private bool _isRichag1Vkluchon = false;
	private bool _isRichag2Vkluchon = false;
	private bool _isRichag3Vkluchon = false;
	
	public GameObject richag1Collider;
	public GameObject richag2Collider;
	public GameObject richag3Collider;
	public GameObject richagDragHandler;
	public GameObject richag1Vniz;
	public GameObject richag2Vverx;
	public GameObject richag2Vniz;
	public GameObject richag3Vverx;
	public GameObject richag3Vniz;
	
	public RotateMoveStepByStep backAnim;
	public GameObject back;
	
	public GameObject red1Light;
	public GameObject red2Light;
	public GameObject red3Light;
	public GameObject gree1Light;
	public GameObject gree2Light;
	public GameObject gree3Light;
	
	public AudioClip povorachivaem_rychag;
	public AudioClip vstavlyaem_rychag_23;
	public AudioClip povorachivaem_rychag_23;
	
	public GameObject tapGeneratorWorks;
	
	public GameObject hOGCollider;
	public GameObject hogParticles;
	/// <summary>
	/// Mirrors GSManager's HOG case 3; it is read on load and set directly when lever 1 is thrown.
	/// </summary>
	private bool isHogActive;
	
	/// <summary>
	/// One-shot hint flags: they start true and are cleared and saved right after their hint shows,
	/// so each hint appears once per save.
	/// </summary>
	private bool isGeneratorSobranHintShow = true;
	private bool isFirstTimeInScene = true;
	
	protected override void LoadSceneStates()
	{
		// A null list means nothing has been saved for this scene id yet, so all progress starts
		// false and both hints are pending.
		StateList states = GSManager.Instance.GetSceneState(id);

		LoadSceneStatesForMorf(states);
		
		if(states == null)
		{
			_isGeneratorSobran = false;
			_isLeikaPresent = false;
			_isBenzinVGeneratore = false;
			
			_isGeneratorRunning = false;
			
			_isRichag2Present = false;
			_isRichag3Present = false;
			
			_isRichag1Vkluchon = false;
			_isRichag2Vkluchon = false;
			_isRichag3Vkluchon = false;
			
			isGeneratorSobranHintShow = true;
			isFirstTimeInScene = true;
		}
		else
		{
			// The assembled flag is stored under "gameDone" rather than its field name, and
			// SaveSceneStates uses the same key; renaming only one side would lose this progress.
			if(!states.TryGetBoolValue("gameDone", out _isGeneratorSobran))
			{
				// A missing key falls back to the same default as a fresh scene, and the field is
				// reassigned explicitly rather than relying on the out value.
				_isGeneratorSobran = false;
				
				print("_isGeneratorSobran state missing");
			}
	
			if(!states.TryGetBoolValue("_isLeikaPresent", out _isLeikaPresent))
			{
				_isLeikaPresent = false;
				
				print("_isLeikaPresent state missing");
			}
			
			if(!states.TryGetBoolValue("_isBenzinVGeneratore", out _isBenzinVGeneratore))
			{
				_isBenzinVGeneratore = false;
				
				print("_isBenzinVGeneratore state missing");
			}
			
			if(!states.TryGetBoolValue("_isGeneratorRunning", out _isGeneratorRunning))
			{
				_isGeneratorRunning = false;
				
				print("_isGeneratorRunning state missing");
			}
			
			if(!states.TryGetBoolValue("_isRichag2Present", out _isRichag2Present))
			{
				_isRichag2Present = false;
				
				print("_isRichag2Present state missing");
			}
			
			if(!states.TryGetBoolValue("_isRichag3Present", out _isRichag3Present))
			{
				_isRichag3Present = false;
				
				print("_isRichag3Present state missing");
			}
			
			if(!states.TryGetBoolValue("_isRichag1Vkluchon", out _isRichag1Vkluchon))
			{
				_isRichag1Vkluchon = false;
				
				print("_isRichag1Vkluchon state missing");
			}
			
			if(!states.TryGetBoolValue("_isRichag2Vkluchon", out _isRichag2Vkluchon))
			{
				_isRichag2Vkluchon = false;
				
				print("_isRichag2Vkluchon state missing");
			}
			
			if(!states.TryGetBoolValue("_isRichag3Vkluchon", out _isRichag3Vkluchon))
			{
				_isRichag3Vkluchon = false;
				
				print("_isRichag3Vkluchon state missing");
			}
			
			if(!states.TryGetBoolValue("isGeneratorSobranHintShow", out isGeneratorSobranHintShow))
			{
				isGeneratorSobranHintShow = true;
				
				print("isGeneratorSobranHintShow state missing");
			}
			
			if(!states.TryGetBoolValue("isFirstTimeInScene", out isFirstTimeInScene))
			{
				isFirstTimeInScene = true;
				
				print("isFirstTimeInScene state missing");
			}
		}
		
		// Case 3 is the one ClickRichag1 activates.
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase(3);
	}
	
	protected override void Start()
	{
		base.Start();
		
		// Objects are laid out from the flags before SceneHideBlack is called, so the scene is
		// revealed already matching saved progress.
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		// Both hints can be scheduled together. Invoke finds them by method name after one second,
		// so renaming either method silently stops it from running.
		if(isGeneratorSobranHintShow && _isGeneratorSobran)
			Invoke("ShowGeneratorSobranHint", 1.0f);
		if(isFirstTimeInScene)
			Invoke("ShowFirstTimeInScene", 1.0f);
	}
	
	protected override void SaveSceneStates()
	{
		// A fresh list replaces the whole stored state for this id, so every key read in
		// LoadSceneStates, including the morf keys, must also be added here.
		StateList states = new StateList();

		states.Add("isMorfTaken", isMorfTaken);
		states.Add("isMorfVisible", isMorfVisible);
		
		states.Add("gameDone", _isGeneratorSobran);
		states.Add("_isLeikaPresent", _isLeikaPresent);
		states.Add("_isBenzinVGeneratore", _isBenzinVGeneratore);
		states.Add("_isGeneratorRunning", _isGeneratorRunning);
		states.Add("_isRichag2Present", _isRichag2Present);
		states.Add("_isRichag3Present", _isRichag3Present);
		states.Add("_isRichag1Vkluchon", _isRichag1Vkluchon);
		states.Add("_isRichag2Vkluchon", _isRichag2Vkluchon);
		states.Add("_isRichag3Vkluchon", _isRichag3Vkluchon);
		states.Add("isGeneratorSobranHintShow", isGeneratorSobranHintShow);
		states.Add("isFirstTimeInScene", isFirstTimeInScene);

		GSManager.Instance.SetSceneState(id, states);
	}
	
	/// <summary>
	/// Rebuilds every object from the flags and can be called after any flag change. Order matters:
	/// the generator block runs first, the lever-1 block then overrides parts of it, and the
	/// per-lever and light blocks run last. For example, with the generator running, lever 1 thrown
	/// and lever 2 present but not turned: red1 ends off and gree1 on, richag2Vverx and its
	/// collider are on, the drag handler stays on because lever 3 is absent, and red2 and red3 stay
	/// on.
	/// </summary>
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		
		if(isHogActive)
		{
			hOGCollider.SetActive(true);
			hogParticles.SetActive(true);
		}
		else
		{
			hOGCollider.SetActive(false);
			hogParticles.SetActive(false);
		}
		
		// The lever 2 and 3 colliders start off and are only re-enabled by the lever blocks below.
		// The lever 1 collider is enabled in every state here; ClickRichag1 itself checks whether
		// the generator is running.
		richag1Collider.SetActive(true);
		richag2Collider.SetActive(false);
		richag3Collider.SetActive(false);
		
		// Running generator: assembly parts and both fuel props are hidden, the start button is
		// visible but has no collider, and the tap prompt is shown.
		if(_isGeneratorRunning)
		{
			red1Light.SetActive(true);
			sobratGeneratorCollider.SetActive(false);
			generatorSobran.SetActive(true);
			razborsannieChasti.SetActive(false);
			
			propellerAnim.gameObject.SetActive(true);
			prapeler.SetActive(false);
			
			leikaDragHandler.SetActive(false);
			leika.gameObject.SetActive(false);
			
			kanista.gameObject.SetActive(false);
			kanistaDragHandler.SetActive(false);
			
			generatorStartButton.gameObject.SetActive(true);
			generatorStartButtonCollider.SetActive(false);
			tapGeneratorWorks.SetActive(true);
		}
		else
		{
			red1Light.SetActive(false);
			
			tapGeneratorWorks.SetActive(false);
			
			if(_isGeneratorSobran)
			{
				sobratGeneratorCollider.SetActive(false);
				generatorSobran.SetActive(true);
				razborsannieChasti.SetActive(false);
				
				propellerAnim.gameObject.SetActive(false);
				prapeler.SetActive(true);
				
				// With fuel poured, the start button becomes clickable and the can and canister
				// are hidden.
				if(_isBenzinVGeneratore)
				{
					leikaDragHandler.SetActive(false);
					leika.gameObject.SetActive(false);
					
					kanista.gameObject.SetActive(false);
					kanistaDragHandler.SetActive(false);
					
					generatorStartButton.gameObject.SetActive(true);
					generatorStartButtonCollider.SetActive(true);
				}
				else
				{
					generatorStartButton.gameObject.SetActive(false);
					generatorStartButtonCollider.SetActive(false);
					
					// The canister drop target only opens once the can is in place, which keeps
					// the order: can first, then fuel.
					if(_isLeikaPresent)
					{
						leikaDragHandler.SetActive(false);
						leika.gameObject.SetActive(true);
						
						if(_isBenzinVGeneratore)
						{
							kanistaDragHandler.SetActive(false);
						}
						else
						{
							kanistaDragHandler.SetActive(true);
						}
					}
					else
					{
						leikaDragHandler.SetActive(true);
						leika.gameObject.SetActive(false);
						
						kanistaDragHandler.SetActive(false);
					}
				}
			}
			else
			{
				// Not yet assembled: the loose parts and the collider that opens the assembly
				// scene are shown, and no drop target or start collider is active.
				sobratGeneratorCollider.SetActive(true);
				generatorSobran.SetActive(false);
				razborsannieChasti.SetActive(true);
				
				leikaDragHandler.SetActive(false);
				
				kanistaDragHandler.SetActive(false);
				
				generatorStartButtonCollider.SetActive(false);
			}
		}
		
		// Lever 1 overrides the generator block: the back animation is shown, the propeller
		// animation is forced on, and the generator controls are locked. The lights start as one
		// green and two red before the blocks below decide lights 2 and 3.
		if(_isRichag1Vkluchon)
		{
			Helper.SetActiveRecursively(backAnim.gameObject, true);
			back.SetActive(true);
			richag1Collider.SetActive(false);
			richag1Vniz.SetActive(true);
			
			propellerAnim.gameObject.SetActive(true);
			
			sobratGeneratorCollider.SetActive(false);
			
			kanistaDragHandler.SetActive(false);
			leikaDragHandler.SetActive(false);
			
			generatorStartButtonCollider.SetActive(false);
			generatorStartButton.gameObject.SetActive(true);
			
			red1Light.SetActive(false);
			red2Light.SetActive(true);
			red3Light.SetActive(true);
			
			gree1Light.SetActive(true);
			
			gree2Light.SetActive(false);
			gree3Light.SetActive(false);
		}
		
		if(_isRichag1Vkluchon)
		{
			if(_isRichag2Present)
			{
				if(_isRichag2Vkluchon)
				{
					richag2Vverx.SetActive(false);
					richag2Vniz.SetActive(true);
					richag2Collider.SetActive(false);
				}
				else
				{
					richag2Vverx.SetActive(true);
					richag2Vniz.SetActive(false);
					richag2Collider.SetActive(true);
				}
			}
			else
			{
				richagDragHandler.SetActive(true);
				richag2Collider.SetActive(false);
				
				richag2Vniz.SetActive(false);
				richag2Vverx.SetActive(false);
			}
		}
		else
		{
			richag2Vniz.SetActive(false);
			richag2Vverx.SetActive(false);
			
			richag2Collider.SetActive(false);
		}
		
		// Levers 2 and 3 share one drop target, which stays active until both are inserted.
		// Example: lever 2 inserted and lever 3 missing leaves the handler on.
		if(_isRichag1Vkluchon)
		{
			if(_isRichag2Present && _isRichag3Present)
			{
				richagDragHandler.SetActive(false);
			}
			else
			{
				richagDragHandler.SetActive(true);
			}
		}
		else
		{
			richagDragHandler.SetActive(false);
		}
		
		if(_isRichag1Vkluchon)
		{
			if(_isRichag3Present)
			{
				if(_isRichag3Vkluchon)
				{
					richag3Vverx.SetActive(false);
					richag3Vniz.SetActive(true);
					richag3Collider.SetActive(false);
				}
				else
				{
					richag3Vverx.SetActive(true);
					richag3Vniz.SetActive(false);
					richag3Collider.SetActive(true);
				}
			}
			else
			{
				richag3Collider.SetActive(false);
				
				richag3Vniz.SetActive(false);
				richag3Vverx.SetActive(false);
			}
		}
		else
		{
			richag3Vniz.SetActive(false);
			richag3Vverx.SetActive(false);
			
			richag3Collider.SetActive(false);
		}
		
		// Lights 2 and 3 depend only on their own lever's flag, so they are evaluated in every
		// state, including before lever 1 is thrown.
		if(_isRichag2Vkluchon)
		{
			red2Light.SetActive(false);
			gree2Light.SetActive(true);
		}
		else
		{
			red2Light.SetActive(true);
			gree2Light.SetActive(false);
		}
		
		if(_isRichag3Vkluchon)
		{
			red3Light.SetActive(false);
			gree3Light.SetActive(true);
		}
		else
		{
			red3Light.SetActive(true);
			gree3Light.SetActive(false);
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Saves once more on teardown, so leaving the scene by any route writes the latest flags.
		SaveSceneStates();
	}
	
	public override bool IsAllowOperation()
	{
		if(!base.IsAllowOperation())
			return false;
		
		return true;
	}
	
	/// <summary>
	/// The scene has no windows, so CloseOpenedWindows always returns false and never blocks
	/// ClickSobratMG.
	/// </summary>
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
		if(!IsAllowOperation())
			return;
		
		SwitchToScene("ww4");	
	}
	
	public override void ClickBackground()
	{
		if(!IsAllowOperation())
			return;
		
		CloseOpenedWindows();
		
		hint.HideAnimated();
	}
	
	/// <summary>
	/// Maps inventory item names to puzzle steps. Returns true only for the four handled names, and
	/// false for any other name or when the base class disallows dragging. Step order is not
	/// checked here, only by which drag handler objects are active.
	/// </summary>
	public override bool DragPredmetAndRemove(string name)
	{
		if(!IsAllowDragPredmet())
			return false;
		
		if(name == "P_B9Leika")
		{
			StartAnimLeikaNaMeste();
			return true;
		}
		if(name == "P_B9Kanestra")
		{
			StartAnimKanesta();
			return true;
		}
		if(name == "P_B9Richag2")
		{
			StartAnimRichage2Vstavlen();
			return true;
		}
		if(name == "P_B9Richag3")
		{
			StartAnimRichage3Vstavlen();
			return true;
		}
		
		return false;
	}
	
	public void ClickSobratMG()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows())
			return;
		
		SwitchToScene("MG2");
	}
	
	private void StartAnimLeikaNaMeste()
	{
		// The flag is saved before the animation starts, so leaving mid-animation still keeps the
		// can placed.
		isCustomOperation = true;
		
		_isLeikaPresent = true;
		
		SaveSceneStates();
		
		leikaDragHandler.SetActive(false);
		
		// Alpha is zeroed before activation so the object does not appear at full opacity before
		// its animation runs.
		SetValueRecursively.SetAlpha(leika.transform, 0.0f, true);
		
		leika.gameObject.SetActive(true);
		
		leika.callBack = new RotateMoveStepByStep.CallBackMethod(AfterLeikaAnim);
		leika.StartCalculate();
		
		audio.PlayOneShot(vstavlyaem_leiku);
	}
	
	private void AfterLeikaAnim()
	{
		leika.callBack = null;
		
		UpdateSceneObjectStates();
		
		isCustomOperation = false;
	}
	
	private void StartAnimKanesta()
	{
		isCustomOperation = true;
		
		_isBenzinVGeneratore = true;
		
		SaveSceneStates();
		
		kanistaDragHandler.SetActive(false);
		
		SetValueRecursively.SetAlpha(kanista.transform, 0.0f, true);
		
		kanista.gameObject.SetActive(true);
		// The can fade-out and the fuel animation run alongside without callbacks; only the
		// canister's completion ends the custom operation.
		leikaFadeHide.gameObject.SetActive(true);
		
		kanista.StartCalculate();
		kanista.callBack = new RotateMoveStepByStep.CallBackMethod(AfterKanistraIschezaet);
		leikaFadeHide.StartCalculate();
		
		audio.PlayOneShot(zalivaem_benzin);
		
		SetValueRecursively.SetAlpha(benzin.transform, 0.0f, true);
		
		benzin.gameObject.SetActive(true);
		
		benzin.StartCalculate();
	}
	
	private void AfterKanistraIschezaet()
	{
		UpdateSceneObjectStates();
		
		SetValueRecursively.SetAlpha(generatorStartButton.transform, 0.0f, true);
		
		generatorStartButton.gameObject.SetActive(true);
		
		isCustomOperation = false;
	}
	
	public void ClickGeneratorStartButton()
	{
		if(!IsAllowOperation())
			return;
		
		// This step does not set isCustomOperation; the view is refreshed only when the red light
		// animation calls back.
		_isGeneratorRunning = true;
		
		SaveSceneStates();
		
		propellerAnim.gameObject.SetActive(true);
		propellerAnim.StartAnimate();
		
		SetValueRecursively.SetAlpha(redLightAnim.transform, 0.0f, true);
		red1Light.SetActive(true);
		redLightAnim.gameObject.SetActive(true);
		
		redLightAnim.callBack = new RotateMoveStepByStep.CallBackMethod(AfterRedLightAnim);
		redLightAnim.StartCalculate();
		
		audio.PlayOneShot(vklyuchaem_generator);
	}
	
	private void AfterRedLightAnim()
	{
		UpdateSceneObjectStates();
	}
	
	public void ClickRichag1()
	{
		if(!IsAllowOperation())
			return;
		
		// Lever 1 has no effect until the generator is running, even though its collider is
		// active.
		if(!_isGeneratorRunning)
			return;
		
		isCustomOperation = true;
		
		// Activates HOG case 3 and unlocks the listed map levels. isHogActive is set locally so
		// the next refresh shows the HOG collider and particles without a reload.
		GSManager.Instance.SetHOGCaseActive(3, 3);
		hudManager.OpenMapLevel(new string[]{"ww10", "ww11", "MG3", "MG4"});
		
		isHogActive = true;
		
		_isRichag1Vkluchon = true;
		
		SaveSceneStates();
		
		SetValueRecursively.SetAlpha(backAnim.transform, 0.0f, true);
		backAnim.gameObject.SetActive(true);
		
		backAnim.callBack = new RotateMoveStepByStep.CallBackMethod(AfterBackAnim);
		backAnim.StartCalculate();
		
		audio.PlayOneShot(povorachivaem_rychag);
	}
	
	private void AfterBackAnim()
	{
		UpdateSceneObjectStates();
		
		isCustomOperation = false;
	}
	
	public void ClickRichag2()
	{
		if(!IsAllowOperation())
			return;
		
		// Levers 2 and 3 turn instantly: there is no animation, and the flag is saved and the view
		// refreshed within the same call.
		_isRichag2Vkluchon = true;
		
		SaveSceneStates();
		
		hudManager.OpenMapLevel("ww18");
		
		audio.PlayOneShot(povorachivaem_rychag_23);
		
		UpdateSceneObjectStates();
	}
	
	public void ClickRichag3()
	{
		if(!IsAllowOperation())
			return;
		
		_isRichag3Vkluchon = true;
		
		SaveSceneStates();
		
		hudManager.OpenMapLevel(new string[]{"ww23", "ww25", "ww26", "MG11", "ww27"});
		
		audio.PlayOneShot(povorachivaem_rychag_23);
		
		UpdateSceneObjectStates();
	}
	
	private void StartAnimRichage2Vstavlen()
	{
		// Insertion only sets the flag and refreshes, which swaps the shared drop target for the
		// lever's up-position object and collider.
		_isRichag2Present = true;
		
		SaveSceneStates();
		
		UpdateSceneObjectStates();
		
		audio.PlayOneShot(vstavlyaem_rychag_23);
	}
	
	private void StartAnimRichage3Vstavlen()
	{
		_isRichag3Present = true;
		
		SaveSceneStates();
		
		UpdateSceneObjectStates();
		
		audio.PlayOneShot(vstavlyaem_rychag_23);
	}

	private void ShowGeneratorSobranHint()
	{
		ShowHintAlways("scene9_generatorsobran", null);
		// Cleared and saved at once so this hint is never shown again for this save.
		isGeneratorSobranHintShow = false;
		SaveSceneStates();
	}
	
	private void ShowFirstTimeInScene()
	{
		ShowHintAlways("scene9_firsttimescene", null);
		isFirstTimeInScene = false;
		SaveSceneStates();
	}
	
	public void ClickHOG()
	{
		if(!IsAllowOperation())
			return;
		
		// The HOG collider that leads here is active only while isHogActive is set.
		SwitchToScene("HOG3");
	}
}
