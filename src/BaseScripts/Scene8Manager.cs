/*
 * Drives a second puzzle scene on the same pattern: flags are loaded from GSManager with per-key
 * defaults, shown on objects by UpdateSceneObjectStates, and saved after changes and when the
 * object is destroyed. The seif stays closed until GSManager reports MG14 done. After each fade-in
 * the scene checks this, and the first time it is true it plays a chained door animation that
 * reveals runa. Scene8WindowKolba and Scene8WindowSeif are close-ups that call back into the
 * public methods here, and input is refused while either one animates.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene8Manager : BaseSceneManager 
{
	public bool isRunaPresent = true;
	private bool isFirstTimeEnter = true;
	
	private bool _isLomPresent;
	public GameObject lom;
	public GameObject lomCollider;
	
	[HideInInspector]
	public bool isKolbaPresent;
	public GameObject kolba;
	public GameObject kolbaCollider;
	public Scene8WindowKolba windowKolba;
	
	public GameObject seifCollider;
	private bool isSeifOtkrit;
	public Scene8WindowSeif windowSeif;
	public GameObject runa;
	public RotateMoveStepByStep dverZakrit;
	public RotateMoveStepByStep dverRuchka;
	public RotateMoveStepByStep dverOtkrit;
	
	
	
	protected override void LoadSceneStates() {
		StateList state = GSManager.Instance.GetSceneState(id);
		
		LoadSceneStatesForMorf(state);
		
		if (state == null) {
			_isLomPresent = true; 
			
			isKolbaPresent = true;
			isRunaPresent = true;
			isSeifOtkrit = false;

			isFirstTimeEnter = true;
		} else {
			if (!state.TryGetBoolValue("_isLomPresent", out _isLomPresent)) {
				_isLomPresent = true;
				MonoBehaviour.print("_isLomPresent state missing");
			}
			
			if (!state.TryGetBoolValue("isKolbaPresent", out isKolbaPresent)) {
				isKolbaPresent = true;
				MonoBehaviour.print("isKolbaPresent state missing");
			}
			
			if (!state.TryGetBoolValue("isRunaPresent", out isRunaPresent)) {
				isRunaPresent = true;
				MonoBehaviour.print("isRunaPresent state missing");
			}
			if (!state.TryGetBoolValue("isSeifOtkrit", out isSeifOtkrit)) {
				isSeifOtkrit = false;
				MonoBehaviour.print("isSeifOtkrit state missing");
			}
			
			if (!state.TryGetBoolValue("isFirstTimeEnter", out isFirstTimeEnter)) {
				isFirstTimeEnter = true;
				MonoBehaviour.print("isFirstTimeEnter state missing");
			}
		}
	}	
	
	
	
	protected override void Start() {
		base.Start();
	
		UpdateSceneObjectStates();
		SceneHideBlack();
	}	
		
	/// <summary>
	/// isSeifOtkrit is set and saved before the animation starts, so the door sequence is started
	/// on only one return from MG14.
	/// </summary>
	protected override void AfterSceneFadeBlack() {
        base.AfterSceneFadeBlack();

        hudManager.AddJournalPage(18, true);
		
		if (!isSeifOtkrit) {
			bool isMG14Over = GSManager.Instance.GetMG14Done();
			if (isMG14Over) {
				isSeifOtkrit = true;
				SaveSceneStates();
				
				StartSeifDverAnim();
			}
		}
		
		if (isFirstTimeEnter) {
			// Invoke finds the method by its name string, so renaming Showenterhint would silently
			// stop the hint; the flag is cleared only when the hint actually shows.
			Invoke("Showenterhint", 2f);
		}
		
	}
	
	
	void Showenterhint() {
		ShowHintAlways("scene8_firsttimeenter", null);
		isFirstTimeEnter = false;
		SaveSceneStates();
	}
	
	
	
	
	protected override void SaveSceneStates() {
		StateList state = new StateList();
		state.Add("isMorfTaken", isMorfTaken);
		state.Add("isMorfVisible", isMorfVisible);
		
		state.Add("_isLomPresent", _isLomPresent);
		
		state.Add("isKolbaPresent", isKolbaPresent);
		
		state.Add("isRunaPresent", isRunaPresent);
		
		state.Add("isSeifOtkrit", isSeifOtkrit);
		
		
		state.Add("isFirstTimeEnter", isFirstTimeEnter);
		
		
		GSManager.Instance.SetSceneState(this.id, state);
	}
	
	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();
		
		
		// лом
		if (_isLomPresent) {
			lom.SetActive(true);
			lomCollider.SetActive(true);
						
			seifCollider.SetActive(false);
		} else {
			lom.SetActive(false);
			lomCollider.SetActive(false);
			
			seifCollider.SetActive(true);
		}
		
		
		// колба
		if (isKolbaPresent) {
			kolba.SetActive(true);
		} else {
			kolba.SetActive(false);
		}
		
		// сейф
		if (isSeifOtkrit) {
			dverZakrit.gameObject.SetActive(false);
			dverOtkrit.gameObject.SetActive(true);
			
			if (isRunaPresent) {
				runa.SetActive(true);
			} else {
				runa.SetActive(false);
			}
		} else {
			dverZakrit.gameObject.SetActive(true);	
			dverRuchka.gameObject.SetActive(false);
			dverOtkrit.gameObject.SetActive(false);
			
			runa.SetActive(false);
		}
  	}
	
	protected override void OnDestroy() {
        base.OnDestroy();
		
        SaveSceneStates();
    }
	
	
	
	public override bool IsAllowOperation() {
		if (!base.IsAllowOperation()) {
			return false;
		}
		
		// если какое то окно анимируется в данный момент
		if (windowKolba.isInProcess) {
			return false;
		}
		if (windowSeif.isInProcess) {
			return false;
		}
		
		return true;
	}
	
	protected override bool IsThereOpenedWindows() {
		// если какое либо окно открыто
		if (windowKolba.isShow) {
			return true;
		}
		if (windowSeif.isShow) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Closes at most one window, kolba first, and returns true if it did, so the calling click is
	/// spent on closing.
	/// </summary>
	public override bool CloseOpenedWindows() {
		if (windowKolba.isShow) {
			HideKolbaWindow();
			return true;
		} else if (windowSeif.isShow) {
			HideSeifWindow();
			return true;
		} 
		
		return false;
	}
	
	public override void ClickBackButton() {
		if (!IsAllowOperation()) {
			return;
		}
		
		
		SwitchToScene("ww1");
	}
	
	public override void ClickBackground() {
		if (!IsAllowOperation()) {
			return;
		}
		
	 	CloseOpenedWindows();
		
		hint.HideAnimated();
	}


	
	public void ClickLom() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		
		hudManager.AddPredmet("P_B4Lom", "obj8_lom");
		
		_isLomPresent = false;
		SaveSceneStates();
		UpdateSceneObjectStates();
	}
	
	public void ClickKolbaWindow() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		windowKolba.ShowWindow();
		
		// The journal page is requested on every click that gets this far, whether or not
		// ShowWindow accepted it.
		hudManager.AddJournalPage(17, true);
	}
	private void HideKolbaWindow() {
		if (!IsAllowOperation()) {
			return;
		}
		
		windowKolba.HideWindow();
	}
	/// <summary>
	/// This only saves; isKolbaPresent must be cleared first, as Scene8WindowKolba.ClickKolba does,
	/// for the saved state to record the item as taken.
	/// </summary>
	public void KolbaVziat() {
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B21Kolba", "obj8_flakon");
	}
	
	
	public void ClickSeifWindow() {
		if (!IsAllowOperation()) {
			return;
		}
		
		if (CloseOpenedWindows()) {
			return;
		}
		
		// While closed, the seif leads to the MG14 scene instead of a window; its completion is
		// picked up in AfterSceneFadeBlack on return.
		if (isSeifOtkrit) {
			windowSeif.ShowWindow();
		} else {
			SwitchToScene("MG14");
		}
	}
	private void HideSeifWindow() {
		if (!IsAllowOperation()) {
			return;
		}
		
		windowSeif.HideWindow();
	}
	/// <summary>
	/// The flag is cleared and saved before the item and journal page are added.
	/// </summary>
	public void VziatRuna() {
		isRunaPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B6Runa2", "obj8_runa");
		hudManager.AddJournalPage(20, true);
	}
	private void StartSeifDverAnim() {
		// isCustomOperation stays true from here until AfterDverOtkritAnim.
		isCustomOperation = true;
		
		// на всякий случай, всегда перекрашиваем
		SetValueRecursively.SetAlpha(dverRuchka.transform, 0, true);
		
		dverRuchka.gameObject.SetActive(true);
		
		dverRuchka.callBack = AfterDverRuchkaAnim;
		
		dverRuchka.StartCalculate();
	}
	
	private void AfterDverRuchkaAnim() {
		// dverZakrit and dverOtkrit animate together, and only dverOtkrit's callback ends the
		// operation; its redraw then settles which door objects stay visible.
		runa.SetActive(true);
		
		dverZakrit.StartCalculate();
		
		// на всякий случай, всегда перекрашиваем
		SetValueRecursively.SetAlpha(dverOtkrit.transform, 0, true);
		dverOtkrit.gameObject.SetActive(true);
			
		dverOtkrit.callBack = AfterDverOtkritAnim;
		dverOtkrit.StartCalculate();
	}	
	
	private void AfterDverOtkritAnim() {
		UpdateSceneObjectStates();	
		
		isCustomOperation = false;
	}
}
