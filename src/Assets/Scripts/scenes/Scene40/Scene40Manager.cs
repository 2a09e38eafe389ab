/*
 * Runs a scene with three saved flags: wings present, flame taken and rune present. They are
 * restored from GSManager with fallbacks and saved on each pickup and on destroy. Four close-up
 * windows are opened from click handlers that first check IsAllowOperation and then spend the
 * click closing one open window. Taking the rune also changes a HOG case in GSManager. Only the
 * wings and rune flags change objects in the main scene.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene40Manager : BaseSceneManager {
	[HideInInspector]
	public bool isKrilyaPresent = true;
	public Scene40WindowKrilya windowKrilya;
	public GameObject krilya;
	
	[HideInInspector]
	public bool isPlamiaVzeta;
	public Scene40WindowLampa windowLampa;
	
	public Scene40WindowRaschoska windowRaschoska;
	
	public bool isRunaPresent = true;
	public Scene40WindowRuna windowRuna;
	public GameObject runa;
	
	/// <summary>
	/// A missing record restores all three defaults. A missing key restores only that flag and
	/// prints a message.
	/// </summary>
	protected override void LoadSceneStates () {
		StateList sl = GSManager.Instance.GetSceneState(id);
		
		LoadSceneStatesForMorf(sl);
		
		if (sl == null) {
			isKrilyaPresent = true;
			isPlamiaVzeta = false;
			isRunaPresent = true;
		} else {
			if (!sl.TryGetBoolValue("isKrilyaPresent", out isKrilyaPresent)) {
				isKrilyaPresent = true;
				print("isKrilyaPresent state missing");
			}
			if (!sl.TryGetBoolValue("isPlamiaVzeta", out isPlamiaVzeta)) {
				isPlamiaVzeta = false;
				print("isPlamiaVzeta state missing");
			}
			if (!sl.TryGetBoolValue("isRunaPresent", out isRunaPresent)) {
				isRunaPresent = true;
				print("isRunaPresent state missing");
			}
		}
	}
	protected override void Start () {
		base.Start();
		
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	protected override void AfterSceneFadeBlack () {
		base.AfterSceneFadeBlack();
		
		// Journal page 46 is added once the fade from black ends. Page 47 comes from the comb
		// window.
		hudManager.AddJournalPage(46, true);
	}
	/// <summary>
	/// A new StateList replaces the stored record, so these keys must match the ones read in
	/// LoadSceneStates.
	/// </summary>
	protected override void SaveSceneStates () {
		StateList sl = new StateList();
		
		sl.Add("isMorfTaken", isMorfTaken);
		sl.Add("isMorfVisible", isMorfVisible);
		sl.Add("isKrilyaPresent", isKrilyaPresent);
		sl.Add("isPlamiaVzeta", isPlamiaVzeta);
		sl.Add("isRunaPresent", isRunaPresent);
		
		GSManager.Instance.SetSceneState(id, sl);
	}
	public override void UpdateSceneObjectStates () {
		base.UpdateSceneObjectStates();
		
		if (isKrilyaPresent) {
			krilya.SetActive(true);
		} else {
			krilya.SetActive(false);
		}
		if (isRunaPresent) {
			runa.SetActive(true);
		} else {
			runa.SetActive(false);
		}
	}
	protected override void OnDestroy () {
		base.OnDestroy();
		SaveSceneStates();
	}
	
	public override bool IsAllowOperation () {
		if (!base.IsAllowOperation()) { return false;}
		if (windowKrilya.isInProcess) { return false; }
		if (windowLampa.isInProcess) { return false; }
		if (windowRaschoska.isInProcess) { return false; }
		if (windowRuna.isInProcess) { return false; }
		return true;
	}
	protected override bool IsThereOpenedWindows () {
		if (windowKrilya.isShow) { return true; }
		if (windowLampa.isShow) { return true; }
		if (windowRaschoska.isShow) { return true; }
		if (windowRuna.isShow) { return true; }
		return false;
	}
	/// <summary>
	/// Closes at most one window, in the order wings, lamp, comb, rune. It returns true even if the
	/// Hide helper returned early on the IsAllowOperation check.
	/// </summary>
	public override bool CloseOpenedWindows () {
		if (windowKrilya.isShow) {
			HideKrilyaWindow();
			return true;
		}
		if (windowLampa.isShow) {
			HideLampaWindow();
			return true;
		}
		if (windowRaschoska.isShow) {
			HideRaschoskaWindow();
			return true;
		}
		if (windowRuna.isShow) {
			HideRunaWindow();
			return true;
		}
		return false;
	}
	public override void ClickBackButton () {
		if(!IsAllowOperation()) {
			return;
		}
		SwitchToScene("ww39");
	}
	/// <summary>
	/// Uses the base behaviour unchanged, unlike scene 4, which closes its own windows here.
	/// </summary>
	public override void ClickBackground () {
		base.ClickBackground();
	}
	
	public void ClickKrilyaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		windowKrilya.ShowWindow();
	}
	private void HideKrilyaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		windowKrilya.HideWindow();
	}
	/// <summary>
	/// The flag is saved before the item is added, so the wings stay taken after a scene switch.
	/// </summary>
	public void VziatKrilya () {
		isKrilyaPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B38Krylya", "obj40_krilia");
	}
	
	public void ClickLampaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		windowLampa.ShowWindow();
	}
	private void HideLampaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		windowLampa.HideWindow();
	}
	public void VziialLampaPlamya () {
		isPlamiaVzeta = true;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B20VechnoePlamya", "obj40_lampa");
	}
	
	public void ClickRaschoskaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		windowRaschoska.ShowWindow();
		// Journal page 47 is requested every time this window opens.
		hudManager.AddJournalPage(47, true);
	}
	private void HideRaschoskaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		windowRaschoska.HideWindow();
	}
	
	public void ClickRunaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		if(CloseOpenedWindows()) {
			return;
		}
		windowRuna.ShowWindow();
	}
	private void HideRunaWindow () {
		if(!IsAllowOperation()) {
			return;
		}
		windowRuna.HideWindow();
	}
	public void VziatRuna () {
		isRunaPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B6Runa5", "obj40_runa");
		// Also updates the HOG case state in GSManager with arguments 5 and 2.
		GSManager.Instance.SetHOGCaseActive(5, 2);
	}
}
