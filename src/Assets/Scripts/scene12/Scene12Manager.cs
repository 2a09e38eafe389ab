/*
 * Keeps scene 12's progress flags, restores them from GSManager on load, and writes them back
 * after each pickup and on destroy. It also turns scene objects and colliders on or off according
 * to those flags. Three popup windows (Listok, Tort, Shkaf) call back into this manager to record
 * pickups. Their isInProcess and isShow flags gate every click here, and opening any window first
 * closes whichever one is shown, so only one is open at a time.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene12Manager : BaseSceneManager {

	//HIDE/SHOW INGAME OBJECTS (OBJECTS THAT CAN BE HIDDEN OR SHOWN DURING THE GAME/SCENE)
	public GameObject 	petrushka, petrushkaCollider, 
						tort, tortCollider;

	/// <summary>
	/// Pickup flags where true means the object still lies in the scene; each one has a matching
	/// key in SaveSceneStates and LoadSceneStates.
	/// </summary>
	private bool
			isPetrushkaNameste = true;	//PETRUSHKA
	private bool	
			isTortNameste = true;
	[HideInInspector] public bool	
			isJitkostVTorte = false;			//TORT
	
	public Scene12WindowListok windowListok;
	

	
	[HideInInspector] public bool	isXaladelnikRuchkaNameste = true;
	public GameObject xaladilnikRuchka;
	
	public Scene12WindowTort windowTort;
	[HideInInspector] public bool	
			isPerecNameste = true;
	
	public Scene12WindowShkaf windowShkaf;
	public GameObject shkafCollider;
	[HideInInspector] public bool	
			isMasloNameste = true,
			isKoricaNameste = true;

	/// <summary>
	/// With no saved state, every flag takes its fresh-scene default. With saved state, each
	/// missing key falls back to that same default and prints a notice, so a partial state list
	/// still loads.
	/// </summary>
	protected override void LoadSceneStates() {
		StateList states = GSManager.Instance.GetSceneState(id);
		LoadSceneStatesForMorf(states);
		
		if (states == null) {
			isPetrushkaNameste = true;
			
			isMasloNameste = true;
			isPerecNameste = true;
			isTortNameste = true;
			
			isJitkostVTorte = false;
			
			isXaladelnikRuchkaNameste = true;
			
			isKoricaNameste = true;
		} else {
			if (!states.TryGetBoolValue("isPetrushkaNameste", out this.isPetrushkaNameste)) {
				this.isPetrushkaNameste = true;
				print("isPetrushkaNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isMasloNameste", out this.isMasloNameste)) {
				this.isMasloNameste = true;
				print("isMasloNameste state missing");
			}

			if (!states.TryGetBoolValue("isPerecNameste", out this.isPerecNameste)) {
				this.isPerecNameste = true;
				print("isPerecNameste state missing");
			}

			if (!states.TryGetBoolValue("isTortNameste", out this.isTortNameste)) {
				this.isTortNameste = true;
				print("isTortNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isJitkostVTorte", out this.isJitkostVTorte)) {
				this.isJitkostVTorte = false;
				print("isJitkostVTorte state missing");
			}
			
			if (!states.TryGetBoolValue("isXaladelnikRuchkaNameste", out this.isXaladelnikRuchkaNameste)) {
				this.isXaladelnikRuchkaNameste = true;
				print("isXaladelnikRuchkaNameste state missing");
			}
			
			if (!states.TryGetBoolValue("isKoricaNameste", out this.isKoricaNameste)) {
				this.isKoricaNameste = true;
				print("v state missing");
			}
		}
	}
	
	protected override void Start() {
		base.Start();
		
		// Objects are set from the loaded flags before SceneHideBlack runs.
		UpdateSceneObjectStates();
		SceneHideBlack();
	}

	protected override void SaveSceneStates() {	
		// These key strings must match the ones read in LoadSceneStates exactly, or the value is
		// lost and reset to its default on the next load.
		StateList states = new StateList();
		states.Add("isMorfTaken", 						isMorfTaken);
		states.Add("isMorfVisible", 					isMorfVisible);
		states.Add("isPetrushkaNameste", 				isPetrushkaNameste);
		states.Add("isMasloNameste", 					isMasloNameste);
		states.Add("isPerecNameste", 					isPerecNameste);
		states.Add("isTortNameste", 					isTortNameste);
		states.Add("isJitkostVTorte", 					isJitkostVTorte);
		states.Add("isXaladelnikRuchkaNameste",			isXaladelnikRuchkaNameste);
		states.Add("isKoricaNameste",					isKoricaNameste);
		
		GSManager.Instance.SetSceneState(id, states);
	}


	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();

		if (isXaladelnikRuchkaNameste) {
			xaladilnikRuchka.SetActive(true);
		} else {
			xaladilnikRuchka.SetActive(false);
		}
		
		
		if (isTortNameste) {
			tort.SetActive(true);
			tortCollider.SetActive(true);
		} else {
			tort.SetActive(false);
			tortCollider.SetActive(false);
		}
		
		if (isPetrushkaNameste) {
			petrushka.SetActive(true);
			petrushkaCollider.SetActive(true);
		} else {
			petrushka.SetActive(false);
			petrushkaCollider.SetActive(false);
		}
		
		// The cupboard collider stays on until both items are taken: with maslo taken and korica
		// still in place, the collider remains active.
		if (!isMasloNameste && !isKoricaNameste) {
			shkafCollider.SetActive(false);
		} else {
			shkafCollider.SetActive(true);
		}
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		// State is also written on destroy, so the last flag values survive leaving the scene.
		SaveSceneStates();
	}
	
	
	public override bool IsAllowOperation() {
		if (!base.IsAllowOperation()) return false;
		
		// All clicks are refused while any window is mid-transition.
		if (windowListok.isInProcess ||
			windowTort.isInProcess ||
			windowShkaf.isInProcess
			) {
			return false;
		}
		return true;
	}
	
	protected override bool IsThereOpenedWindows() {
		if (windowListok.isShow) {
			return true;
		}
		if (windowTort.isShow) {
			return true;
		}
		if (windowShkaf.isShow) {
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Hides only the first shown window in the order listed and returns true; callers treat true
	/// as meaning this click was spent closing a window.
	/// </summary>
	public override bool CloseOpenedWindows() {
		if (windowListok.isShow) {
			HideListokWindow();
			return true;
		}
		if (windowTort.isShow) {
			HideTortWindow();
			return true;
		}
		if (windowShkaf.isShow) {
			HideShkafWindow();
			return true;
		}
		
		return false;
	}
	
	
	public override void ClickBackButton() {
		if (!IsAllowOperation()) return;
		
		SwitchToScene("ww15");
	}
	
	public override void ClickBackground() {
		base.ClickBackground();
	}	
	
	public void ClickMG7() {
		if (!IsAllowOperation()) return;
		
		SwitchToScene("MG7");
	}

	//-------------PETRUSHKA-----------------
	public void ClickPetrushka() {
		if (!IsAllowOperation()) return;
		
		isPetrushkaNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B12Polyn", "obj12_polin");
		UpdateSceneObjectStates();
	}

	public void ClickTort() {
		if (!IsAllowOperation()) return;

		// Once the liquid is in the cake, clicking it takes the cake as an item; before that, the
		// click opens the cake window.
		if (isJitkostVTorte) {
			isTortNameste = false;
			SaveSceneStates();
			hudManager.AddPredmet("P_B15Tort", "obj12_tort");
			UpdateSceneObjectStates();
		} else {
			ClickTortkWindow();
		}
	}

	#region LISTOK
	//--------------ЛИСТОК-------
	public void ClickListokWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		// The journal page is added on every opening of the window, before it is shown.
		hudManager.AddJournalPage(25, true);
		
		windowListok.ShowWindow();
	}
	
	private void HideListokWindow() {
		// If a window is mid-transition, this hide is skipped, yet CloseOpenedWindows still
		// returns true.
		if (!IsAllowOperation()) return;
		windowListok.HideWindow();
	}
	#endregion  //LISTOK

	#region XOLODILNIK
	//-----------ХОЛОДИЛЬНИК---------------
	public void VziatXaladelnikRushka() {
		// There is no IsAllowOperation check here because the Listok window's click handler
		// performs it before calling.
		isXaladelnikRuchkaNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B15RuchkaHolodilnika", "obj12_ruchka");
	}
	#endregion //XOLODILNIK
	
	#region TORT
	//------------ТОРТ-------------------------
	private void ClickTortkWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		windowTort.ShowWindow();
	}

	private void HideTortWindow() {
		if (!IsAllowOperation()) return;
		windowTort.HideWindow();
	}

	public void VziatPerec() {
		isPerecNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B12Peretc", "obj12_perec");
	}
	
	public void JitkostVTorte() {
		isJitkostVTorte = true;
		SaveSceneStates();
	}
	#endregion //TORT
	
	#region SHKAF
	//--------------ШКАФ-----------------------
	public void ClickShkafWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		windowShkaf.ShowWindow();
	}

	private void HideShkafWindow() {
		if (!IsAllowOperation()) return;
		windowShkaf.HideWindow();
	}
	
	public void VziatMaslo() {
		isMasloNameste = false;
		SaveSceneStates();
		// The flag is saved before the item is added, and AfterTakeShkafPredmet is handed to
		// hudManager.AddPredmet as a callback.
		hudManager.AddPredmet("P_B27OlivMaslo", "obj12_maslo", AfterTakeShkafPredmet);
	}
	
	public void VziatKorica() {
		isKoricaNameste = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B12Korica", "obj12_korica", AfterTakeShkafPredmet);
	}
	
	private void AfterTakeShkafPredmet() {
		// Closes the cupboard window only after both items are gone; for example, after taking
		// maslo alone the window stays open for korica.
		if (!isMasloNameste && !isKoricaNameste) {
			HideShkafWindow();
			
		}
	}
	#endregion //SHKAF
}
