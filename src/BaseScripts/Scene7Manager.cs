/*
 * Drives one puzzle scene. It loads per-scene flags from GSManager, shows them on scene objects in
 * UpdateSceneObjectStates, and saves them back after each change and when the object is destroyed.
 * Clicks and dragged inventory items change the flags, and many of them start a
 * RotateMoveStepByStep or FrameAnimate animation whose callback redraws the scene and clears
 * isCustomOperation. Two SceneWindow subclasses read and change the public flags isPingvinPresent
 * and isKulonPresent and call back into this manager. Input is refused while either window is
 * animating, and several clicks first close an open window instead of acting.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class Scene7Manager : BaseSceneManager {	
	private bool _isKnigaPresent;
	public GameObject kniga;
	public GameObject knigaCollider;
	
	private bool _isRogatkaNaMoste;
	public GameObject rogatka;
	public GameObject rogatkaNaMosteHandler;

	private bool _isRogatkaNaPole;
	public Transform rogatkaNaPolePos;
	public GameObject rogatkaNaPoleCollider;
	
	public RotateMoveStepByStep rogatkaAnim;
	public RotateMoveStepByStep udochkaAnim;
	public RotateMoveStepByStep rogatkaNaUdochke;
	public AudioClip udochkoi_podhvatyvaem_rogatku;
	
	private bool _isShitPresent;
	private int _shitRotatedCount;
	public RotateMoveStepByStep shit;
	public GameObject shitCollider;
	public GameObject shitDragHandler;
	public FrameAnimate shitFrameRotateAnim;
	public GameObject[] most; 
	public AudioClip veshaem_schit_na_statuyu;
	public AudioClip provorachivaetsya_most;
	
	public GameObject hOGCollider;
	public GameObject hogParticles;
	private bool isHogActive;
	
	public GameObject tapShesterenki;
	public GameObject goTo16_2;
	
	public Scene7WindowGnezdo windowGnezdo;
	[HideInInspector]
	public bool isPingvinPresent;
	public GameObject gnezdoCollider;
	
	[HideInInspector]
	public bool isKulonPresent;
	public GameObject kulon;
	public GameObject kulonCollider;
	public Scene7WindowKulon windowKulon;
	
	
	
	/// <summary>
	/// Morf flags are loaded by the base helper whether or not a state exists. With no state at
	/// all, every flag gets its first-visit default. With a state, each missing key gets that same
	/// default plus a log line; for example, a state without _isRogatkaNaPole logs a message and
	/// leaves it false.
	/// </summary>
	protected override void LoadSceneStates() {
		StateList state = GSManager.Instance.GetSceneState(id);
		LoadSceneStatesForMorf(state);
		
		if (state == null) {
			_isKnigaPresent = true;
			
			isKulonPresent = true;
			isPingvinPresent = true;
			
			_isRogatkaNaMoste = true;
			_isRogatkaNaPole = false;
			
			_isShitPresent = false;
			_shitRotatedCount = 0;
		} else {
			if (!state.TryGetBoolValue("_isKnigaPresent", out _isKnigaPresent)) {
				_isKnigaPresent = true;
				MonoBehaviour.print("_isKnigaPresent state missing");
			}
			
			if (!state.TryGetBoolValue("isKulonPresent", out isKulonPresent)) {
				isKulonPresent = true;
				MonoBehaviour.print("isKulonPresent state missing");
			}
			if (!state.TryGetBoolValue("isPingvinPresent", out isPingvinPresent)) {
				isPingvinPresent = true;
				MonoBehaviour.print("isPingvinPresent state missing");
			}
			
			if (!state.TryGetBoolValue("_isRogatkaNaMoste", out _isRogatkaNaMoste)) {
				_isRogatkaNaMoste = true;
				MonoBehaviour.print("_isRogatkaNaMoste state missing");
			}
			if (!state.TryGetBoolValue("_isRogatkaNaPole", out _isRogatkaNaPole)) {
				_isRogatkaNaPole = false;
				MonoBehaviour.print("_isRogatkaNaPole state missing");
			}
			
			if (!state.TryGetBoolValue("_isShitPresent", out _isShitPresent)) {
				_isShitPresent = false;
				MonoBehaviour.print("_isShitPresent state missing");
			}
			if (!state.TryGetIntValue("_shitRotatedCount", out _shitRotatedCount)) {
				_shitRotatedCount = 0;
				MonoBehaviour.print("_shitRotatedCount state missing");
			}
		}
		
		// This value is read from GSManager on every load and is not part of the state this scene
		// saves.
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase(4);
	}
	

	protected override void Start() {
		base.Start();
	
		UpdateSceneObjectStates();
		SceneHideBlack();
	}	

	protected override void AfterSceneFadeBlack() {
		base.AfterSceneFadeBlack();
		
		hudManager.AddJournalPage(12, true);
	}	
	
	/// <summary>
	/// A fresh StateList is built on each call, so any key not added here is lost; a new flag must
	/// be added both here and in LoadSceneStates under the same string key.
	/// </summary>
	protected override void SaveSceneStates() {
		StateList state = new StateList();
		state.Add("isMorfTaken", isMorfTaken);
		state.Add("isMorfVisible", isMorfVisible);
		
		state.Add("_isKnigaPresent", _isKnigaPresent);
		
		state.Add("isKulonPresent", isKulonPresent);
		state.Add("isPingvinPresent", isPingvinPresent);
		
		state.Add("_isRogatkaNaMoste", _isRogatkaNaMoste);
		state.Add("_isRogatkaNaPole", _isRogatkaNaPole);

		state.Add("_isShitPresent", _isShitPresent);
		state.Add("_shitRotatedCount", _shitRotatedCount);
		
		GSManager.Instance.SetSceneState(this.id, state);
	}	
	
	/// <summary>
	/// Visibility is rebuilt from the flags alone, so this can run at any time, including from the
	/// windows' DrawObjectByState.
	/// </summary>
	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();
		
		
		// книга
		if (_isKnigaPresent) {
			kniga.SetActive(true);
			knigaCollider.SetActive(true);
		} else {
			kniga.SetActive(false);
			knigaCollider.SetActive(false);
		}
		
		
		// медальон
		if (isKulonPresent) {
			kulon.SetActive(true);
			kulonCollider.SetActive(true);
		} else {
			kulon.SetActive(false);
			kulonCollider.SetActive(false);
		}
		
		
		// гнездо с пингвином
		if (isPingvinPresent) {
			gnezdoCollider.SetActive(true);
		} else {
			gnezdoCollider.SetActive(false);
		}
		
		
		// рогатка
		if (_isRogatkaNaMoste) {
			rogatka.gameObject.SetActive(true);
			rogatkaNaMosteHandler.gameObject.SetActive(true);
			
			rogatkaNaPoleCollider.gameObject.SetActive(false);
		} else if (_isRogatkaNaPole) {
			rogatka.gameObject.SetActive(true);
			rogatka.transform.position = rogatkaNaPolePos.position;
			rogatkaNaMosteHandler.gameObject.SetActive(false);
			
			rogatkaNaPoleCollider.gameObject.SetActive(true);
		} else {
			rogatka.gameObject.SetActive(false);
			rogatkaNaMosteHandler.gameObject.SetActive(false);
			
			rogatkaNaPoleCollider.gameObject.SetActive(false);
		}
		
		
		// щит
		if (_isShitPresent) {
			shitDragHandler.SetActive(false);
			shit.gameObject.SetActive(true);
			
			// The shield stays clickable for counts 0 through 5; at 6 its collider is turned off,
			// so clicks through it stop.
			if (_shitRotatedCount < 6) {
				shitCollider.SetActive(true);
			} else {
				shitCollider.SetActive(false);
			}
			
			// Exactly one entry of most is shown, picked by the rotation count, so the array needs
			// an element for every count from 0 to 6; after two clicks, for example, only most[2]
			// is active.
			foreach (GameObject go in most) {
				go.SetActive(false);
			}
			most[_shitRotatedCount].SetActive(true);
		} else {
			// Without a hung shield, the drag handler is enabled to accept it and most[0] is
			// shown.
			shitDragHandler.SetActive(true);
			shitCollider.SetActive(false);
			shit.gameObject.SetActive(false);
			most[0].SetActive(true);
		}
		
		// Only a count of exactly 6 swaps tapShesterenki for the goTo16_2 exit.
		if (_shitRotatedCount == 6) {
			goTo16_2.SetActive(true);
			tapShesterenki.SetActive(false);
		} else {
			goTo16_2.SetActive(false);
			tapShesterenki.SetActive(true);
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
	
	protected override void OnDestroy() {
        base.OnDestroy();
		
        // Saving here also writes flags the windows change without saving, such as isKulonPresent.
        SaveSceneStates();
    }
	
	
	/// <summary>
	/// windowGnezdo's ShowWindow and HideWindow call this too, so that window cannot open or close
	/// while either window is mid-animation.
	/// </summary>
	public override bool IsAllowOperation() {
		if (!base.IsAllowOperation()) {
			return false;
		}
		
		// если какое то окно анимируется в данный момент
		if (windowGnezdo.isInProcess) {
			return false;
		}
		if (windowKulon.isInProcess) {
			return false;
		}
		
		return true;
	}	
	
	protected override bool IsThereOpenedWindows() {
		// если какое либо окно открыто
		if (windowGnezdo.isShow) {
			return true;
		}
		if (windowKulon.isShow) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Closes at most one window, checking windowGnezdo first, and returns true if it did; the
	/// click handlers use that result to spend the click on closing instead of acting.
	/// </summary>
	public override bool CloseOpenedWindows() {
		if (windowGnezdo.isShow) {
			HideGnewdoWindow();
			return true;
		} else if (windowKulon.isShow) {
			HideKulonWindow();
			return true;
		} 
		
		return false;
	}
	
	public override void ClickBackButton() {
		if (!IsAllowOperation()) {
			return;
		}
		
		
		// The back button always leads to scene ww4 once input is allowed.
		SwitchToScene("ww4");
	}
	
	public override void ClickBackground() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (!IsAllowOperation()) {
			return;
		}
	 	CloseOpenedWindows();
		
		hint.HideAnimated();
	}

	
	/// <summary>
	/// Returns true only for the two item names this scene consumes; any other name, or a drag
	/// while IsAllowDragPredmet refuses, returns false.
	/// </summary>
	public override bool DragPredmetAndRemove(string name) {
		if (!IsAllowDragPredmet()) {
			return false;
		}
		
		
		if (name == "P_B7Udochka") {
			StartUdochkaAnim();
			return true;
		} else if (name == "P_B7Shit") {
			ShitDraged();
			return true;
		}
		
		return false;
	}
	
	
	
	// книга
	public void ClickKniga() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		if (IsBlockedFull()) {
			return;
		}
		
		
		hudManager.AddPredmet("P_B11Kniga1", "obj7_book");			
		
		_isKnigaPresent = false;
		SaveSceneStates();
		UpdateSceneObjectStates();
	}
	
	
	// рогатка
	private void StartUdochkaAnim() {
		isCustomOperation = true;
		
		rogatkaNaMosteHandler.gameObject.SetActive(false);
		
		rogatkaAnim.gameObject.SetActive(true);
		udochkaAnim.gameObject.SetActive(true);
		rogatkaNaUdochke.gameObject.SetActive(true);
		
		rogatkaAnim.StartCalculate();
		udochkaAnim.StartCalculate();
		rogatkaNaUdochke.StartCalculate();
		
		udochkaAnim.callBack = AfterUdochkaAnim;
		
		// меняем состояния, но рогатка берется со сцены только после анимации
		_isRogatkaNaMoste = false;
		_isRogatkaNaPole = true;
		SaveSceneStates();
		
		audio.PlayOneShot(udochkoi_podhvatyvaem_rogatku);
	}
	private void AfterUdochkaAnim() {
		UpdateSceneObjectStates();
		
		isCustomOperation = false;
	}	
	
	/// <summary>
	/// Takes rogatka from the field; with both flags now false, the redraw hides it and its field
	/// collider.
	/// </summary>
	public void VziyatRogatkaIzPola() {
		hudManager.AddPredmet("P_B3-1Rogatka", "obj7_rogatka");
		
		_isRogatkaNaPole = false;
		SaveSceneStates();
		UpdateSceneObjectStates();
	}
	
	
	// щит
	private void ShitDraged() {
		isCustomOperation = true;
		
		
		_isShitPresent = true;
		SaveSceneStates();

		SetValueRecursively.SetAlpha(shit.transform, 0, true);
		shit.gameObject.SetActive(true);	
		
		shit.callBack = AfterShitFade;
		shit.StartCalculate();
		
		audio.PlayOneShot(veshaem_schit_na_statuyu);
	}
	private void AfterShitFade() {
		UpdateSceneObjectStates();
		
		isCustomOperation = false;
	}
	
	/// <summary>
	/// Each click advances the count and saves it before the animation plays; the static shield is
	/// hidden and shitFrameRotateAnim is shown in its place until AfterShitFramRotateAnim swaps
	/// them back.
	/// </summary>
	public void ClickShit() {
		if (!IsAllowOperation()) {
			return;
		}
		
		
		isCustomOperation = true;
		
		
		_shitRotatedCount++;
		SaveSceneStates();
		
		shit.gameObject.SetActive(false);
		shitFrameRotateAnim.gameObject.SetActive(true);
		shitFrameRotateAnim.callBack = AfterShitFramRotateAnim;
		shitFrameRotateAnim.StartAnimate();
		
		audio.PlayOneShot(provorachivaetsya_most);
	}	
	
	private void AfterShitFramRotateAnim() {
		shit.gameObject.SetActive(true);
		shitFrameRotateAnim.gameObject.SetActive(false);
		
		// Reaching 6 opens three map levels through hudManager; the redraw that follows shows
		// most[6] and goTo16_2 and disables shitCollider. For example, a click at count 5 brings
		// the count to 6 and lands here.
		if (_shitRotatedCount >= 6) {
			hudManager.OpenMapLevel(new string[] { "ww16", "ww16_2", "MG6" });
		}
		
		UpdateSceneObjectStates();		

		isCustomOperation = false;
	}	
	
	
	
	// observer HoG
	public void ClickHOG() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		// The hidden-object scene is entered only after any open window has been closed by an
		// earlier click.
		SwitchToScene("HOG4"); 
	}
	
	
	// шестеренки
	public void GoTo16_2() {
		if (!IsAllowOperation()) {
			return;
		}
		SwitchToScene("ww16_2"); 
	}
		
	
	// гнездо
	public void ClickGnezdoWindow() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		windowGnezdo.ShowWindow();
	}
	/// <summary>
	/// Does nothing while IsAllowOperation refuses, including while either window is animating.
	/// </summary>
	private void HideGnewdoWindow() {
		if (!IsAllowOperation()) {
			return;
		}
		
		windowGnezdo.HideWindow();
	}
	
	/// <summary>
	/// Called by windowGnezdo when its pincet sequence starts; it only clears and saves the flag,
	/// and the window's own later DrawObjectByState does the redraw.
	/// </summary>
	public void VziatPingvin() {
		isPingvinPresent = false;
		SaveSceneStates();
	}
	
	/// <summary>
	/// HideGnewdoWindow is handed to AddPredmet as a callback.
	/// </summary>
	public void PingvinVziat() {
		hudManager.AddPredmet("P_B13Pingvin", "obj7_pingvin", HideGnewdoWindow);
	}
	
	
	// окно медальона
	public void ClickKulonWindow() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		windowKulon.ShowWindow();
	}
	/// <summary>
	/// This has no IsAllowOperation check of its own; windowKulon.HideWindow applies
	/// IsAllowDragPredmet instead.
	/// </summary>
	private void HideKulonWindow() {
		windowKulon.HideWindow();
	}
	
	/// <summary>
	/// Called by windowKulon at the end of its cut sequence; the flag was already cleared there, so
	/// this only adds the item with HideKulonWindow as its callback.
	/// </summary>
	public void KulonVziat() {
		hudManager.AddPredmet("P_B13Medalyon", "obj7_medaleon", HideKulonWindow);
	}
	
}
