/*
 * Keeps scene 13's progress flags: door opened, fire burning, MG5 done, amulet inserted, and the
 * figures still in place. These are restored from GSManager on load and saved after each change
 * and on destroy, and UpdateSceneObjectStates turns scene objects and colliders on or off from
 * them. Five popup windows record pickups through the public methods here. Their isInProcess flags
 * block clicks, and opening one window first closes any other shown window. Arriving with MG5 done
 * and the door still shut plays the door opening.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene13Manager : BaseSceneManager {

	/// <summary>
	/// Private, yet saved and loaded under the key _isDverOtkirto.
	/// </summary>
	private bool _isDverOtkirto = false;
	public RotateMoveStepByStep dverOtkrito;
	public AudioClip dvernaya_ruchka;
	/// <summary>
	/// Read from saved state; once true, the MG5 collider is switched off and the door can open.
	/// </summary>
	private bool isMG5Done = false;
	public GameObject mg5Collider;
	public Scene13WindowKamen windowKamen;
	public GameObject kamenOgonGarit, kamenCollider;	//OGONOK
	public ParticleSystem fire;
	
	public Scene13WindowKnigaNaStole windowKnigaNaStole;
	
	public Scene13WindowKnigaNaKushetke windowKnigaNaKushetke;
	
	public Scene13WindowKnigaNaPalu windowKnigaNaPole;
	
	public Scene13WindowStatuetka windowStatuetka;
	[HideInInspector] public bool isAmuletNameste = false;
	public GameObject amulet;


	#region SCENE STATES
	/*
all that is sent to the save file
*/
	[HideInInspector] public bool 
			isOgonGarit = true;
	
	[HideInInspector] public bool 
			isDrakonNameste = true;
	
	[HideInInspector] public bool 
			isKrakodilNameste = true;
	
	[HideInInspector] public bool 
			isSlonNameste = true;
	
	[HideInInspector] public bool 
			isLegushkaNameste = true;
	
	[HideInInspector] public bool 
			isOrexNameste = true;
	
	[HideInInspector] public bool 
			isKenguruNameste = true;
	#endregion //SCENE STATES

	

	/// <summary>
	/// Fresh-scene defaults are: door shut, MG5 not done, amulet not inserted, fire burning and
	/// every figure in place. A missing key takes the same default and prints a notice.
	/// </summary>
	protected override void LoadSceneStates() {
		StateList states = GSManager.Instance.GetSceneState(id);
		LoadSceneStatesForMorf(states);
		
		if (states == null) {
			_isDverOtkirto = false;
			
			isOgonGarit = true;
			isDrakonNameste = true;
			isKrakodilNameste = true;
			isSlonNameste = true;
			isLegushkaNameste = true;
			isOrexNameste = true;

			isAmuletNameste = false;
			isKenguruNameste = true;
			
			isMG5Done = false;
		} else {
			
			if (!states.TryGetBoolValue("_isDverOtkirto", out this._isDverOtkirto)) {
				this._isDverOtkirto = false;
				print("_isDverOtkirto state missing");
			}
			
			if (!states.TryGetBoolValue("isOgonGarit", out this.isOgonGarit)) {
				this.isOgonGarit = true;
				print("isOgonGarit state missing");
			}
			
			if (!states.TryGetBoolValue("isDrakonNameste", out this.isDrakonNameste)) {
				this.isDrakonNameste = true;
				print("isDrakonNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isKrakodilNameste", out this.isKrakodilNameste)) {
				this.isKrakodilNameste = true;
				print("isKrakodilNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isSlonNameste", out this.isSlonNameste)) {
				this.isSlonNameste = true;
				print("isSlonNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isLegushkaNameste", out this.isLegushkaNameste)) {
				this.isLegushkaNameste = true;
				print("isLegushkaNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isOrexNameste", out this.isOrexNameste)) {
				this.isOrexNameste = true;
				print("isOrexNameste state missing");
			}

			if (!states.TryGetBoolValue("isAmuletNameste", out this.isAmuletNameste)) {
				this.isAmuletNameste = false;
				print("isAmuletNameste state missing");
			}

			if (!states.TryGetBoolValue("isKenguruNameste", out this.isKenguruNameste)) {
				this.isKenguruNameste = true;
				print("isKenguruNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isMG5Done", out this.isMG5Done)) {
				this.isMG5Done = false;
				print("isMG5Done state missing");
			}
		}
	}
	
	protected override void Start() {
		base.Start();
		
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	protected override void AfterSceneFadeBlack() {
		base.AfterSceneFadeBlack();
		
		// Journal page 26 is added each time this runs.
		hudManager.AddJournalPage(26, true);
		
		// StartDverOtkritoAnim sets _isDverOtkirto, so the opening and OpenMapLevel run only once:
		// later arrivals find the door flag already true. The flag reaches the save at the next
		// SaveSceneStates, such as the one in OnDestroy.
		if (!this._isDverOtkirto && isMG5Done) {
			hudManager.OpenMapLevel("ww14");
			
			StartDverOtkritoAnim();
		}
	}

	protected override void SaveSceneStates() {	
		StateList states = new StateList();
		states.Add("isMorfTaken", 			isMorfTaken);
		states.Add("isMorfVisible", 		isMorfVisible);
		
		// Keys must match LoadSceneStates; the door and MG5 flags are saved even though they are
		// private.
		states.Add("_isDverOtkirto", 	_isDverOtkirto);
		states.Add("isOgonGarit", 		isOgonGarit);
		states.Add("isDrakonNameste", 	isDrakonNameste);
		states.Add("isKrakodilNameste", isKrakodilNameste);
		states.Add("isSlonNameste", 	isSlonNameste);
		states.Add("isLegushkaNameste", isLegushkaNameste);
		states.Add("isOrexNameste", 	isOrexNameste);
		states.Add("isAmuletNameste", 	isAmuletNameste);
		states.Add("isKenguruNameste", 	isKenguruNameste);

		states.Add("isMG5Done", 		isMG5Done);

		GSManager.Instance.SetSceneState(id, states);
	}


	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();
		
		if (_isDverOtkirto) {
			dverOtkrito.gameObject.SetActive(true);
		} else {
			dverOtkrito.gameObject.SetActive(false);
		}
		
		if (isAmuletNameste) {
			amulet.SetActive(true);
		} else {
			amulet.SetActive(false);
		}
		
		// The stone collider is on while the fire burns, or while the drakon is still there after
		// the fire is out; for example, fire out and drakon taken turns the collider off.
		if (isOgonGarit) {
			kamenOgonGarit.SetActive(true);
			kamenCollider.SetActive(true);
			fire.gameObject.SetActive(true);
		} else {
			kamenOgonGarit.SetActive(false);
			if (isDrakonNameste) kamenCollider.SetActive(true);
			else kamenCollider.SetActive(false);
			fire.gameObject.SetActive(false);
		}
		
		if (isMG5Done) {
			mg5Collider.SetActive(false);
		} else {
			mg5Collider.SetActive(true);
		}
	}
	
	/// <summary>
	/// Saving when the scene is left keeps the door flag set by the opening animation.
	/// </summary>
	protected override void OnDestroy() {
		base.OnDestroy();
		SaveSceneStates();
	}
	
	
	public override bool IsAllowOperation() {
		if (!base.IsAllowOperation()) return false;
		
		// Clicks are refused while any of the five windows is mid-transition.
		if (windowKamen.isInProcess ||
			windowKnigaNaStole.isInProcess ||
			windowKnigaNaKushetke.isInProcess ||
			windowKnigaNaPole.isInProcess ||
			windowStatuetka.isInProcess
			) {
			return false;
		}
		return true;
	}

	protected override bool IsThereOpenedWindows() {
		if (windowKamen.isShow) {
			return true;
		}
		if (windowKnigaNaStole.isShow) {
			return true;
		}
		if (windowKnigaNaKushetke.isShow) {
			return true;
		}
		if (windowKnigaNaPole.isShow) {
			return true;
		}
		if (windowStatuetka.isShow) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Hides only the first shown window in the listed order; returning true tells a click handler
	/// that the click was spent closing it.
	/// </summary>
	public override bool CloseOpenedWindows() {
		if (windowKamen.isShow) {
			HideKamenWindow();
			return true;
		}
		if (windowKnigaNaStole.isShow) {
			HideKnigaNaStoleWindow();
			return true;
		}
		if (windowKnigaNaKushetke.isShow) {
			HideKnigaNaKushetkeWindow();
			return true;
		}
		if (windowKnigaNaPole.isShow) {
			HideKnigaNaPoleWindow();
			return true;
		}
		if (windowStatuetka.isShow) {
			HideStatuetkaWindow();
			return true;
		}
		return false;
	}
	
	
	public override void ClickBackButton() {
		if (!IsAllowOperation()) return;
		
		SwitchToScene("ww11");
	}
	
	public override void ClickBackground() {
		base.ClickBackground();
	}	
	

	
//--------------------------
	public void ClickGoTo14() {
		if (!IsAllowOperation()) return;
		
		if (CloseOpenedWindows()) return;
		
		// Before the door opens, a hint is shown instead of switching to ww14.
		if (_isDverOtkirto) {
			SwitchToScene("ww14", 150, new Vector2(100, 7));
		} else {
			ShowHintCloseWindow("scene13_bookdoor", null);
		}
	}

	private void StartDverOtkritoAnim() {
		_isDverOtkirto = true;
		// Alpha is reset on the door's hierarchy before activation, so the animation starts from
		// that value.
		SetValueRecursively.SetAlpha(dverOtkrito.transform, 0f, true);
		dverOtkrito.gameObject.SetActive(true);
		// When the animation ends, the scene objects are refreshed from the now-true door flag.
		dverOtkrito.callBack = AfterDverOtkritoAnim;
		dverOtkrito.StartCalculate();
		audio.PlayOneShot(dvernaya_ruchka);
	}
	
	private void AfterDverOtkritoAnim() {
		UpdateSceneObjectStates();
	}
	

//-------------------
	public void ClickMG5() {
		if (!IsAllowOperation()) return;
		// As in the other click handlers, a click that closes an open window does nothing else.
		if (CloseOpenedWindows()) return;
		
		SwitchToScene("MG5");
	}
	
	public void ClickKamenWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		windowKamen.ShowWindow();
	}

	/// <summary>
	/// Skipped while a window is mid-transition, though CloseOpenedWindows still returns true.
	/// </summary>
	private void HideKamenWindow() {
		if (!IsAllowOperation()) return;
		windowKamen.HideWindow();
	}
	
	
	/// <summary>
	/// Like the other pickup methods, this has no IsAllowOperation check because the calling window
	/// does it. The flag is saved before the item is added, and HideKamenWindow is passed as the
	/// callback.
	/// </summary>
	public void DrakonVziat() {
		isDrakonNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B13Drakon", "obj13_drakon", HideKamenWindow);
	}
	
	/// <summary>
	/// Only sets and saves the flag; no redraw happens here, so the fire and stone objects change
	/// at the next UpdateSceneObjectStates.
	/// </summary>
	public void OgonPotushen() {
		isOgonGarit = false;
		SaveSceneStates();
	}
