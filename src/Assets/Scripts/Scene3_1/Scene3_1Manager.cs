/*
 * Drives one scene. It loads its two saved flags from GSManager, falling back to defaults, and
 * reads other flags that belong to other scenes. UpdateSceneObjectStates then switches objects on
 * or off to match those flags. Dropping the slingshot item starts a chain of animation callbacks
 * that takes the crow off the tree and puts the planet on the list, and the list window
 * (windowList) then lets the player take the planet through VziyalPlanety. Dropping the wings item
 * runs a demon coroutine that ends in a video. Navigation clicks check IsAllowOperation first, and
 * if the list window is open the click only closes it.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene3_1Manager : BaseSceneManager {
	/// <summary>
	/// This is public because Scene3_1WindowList reads it to draw the planet. It is saved under the
	/// same key name.
	/// </summary>
	[HideInInspector] public bool isPlanetaNaListe = false;
	
	public GameObject planeta;
	
	/// <summary>
	/// This flag is saved, and it defaults to true when no state is stored or its key is missing.
	/// </summary>
	private bool _voronaNaDereve;
	public GameObject voronaKruchenieNaDereve;
	public GameObject voronaKruchnieNaDereveCollider;
	
	/// <summary>
	/// This flag and the other private flags below are refreshed from GSManager getters on every
	/// load and are not written by SaveSceneStates.
	/// </summary>
	private bool isBashniaDverOtkrito = false;
	public GameObject bashnieDverOtkrito;
	
	private bool isStatuyaRazrushena = false;
	public GameObject statuyaCelaya;
	public GameObject statuyaRazrushena;
	public GameObject tapMonumentCollider;
	public GameObject tapPlanetCollider;
	public GameObject goto38Collider;
	
	public RotateMoveStepByStep rogatkaSvabodnaiya;
	public AudioClip strelyaem_s_rogatki;
	public RotateMoveStepByStep rogatka_s_kamnem;
	public RotateMoveStepByStep kamenMebelAnimate;
	public RotateMoveStepByStep kamen;
	public RotateMoveStepByStep rogatkaTyanutaiya;
	public GameObject voronaKruchenie;
	public FrameAnimate animVoronaPopodanie;
	public RotateMoveStepByStep planetaAnim;
	
	private bool isSvetEtaja1Vkluchen = false;
	private bool isSvetEtaja2Vkluchen = false;
	public GameObject svetEtaja1;
	public GameObject svetEtaja2;
	
	private bool isDemonPresent = false;
	
	public GameObject demonKrilyaDragHandler;
	public GameObject demon;
	public GameObject demonSKrilyami;
	
	public Scene3_1WindowList windowList;
	
	protected override void LoadSceneStates() {
		StateList stateList = GSManager.Instance.GetSceneState(id);
		
		LoadSceneStatesForMorf(stateList);
		
		// A null state list gets the same defaults as a missing key: the planet is not on the list
		// and the crow is on the tree.
		if (stateList == null) {
			isPlanetaNaListe = false;
			_voronaNaDereve = true;
		} else {
			if (stateList.TryGetBoolValue("isPlanetaNaListe", out isPlanetaNaListe) == false) {
				isPlanetaNaListe = false;
				print("isPlanetaNaListe state missing");
			}
			
			if (stateList.TryGetBoolValue("_voronaNaDereve", out _voronaNaDereve) == false) {
				_voronaNaDereve = true;
				print("voronaNaDereve state missing");
			}
		}
		
		isSvetEtaja1Vkluchen = GSManager.Instance.GetScene4IsSvet1EtajaVkluchon();
		isSvetEtaja2Vkluchen = GSManager.Instance.GetScene10IsSvet2EtajaVkluchon();
		
		isStatuyaRazrushena = GSManager.Instance.GetScene38IsOpen();
		isBashniaDverOtkrito = GSManager.Instance.GetScene5DverOtkrito();
		
		// A dead demon outranks the "demon is in this scene" flag, so the demon is present only
		// when it is alive and that flag is set.
		bool isDemonDie = GSManager.Instance.GetScene36IsDemonDie();
		if (isDemonDie) {
			isDemonPresent = false;
		} else {
			bool isDemonVScene3_1 = GSManager.Instance.GetScene36IsDemonVScene3_1();
			if (isDemonVScene3_1) {
				isDemonPresent = true;
			} else {
				isDemonPresent = false;
			}
		}
	}
	
	protected override void Start() {
		base.Start();
		
		// Object activity is set from the loaded flags before SceneHideBlack is called.
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	protected override void AfterSceneFadeBlack() {
		base.AfterSceneFadeBlack();
		
		hudManager.AddJournalPage(8, true);
	}
	
	/// <summary>
	/// A new StateList replaces whatever was stored under id. Its key strings must match the ones
	/// LoadSceneStates reads, or the defaults return on the next load.
	/// </summary>
	protected override void SaveSceneStates() {
		StateList stateList = new StateList();
		
		stateList.Add("isMorfTaken", isMorfTaken);
		stateList.Add("isMorfVisible", isMorfVisible);
		
		stateList.Add("isPlanetaNaListe", isPlanetaNaListe);
		stateList.Add("_voronaNaDereve", _voronaNaDereve);
		
		GSManager.Instance.SetSceneState(id, stateList);
	}
	
	/// <summary>
	/// Every branch sets each object both on and off, so this method is safe to call repeatedly.
	/// The list window calls it from DrawObjectByState to bring the scene back in line with the
	/// flags.
	/// </summary>
	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();
		
		if (_voronaNaDereve) {
			voronaKruchenieNaDereve.SetActive(true);
			voronaKruchnieNaDereveCollider.SetActive(true);
		} else {
			voronaKruchenieNaDereve.SetActive(false);
			voronaKruchnieNaDereveCollider.SetActive(false);
		}
		
		if (isPlanetaNaListe) {
			planeta.SetActive(true);
		} else {
			planeta.SetActive(false);
		}
		
		if (isBashniaDverOtkrito) {
			bashnieDverOtkrito.SetActive(true);
		} else {
			bashnieDverOtkrito.SetActive(false);
		}
		
		if (isSvetEtaja1Vkluchen) {
			svetEtaja1.SetActive(true);
		} else {
			svetEtaja1.SetActive(false);
		}
		if (isSvetEtaja2Vkluchen) {
			svetEtaja2.SetActive(true);
		} else {
			svetEtaja2.SetActive(false);
		}
		
		// When the statue is broken, the broken model and goto38Collider are switched on, and both
		// the monument and planet tap colliders are switched off; when it is intact, the reverse
		// applies.
		if (isStatuyaRazrushena) {
			statuyaRazrushena.SetActive(true);
			statuyaCelaya.SetActive(false);
			goto38Collider.SetActive(true);
			tapMonumentCollider.SetActive(false);
			tapPlanetCollider.SetActive(false);
		} else {
			statuyaRazrushena.SetActive(false);
			statuyaCelaya.SetActive(true);
			goto38Collider.SetActive(false);
			tapMonumentCollider.SetActive(true);
			tapPlanetCollider.SetActive(true);
		}
		
		if (isDemonPresent) {
			demon.SetActive(true);
			demonKrilyaDragHandler.SetActive(true);
		} else {
			demon.SetActive(false);
			demonKrilyaDragHandler.SetActive(false);
		}
	}
	
	protected override void OnDestroy() {
		// The flags are written each time this component is destroyed.
		SaveSceneStates();
	}
	
	public override bool IsAllowOperation() {
		if (base.IsAllowOperation() == false) {
			return false;
		}
		
		// Operations are also blocked while the list window reports isInProcess.
		if (windowList.isInProcess) {
			return false;
		}
		
		return true;
	}
	protected override bool IsThereOpenedWindows() {
		if (windowList.isShow) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns true only when it actually closed the list. Click handlers use that to treat the
	/// click as spent.
	/// </summary>
	public override bool CloseOpenedWindows() {
		if (windowList.isShow) {
			HideList();
			return true;
		}
		
		return false;
	}
	
	public override void ClickBackButton() {
		if (IsAllowOperation() == false) {
			return;
		}
		
		SwitchToScene("ww3");
	}
	
	public override void ClickBackground() {
		if (IsAllowOperation() == false) {
			return;
		}
		
		CloseOpenedWindows();
		hint.HideAnimated();
	}
	
	/// <summary>
	/// Returning true tells the caller the dragged item was used. Names other than these two return
	/// false.
	/// </summary>
	public override bool DragPredmetAndRemove(string name) {
		if (IsAllowDragPredmet() == false) {
			return false;
		}
		
		if (name == "P_B3-1Rogatka") {
			StartRogatkaAnimate();
			return true;
		}
		
		if (name == "P_B3-1KrylyaJivie") {
			StartCoroutine(StartDemonKrilyaAnim());
			return true;
		}
		
		return false;
	}
	
	public void ClickGoToBuild() {
		if (IsAllowOperation() == false) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		SwitchToScene("ww4", 130, new Vector2(-100, 20));
	}
	
	public void ClickGoToCharch() {
		if (IsAllowOperation() == false) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		SwitchToScene("ww5", 130, new Vector2(100, 20));
	}
	
	/// <summary>
	/// Called from the list window's ClickPlaneta. The cleared flag is saved at once, before the
	/// HOG case is set, the item is added and the scene is refreshed.
	/// </summary>
	public void VziyalPlanety() {
		isPlanetaNaListe = false;
		
		SaveSceneStates();
		
		GSManager.Instance.SetHOGCaseActive(1, 2);
		
		hudManager.AddPredmet("P_B2Planeta", "obj3_1_planet");
		
		UpdateSceneObjectStates();
	}
	
	public void ClickGoTo38() {
		if (IsAllowOperation() == false) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		SwitchToScene("ww38");
	}
	
	/// <summary>
	/// The outcome flags are set and saved before any animation runs, and isCustomOperation stays
	/// true until AfterKemnAnim. Order of steps: rogatkaSvabodnaiya reaches step 2, then
	/// AfterRogatkaSvabodnaya runs; rogatka_s_kamnem finishes, then AfterRogatka_s_kamnem_fadeShow
	/// and AfterKamenMebelAnim run; kamen finishes, then AfterKemnAnim runs.
	/// </summary>
	private void StartRogatkaAnimate() {
		isCustomOperation = true;
		
		_voronaNaDereve = false;
		isPlanetaNaListe = true;
		SaveSceneStates();
		
		rogatkaSvabodnaiya.gameObject.SetActive(true);
		rogatkaSvabodnaiya.SetStepCallBack(2, AfterRogatkaSvabodnaya);
		rogatkaSvabodnaiya.StartCalculate();
		
		audio.PlayOneShot(strelyaem_s_rogatki);
	}
	
	private void AfterRogatkaSvabodnaya() {
		// The loaded slingshot is made fully transparent before it is activated and animated.
		SetValueRecursively.SetAlpha(rogatka_s_kamnem.transform, 0, true);
		rogatka_s_kamnem.gameObject.SetActive(true);
		rogatka_s_kamnem.callBack = AfterRogatka_s_kamnem_fadeShow;
		rogatka_s_kamnem.StartCalculate();
	}
	
	private void AfterRogatka_s_kamnem_fadeShow() {
		AfterKamenMebelAnim();
	}
	
	private void AfterKamenMebelAnim() {
		// Detaching the stone keeps its world position, so its motion no longer follows its former
		// parent's transform.
		kamen.transform.parent = null;
		kamen.callBack = AfterKemnAnim;
		kamen.StartCalculate();
		
		// The pulled slingshot animates at the same time as the stone and has no callback.
		rogatkaTyanutaiya.gameObject.SetActive(true);
		rogatkaTyanutaiya.StartCalculate();
	}
	
	private void AfterKemnAnim() {
		kamen.gameObject.SetActive(false);
		animVoronaPopodanie.gameObject.SetActive(true);
		animVoronaPopodanie.StartAnimate();
		
		voronaKruchenie.SetActive(false);
		planetaAnim.gameObject.SetActive(true);
		// The planet object is shown directly, matching isPlanetaNaListe being set to true at the
		// start of the sequence.
		planeta.SetActive(true);
		planetaAnim.StartCalculate();
		
		isCustomOperation = false;
	}
	
	/// <summary>
	/// Swaps the demon for the winged version, waits one second, records the demon's death in
	/// GSManager and refreshes the scene, which hides the demon and its drag handler. It then adds
	/// a journal page and the rune item and plays the video. isCustomOperation stays true until
	/// AndroidVideoPlayBackFinish.
	/// </summary>
	private IEnumerator StartDemonKrilyaAnim() {
		isCustomOperation = true;
		demonSKrilyami.SetActive(true);
		demon.SetActive(false);
		
		yield return new WaitForSeconds(1);
		
		GSManager.Instance.SetScene36IDemonDie();
		isDemonPresent = false;
		demonSKrilyami.SetActive(false);
		
		UpdateSceneObjectStates();
		hudManager.AddJournalPage(68, true);
		
		hudManager.AddPredmet("P_B6Runa13", "obj3_1_runa");
		
		PlayVideoAndroid();
	}
	
	private void PlayVideoAndroid() {
		StopAudioSoundManager();
		isCustomOperation = true;
		// Input is blocked for the video. If PlayVideo fails, the finish handler runs at once, so
		// input is not left blocked.
		AllowClick.allowClick = false;
		
		if (VideoPlayer.PlayVideo("GH_rolik_02.mp4")) {
			// Invoke finds the method by its name string, so renaming
			// PrepareAndroidVideoPlayBackFinish breaks this call. The handler runs
			// Constants.VIDEO_TIME_FOR_BLACK seconds later.
			Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
		} else {
			PrepareAndroidVideoPlayBackFinish();
		}
	}
	private void PrepareAndroidVideoPlayBackFinish() {
		AndroidVideoPlayBackFinish(string.Empty);
	}
	
	/// <summary>
	/// Restores sound and input. The file name argument is not used here.
	/// </summary>
	public override void AndroidVideoPlayBackFinish(string videoFileName) {
		PlayAudioSoundManager();
		isCustomOperation = false;
		AllowClick.allowClick = true;
	}
	
	public void ClickList() {
		if (IsAllowOperation() == false) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		windowList.ShowWindow();
	}
	
	private void HideList() {
		windowList.HideWindow();
	}
	
}
