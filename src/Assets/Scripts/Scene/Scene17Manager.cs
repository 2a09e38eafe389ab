/*
 * Persists one scene's progress flags in GSManager under this.id and turns them into active or
 * inactive scene objects. It also routes clicks to two windows, windowReshotka and windowDengi.
 * Those windows call back into VstavitZontik, VziatRichag and VziatMoney, which change a flag,
 * save at once and add items through hudManager. Dropping P_B17Lopata starts a chained animation,
 * lopata then pesok, and isCustomOperation stays set for the whole chain. Moving to ww18 is
 * possible only when the shared light flag read from GSManager is set.
 */
using UnityEngine;

public class Scene17Manager : BaseSceneManager {
	
	/// <summary>
	/// Persisted so that the SetHOGCaseActive(2, 2) call in Start happens on the first visit only.
	/// </summary>
	bool isActivatedHOG2 = false;
	
	/// <summary>
	/// Not part of this scene's StateList. It is reread from GSManager on every load.
	/// </summary>
	bool isSverKomnati18Vkluchon = false;
	
	public GameObject dverZakrito;
	public GameObject dverOtkritoSvet;
	
	bool enter17OneTime = false;
	
	public Scene17WindowReshotka windowReshotka;
	/// <summary>
	/// Read by Scene17WindowReshotka.DrawObjectByState. The pair selects one of three lever states
	/// there.
	/// </summary>
	[HideInInspector]public bool isRichagNameste = true;
	[HideInInspector]public bool isRichagDaleko = true;

	public Scene17WindowDengi windowDengi;
	public GameObject dengiCollider;
	/// <summary>
	/// Read by Scene17WindowDengi. Any inspector value is overwritten whenever LoadSceneStates
	/// runs.
	/// </summary>
	public bool isMoneyPresent = true;
	public RotateMoveStepByStep lopata;
	public AudioClip lopatoi_podkapyvaem_zemlyu;
	public RotateMoveStepByStep pesok;
	bool isPesokOtkrit = false;
	public GameObject lopataDragHandler;
	
	/////////////////////////////////////
	// Block standart methods
	/////////////////////////////////////	
	
	override protected void LoadSceneStates() {
		StateList s = GSManager.Instance.GetSceneState(this.id);
		
		// Receives s even when it is null, before the null check below.
		LoadSceneStatesForMorf(s);
		
		// A null s means nothing has been saved for this id yet. Each missing key falls back to
		// the same default and logs its name.
		if(s == null) {
			//для всех значений по умолчанию 
			isRichagNameste = true;
			isRichagDaleko = true;
			isPesokOtkrit = false;
			isMoneyPresent = true;
			isActivatedHOG2 = false;
			enter17OneTime = false;
		} else {
			if(!s.TryGetBoolValue("isRichagNameste", out isRichagNameste)) {
				isRichagNameste = true;
				print( "isRichagNameste state missing" );
			}
			if(!s.TryGetBoolValue("isRichagDaleko", out isRichagDaleko)) {
				isRichagDaleko = true;
				print( "isRichagDaleko state missing" );
			}
			if(!s.TryGetBoolValue("isPesokOtkrit", out isPesokOtkrit)) {
				isPesokOtkrit = false;
				print( "isPesokOtkrit state missing" );
			}
			if(!s.TryGetBoolValue("isMoneyPresent", out isMoneyPresent)) {
				isMoneyPresent = true;
				print( "isMoneyPresent state missing" );
			}
			if(!s.TryGetBoolValue("isActivatedHOG2", out isActivatedHOG2)) {
				isActivatedHOG2 = false;
				print( "isActivatedHOG2 state missing" );
			}
			if(!s.TryGetBoolValue("enter17OneTime", out enter17OneTime)) {
				enter17OneTime = false;
				print( "enter17OneTime state missing" );
			}
			
		}
		
		// Sits outside the null branch, so the light flag is refreshed on first visits too.
		isSverKomnati18Vkluchon = GSManager.Instance.GetScene17IsSvetVkluchonDlyaScene18();
	}
	
	override protected void Start() {
		base.Start();

		if(!isActivatedHOG2) {
			isActivatedHOG2 = true;
			GSManager.Instance.SetHOGCaseActive(2, 2);
		}
		
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	override protected void AfterSceneFadeBlack() {
		base.AfterSceneFadeBlack();
		
		// Forces one save on first entry, so isActivatedHOG2 and enter17OneTime reach GSManager
		// even if the player does nothing.
		if(!enter17OneTime) {
			enter17OneTime = true;
			SaveSceneStates();
		}
	}
	
	override protected void SaveSceneStates() {
		// Built fresh on each save, so every key is rewritten. The key strings must match those
		// read in LoadSceneStates.
		StateList s = new StateList();

		s.Add("isMorfTaken", isMorfTaken);
		s.Add("isMorfVisible", isMorfVisible);
		s.Add("isRichagNameste", isRichagNameste);
		s.Add("isRichagDaleko", isRichagDaleko);
		s.Add("isPesokOtkrit", isPesokOtkrit);
		s.Add("isMoneyPresent", isMoneyPresent);
		s.Add("isActivatedHOG2", isActivatedHOG2);
		s.Add("enter17OneTime", enter17OneTime);

		GSManager.Instance.SetSceneState(this.id, s);
	}
	
	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();

		if(isSverKomnati18Vkluchon) {
			dverZakrito.SetActive(false);
		} else {
			dverZakrito.SetActive(true);
		}
		
		// Before digging, pesok and lopataDragHandler are active and dengiCollider is off. After
		// digging it is the reverse, so dengiCollider becomes clickable only once isPesokOtkrit is
		// true.
		if(isPesokOtkrit) {
			pesok.gameObject.SetActive(false);
			lopataDragHandler.SetActive(false);
			dengiCollider.SetActive(true);
		} else {
			pesok.gameObject.SetActive(true);
			lopataDragHandler.SetActive(true);
			dengiCollider.SetActive(false);
		}
	}
	
