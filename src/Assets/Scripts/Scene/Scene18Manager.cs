/*
 * Persists the open state of three doors and the lezvie and spichki flags in GSManager under
 * this.id, and mirrors them onto scene objects. Clicking a closed door opens its window, and
 * clicking an open one switches to ww20, ww19 or ww21. Windows for dver1 and dver3 get an
 * AfterDverXHide callback before showing. When such a window finishes fading out after its door
 * was opened, the door animation plays while isCustomOperation is set, and the objects are
 * refreshed at the end. Dver2 opens through ClickRichag without any animation.
 */
using UnityEngine;

public class Scene18Manager : BaseSceneManager {

	public Scene18WindowDver1 windowDver1;
	/// <summary>
	/// Set by MonetaVstavlena, which Scene18WindowDver1 calls after the coin is dropped.
	/// </summary>
	[HideInInspector]public bool isDver1Open = false;
	public RotateMoveStepByStep dver1Open;
	public AudioClip vstavlyaem_monetu;
	
	public Scene18WindowDver2 windowDver2;
	[HideInInspector]public bool isDver2Open = false;
	public GameObject dver2Open;
	public GameObject zamokNaPoly;
	public GameObject lezvie;
	/// <summary>
	/// Affects lezvie only while isDver2Open is false.
	/// </summary>
	[HideInInspector]public bool isLezviePresent = false;
	
	public Scene18WindowDver3 windowDver3;
	[HideInInspector]public bool isDver3Open = false;
	public RotateMoveStepByStep dver3Open;
	public AudioClip vstavlyaem_sinii_kristall;
	
	public Scene18WindowSpichka windowSpichka;
	[HideInInspector]public bool isSpichkiPresent = true;
	
	/////////////////////////////////////
	// Block standart methods
	/////////////////////////////////////	
	
	override protected void LoadSceneStates() {
		StateList s = GSManager.Instance.GetSceneState(this.id);
		
		LoadSceneStatesForMorf(s);
		
		// A null s means nothing has been saved for this id yet. Each missing key falls back to
		// the same default and logs its name.
		if(s == null) {
			//для всех значений по умолчанию 
			isDver1Open = false;;
			isDver2Open = false;
			isDver3Open = false;
			isSpichkiPresent = true;
			isLezviePresent = false;
		} else {
			if(!s.TryGetBoolValue("isDver1Open", out isDver1Open)) {
				isDver1Open = false;
				print( "isDver1Open state missing" );
			}
			if(!s.TryGetBoolValue("isDver2Open", out isDver2Open)) {
				isDver2Open = false;
				print( "isDver2Open state missing" );
			}
			if(!s.TryGetBoolValue("isDver3Open", out isDver3Open)) {
				isDver3Open = false;
				print( "isDver3Open state missing" );
			}
			if(!s.TryGetBoolValue("isSpichkiPresent", out isSpichkiPresent)) {
				isSpichkiPresent = true;
				print( "isSpichkiPresent state missing" );
			}
			if(!s.TryGetBoolValue("isLezviePresent", out isLezviePresent)) {
				isLezviePresent = false;
				print( "isLezviePresent state missing" );
			}
		}
	}
	
	override protected void Start() {
		base.Start();
		
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	override protected void SaveSceneStates() {
		StateList s = new StateList();
		
		s.Add("isMorfTaken", isMorfTaken);
		s.Add("isMorfVisible", isMorfVisible);
		s.Add("isDver1Open", isDver1Open);
		s.Add("isDver2Open", isDver2Open);
		s.Add("isDver3Open", isDver3Open);
		s.Add("isSpichkiPresent", isSpichkiPresent);
		s.Add("isLezviePresent", isLezviePresent);
		
		GSManager.Instance.SetSceneState(this.id, s);
	}
	
	public override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();
		
		// dver 1
		if(isDver1Open) {
			dver1Open.gameObject.SetActive(true);
		} else {
			dver1Open.gameObject.SetActive(false);
		}
		
		// dver 2
		if(isDver2Open) {
			dver2Open.SetActive(true);
			zamokNaPoly.SetActive(true);
			lezvie.SetActive(false);
		} else {
			dver2Open.SetActive(false);
			zamokNaPoly.SetActive(false);
			if(isLezviePresent) {
				lezvie.SetActive(true);
			} else {
				lezvie.SetActive(false);
			}
		}
		
		// dver 3
		if(isDver3Open) {
			dver3Open.gameObject.SetActive(true);
		} else {
			dver3Open.gameObject.SetActive(false);
		}
		
	}
	
	override protected void OnDestroy() {
		base.OnDestroy();
		
		SaveSceneStates();
	}

	public override bool IsAllowOperation() {
		if(!base.IsAllowOperation()) return(false);
		
		// Any one of the four windows reporting isInProcess blocks every gated action.
		if(windowDver1.isInProcess) return(false);
		if(windowDver2.isInProcess) return(false);
		if(windowDver3.isInProcess) return(false);
		if(windowSpichka.isInProcess) return(false);

		return(true);
	}
	
	override protected bool IsThereOpenedWindows() {
		if(windowDver1.isShow)
			return(true);
		if(windowDver2.isShow)
			return(true);
		if(windowDver3.isShow)
			return(true);
		if(windowSpichka.isShow)
			return(true);

		return(false);
	}
	
