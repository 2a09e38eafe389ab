/*
 * Scene 35 manager: it tracks a star pickup, a box holding a harp, candles, a demon and a rune,
 * and owns three popup windows. Eight booleans, plus the base morf flags, persist through
 * GSManager under string keys. LoadSceneStates and SaveSceneStates must use the same keys, and
 * UpdateSceneObjectStates maps the flags to active objects. The windows call mutators such as
 * VstavilSvech, and each one sets a flag and saves immediately. An intro video plays on the first
 * visit and a second video after the oil step. Both finish through AndroidVideoPlayBackFinish,
 * which tells them apart by isFirstVideo.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene35Manager : BaseSceneManager {
	#region "UnityFields"

	/// <summary>
	/// Set only while the intro video plays, so the shared finish handler knows which video ended.
	/// </summary>
	private bool isFirstVideo = false;	

	public GameObject zvezda;
	public GameObject zvezdaCollider;
	public GameObject demonHintCollider;
	public string[] demonHintsList;
	/// <summary>
	/// Persisted so that the intro video plays only once across visits.
	/// </summary>
	private bool isRolikProigrovan = false;

	public Scene35WindowListok windowListok;
	private bool isZvezdochkaPresent = true;

	public Scene35WindowShkatulka windowShkatulka;
	[HideInInspector]
	public bool isShakatulkaOtkrito = false;
	public GameObject shkatulkaKrishkaOtkrito;
	public GameObject shkatulkaKrishkaZakrito;
	[HideInInspector]
	public bool isArfaPresent = true;
	public GameObject shkatulkaCollider;

	public Scene35WindowSvechi windowSvechi;
	[HideInInspector]
	public bool isSvechiNameste = false;
	
	public RotateMoveStepByStep svechiNedostayshie;
	[HideInInspector]
	public bool isSvechiZajeni = false;
	
	public GameObject ogniCvech;
	public GameObject maslo;
	public GameObject runa;
	[HideInInspector]
	public bool isDemonPresent = true;
	public GameObject demon;
	[HideInInspector]
	public bool isRunaPresent = true;
	public GameObject svechiCollider;

	/// <summary>
	/// Set by ShowVideo and consumed by AfterWindowFade when the candle window fades out.
	/// </summary>
	private bool isShowVideo = false;

	#endregion

	#region "StateFunction"
	/// <summary>
	/// A null state means no saved state, and all flags take their defaults. A missing key falls
	/// back to that key's default and logs. Morf flags are loaded first in both cases.
	/// </summary>
	protected override void LoadSceneStates() {
		StateList allState = GSManager.Instance.GetSceneState(this.id); 
		LoadSceneStatesForMorf(allState);
		
		if (allState == null) {
			isZvezdochkaPresent = true;
			isShakatulkaOtkrito = false;
			isArfaPresent = true;
			isSvechiNameste = false;
			isSvechiZajeni = false;
			isDemonPresent = true;
			isRunaPresent = true;
			isRolikProigrovan = false;
		}
		else {
			if (!allState.TryGetBoolValue("isZvezdochkaPresent",out isZvezdochkaPresent)) {
				isZvezdochkaPresent = true;
				print("isZvezdochkaPresent state missing");
			}
			
			if (!allState.TryGetBoolValue("isShakatulkaOtkrito",out isShakatulkaOtkrito)) {
				isShakatulkaOtkrito = false;
				print("isShakatulkaOtkrito state missing");
			}
			
			if (!allState.TryGetBoolValue("isArfaPresent",out isArfaPresent)) {
				isArfaPresent = true;
				print("isArfaPresent state missing");
			}
			
			if (!allState.TryGetBoolValue("isSvechiNameste",out isSvechiNameste)) {
				isSvechiNameste = false;
				print("isSvechiNameste state missing");
			}
			
			if (!allState.TryGetBoolValue("isSvechiZajeni",out isSvechiZajeni)) {
				isSvechiZajeni = false;
				print("isSvechiZajeni state missing");
			}
			
			if (!allState.TryGetBoolValue("isDemonPresent",out isDemonPresent)) {
				isDemonPresent = true;
				print("isDemonPresent state missing");
			}
			
			if (!allState.TryGetBoolValue("isRunaPresent",out isRunaPresent)) {
				isRunaPresent = true;
				print("isRunaPresent state missing");
			}

			if (!allState.TryGetBoolValue("isRolikProigrovan",out isRolikProigrovan)) {
				isRolikProigrovan = false;
				print("isRolikProigrovan state missing");
			}
		}
	}

	/// <summary>
	/// Objects are refreshed before deciding between the intro video and the plain fade-in.
	/// </summary>
	protected override void Start() {
		base.Start();
		UpdateSceneObjectStates();
		if (!isRolikProigrovan) {
			PlayVideoAndroid();
		} else {
			SceneHideBlack();
		}
	}

	private void PlayVideoAndroid() {
		// The flag is set and saved before playback, so leaving during the video does not replay
		// it later.
		hudManager.AddJournalPage(new int[]{59,60}, false);
		isRolikProigrovan = true;
		SaveSceneStates();
		
		// Sound, clicks and custom-operation mode are suspended here and restored in
		// AndroidVideoPlayBackFinish.
		BaseSceneManager.StopAudioSoundManager();
		isCustomOperation = true;
		AllowClick.allowClick = false;

		isFirstVideo = true;
		// On successful playback, the finish is scheduled after Constants.VIDEO_TIME_FOR_BLACK. If
		// playback fails, the finish runs at once, so the scene is not left with clicks blocked.
		if (VideoPlayer.PlayVideo("demon_pohot_start.mp4") == true)
		{
			Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
		}
		else
		{
			PrepareAndroidVideoPlayBackFinish();
		}
	}

	private void PrepareAndroidVideoPlayBackFinish() {
		AndroidVideoPlayBackFinish(string.Empty);
	}
	
	/// <summary>
	/// The intro path also removes the black fade. Any other finish is treated as the demon video.
	/// </summary>
	public override void AndroidVideoPlayBackFinish(string videoFileName) {
		if (isFirstVideo) {
			isFirstVideo = false;
			SceneFaderBlack.Instance.SetHideState();
			AfterSceneFadeBlack();
			
			BaseSceneManager.PlayAudioSoundManager();
			isCustomOperation = false;
			AllowClick.allowClick = true;
		}
		else {
			DemonDiePlayBackFinish();
		}
	}
	
	/// <summary>
	/// Writes every key that LoadSceneStates reads. A key added to one method must also be added to
	/// the other.
	/// </summary>
	protected override void SaveSceneStates() {
		StateList allState = new StateList();
		
		allState.Add("isMorfTaken",isMorfTaken);
		allState.Add("isMorfVisible",isMorfVisible);
		
		allState.Add("isZvezdochkaPresent",isZvezdochkaPresent);
		allState.Add("isShakatulkaOtkrito",isShakatulkaOtkrito);
		allState.Add("isArfaPresent",isArfaPresent);
		allState.Add("isSvechiNameste",isSvechiNameste);
		allState.Add("isSvechiZajeni",isSvechiZajeni);
		allState.Add("isDemonPresent",isDemonPresent);
		allState.Add("isRunaPresent",isRunaPresent);
		allState.Add("isRolikProigrovan",isRolikProigrovan);

		GSManager.Instance.SetSceneState(this.id,allState);
	}
	#endregion

	#region "ScenePublicMethods"
	/// <summary>
	/// The candle branch cascades. With candles placed, lit and the demon gone, the oil shows and
	/// the demon hides. For example, isSvechiNameste=true, isSvechiZajeni=true,
	/// isDemonPresent=false and isRunaPresent=true shows maslo and runa with no demon. In every
	/// other combination the demon stays visible.
	/// </summary>
	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();

		if (isZvezdochkaPresent) {
			zvezda.SetActive(true);
			zvezdaCollider.SetActive(true);
		} else {
			zvezda.SetActive(false);
			zvezdaCollider.SetActive(false);
		}

		if (isShakatulkaOtkrito) {
			shkatulkaKrishkaOtkrito.SetActive(true);
			shkatulkaKrishkaZakrito.SetActive(false);
		} else {
			shkatulkaKrishkaOtkrito.SetActive(false);
			shkatulkaKrishkaZakrito.SetActive(true);
		}

		if (isArfaPresent) {
			shkatulkaCollider.SetActive(true);
		} else {
			shkatulkaCollider.SetActive(false);
		}

		if (isSvechiNameste) {
			svechiNedostayshie.gameObject.SetActive(true);
			if (isSvechiZajeni) {
				ogniCvech.gameObject.SetActive(true);
				if (isDemonPresent) {
					maslo.SetActive(false);
					runa.SetActive(false);
					demon.SetActive(true);
				} else {
					maslo.SetActive(true);
					demon.SetActive(false);
					if (isRunaPresent) {
						runa.SetActive(true);
					} else {
						runa.SetActive(false);
					}
				}
			} else {
				ogniCvech.gameObject.SetActive(false);
				maslo.SetActive(false);
				runa.SetActive(false);
				demon.SetActive(true);
			}
		} else {
			svechiNedostayshie.gameObject.SetActive(false);
			ogniCvech.gameObject.SetActive(false);
			maslo.SetActive(false);
			runa.SetActive(false);
			demon.SetActive(true);
		}

		if (isDemonPresent) {
			demonHintCollider.SetActive(true);
		} else {
			demonHintCollider.SetActive(false);
		}

		// The candle collider depends only on the rune, so the candle window stays reachable until
		// the rune is taken.
		if (isRunaPresent) {
			svechiCollider.SetActive(true);
		} else {
			svechiCollider.SetActive(false);
		}
	}
	#region "IPauseListeners"
	
	/// <summary>
	/// Saves on destroy as well, so flags changed without an explicit save still persist.
	/// </summary>
	protected override void OnDestroy() {
		base.OnDestroy();
		SaveSceneStates();

	}
	#endregion
	#endregion

	#region "PublicMethods"

	/// <summary>
	/// Blocks operations while any of the three windows is mid-animation.
	/// </summary>
	public override bool IsAllowOperation() {
		if (!base.IsAllowOperation()) {
			return false;
		}
		if (windowListok.isInProcess) {
			return false;
		}
		if (windowShkatulka.isInProcess) {
			return false;
		}
		if (windowSvechi.isInProcess) {
			return false;
		}
		return true;
	}
	
	protected override bool IsThereOpenedWindows() {
		if (windowListok.isShow) {
			return true;
		}
		if (windowShkatulka.isShow) {
			return true;
		}
		if (windowSvechi.isShow) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Closes only the first open window found. Returning true lets callers treat the click as used
	/// up.
	/// </summary>
	public override bool CloseOpenedWindows() {
		if (windowListok.isShow) {
			HideListokWindow();
			return true;
		}
		if (windowShkatulka.isShow) {
			HideShkatulkaWindow();
			return true;
		}
		if (windowSvechi.isShow) {
			HideSvechiWindow();
			return true;
		}
		
		return false;
	}
	
	public override void ClickBackButton(){
		if (!this.IsAllowOperation()) {
			return;
		}
		
		SwitchToScene("ww34");
	}

	public override void ClickBackground() {
		base.ClickBackground();
	}

	/// <summary>
	/// A click while a window is open only closes that window. The star is taken on the next click.
	/// </summary>
	public void ClickZvezdochka() {
		if (!this.IsAllowOperation()) {
			return;
		}
		if (CloseOpenedWindows()) {
			return;
		}

		isZvezdochkaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B36Zvezda1","obj35_zvezda");
		UpdateSceneObjectStates();
	}

	public void ClickDemon() {
		// Random.Range with ints excludes the upper bound, so the index is valid for any non-empty
		// list.
		int random = Random.Range(0,demonHintsList.Length);
		ShowHintCloseWindow(demonHintsList[random]);
	}

	public void ClickListokWindow() {
		if (!this.IsAllowOperation()) {
			return;
		}
		if (CloseOpenedWindows()) {
			return;
		}
		windowListok.ShowWindow();
	}
	private void HideListokWindow() {
		if (!this.IsAllowOperation()) {
			return;
		}
		windowListok.HideWindow();
	}

	public void ClickShkatulkaWindow() {
		if (!this.IsAllowOperation()) {
			return;
		}
		if (CloseOpenedWindows()) {
			return;
		}
		windowShkatulka.ShowWindow();
	}

	private void HideShkatulkaWindow() {
		if (!this.IsAllowOperation()) {
			return;
		}
		windowShkatulka.HideWindow();
	}

	public void BalerinaVstavlena() {
		isShakatulkaOtkrito = true;
		SaveSceneStates();
	}

	public void VziatArfa() {
		isArfaPresent = false;
		SaveSceneStates();
		// HideShkatulkaWindow is passed to AddPredmet along with the item.
		hudManager.AddPredmet("P_B28Arfa","obj35_arfa",HideShkatulkaWindow);
	}

	public void ClickSvechiWindow() {
		if (!this.IsAllowOperation()) {
			return;
		}
		if (CloseOpenedWindows()) {
			return;
		}
		// The callback is attached before showing, so AfterWindowFade sees this window's fades.
		windowSvechi.callBackAfterFadeAnimated = AfterWindowFade;
		windowSvechi.ShowWindow();
	}

	private void HideSvechiWindow() {
		if (!this.IsAllowOperation()) {
			return;
		}
		windowSvechi.HideWindow();
	}

	public void VstavilSvech() {
		isSvechiNameste = true;
		SaveSceneStates();

		// The missing candles in the main scene start at alpha 0 and animate in.
		svechiNedostayshie.transform.SetAlpha(0f,true);
		svechiNedostayshie.gameObject.SetActive(true);
		svechiNedostayshie.StartCalculate();
	}
	
	public void VstavilSpichki() {
		isSvechiZajeni = true;
		SaveSceneStates();
	}

	public void VstavilMaslo() {
		isDemonPresent = false;
		SaveSceneStates();
	}

	/// <summary>
	/// isFirstVideo is false at this point, so the finish handler routes to DemonDiePlayBackFinish.
	/// </summary>
	public void ShowVideo() {
		isShowVideo = true;
		PlayVideoAndroid2();
	}

	private void PlayVideoAndroid2() {
		BaseSceneManager.StopAudioSoundManager();
		isCustomOperation = true;
		AllowClick.allowClick = false;
		
		if (VideoPlayer.PlayVideo("demon_pohot_death.mp4") == true)
		{
			Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
		}
		else
		{
			PrepareAndroidVideoPlayBackFinish();
		}
	}
	
	private void DemonDiePlayBackFinish() {
		BaseSceneManager.PlayAudioSoundManager();
		isCustomOperation = false;
		AllowClick.allowClick = true;
	}

	/// <summary>
	/// Acts only on a fade that ends hidden and only once per ShowVideo, refreshing the scene after
	/// the oil step.
	/// </summary>
	private void AfterWindowFade(bool isFaceStartToEnd) {
		if (!isFaceStartToEnd) {
			if (isShowVideo) {
				isShowVideo = false;
				print("showvideo");
				UpdateSceneObjectStates();

			}
		}
	}

	public void VziatRuna() {
		isRunaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B6Runa9","obj35_runa",HideSvechiWindow);
		GSManager.Instance.SetHOGCaseActive(10,3);
	}
	#endregion



}