	override protected void OnDestroy() {
		base.OnDestroy();

		SaveSceneStates();
	}
	
	public override bool IsAllowOperation() {
		if(!base.IsAllowOperation()) return(false);
		
		// Blocks every gated action while either window reports isInProcess.
		if(windowReshotka.isInProcess) return(false);
		if(windowDengi.isInProcess) return(false);
		
		return(true);
	}
	
	override protected bool IsThereOpenedWindows() {
		if(windowReshotka.isShow)
			return(true);
		if(windowDengi.isShow)
			return(true);
		
		return(false);
	}
	
	/// <summary>
	/// Closes at most one window per call, windowReshotka first. Click handlers return when this is
	/// true, so a click made while a window is open only closes it.
	/// </summary>
	override public bool CloseOpenedWindows() {
		if(windowReshotka.isShow) {
			HideReshotkaWindow();
			return(true);
		}

		if(windowDengi.isShow) {
			HideDengiWindow();
			return(true);
		}

		return(false);
	}
	
	override public void ClickBackButton() {
		if(!IsAllowOperation()) return;
		
		SwitchToScene("ww16_2");
	}
	
	override public void ClickBackground() {
		base.ClickBackground();
	}
	
	override public bool DragPredmetAndRemove(string name) {
		if(!IsAllowDragPredmet()) return(false);
		
		// Only P_B17Lopata is handled here. Any other name goes to the base class.
		if(name == "P_B17Lopata")  {
			StartLopataAnim();
			return(true);
		}
		
		return base.DragPredmetAndRemove(name);
	}
	
	////////////////////////////////////
	// окно 16_2 слева
	////////////////////////////////////
	
	public void ClickGoTo16_2() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		SwitchToScene("ww16_2");
	}
	
	/////////////////////////////////////////
	// 18
	/////////////////////////////////////////
	
	public void ClickGoTo18() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		if(isSverKomnati18Vkluchon) {
			SwitchToScene("ww18", 150f, new Vector2(0f, -80f));
		} else {
			// Внимание! Свет внутри выключен!
			ShowHintCloseWindow("scene17_doorblack");
		}
	}
	
	//////////////////////////////
	// окно с решеткой
	//////////////////////////////
	
	public void ClickReshotkaWindow() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		windowReshotka.ShowWindow();
	}
	
	void HideReshotkaWindow() {
		if(!IsAllowOperation()) return;
		
		windowReshotka.HideWindow();
	}
	
	 /// <summary>
	 /// Called from Scene17WindowReshotka.StartZontikAnim. A false isRichagDaleko makes that window
	 /// place richag at richagBlizkoPos and enable richagCollider.
	 /// </summary>
	 public void VstavitZontik() {
		isRichagDaleko = false;
		SaveSceneStates();
	}

	 public void VziatRichag() {
		// Saved before the item and the HOG cases are added.
		isRichagNameste = false;
		
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B9Richag3", "obj17_richag");
		GSManager.Instance.SetHOGCaseActive(3, 2);
		GSManager.Instance.SetHOGCaseActive(6, 1);
		GSManager.Instance.SetHOGCaseActive(9, 3);
		GSManager.Instance.SetHOGCaseActive(10, 2);
	}	
	
	//////////////////////////////
	// окно с деньгами
	//////////////////////////////
	
	public void ClickDengiWindow() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		windowDengi.ShowWindow();
	}
	
	void HideDengiWindow() {
		if(!IsAllowOperation()) return;
		
		windowDengi.HideWindow();
	}
	
	/// <summary>
	/// Called from Scene17WindowDengi.ClickDengi. The window then redraws with isMoneyPresent
	/// false.
	/// </summary>
	public void VziatMoney() {
		isMoneyPresent = false;
		SaveSceneStates();
		
		hudManager.AddJournalPage(32, true);
		hudManager.AddPredmet("P_B20MeshokDeneg", "obj17_dengi");
	}
	
	/////////////////////////////////////
	// Lopata
	////////////////////////////////////
	
	void StartLopataAnim() {
		// Cleared only in AfterPesokAnim, at the end of the chain.
		isCustomOperation = true;
		
		// Saved before the animation, so a reload mid-animation shows the dug state.
		isPesokOtkrit = true;
		SaveSceneStates();
		
		SetValueRecursively.SetAlpha(lopata.transform, 0f, true);
		lopata.gameObject.SetActive(true);
		// Step 13 of lopata starts pesok, which hands control to AfterPesokAnim when it finishes.
		lopata.SetStepCallBack(13, Lopata10Anim);
		lopata.StartCalculate();
		
		audio.PlayOneShot(lopatoi_podkapyvaem_zemlyu);
	}
	
	void Lopata10Anim() {
		pesok.callBack = AfterPesokAnim;
		pesok.StartCalculate();
	}
	
	void AfterPesokAnim() {
		// Objects are refreshed only here. pesok and lopataDragHandler therefore stay active until
		// the pesok animation ends, even though isPesokOtkrit is already true.
		UpdateSceneObjectStates();
		
		isCustomOperation = false;
	}
}