//---------------------------
	public void ClickKnigaNaStoleWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		windowKnigaNaStole.ShowWindow();
	}
	
	private void HideKnigaNaStoleWindow() {
		if (!IsAllowOperation()) return;
		windowKnigaNaStole.HideWindow();
	}

	public void KrakadilVziat() {
		isKrakodilNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B13Krokodil", "obj13_krokodil");
	}
//---------------------------
	public void ClickKnigaNaKushetkeWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		windowKnigaNaKushetke.ShowWindow();
	}
	
	private void HideKnigaNaKushetkeWindow() {
		if (!IsAllowOperation()) return;
		windowKnigaNaKushetke.HideWindow();
	}
	
	public void SlonVziat() {
		isSlonNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B13Slon", "obj13_slon");
	}
//---------------------------
	public void ClickKnigaNaPoleWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		windowKnigaNaPole.ShowWindow();
	}
	
	private void HideKnigaNaPoleWindow() {
		if (!IsAllowOperation()) return;
		windowKnigaNaPole.HideWindow();
	}
	public void VziatLegushka() {
		isLegushkaNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B13Jaba", "obj13_legushka");
	}
//---------------------------
	public void ClickStatuetkaWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		windowStatuetka.ShowWindow();
	}
	
	private void HideStatuetkaWindow() {
		if (!IsAllowOperation()) return;
		windowStatuetka.HideWindow();
	}

	public void OrexVziat() {
		isOrexNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B12Orehi", "obj13_orex");
	}
	
	/// <summary>
	/// Sets and saves the amulet flag; the amulet object appears when UpdateSceneObjectStates next
	/// runs.
	/// </summary>
	public void VstavilAmulet() {
		isAmuletNameste = true;
		SaveSceneStates();
	}
	
	public void KenguruVziat() {
		isKenguruNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B13Kenguru", "obj13_kenguru");
	}
}
