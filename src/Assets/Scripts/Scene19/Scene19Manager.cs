/*
 * Holds the progress flags for the scene with the barrel, fireplace and chair windows. Flags are
 * loaded from GSManager and saved back after each change and on destroy. UpdateSceneObjectStates
 * turns the flags into active or inactive scene objects. The windows call the public setters here
 * and then redraw themselves. Any window that is in process blocks operations for the whole scene.
 * On the first visit an angel is spawned and HOG case 7 is activated.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene19Manager : BaseSceneManager 
{
	public GameObject hOGCollider;
	public GameObject hogParticles;
	/// <summary>
	/// Not part of the saved state list; it is read from GSManager's HOG case 7 on each load.
	/// </summary>
	private bool isHogActive;
	private bool isAngelShowed;
	
	public Scene19WindowBochka windowBochka;
	[HideInInspector] public bool isMolekulNaStulePresent;
	private bool _isDveriBochkiOtkriti;
	private bool _isRuchkaNameste;
	public GameObject ruchkaDragHandler;
	public GameObject ruchkaCollider;
	public RotateMoveStepByStep ruchkaZakritaya;
	public RotateMoveStepByStep ruchkaOtkritaya;
	public RotateMoveStepByStep dveriZakritie;
	public RotateMoveStepByStep dveriOtkritie;
	/// <summary>
	/// This initializer is overwritten in LoadSceneStates, which sets the flag on every path.
	/// </summary>
	[HideInInspector] public bool isKrasniMolekulPresent = true;
	
	public GameObject krasniMolekul;
	public GameObject bochkaCollider;
	public AudioClip vstavlyaem_rychag_v_bochku;
	public RotateMoveStepByStep skrit_ruchag_zakriti;
	public AudioClip otkryvayutsya_vorota_bochki;
	
	
	public Scene19WindowKamin windowKamin;
	public GameObject kastrulia;
	[HideInInspector] public bool isDrovaPresent;
	[HideInInspector] public bool isDrovaGarit;
	[HideInInspector] public bool isKastruliaPresent;
	[HideInInspector] public bool isKislotaPresent;
	[HideInInspector] public bool isBlydaSdelano;
	public ParticleSystem fire;
	
	
	public Scene19WindowStul windowStul;
	public GameObject molekulaNaStule;
	
	protected override void LoadSceneStates()
	{
		StateList state = GSManager.Instance.GetSceneState(id);
		// Morf flags are loaded even when the state is null, so LoadSceneStatesForMorf must handle
		// null itself.
		LoadSceneStatesForMorf(state);
		// A null state means no saved state exists, so the first-visit defaults are used.
		if (state == null)
		{
			isMolekulNaStulePresent = true;
			_isDveriBochkiOtkriti = false;
			_isRuchkaNameste = false;
			isKrasniMolekulPresent = true;
			isDrovaPresent = false;
			isDrovaGarit = false;
			isKastruliaPresent = false;
			isKislotaPresent = false;
			isBlydaSdelano = false;
			isAngelShowed = false;
		}
		else
		{
			// Each missing key falls back to the same value as the first-visit default and prints
			// a notice, so a saved list missing some keys still loads.
			if(!state.TryGetBoolValue("isMolekulNaStulePresent", out isMolekulNaStulePresent)) {isMolekulNaStulePresent = true; print("isMolekulNaStulePresent state missing");}
			if(!state.TryGetBoolValue("_isDveriBochkiOtkriti", out _isDveriBochkiOtkriti)) {_isDveriBochkiOtkriti = false; print("_isDveriBochkiOtkriti state missing");}
			if(!state.TryGetBoolValue("_isRuchkaNameste", out _isRuchkaNameste)) {_isRuchkaNameste = false; print("_isRuchkaNameste state missing");}
			
			if(!state.TryGetBoolValue("isKrasniMolekulPresent", out isKrasniMolekulPresent)) {isKrasniMolekulPresent = true; print("isKrasniMolekulPresent state missing");}
			if(!state.TryGetBoolValue("isDrovaPresent", out isDrovaPresent)) {isDrovaPresent = false; print("isDrovaPresent state missing");}
			if(!state.TryGetBoolValue("isDrovaGarit", out isDrovaGarit)) {isDrovaGarit = false; print("isDrovaGarit state missing");}
			if(!state.TryGetBoolValue("isKastruliaPresent", out isKastruliaPresent)) {isKastruliaPresent = false; print("isKastruliaPresent state missing");}
			if(!state.TryGetBoolValue("isKislotaPresent", out isKislotaPresent)) {isKislotaPresent = false; print("isKislotaPresent state missing");}
			if(!state.TryGetBoolValue("isBlydaSdelano", out isBlydaSdelano)) {isBlydaSdelano = false; print("isBlydaSdelano state missing");}
			if(!state.TryGetBoolValue("isAngelShowed", out isAngelShowed)) {isAngelShowed = false; print("isAngelShowed state missing");}
		}
		// The HOG flag comes from global state rather than this scene's list.
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase(7);
	}
	    	
	protected override void Start () 
	{
		base.Start();
		// Objects are refreshed from the loaded flags before the black overlay is hidden.
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		// The angel is shown only while isAngelShowed is false. ShowAngle sets and saves that flag
		// straight away.
		if (!isAngelShowed)
		ShowAngle();
	}
	
	protected override void SaveSceneStates()
   	{
     	// Keys must match the names read in LoadSceneStates. A key saved here but never read is
     	// ignored, and a key read but never saved falls back to its default.
     	StateList state = new StateList();
		state.Add("isMorfTaken", isMorfTaken);
		state.Add("isMorfVisible", isMorfVisible);
		
		state.Add("isMolekulNaStulePresent", isMolekulNaStulePresent);
		state.Add("_isDveriBochkiOtkriti", _isDveriBochkiOtkriti);
		state.Add("_isRuchkaNameste", _isRuchkaNameste);
		state.Add("isKrasniMolekulPresent", isKrasniMolekulPresent);
		state.Add("isDrovaPresent", isDrovaPresent);
		state.Add("isDrovaGarit", isDrovaGarit);
		state.Add("isKastruliaPresent", isKastruliaPresent);
		state.Add("isKislotaPresent", isKislotaPresent);
		state.Add("isBlydaSdelano", isBlydaSdelano);
		state.Add("isAngelShowed", isAngelShowed);
		
		GSManager.Instance.SetSceneState(id, state);
   	}
	
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		if (isMolekulNaStulePresent)
		{
			molekulaNaStule.SetActive(true);
		}
		else
		{
			molekulaNaStule.SetActive(false);
		}
		// The barrel has three states. Closed without the handle shows the handle drop target.
		// Closed with the handle makes the handle clickable. Open shows the open doors and handle,
		// the barrel collider, and the red molecule if it is still present.
		if (_isDveriBochkiOtkriti == true)
		{
			ruchkaZakritaya.gameObject.SetActive(false);
			ruchkaOtkritaya.gameObject.SetActive(true);
			ruchkaDragHandler.SetActive(false);
			ruchkaCollider.SetActive(false);
			dveriOtkritie.gameObject.SetActive(true);
			dveriZakritie.gameObject.SetActive(false);
			bochkaCollider.SetActive(true);
			if (isKrasniMolekulPresent)
			{
				krasniMolekul.SetActive(true);
			}
			else
			{
				krasniMolekul.SetActive(false);
			}
		}
		else
		{
			ruchkaOtkritaya.gameObject.SetActive(false);
			if (_isRuchkaNameste)
			{
				ruchkaDragHandler.SetActive(false);
				ruchkaCollider.SetActive(true);
				ruchkaZakritaya.gameObject.SetActive(true);
			}
			else
			{
				ruchkaDragHandler.SetActive(true);
				ruchkaCollider.SetActive(false);
				ruchkaZakritaya.gameObject.SetActive(false);
			}
			dveriOtkritie.gameObject.SetActive(false);
			dveriZakritie.gameObject.SetActive(true);
			bochkaCollider.SetActive(false);
			krasniMolekul.SetActive(false);
		}
		
		//kamin
		if (isKastruliaPresent && !isBlydaSdelano)
		{
			kastrulia.SetActive(true);
		}
		else
		{
			kastrulia.SetActive(false);
		}
		
		if (isDrovaGarit)
		{
			fire.gameObject.SetActive(true);
		}
		else
		{
			fire.gameObject.SetActive(false);
		}
		
		// The HOG collider and particles appear only once isHogActive is true, which on a first
		// visit happens after the angel finishes.
		if (isHogActive)
		{
			hOGCollider.SetActive(true);
			hogParticles.SetActive(true);
		}
		else
		{
			hOGCollider.SetActive(false);
			hogParticles.SetActive(false);
		}
		
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Saving on destroy keeps the flags when the scene is switched.
		SaveSceneStates();
	}
	
	/// <summary>
	/// A window that is in the middle of a process blocks every operation that checks this method,
	/// including window show and hide.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if (!base.IsAllowOperation()) return false;
		if (windowBochka.isInProcess) return false;
		if (windowKamin.isInProcess) return false;
		if (windowStul.isInProcess) return false;
		return true;
	}
	
	protected override bool IsThereOpenedWindows()
	{
		if (windowBochka.isShow) return true;
		if (windowKamin.isShow) return true;
		if (windowStul.isShow) return true;
		return false;
	}
	
	/// <summary>
	/// Only the first open window found is hidden. Returning true lets callers treat the click as
	/// used: with the barrel window open, ClickGoTo22 closes it instead of switching scenes.
	/// </summary>
	public override bool CloseOpenedWindows()
	{
		if (windowBochka.isShow) {HideBochkaWindow(); return true;}
		if (windowKamin.isShow) {HideKaminWindow(); return true;}
		if (windowStul.isShow) {HideStulWindow(); return true;}
		return false;
	}
	    
	public override void ClickBackButton()
	{
		if (!IsAllowOperation()) return;
		SwitchToScene("ww18");
	}
	
	public override void ClickBackground()
	{
		base.ClickBackground();
	}
	
	public override bool DragPredmetAndRemove(string name)
	{
		if (!IsAllowDragPredmet()) return false;
		// Only the lever item is handled here. Every other name goes to the base manager.
		if (name == "P_B19Richag")
		{
			RuchkaVstavlenoNaMestor();
			return true;
		}
		return base.DragPredmetAndRemove(name);
	}
	    
	public void ClickGoTo22()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		SwitchToScene("ww22");
	}
	
	public void ClickHOG()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		SwitchToScene("HOG7");
	}
	
	private void ShowAngle()
	{
		// The flag is set and saved before spawning, so the angel does not replay if the scene is
		// left while it is still showing.
		isAngelShowed = true;
		SaveSceneStates();
		isCustomOperation = true;
		hudManager.AddJournalPage(39, true);
		// HOG case 7 becomes active globally at once, but the local isHogActive is set only in
		// AfterAngelShow.
		GSManager.Instance.SetHOGCaseActive(7, 1);
		// The angel prefab is loaded from Resources at z -460 and starts at alpha 0. Its callback
		// ends the custom operation.
		GameObject angelObj = Instantiate(Resources.Load("Angel/Angel"), new Vector3(0, 0, -460), Quaternion.identity) as GameObject;
		angelObj.transform.SetAlpha(0);
		Angel angel = angelObj.GetComponent<Angel>();
		angel.callBack = AfterAngelShow;		
	}
	
	private void AfterAngelShow()
	{
		isHogActive = true;
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}
	
	public void ClicBochkaWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		windowBochka.ShowWindow();
	}
	
	private void HideBochkaWindow()
	{
		if (!IsAllowOperation()) return;
		windowBochka.HideWindow();
	}
	
	public void RuchkaVstavlenoNaMestor()
	{
		isCustomOperation = true;
		// The flag is saved before the animation, so the placed handle survives leaving the scene
		// mid-animation.
		_isRuchkaNameste = true;
		SaveSceneStates();
		ruchkaZakritaya.transform.SetAlpha(0);
		ruchkaZakritaya.gameObject.SetActive(true);
		ruchkaZakritaya.callBack = AfterRuchkaZakritayaAnim;	
		ruchkaZakritaya.StartCalculate();
		audio.PlayOneShot(vstavlyaem_rychag_v_bochku);
	}
	
	private void AfterRuchkaZakritayaAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// This method does not check IsAllowOperation. It saves the open state, then starts the door,
	/// handle and hide animations together. Only the dveriOtkritie callback ends the custom
	/// operation.
	/// </summary>
	public void ClickRuchka()
	{
		isCustomOperation = true;
		_isDveriBochkiOtkriti = true;
		SaveSceneStates();
		dveriOtkritie.StartCalculate();
		dveriOtkritie.transform.SetAlpha(0);
		dveriOtkritie.gameObject.SetActive(true);
		dveriOtkritie.callBack = AfterDverOtkritieAnim;
		ruchkaOtkritaya.transform.SetAlpha(0);
		ruchkaOtkritaya.gameObject.SetActive(true);
		ruchkaOtkritaya.StartCalculate();
		skrit_ruchag_zakriti.StartCalculate();
		dveriOtkritie.StartCalculate();
		dveriZakritie.StartCalculate();
		audio.PlayOneShot(otkryvayutsya_vorota_bochki);
	}
	
	private void AfterDverOtkritieAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}
	
	public void VziatKrasniMolekul()
	{
		isKrasniMolekulPresent = false;
		SaveSceneStates();
		// The flag is cleared and saved before the item is added to the inventory, so the molecule
		// cannot be taken twice after a reload.
		hudManager.AddPredmet("P_B21Molekula2", "obj19_redmolekul");
	}
	
	public void ClicKaminWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		windowKamin.ShowWindow();
	}
	
	private void HideKaminWindow()
	{
		if (!IsAllowOperation()) return;
		windowKamin.HideWindow();
	}
	
	/// <summary>
	/// These fireplace setters only flip a flag and save. The fireplace window redraws itself after
	/// calling them.
	/// </summary>
	public void VstavilDrova()
	{
		isDrovaPresent = true;
		SaveSceneStates();
	}
	
	public void VstavlenKateol()
	{
		isKastruliaPresent = true;
		SaveSceneStates();
	}
	
	public void VstavilSpichki()
	{
		isDrovaGarit = true;
		SaveSceneStates();
	}
	
	public void VstavlenKislota()
	{
		isKislotaPresent = true;
		SaveSceneStates();
	}
	
	public void BludaSdelano()
	{
		isBlydaSdelano = true;
		SaveSceneStates();
		// The finished dish goes to the inventory, and UpdateSceneObjectStates then hides the pot
		// because isBlydaSdelano is true.
		hudManager.AddPredmet("P_B21KotelokSerebro", "obj19_ketelsilver");
	}
	
	public void ClicStulWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		windowStul.ShowWindow();
	}
	
	private void HideStulWindow()
	{
		if (!IsAllowOperation()) return;
		windowStul.HideWindow();
	}
	
	public void VziatMolekulNaStule()
	{
		isMolekulNaStulePresent = false;
		SaveSceneStates();
		// The molecule is removed from the chair and given to the inventory.
		hudManager.AddPredmet("P_B21Molekula1", "obj19_bluemolekul");
	}
}
