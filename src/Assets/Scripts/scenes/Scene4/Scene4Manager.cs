/*
 * Runs one scene by keeping a set of boolean flags, restoring them from GSManager when the scene
 * loads and writing the whole set back whenever an item is taken and when the scene is destroyed.
 * UpdateSceneObjectStates turns each flag into the matching objects being shown or hidden. Three
 * close-up windows (door, poster, cellar) report progress through the public methods at the end,
 * and each of those methods sets one flag and saves at once. Click handlers first check
 * IsAllowOperation and most then spend the click closing one open window instead of acting. The
 * lighting and HOG flags are read from GSManager on each load and are never saved into this
 * scene's record.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene4Manager : BaseSceneManager {
	public GameObject hOGCollider;
	public GameObject hogParticles;
	private bool isHogActive;

	public RopePhysic verevka;

	[HideInInspector]
	public bool isKaronaNaVinetke;
	[HideInInspector]
	public GameObject karona;
	public GameObject karonaCollider;
	
	public GameObject derjava;
	public GameObject derjavaBlik;
	private bool _isDerjavaPresent;

	public Scene4WindowDver windowDver;
	[HideInInspector]
	public bool isDoskiNaDvere;
	public GameObject doski;

	[HideInInspector]
	public bool isDverOtkrito;
	public RotateMoveStepByStep dverOtkrito;
	public RotateMoveStepByStep dverZakrito;
	public GameObject dverZakritiCollider;
	public GameObject vxodCherzDverCollider;
	private bool isSvetEtaja1Vkluchen;
	private bool isSvetEtaja2Vkluchen;
	public GameObject svetEtaja1Okna;
	public GameObject svetEtaj1Dver;
	public GameObject svetEtaja2Okna;

	public AudioClip otkryvayutsya_dveri_2;

	public Scene4WindowPoster windowPoster;

	public Scene4WindowPodval windowPodval;
	public GameObject podvalSvetVkluchen;
	[HideInInspector]
	public bool isMechPresent;
	public GameObject mech;
	[HideInInspector]
	public bool isPodvalVxodOtkrit;
	public GameObject podvalReshetkaCelaya;
	public GameObject podvalReshetkaSpilenaya;

	/// <summary>
	/// When the record is null, every flag gets its starting value. When the record exists but a
	/// key is missing, that one flag falls back and a message is printed. The key strings must
	/// match the ones written in SaveSceneStates.
	/// </summary>
	protected override void LoadSceneStates () {
		StateList sl = GSManager.Instance.GetSceneState(id);
		
		LoadSceneStatesForMorf(sl);
		
		if (sl == null) {
			isMechPresent = true;
			isPodvalVxodOtkrit = false;
			isDoskiNaDvere = true;
			isDverOtkrito = false;
			_isDerjavaPresent = true;
		} else {
			if (!sl.TryGetBoolValue("isMechPresent", out isMechPresent)) {
				isMechPresent = true;
				print("isMechPresent state missing");
			}
			if (!sl.TryGetBoolValue("isPodvalVxodOtkrit", out isPodvalVxodOtkrit)) {
				isPodvalVxodOtkrit = false;
				print("isPodvalVxodOtkrit state missing");
			}
			if (!sl.TryGetBoolValue("isDoskiNaDvere", out isDoskiNaDvere)) {
				isDoskiNaDvere = false;
				print("isDoskiNaDvere state missing");
			}
			if (!sl.TryGetBoolValue("isDverOtkrito", out isDverOtkrito)) {
				isDverOtkrito = false;
				print("isDverOtkrito state missing");
			}
			if (!sl.TryGetBoolValue("_isDerjavaPresent", out _isDerjavaPresent)) {
				_isDerjavaPresent = true;
				print("_isDerjavaPresent state missing");
			}
		}
		// These are re-read from global game state on every load, so lights switched on from other
		// scenes show up here.
		isSvetEtaja1Vkluchen = GSManager.Instance.GetScene4IsSvet1EtajaVkluchon();
		isSvetEtaja2Vkluchen = GSManager.Instance.GetScene10IsSvet2EtajaVkluchon();

		// Reads case 6, which is the case that ClickHOG's target scene "HOG6" belongs to.
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase(6);
	}	
	protected override void Start () {
		base.Start();
		
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	protected override void AfterSceneFadeBlack () {
		base.AfterSceneFadeBlack();
		
		// Journal pages 10 and 11 are added only once the scene has finished fading from black.
		hudManager.AddJournalPage(new int[] {10,11}, true);
	}
	/// <summary>
	/// Builds a fresh StateList, so any key not added here is dropped from the stored record. The
	/// morph keys are written alongside the scene's own flags so that LoadSceneStatesForMorf finds
	/// them on the next load.
	/// </summary>
	protected override void SaveSceneStates () {
		StateList sl = new StateList();
		
		sl.Add("isMorfTaken", isMorfTaken);
		sl.Add("isMorfVisible", isMorfVisible);
		sl.Add("isMechPresent", isMechPresent);
		sl.Add("isPodvalVxodOtkrit", isPodvalVxodOtkrit);
		sl.Add("isDoskiNaDvere", isDoskiNaDvere);
		sl.Add("isDverOtkrito", isDverOtkrito);
		sl.Add("_isDerjavaPresent", _isDerjavaPresent);
		
		GSManager.Instance.SetSceneState(id, sl);
	}
	/// <summary>
	/// Each flag drives a pair of states. For example, isDverOtkrito = true shows the open door and
	/// the entrance collider and hides the closed door and its collider. The cellar light follows
	/// the first-floor light flag. bleskManager is checked last, after all activations are done.
	/// </summary>
	public override void UpdateSceneObjectStates () {
		base.UpdateSceneObjectStates();
		if (isMechPresent) {
			mech.SetActive(true);
		} else {
			mech.SetActive(false);
		}
		if (isPodvalVxodOtkrit) {
			podvalReshetkaSpilenaya.SetActive(true);
			podvalReshetkaCelaya.SetActive(false);
		} else {
			podvalReshetkaSpilenaya.SetActive(false);
			podvalReshetkaCelaya.SetActive(true);
		}
		if (isDoskiNaDvere) {
			doski.SetActive(true);
		} else {
			doski.SetActive(false);
		}
		if (isDverOtkrito) {
			dverOtkrito.gameObject.SetActive(true);
			dverZakrito.gameObject.SetActive(false);
			vxodCherzDverCollider.SetActive(true);
			dverZakritiCollider.SetActive(false);
		} else {
			dverOtkrito.gameObject.SetActive(false);
			dverZakrito.gameObject.SetActive(true);
			vxodCherzDverCollider.SetActive(false);
			dverZakritiCollider.SetActive(true);
		}
		if (isSvetEtaja1Vkluchen) {
			svetEtaja1Okna.SetActive(true);
			svetEtaj1Dver.SetActive(true);
			podvalSvetVkluchen.SetActive(true);
		} else {
			svetEtaja1Okna.SetActive(false);
			svetEtaj1Dver.SetActive(false);
			podvalSvetVkluchen.SetActive(false);
		}
		if (isSvetEtaja2Vkluchen) {
			svetEtaja2Okna.SetActive(true);
		} else {
			svetEtaja2Okna.SetActive(false);
		}
		if (_isDerjavaPresent) {
			derjava.SetActive(true);
			derjavaBlik.SetActive(true);
		} else {
			derjava.SetActive(false);
			derjavaBlik.SetActive(false);
		}
		if (isHogActive) {
			hOGCollider.SetActive(true);
			hogParticles.SetActive(true);
		} else {
			hOGCollider.SetActive(false);
			hogParticles.SetActive(false);
		}
		bleskManager.CheckForActivate();
	}
	/// <summary>
	/// Saving here keeps the flags when a SwitchToScene call unloads this scene.
	/// </summary>
	protected override void OnDestroy () {
		base.OnDestroy();
		SaveSceneStates();
	}
	
	/// <summary>
	/// Blocks input while any of the three windows reports isInProcess, for example during the
	/// board or saw animations.
	/// </summary>
	public override bool IsAllowOperation () {
		if (!base.IsAllowOperation()) { return false;}
		if (windowDver.isInProcess) { return false; }
		if (windowPoster.isInProcess) { return false; }
		if (windowPodval.isInProcess) { return false; }
		return true;
	}
	protected override bool IsThereOpenedWindows () {
		if (windowDver.isShow) { return true; }
		if (windowPoster.isShow) { return true; }
		if (windowPodval.isShow) { return true; }
		return false;
	}
	/// <summary>
	/// Closes at most one window, checking door, then poster, then cellar. A true result tells the
	/// caller the click was used up by closing.
	/// </summary>
	public override bool CloseOpenedWindows () {
		if (windowDver.isShow) {
			HideDver();
			return true;
		}
		if (windowPoster.isShow) {
			HidePoster();
			return true;
		}
		if (windowPodval.isShow) {
			HidePodval();
			return true;
		}
		return false;
	}
	public override void ClickBackButton () {
		if(!IsAllowOperation()) {
			return;
		}
		SwitchToScene("ww3_1");
	}
	public override void ClickBackground () {
		if(!IsAllowOperation()) {
			return;
		}
		CloseOpenedWindows();
		
		hint.HideAnimated();
	}
	
	public void ClickHOG () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		SwitchToScene("HOG6");
	}
	public void ClickVerevka () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		// Stops any running rope animation before starting it again, so repeated clicks restart
		// it.
		verevka.StopAnimate();
		verevka.StartAnimate();
	}
	public void ClickVinetka () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		SwitchToScene("ww4_1");
	}
	public void ClickVixodCherezZabor () {
		if(!IsAllowOperation()) {
			return;
		}
		SwitchToScene("ww7", 130, new Vector2(160, 60));
	}
	
	public void ClickDver () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		// The callback is set before ShowWindow so that the door window's fades report back to
		// AfterFadeDverWindow.
		windowDver.callBackAfterFadeAnimated = AfterFadeDverWindow;
		windowDver.ShowWindow();
	}
	private void HideDver () {
		print("ttttttttttttttttttt");
		
		windowDver.HideWindow();
	}
	/// <summary>
	/// Acts only on the fade with false, which the door window uses for hiding. Once isDverOtkrito
	/// is set, every close of the door window replays the opening animation. Otherwise the scene is
	/// only refreshed.
	/// </summary>
	private void AfterFadeDverWindow (bool isFaceStartToEnd) {
		if (isFaceStartToEnd) {
			
		} else {
			if (isDverOtkrito) {
				DverOpeningAnim();
			} else {
				UpdateSceneObjectStates();
			}
		}
	}
	private void DverOpeningAnim () {
		// Raised for the length of the animation and cleared in AfterDverOtkritiAnim.
		isCustomOperation = true;
		
		audio.PlayOneShot(otkryvayutsya_dveri_2);
		
		dverZakrito.StartCalculate();
		
		// The open door is made fully transparent before it is activated, so it starts invisible
		// while both door animations run.
		SetValueRecursively.SetAlpha(dverOtkrito.transform, 0, true);
		dverOtkrito.gameObject.SetActive(true);
		dverOtkrito.callBack = AfterDverOtkritiAnim;
		dverOtkrito.StartCalculate();
	}
	/// <summary>
	/// Runs only after the open-door animation ends, so the collider swap in
	/// UpdateSceneObjectStates waits for the visuals.
	/// </summary>
	private void AfterDverOtkritiAnim () {
		UpdateSceneObjectStates();
		
		isCustomOperation = false;
	}
	/// <summary>
	/// The flag is saved before the item is added. HideDver is passed to AddPredmet so the door
	/// window can be closed from there. The item "P_B4Pila" is the one the cellar window accepts.
	/// </summary>
	public void VzialNajovka () {
		isDverOtkrito = true;
		SaveSceneStates();
		hudManager.AddPredmet("P_B4Pila", "obj4_pila", HideDver);
	}
	/// <summary>
	/// Entering through the open door requires the first-floor light. Without it, a hint is shown
	/// instead.
	/// </summary>
	public void ClickVxodCherzDver () {
		if(!IsAllowOperation()) {
			return;
		}
		if (isSvetEtaja1Vkluchen) {
			SwitchToScene("ww10", 160, new Vector2(-160, 20));
		} else {
			ShowHintCloseWindow("scene4_dvertoodark", null);
		}
	}
	/// <summary>
	/// Called at the start of the board animation, so the boards stay removed even if the scene is
	/// left before it finishes.
	/// </summary>
	public void UdalitDoskiOtDveri () {
		isDoskiNaDvere = false;
		SaveSceneStates();
	}
	
	public void ClickPoster () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		ShowHint("scene4_tapposter", null);
		windowPoster.ShowWindow();
	}
	private void HidePoster () {
		windowPoster.HideWindow();
	}
	
	public void ClickPodval () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		// Once the grating is sawn, clicking the cellar goes straight to scene "ww9" instead of
		// the close-up.
		if (isPodvalVxodOtkrit) {
			SwitchToScene("ww9", 130, new Vector2(160, -70));
		} else {
			windowPodval.ShowWindow();
		}
	}
	private void HidePodval () {
		windowPodval.HideWindow();
	}
	/// <summary>
	/// The sword is saved as gone before it is added to the HUD inventory.
	/// </summary>
	public void VziyatMech () {
		isMechPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B5-1ChastStat2", "obj4_mech");
	}
	public void PodvalVxodOtkrit () {
		isPodvalVxodOtkrit = true;
		SaveSceneStates();
	}
}