	/// <summary>
	/// Closes at most one window per call, checking dver1, dver2, dver3 and then spichka. A click
	/// made while a window is open only closes it.
	/// </summary>
	override public bool CloseOpenedWindows() {
		if(windowDver1.isShow) {
			HideDver1Window();
			return(true);
		}
		
		if(windowDver2.isShow) {
			HideDver2Window();
			return(true);
		}

		if(windowDver3.isShow) {
			HideDver3Window();
			return(true);
		}

		if(windowSpichka.isShow) {
			HideSpichkaWindow();
			return(true);
		}
		
		return(false);
	}
	
	override public void ClickBackButton() {
		if(!IsAllowOperation()) return;
		
		SwitchToScene("ww17");
	}
	
	override public void ClickBackground() {
		base.ClickBackground();
	}	
	
	/////////////////////////////////
	// DVER 1
	/////////////////////////////////
	
	public void ClicDver1Window() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		if(isDver1Open) {
			SwitchToScene("ww20");
		} else {
			// Assigned again on each open, before ShowWindow is called.
			windowDver1.callBackAfterFadeAnimated = AfterDver1Hide;
			windowDver1.ShowWindow();
		}
	}
	
	void HideDver1Window() {
		if(!IsAllowOperation()) return;
		
		windowDver1.HideWindow();
	}
	
	public void MonetaVstavlena() {
		isDver1Open = true;
		SaveSceneStates();
		
		audio.PlayOneShot(vstavlyaem_monetu);
	}
	
	/// <summary>
	/// Acts only for a false fade flag while the door is open. Closing the window without inserting
	/// the coin changes nothing. isCustomOperation stays set until AfterDver1OpenAnim runs.
	/// </summary>
	public void AfterDver1Hide(bool isFaceStartToEnd) {
		if(!isFaceStartToEnd) {
			print("zzzz " + isFaceStartToEnd);
			if(isDver1Open) {
				SetValueRecursively.SetAlpha(dver1Open.transform, 0f, true);
				dver1Open.gameObject.SetActive(true);
				dver1Open.callBack = AfterDver1OpenAnim;
				dver1Open.StartCalculate();
				isCustomOperation = true;
			}
		}
	}
	
	void AfterDver1OpenAnim() {
		// Clearing the flag and refreshing leaves dver1Open active through isDver1Open.
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}
	
	/////////////////////////////////
	// DVER 2
	/////////////////////////////////
	
	public void ClicDver2Window() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		if(isDver2Open) {
			SwitchToScene("ww19", 180f, new Vector2(0f, 0f));
		} else {
			windowDver2.ShowWindow();
		}
		
	}
	
	void HideDver2Window() {
		if(!IsAllowOperation()) return;
		
		windowDver2.HideWindow();
	}
	
	/// <summary>
	/// Saves only. lezvie appears when UpdateSceneObjectStates next runs.
	/// </summary>
	public void VstavilLezvie() {
		isLezviePresent = true;
		SaveSceneStates();
	}
	
	public void ClickRichag() {
		// Opens dver2 in saved state with no animation. The change becomes visible on the next
		// refresh.
		isDver2Open = true;
		SaveSceneStates();
	}
	
	/////////////////////////////////
	// DVER 3
	/////////////////////////////////
	
	public void ClicDver3Window() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		if(isDver3Open) {
			SwitchToScene("ww21", 180f, new Vector2(220f, 0f));
		} else {
			windowDver3.callBackAfterFadeAnimated = AfterDver3Hide;
			windowDver3.ShowWindow();
		}
	}
	
	void HideDver3Window() {
		if(!IsAllowOperation()) return;
		
		windowDver3.HideWindow();
	}
	
	/// <summary>
	/// Same pattern as MonetaVstavlena: set, save, then play the sound. The door animation waits
	/// for AfterDver3Hide.
	/// </summary>
	public void KamenVstavlena() {
		isDver3Open = true;
		SaveSceneStates();
		
		audio.PlayOneShot(vstavlyaem_sinii_kristall);
	}
	
	/// <summary>
	/// Mirrors AfterDver1Hide for dver3Open, holding isCustomOperation until AfterDver3OpenAnim.
	/// </summary>
	public void AfterDver3Hide(bool isFaceStartToEnd) {
		if(!isFaceStartToEnd) {
			if(isDver3Open) {
				SetValueRecursively.SetAlpha(dver3Open.transform, 0f, true);
				dver3Open.gameObject.SetActive(true);
				dver3Open.callBack = AfterDver3OpenAnim;
				dver3Open.StartCalculate();
				isCustomOperation = true;
			}
		}
	}
	
	void AfterDver3OpenAnim() {
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}
	
	/////////////////////////////////
	// SPICHKA
	/////////////////////////////////
	
	public void ClicSpichkaWindow() {
		if(!IsAllowOperation()) return;
		
		if(CloseOpenedWindows()) return;
		
		windowSpichka.ShowWindow();
	}
	
	void HideSpichkaWindow() {
		if(!IsAllowOperation()) return;
		
		windowSpichka.HideWindow();
	}
	
	public void VziatSpichka() {
		// Saved before the item is added to the HUD.
		isSpichkiPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B27Spichki", "obj18_spichki");
	}
}
