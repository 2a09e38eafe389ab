/*
 * Keeps the persistent state of scene 47: the lever, the book, the two MG18 books, the wall, the
 * stone and the coin. Flags are loaded per scene id from GSManager, with defaults when the state
 * or a single key is missing, and MG18 progress can then switch them on. They are saved after each
 * pickup and again in OnDestroy. UpdateSceneObjectStates turns the flags into active objects and
 * is also called by every window's DrawObjectByState. Operations are blocked while any of the
 * three windows is in process, and scene clicks first close an open window instead of acting.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene47Manager: BaseSceneManager {

	/// <summary>
	/// These flags are public because the windows read them, and they start true so a new scene
	/// shows its items.
	/// </summary>
	[HideInInspector] public bool isKnigaPresent = true;
	[HideInInspector] public bool isRichagPresent = true;
	[HideInInspector] public bool isMonetaPresent = true;

	bool isKnigaUpPresent;
	public GameObject knigaUp;

	bool isKnigaDownPresent;
	public GameObject knigaDown;

	bool isStenaOpen;
	public RotateMoveStepByStep stenaClosed;
	public GameObject knigaWindowCollider;
	public GameObject mg18Collider;
	public GameObject goTo48Collider;

	bool ratePromtpShowed;

	public Scene47WindowKniga windowKniga;
	public GameObject kniga;
	public Scene47WindowRichag windowRichag;
	public GameObject richag;
	public Scene47WindowShpric windowShpric;

	[HideInInspector] public bool isKamenRazbit;
	public RotateMoveStepByStep kamenCeli;
	public RotateMoveStepByStep kamenOskolki;
	public GameObject moneta;
	/// <summary>
	/// This flag is not saved. The shpric window sets it after the stone animation, and
	/// AfterShpricWindowFade uses it up.
	/// </summary>
	[HideInInspector] public bool isUjeKamenZorvon;

	protected override void LoadSceneStates() {
		StateList state = GSManager.Instance.GetSceneState(id);
		// No saved state means a first visit, so every flag takes its default.
		if (state == null) {
			//дефолтные состояния
			isRichagPresent = true;
			isKnigaPresent = true;
			isKnigaUpPresent = false;
			isKnigaDownPresent = false;
			isStenaOpen = false;
			isKamenRazbit = false;
			isMonetaPresent = true;
			ratePromtpShowed = false;
		} else {
			// Each key is read on its own, and a missing key falls back to the same default used
			// on a first visit, with a log message.
			if (!state.TryGetBoolValue("isRichagPresent", out isRichagPresent)) {
				isRichagPresent = true;
				print("isRichagPresent state missing");
			}
			if (!state.TryGetBoolValue("isKnigaPresent", out isKnigaPresent)) {
				isKnigaPresent = true;
				print("isKnigaPresent state missing");
			}
			if (!state.TryGetBoolValue("isKnigaUpPresent", out isKnigaUpPresent)) {
				isKnigaUpPresent = false;
				print("isKnigaUpPresent state missing");
			}
			if (!state.TryGetBoolValue("isKnigaDownPresent", out isKnigaDownPresent)) {
				isKnigaDownPresent = false;
				print("isKnigaDownPresent state missing");
			}
			if (!state.TryGetBoolValue("isStenaOpen", out isStenaOpen)) {
				isStenaOpen = false;
				print("isStenaOpen state missing");
			}
			if (!state.TryGetBoolValue("isKamenRazbit", out isKamenRazbit)) {
				isKamenRazbit = false;
				print("isKamenRazbit state missing");
			}
			if (!state.TryGetBoolValue("isMonetaPresent", out isMonetaPresent)) {
				isMonetaPresent = true;
				print("isMonetaPresent state missing");
			}
			if (!state.TryGetBoolValue("ratePromtpShowed", out ratePromtpShowed)) {
				ratePromtpShowed = false;
				print("ratePromtpShowed state missing");
			}
		}

		// MG18 progress can only turn flags on, never off. For example, a saved isKnigaUpPresent
		// of false with GetMG18UpBookPresent true becomes true.
		if (!isKnigaUpPresent) {
			if (GSManager.Instance.GetMG18UpBookPresent()) {
				isKnigaUpPresent = true;
			}
		}
		if (!isKnigaDownPresent) {
			if (GSManager.Instance.GetMG18DownBookPresent()) {
				isKnigaDownPresent = true;
			}
		}
		// Once MG18 is done, map level ww48 is opened and the wall and both books are set. After
		// this is saved, isStenaOpen is true and the block is skipped.
		if (!isStenaOpen) {
			if (GSManager.Instance.GetMG18Done()) {
				hudManager.OpenMapLevel("ww48");
				isStenaOpen = true;
				isKnigaUpPresent = true;
				isKnigaDownPresent = true;
			}
		}
	}

	protected override void Start() {
		base.Start();

		// The objects are synced with the flags before SceneHideBlack is called.
		UpdateSceneObjectStates();

		SceneHideBlack();
	}	

	/// <summary>
	/// A new StateList is built with all eight keys. The names must match those read in
	/// LoadSceneStates, or a value would load as its default.
	/// </summary>
	protected override void SaveSceneStates() {
		StateList state = new StateList();
		state.Add("isRichagPresent", isRichagPresent);
		state.Add("isKnigaPresent", isKnigaPresent);
		state.Add("isKnigaUpPresent", isKnigaUpPresent);
		state.Add("isKnigaDownPresent", isKnigaDownPresent);
		state.Add("isStenaOpen", isStenaOpen);
		state.Add("isKamenRazbit", isKamenRazbit);
		state.Add("isMonetaPresent", isMonetaPresent);
		state.Add("ratePromtpShowed", ratePromtpShowed);
		GSManager.Instance.SetSceneState(id, state);
	}


	/// <summary>
	/// Each object is set purely from the flags, so repeated calls give the same result.
	/// </summary>
	public override void UpdateSceneObjectStates() {

		//richag
		if(isRichagPresent) {
			richag.SetActive(true);
		} else {
			richag.SetActive(false);
		}
		
		//knigaWindow
		if(isKnigaPresent) {
			kniga.SetActive(true);
		} else {
			kniga.SetActive(false);
		}

		knigaUp.SetActive(isKnigaUpPresent);
		knigaDown.SetActive(isKnigaDownPresent);

		//stena and collider
		if(isStenaOpen) {
			stenaClosed.gameObject.SetActive(false);
			knigaWindowCollider.SetActive(false);
			mg18Collider.SetActive(false);
			goTo48Collider.SetActive(true);
		} else {
			stenaClosed.gameObject.SetActive(true);
			knigaWindowCollider.SetActive(true);
			mg18Collider.SetActive(true);
			goTo48Collider.SetActive(false);
		}

		//kamen and moneta
		if(isKamenRazbit) {
			kamenCeli.gameObject.SetActive(false);
			kamenOskolki.gameObject.SetActive(true);
			if (isMonetaPresent) {
				moneta.SetActive(true);
			} else {
				moneta.SetActive(false);
			}
		} else {
			kamenCeli.gameObject.SetActive(true);
			kamenOskolki.gameObject.SetActive(false);
			moneta.SetActive(false); // независимо от isMonetaPresent
		}
	}


	protected override void OnDestroy() {
		base.OnDestroy();
		SaveSceneStates();
	}
	
	/// <summary>
	/// This adds the isInProcess check of all three windows to the base rules, so a running window
	/// animation blocks every scene click.
	/// </summary>
	public override bool IsAllowOperation() {
		if(!base.IsAllowOperation()) {return false;}

		if (windowKniga.isInProcess) { return false; }
		if (windowRichag.isInProcess) { return false; }
		if (windowShpric.isInProcess) { return false; }

		return true;
	}

	protected override bool IsThereOpenedWindows() {
		if (windowKniga.isShow) { return true; }
		if (windowRichag.isShow) { return true;	}
		if (windowShpric.isShow) { return true;	}
		return false;
	}
	
	//returns true if closed
	public override bool CloseOpenedWindows() {
		if (windowKniga.isShow) {
			HideKnigaWindow();
			return true;
		}
		if (windowRichag.isShow) {
			HideRichagWindow();
			return true;
		}
		if (windowShpric.isShow) {
			HideShpricWindow();
			return true;
		}
		return false;
	}

	/// <summary>
	/// The back button first closes an open window. Only when no window is open does it switch to
	/// ww44.
	/// </summary>
	public override void ClickBackButton() {
		if(!IsAllowOperation()) { return; }

		if(CloseOpenedWindows()) {//если закрыли окошко то из декорации не выходим
			return;
		}

		SwitchToScene("ww44");
	}
	
	public override void ClickBackground() {
		base.ClickBackground();
	}

	public override void ClickMorf() {
		if(!IsAllowOperation()) { return; }
	}
	
	/// <summary>
	/// isStenaOpen is set before the animation starts. AfterStenaCloseAnim clears isCustomOperation
	/// and redraws once the animation finishes.
	/// </summary>
	private void StartStenAnim() {
		isStenaOpen = true;
		
		stenaClosed.callBack = AfterStenaCloseAnim;
		stenaClosed.StartCalculate();
	}
	
	private void AfterStenaCloseAnim() {
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}

	//====per operations====
	public void ClickGoTo48() {
		if(!IsAllowOperation()) { return; }

		if(CloseOpenedWindows()) {//если закрыли окошко то не иницилизируем хинт
			return;
		}
		
		SwitchToScene("ww48");
	}

	public void ClickMG18() {
		if(!IsAllowOperation()) { return; }

		if(CloseOpenedWindows()) {//если закрыли окошко то не иницилизируем хинт
			return;
		}

		SwitchToScene("MG18");
	}

	/// <summary>
	/// This returns early if the prompt flag is already set or if the "dontRate" PlayerPrefs int is
	/// nonzero (0 when missing). Otherwise it sets the flag and saves at once.
	/// </summary>
	private void RatePromptTrigger() {
		if (ratePromtpShowed) { return; }

		bool isRatePrompt = (PlayerPrefs.GetInt("dontRate", 0) == 0) ? true : false;
		if(!isRatePrompt){ return; }
		
		ratePromtpShowed = true;
		SaveSceneStates();
	}
	//======================= kniga ========================
	public void ClickKnigaWindow() {
		if(!IsAllowOperation()) { return; }
		
		if(CloseOpenedWindows()) {//если закрыли окошко то не показываем новое окошко
			return; 
		}
		
		windowKniga.ShowWindow();

		// The journal page is added every time this path opens the window.
		hudManager.AddJournalPage(79, true); //наклеиваем стикер
	}

	void HideKnigaWindow() {
		if(!IsAllowOperation()) { return; }
		
		windowKniga.HideWindow();
	}

	/// <summary>
	/// Each Vziat method clears its flag, saves at once rather than waiting for OnDestroy, then
	/// gives the item to the HUD with its item id and object name.
	/// </summary>
	public void VziatKniga() {
		isKnigaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B47KnigaLev", "obj47_kniga");
	}

	//======================= richag ========================
	public void ClickRichagWindow() {
		if(!IsAllowOperation()) { return; }
		
		if(CloseOpenedWindows()) {//если закрыли окошко то не показываем новое окошко
			return; 
		}
		
		windowRichag.ShowWindow();
	}
	
	void HideRichagWindow() {
		if(!IsAllowOperation()) { return; }
		
		windowRichag.HideWindow();
	}
	
	public void VziatRichag() {
		isRichagPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B45RuchagChit", "obj47_richag");
	}	

	//======================= shpric with kamen ========================
	public void ClickShpricWindow() {
		if(!IsAllowOperation()) { return; }
		
		if(CloseOpenedWindows()) {//если закрыли окошко то не показываем новое окошко
			return; 
		}
		
		// The callback is set before ShowWindow, so this window's fades report to
		// AfterShpricWindowFade.
		windowShpric.callBackAfterFadeAnimated = AfterShpricWindowFade;
		windowShpric.ShowWindow();		
	}

	void HideShpricWindow() {
		if(!IsAllowOperation()) { return; }
		
		windowShpric.HideWindow();		
	}

	/// <summary>
	/// This runs after each fade of the shpric window. The scene is refreshed only the first time
	/// after the stone animation, and then the flag is reset.
	/// </summary>
	void AfterShpricWindowFade(bool isFadeStartToEnd) {
		if (isUjeKamenZorvon) { 
			isUjeKamenZorvon = false;
			UpdateSceneObjectStates();
		}
	}
	
	/// <summary>
	/// The broken state is saved at once, and from then on the coin's visibility depends only on
	/// isMonetaPresent.
	/// </summary>
	public void KamenRazbit() {
		isKamenRazbit = true;
		SaveSceneStates();
	}

	public void VziatMoneta() {
		isMonetaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B46Moneta2", "obj47_moneta");
	}
}
