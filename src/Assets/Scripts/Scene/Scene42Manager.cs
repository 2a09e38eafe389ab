/*
 * Runs one game scene: it holds the scene's progress flags, saves them to GSManager under the
 * scene id, reads them back with a default for each key, and mirrors them onto scene objects in
 * UpdateSceneObjectStates. Three windows (Doska, Dver, Pol) report progress through public
 * setters, each of which saves at once. Click handlers first check IsAllowOperation, which also
 * blocks while any window is in process, and most spend the click closing an open window instead
 * of acting. On first entry an intro video plays, and the flag marking it is saved before
 * playback.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene42Manager : BaseSceneManager {
	public GameObject moneta;
	public GameObject monetaCollider;
	public GameObject monetaBlik;
	/// <summary>
	/// Set once the intro video has started; it is saved, so later entries skip the video.
	/// </summary>
	bool isRolikProigrovan;
	public GameObject hOGCollider;
	public GameObject hogParticles;
	/// <summary>
	/// Not saved; read again from GSManager on each load.
	/// </summary>
	bool isHogActive;

	[HideInInspector]
	public bool isListokNaDoske;
	public GameObject listokNaDoske;
	[HideInInspector]
	public bool isRisunokNaListok;
	public GameObject risunokNaListok;
	public Scene42WindowDoska windowDoska;

	public Scene42WindowDver windowDver;
	public RotateMoveStepByStep dverOpen;
	[HideInInspector]
	public bool isDverOpen;
	[HideInInspector]
	public bool isButton1Present;
	[HideInInspector]
	public bool isButton2Present;
	[HideInInspector]
	public bool isButton3Present;

	public Scene42WindowPol windowPol;
	public GameObject listokNaPoly;
	bool isMonetaPresent = true;
	[HideInInspector]
	public bool isListokNaPoly = true;
	[HideInInspector]
	public bool isKarandashNaPoly = true;


	/// <summary>
	/// With no saved state every flag takes its default. With a saved list, each missing key falls
	/// back to the same default and is logged. Defaults are false except isListokNaPoly,
	/// isKarandashNaPoly and isMonetaPresent, which start true, matching their field initialisers.
	/// </summary>
	protected override void LoadSceneStates() {
		StateList states = GSManager.Instance.GetSceneState (id);
		if(states == null) {
			isListokNaDoske = false;
			isRisunokNaListok = false;
			isDverOpen = false;
			isButton1Present = false;
			isButton2Present = false;
			isButton3Present = false;
			isListokNaPoly = true;
			isKarandashNaPoly = true;
			isRolikProigrovan = false;
			isMonetaPresent = true;
		} else {
			if (!states.TryGetBoolValue ("isListokNaDoske", out isListokNaDoske)) {
				isListokNaDoske = false;
				print("isListokNaDoske state missing");
			}
			if (!states.TryGetBoolValue ("isRisunokNaListok", out isRisunokNaListok)) {
				isRisunokNaListok = false;
				print("isRisunokNaListok state missing");
			}
			if (!states.TryGetBoolValue ("isDverOpen", out isDverOpen)) {
				isDverOpen = false;
				print("isDverOpen state missing");
			}
			if (!states.TryGetBoolValue ("isButton1Present", out isButton1Present)) {
				isButton1Present = false;
				print("isButton1Present state missing");
			}
			if (!states.TryGetBoolValue ("isButton2Present", out isButton2Present)) {
				isButton2Present = false;
				print("isButton2Present state missing");
			}
			if (!states.TryGetBoolValue ("isButton3Present", out isButton3Present)) {
				isButton3Present = false;
				print("isButton3Present state missing");
			}
			if (!states.TryGetBoolValue ("isListokNaPoly", out isListokNaPoly)) {
				isListokNaPoly = true;
				print("isListokNaPoly state missing");
			}
			if (!states.TryGetBoolValue ("isKarandashNaPoly", out isKarandashNaPoly)) {
				isKarandashNaPoly = true;
				print("isKarandashNaPoly state missing");
			}
			if (!states.TryGetBoolValue ("isRolikProigrovan", out isRolikProigrovan)) {
				isRolikProigrovan = false;
				print("isRolikProigrovan state missing");
			}
			if (!states.TryGetBoolValue ("isMonetaPresent", out isMonetaPresent)) {
				isMonetaPresent = true;
				print("isMonetaPresent state missing");
			}
		}
		// Until the video has played, SetHOGCaseActive(42, 1) is called, so isHogActive, read
		// next, reflects that call.
		if (!isRolikProigrovan) {
			GSManager.Instance.SetHOGCaseActive(42, 1);
		}
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase(42);
	}


	protected override void Start () {
		base.Start ();
		UpdateSceneObjectStates ();
		if(!isRolikProigrovan) {
			PlayVideoAndroid();
		} else {
			SceneHideBlack();
		}
	}


	/// <summary>
	/// The played flag is set and saved before playback, so leaving mid-video won't replay it.
	/// Sound stops and clicks are blocked. If the video starts, the finish handler is scheduled by
	/// name after VIDEO_TIME_FOR_BLACK seconds; otherwise it runs at once, so the scene is
	/// unblocked either way.
	/// </summary>
	void PlayVideoAndroid () {
		hudManager.AddJournalPage(71, false);
		hudManager.OpenMapLevel(new string[] { "ww41", "ww42" } );
		isRolikProigrovan = true;
		SaveSceneStates ();
		StopAudioSoundManager ();
		isCustomOperation = true;
		AllowClick.allowClick = false;
		if(VideoPlayer.PlayVideo("CE_Rolik_01.mp4")) {
			Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
		} else {
			PrepareAndroidVideoPlayBackFinish();
		}
	}


	/// <summary>
	/// Needed because Invoke calls only parameterless methods by name; renaming this breaks the
	/// Invoke string above.
	/// </summary>
	void PrepareAndroidVideoPlayBackFinish () {
		AndroidVideoPlayBackFinish (string.Empty);
	}


	/// <summary>
	/// The file name is ignored. Undoes PlayVideoAndroid: sets the black fader to its hidden state,
	/// resumes sound and re-enables clicks.
	/// </summary>
	public override void AndroidVideoPlayBackFinish (string videoFileName) {
		SceneFaderBlack.Instance.SetHideState ();
		AfterSceneFadeBlack ();
		PlayAudioSoundManager ();
		isCustomOperation = false;
		AllowClick.allowClick = true;
	}


	/// <summary>
	/// A fresh list is built on every call. Keys must match the strings in LoadSceneStates exactly,
	/// or the value reloads as its default.
	/// </summary>
	protected override void SaveSceneStates() {
		StateList states = new StateList();
		states.Add ("isListokNaDoske", isListokNaDoske);
		states.Add ("isRisunokNaListok", isRisunokNaListok);
		states.Add ("isDverOpen", isDverOpen);
		states.Add ("isButton1Present", isButton1Present);
		states.Add ("isButton2Present", isButton2Present);
		states.Add ("isButton3Present", isButton3Present);
		states.Add ("isListokNaPoly", isListokNaPoly);
		states.Add ("isKarandashNaPoly", isKarandashNaPoly);
		states.Add ("isRolikProigrovan", isRolikProigrovan);
		states.Add ("isMonetaPresent", isMonetaPresent);
		GSManager.Instance.SetSceneState (id, states);
	}


	/// <summary>
	/// The drawing on the board shows only while the paper is on it. isKarandashNaPoly is not drawn
	/// here.
	/// </summary>
	public override void UpdateSceneObjectStates() {
		if(isMonetaPresent) {
			moneta.SetActive(true);
			monetaBlik.SetActive(true);
			monetaCollider.SetActive(true);
		} else {
			moneta.SetActive(false);
			monetaBlik.SetActive(false);
			monetaCollider.SetActive(false);
		}
		if(isListokNaDoske) {
			listokNaDoske.SetActive(true);
			if(isRisunokNaListok) {
				risunokNaListok.SetActive(true);
			} else {
				risunokNaListok.SetActive(false);
			}
		} else {
			listokNaDoske.SetActive(false);
			risunokNaListok.SetActive(false);
		}
		if(isDverOpen) {
			dverOpen.gameObject.SetActive(true);
		} else {
			dverOpen.gameObject.SetActive(false);
		}
		if(isListokNaPoly) {
			listokNaPoly.SetActive(true);
		} else {
			listokNaPoly.SetActive(false);
		}
		if(isHogActive) {
			hOGCollider.SetActive(true);
			hogParticles.SetActive(true);
		} else {
			hOGCollider.SetActive (false);
			hogParticles.SetActive (false);
		}
	}


	protected override void OnDestroy() {
		base.OnDestroy();
		SaveSceneStates();
	}


	/// <summary>
	/// Beyond the base checks, any window with isInProcess set blocks every operation.
	/// </summary>
	public override bool IsAllowOperation () {
		if (!base.IsAllowOperation ()) {
			return false;
		}
		if(windowDoska.isInProcess) {
			return false;
		}
		if(windowDver.isInProcess) {
			return false;
		}
		if(windowPol.isInProcess) {
			return false;
		}
		return true;
	}


	protected override bool IsThereOpenedWindows () {
		if(windowDoska.isShow) {
			return true;
		} 
		if(windowDver.isShow) {
			return true;
		}
		if(windowPol.isShow) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// Closes at most one window, checked in the order Doska, Dver, Pol. Returns true whenever one
	/// was showing, even if its Hide method refused during a blocked operation; callers then treat
	/// the click as used.
	/// </summary>
	public override bool CloseOpenedWindows () {
		if(windowDoska.isShow) {
			HideDoskaWindow();
			return true;
		}
		if(windowDver.isShow) {
			HideDverWindow();
			return true;
		}
		if(windowPol.isShow) {
			HidePolWindow();
			return true;
		}
		return false;
	}


	public override void ClickBackButton() {
		if(!IsAllowOperation()) {
			return;
		}
		SwitchToScene("ww41");
	}


	public override void ClickBackground() {
		base.ClickBackground();
	}


	public override void ClickMorf() {
		if(!IsAllowOperation()) {
			return;
		}
	}


	/// <summary>
	/// The flag is saved before the coin goes to the inventory, and the redraw then hides the coin,
	/// its highlight and its collider.
	/// </summary>
	public void ClickMoneta () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		isMonetaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B46Moneta10","obj42_moneta");
		UpdateSceneObjectStates();
	}


	public void ClickHOG () {
		if(!IsAllowOperation()) {
			return;
		}
		SwitchToScene("HOG42");
	}


	public void ClickDoskaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		windowDoska.ShowWindow();
	}


	void HideDoskaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		windowDoska.HideWindow();
	}


	public void VstavitListokNaDoske () {
		isListokNaDoske = true;
		SaveSceneStates();
	}


	public void RishunokNaListke () {
		isRisunokNaListok = true;
		SaveSceneStates();
	}


	/// <summary>
	/// An open door leads straight to scene ww43. Otherwise the door window opens with
	/// AfterDverWindowFade registered to run after its fade.
	/// </summary>
	public void ClickDverWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		if(isDverOpen) {
			SwitchToScene("ww43",150f,new Vector2(-50f,0f));
		} else {
			windowDver.callBackAfterFadeAnimated = new SceneWindow.CallBackAfterFadeAnimatedType (AfterDverWindowFade);
			windowDver.ShowWindow();
		}
	}


	void HideDverWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		windowDver.HideWindow();
	}


	/// <summary>
	/// The bool argument is ignored. Only once DverOtkrit has set isDverOpen does the door
	/// animation play on the scene, starting from zero alpha, with isCustomOperation held until
	/// AfterDverOpenAnim clears it and redraws.
	/// </summary>
	void AfterDverWindowFade (bool a) {
		if(isDverOpen) {
			isCustomOperation = true;
			SetValueRecursively.SetAlpha(dverOpen.transform, 0f, true);
			dverOpen.gameObject.SetActive(true);
			dverOpen.callBack = new RotateMoveStepByStep.CallBackMethod(AfterDverOpenAnim);
			dverOpen.StartCalculate ();
		}
	}


	void AfterDverOpenAnim () {
		isCustomOperation = false;
		UpdateSceneObjectStates ();
	}


	/// <summary>
	/// Setters like this one only set and save a flag; any redraw is left to the caller.
	/// </summary>
	public void Vstavil1Button () {
		isButton1Present = true;
		SaveSceneStates();
	}


	public void Vstavil2Button () {
		isButton2Present = true;
		SaveSceneStates();
	}


	public void Vstavil3Button () {
		isButton3Present = true;
		SaveSceneStates();
	}


	public void DverOtkrit () {
		isDverOpen = true;
		SaveSceneStates();
	}


	public void ClickPolWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		windowPol.ShowWindow();
	}


	void HidePolWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		windowPol.HideWindow();
	}


	/// <summary>
	/// Gives the paper as P_B42Bumaga, the name Scene42WindowDoska accepts on the board; no redraw
	/// happens here.
	/// </summary>
	public void VziatListokNaPoly () {
		isListokNaPoly = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B42Bumaga","obj42_bumaga");
	}


	public void VziatKarandash () {
		isKarandashNaPoly = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B42Karandash","obj42_karandash");
	}
}
