/*
 * Keeps one scene's progress as a set of boolean flags, reads them from GSManager in
 * LoadSceneStates, writes them back in SaveSceneStates, and turns them into object visibility in
 * UpdateSceneObjectStates. The Kniga, Zerkalo and Dver windows read these flags and call setters
 * here (VzjalKrilja, ZerkaloRazbit, VziatMolekul, PutWinds, PutStatuja), each of which saves at
 * once. Click handlers first check IsAllowOperation, which also blocks while any window is
 * mid-animation, and most of them only close an open window instead of acting. Placing both door
 * pieces leads, through the Dver window's closing fade, to the Angel animation that opens the
 * door.
 */
using UnityEngine;


/// <summary>
/// The AudioSource is required because ClickNaDoske plays its clip through the inherited audio
/// member.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Scene2Manager : BaseSceneManager {
	//----------------------------------------------------------------------
    public GameObject mgCollider;
    //------------------------------
    public GameObject shkatulkaFishki;
    /// <summary>
    /// The three shkatulka objects form two exclusive states in UpdateSceneObjectStates: Fishki and
    /// KrugUzor on with Griaz off once _isMGProideno is true, the reverse before that.
    /// </summary>
    public GameObject shkatulkaGriaz;
    public GameObject shkatulkaKrugUzor;
    //------------------------------
    private bool _isMGProideno;
    //------------------------------
	public GameObject doskaNaMeste;
	public GameObject doskaNaPolu;
    public GameObject doskaOver;
    /// <summary>
    /// Set only by ClickNaDoske and by loading; it selects between doskaNaMeste and the
    /// doskaNaPolu/doskaOver pair.
    /// </summary>
    private bool _isDoskaNaPole;
    //-----
    public AudioClip otpadaet_dostochka;
    //------------------------------
    [HideInInspector]
    public bool isKriljaNaKnige = true;
    //------------------------------
    [HideInInspector]
    public bool isWingsNaDveri;
    /// <summary>
    /// Public so Scene2WindowDver can read them; during play PutWinds and PutStatuja set them, and
    /// the door opens only once both are true.
    /// </summary>
    [HideInInspector]
    public bool isStatujaNaDveri;
    //-----
    private bool _isDverOtkrita;
    /// <summary>
    /// _isDverOtkrita decides which of these door objects show; UpdateSceneObjectStates keeps the
    /// closed-door set and the open-door set mutually exclusive.
    /// </summary>
    public GameObject zakritoeDver;
    public GameObject dverCollider;
    public GameObject bixodIzDveriCollider;
    public GameObject statujaNaDveri;
    public GameObject kriljaNaDveri;
    public GameObject luchIsDveri1;
    public GameObject luchIsDveri2;
    //------------------------------
    public Scene2WindowKniga windowKniga;
    /// <summary>
    /// All four window references are read by IsAllowOperation, IsThereOpenedWindows and
    /// CloseOpenedWindows, so each must be assigned.
    /// </summary>
    public Scene2WindowTetrad windowTetrad;
    public Scene2WindowZerkalo windowZerkalo;
    public GameObject zerkaloCollider;
    //---
    [HideInInspector]
    public bool isZerkaloRazbita;
    [HideInInspector]
    public bool isMalekulaPresent = true;
    public GameObject dirkaZerkala;
    public GameObject redZerkalo;
    public GameObject devochkaVZerkale;
    //------------------------------
    public Scene2WindowDver windowDver;
    //----------------------------------------------------------------------
    //----------------------------------------------------------------------
    protected override void LoadSceneStates() {
        // A null result means nothing was saved for this scene yet, so every flag takes its
        // starting value below.
        StateList sceneState = GSManager.Instance.GetSceneState(id);
        //------------------------------
        LoadSceneStatesForMorf(sceneState);
        //------------------------------
        if (sceneState == null) {
            _isDoskaNaPole = false;
            isKriljaNaKnige = true;
            isWingsNaDveri = false;
            isStatujaNaDveri = false;
            _isDverOtkrita = false;
            _isMGProideno = false;
            isZerkaloRazbita = false;
            isMalekulaPresent = true;
        } else {
            // Each key is read separately, so a save that lacks one key still restores the others;
            // the missing flag falls back to the same default as a fresh scene.
            if (!sceneState.TryGetBoolValue("_isDoskaNaPole", out _isDoskaNaPole)) {
                _isDoskaNaPole = false;
                print("isDoskaNaPole state missing");
            }
            if (!sceneState.TryGetBoolValue("isKriljaNaKnige", out isKriljaNaKnige)) {
                isKriljaNaKnige = true;
                print("_isKriljaNaKnige state missing");
            }
            // The stored key is "isKriljaNaDveri" although the field is isWingsNaDveri;
            // SaveSceneStates writes the same key, and both must change together or saved progress
            // is not found.
            if (!sceneState.TryGetBoolValue("isKriljaNaDveri", out isWingsNaDveri)) {
                isWingsNaDveri = false;
                print("_isKriljaNaDveri state missing");
            }
            if (!sceneState.TryGetBoolValue("isStatujaNaDveri", out isStatujaNaDveri)) {
                isStatujaNaDveri = false;
                print("_isStatujaNaDveri state missing");
            }
            if (!sceneState.TryGetBoolValue("_isDverOtkrita", out _isDverOtkrita)) {
                _isDverOtkrita = false;
                print("_isDverOtkrita state missing");
            }
            if (!sceneState.TryGetBoolValue("_isMGProideno", out _isMGProideno)) {
                _isMGProideno = false;
                print("_isMGProideno state missing");
            }
            if (!sceneState.TryGetBoolValue("isZerkaloRazbita", out isZerkaloRazbita)) {
                isZerkaloRazbita = false;
                print("isZerkaloRazbita state missing");
            }
            if (!sceneState.TryGetBoolValue("isMalekulaPresent", out isMalekulaPresent)) {
                isMalekulaPresent = true;
                print("isMalekulaPresent state missing");
            }
        }
    }
    //----------------------------------------------------------------------
    protected override void Start() {
        // Object states are applied after base.Start, so the visuals follow the flags as they
        // stand once the base setup is done.
        base.Start();
        UpdateSceneObjectStates();
        //------------------------------
        SceneHideBlack();
    }
    //----------------------------------------------------------------------
    protected override void SaveSceneStates() {
        // Every key that LoadSceneStates reads is added here, plus the two morf flags from the
        // base class.
        StateList state = new StateList();
        //------------------------------
        state.Add("isMorfTaken", isMorfTaken);
        state.Add("isMorfVisible", isMorfVisible);
        //------------------------------
        state.Add("_isDoskaNaPole", _isDoskaNaPole);
        state.Add("isKriljaNaKnige", isKriljaNaKnige);
        state.Add("isKriljaNaDveri", isWingsNaDveri);
        state.Add("isStatujaNaDveri", isStatujaNaDveri);
        state.Add("_isDverOtkrita", _isDverOtkrita);
        state.Add("_isMGProideno", _isMGProideno);
        state.Add("isZerkaloRazbita", isZerkaloRazbita);
        state.Add("isMalekulaPresent", isMalekulaPresent);
        //------------------------------
        GSManager.Instance.SetSceneState(id, state);
    }
    //----------------------------------------------------------------------
    public override void UpdateSceneObjectStates() {
        // Every window's DrawObjectByState also calls this, so it runs on each window redraw and
        // not only at start.
        base.UpdateSceneObjectStates();
        //------------------------------
        if (_isDoskaNaPole) {
            doskaNaMeste.SetActive(false);
            doskaNaPolu.SetActive(true);
            doskaOver.SetActive(true);
        } else {
            doskaNaMeste.SetActive(true);
            doskaNaPolu.SetActive(false);
            doskaOver.SetActive(false);
        }
        //------------------------------
        if (_isDverOtkrita) {
            // An open door shows both beams and the exit collider and hides the closed door with
            // its placed pieces; dverCollider is switched off, so the Dver window can no longer be
            // opened from the scene.
            luchIsDveri1.SetActive(true);
            luchIsDveri2.SetActive(true);
            zakritoeDver.SetActive(false);
            kriljaNaDveri.SetActive(false);
            statujaNaDveri.SetActive(false);
            bixodIzDveriCollider.SetActive(true);
            dverCollider.SetActive(false);
        } else {
            luchIsDveri1.SetActive(false);
            luchIsDveri2.SetActive(false);
            zakritoeDver.SetActive(true);
            // While the door is closed, the statuja and krilja on it show independently, so the
            // first piece placed is visible before the second.
            if (isStatujaNaDveri) {
                statujaNaDveri.SetActive(true);
            } else {
                statujaNaDveri.SetActive(false);
            }
            if (isWingsNaDveri) {
                kriljaNaDveri.SetActive(true);
            } else {
                kriljaNaDveri.SetActive(false);
            }
            bixodIzDveriCollider.SetActive(false);
            dverCollider.SetActive(true);
        }
        //------------------------------
        if (isZerkaloRazbita) {
            // The broken and unbroken sets are exclusive: dirkaZerkala replaces redZerkalo and
            // devochkaVZerkale.
            dirkaZerkala.SetActive(true);
            redZerkalo.SetActive(false);
            devochkaVZerkale.SetActive(false);
        } else {
            dirkaZerkala.SetActive(false);
            redZerkalo.SetActive(true);
            devochkaVZerkale.SetActive(true);
        }
        //------------------------------
        if(isMalekulaPresent) {
            // zerkaloCollider stays active while the malekula is present, broken or not, so the
            // Zerkalo window can still be opened to take it; after VziatMolekul it is off.
            zerkaloCollider.SetActive(true);
        } else {
            zerkaloCollider.SetActive(false);
        }
        //------------------------------
        if (_isMGProideno) {
            mgCollider.SetActive(false);
            shkatulkaFishki.SetActive(true);
            shkatulkaGriaz.SetActive(false);
            shkatulkaKrugUzor.SetActive(true);
        } else {
            // When GetMG1MedalionPresent returns false, the mini-game is treated as passed: the
            // flag is set, the shkatulka switches to its after state and the item is added to the
            // HUD. Because the flag is now true, later redraws take the first branch and do not
            // add the item again; the flag is written by the next SaveSceneStates, at the latest
            // in OnDestroy.
            if (!GSManager.Instance.GetMG1MedalionPresent()) {
                _isMGProideno = true;
                mgCollider.SetActive(false);
                shkatulkaFishki.SetActive(true);
                shkatulkaGriaz.SetActive(false);
                shkatulkaKrugUzor.SetActive(true);
                hudManager.AddPredmet("P_B5-1ChastStat4", "obj2_medalion");
            } else {
                mgCollider.SetActive(true);
                shkatulkaFishki.SetActive(false);
                shkatulkaGriaz.SetActive(true);
                shkatulkaKrugUzor.SetActive(false);
            }
        }
        //------------------------------
        bleskManager.CheckForActivate();
    }
    //----------------------------------------------------------------------
    protected override void OnDestroy() {
        base.OnDestroy();
        // Saving on destroy also stores flags changed without an immediate save, such as
        // _isMGProideno set in UpdateSceneObjectStates.
        SaveSceneStates();
    }
    //----------------------------------------------------------------------
    //----------------------------------------------------------------------
    //----------------------------------------------------------------------
    public override bool IsAllowOperation() {    
        // Besides the base checks, any window with isInProcess set blocks input, so a click during
        // a window's fade is ignored.
        if (!base.IsAllowOperation()) return false;
        //------------------------------
        if (windowKniga.isInProcess) return false;
        if (windowTetrad.isInProcess) return false;
        if (windowZerkalo.isInProcess) return false;
        if (windowDver.isInProcess) return false;
        //------------------------------
        return true;
    }
    //----------------------------------------------------------------------
    protected override bool IsThereOpenedWindows() {
        if (windowKniga.isShow) return true;
        if (windowTetrad.isShow) return true;
        if (windowZerkalo.isShow) return true;
        if (windowDver.isShow) return true;
        //------------------------------
        return false;
    }
	//----------------------------------------------------------------------
    public override bool CloseOpenedWindows() {
        // Closes at most one window, checked in a fixed order, and returns true so the caller
        // treats its click as used up by the closing.
        if (windowKniga.isShow) {
            HideKniga();
            return true;
        }
        if (windowTetrad.isShow) {
            HideTetrad();
            return true;
        }
        if (windowZerkalo.isShow) {
            HideZerkalo();
            return true;
        }
        if (windowDver.isShow) {
            HideDver();
            return true;
        }
        return false;
    }
	//----------------------------------------------------------------------
	public override void ClickBackButton() {
		if (!IsAllowOperation()) return;
		//------------------------------
		SwitchToScene("ww1");
	}
	//----------------------------------------------------------------------
	public override void ClickBackground() {
		if (!IsAllowOperation()) return;
		//------------------------------
        CloseOpenedWindows();
        // The result of CloseOpenedWindows is ignored here; a background click always also hides
        // the hint.
        hint.HideAnimated();
    }
    //----------------------------------------------------------------------
    public void ClickMiniGame() {
        // As with the other scene clicks, a click while a window is open only closes that window,
        // and a second click is needed to switch scenes.
        if (!IsAllowOperation()) return;
        //------------------------------
        if (CloseOpenedWindows()) return;
        //------------------------------
        SwitchToScene("MG1");
	}
	//----------------------------------------------------------------------
    public void ClickNaDoske() {
        if (!IsAllowOperation()) return;
        //------------------------------
        ShowHintCloseWindow("scene2_tapboard", null);
        // The hint shows on every tap, but the doska falls only once; later taps stop here.
        if (_isDoskaNaPole) return;
        //------------------------------
		_isDoskaNaPole = true;
        // doskaOver turns on at once while doskaNaMeste animates; the swap to doskaNaPolu waits
        // for AfterDoskaPosaet.
        doskaOver.SetActive(true);
        RotateMoveStepByStep doskaRotate = doskaNaMeste.GetComponent<RotateMoveStepByStep>();
        // The callback is set before StartCalculate so that the end of the animation triggers the
        // state refresh.
        doskaRotate.callBack = new RotateMoveStepByStep.CallBackMethod(AfterDoskaPosaet);
        doskaRotate.StartCalculate();
        audio.PlayOneShot(otpadaet_dostochka);
    }
    //------------------------------
    private void AfterDoskaPosaet() {
        UpdateSceneObjectStates();
    }
    //----------------------------------------------------------------------
    public void VzjalKrilja() {
        // The flag is saved before the item goes to the HUD; the Kniga window redraws right after
        // this call to hide the krilja.
        isKriljaNaKnige = false;
        SaveSceneStates();

        hudManager.AddPredmet("P_B2Wings___", "obj2_krilia");
    }
    //----------------------------------------------------------------------
    public void ClickEnterTheDoor() {
        if (!IsAllowOperation()) return;
        //------------------------------
        if (CloseOpenedWindows()) return;
        //------------------------------
		SceneFaderBlack.Instance.SwitchToScene("ww3", 100f, new Vector2(0f, 0f));        
	}
	//----------------------------------------------------------------------
	public void ClickKniga() {
        if (!IsAllowOperation()) return;
        //------------------------------
        if (CloseOpenedWindows()) return;
        //------------------------------
        windowKniga.ShowWindow();
    }
    //------------------------------
	private void HideKniga() {
        windowKniga.HideWindow();
    }
    //----------------------------------------------------------------------
    public void ClickTetrad() {
        if (!IsAllowOperation()) return;
        //------------------------------
        if (CloseOpenedWindows()) return;
        //------------------------------
        windowTetrad.ShowWindow();
    }
    //------------------------------
    private void HideTetrad() {
        windowTetrad.HideWindow();
    }
    //----------------------------------------------------------------------
    public void ClickZerkalo() {
        if (!IsAllowOperation()) return;
        //------------------------------
        if (CloseOpenedWindows()) return;
        //------------------------------
        windowZerkalo.ShowWindow();
	}
	//------------------------------
	private void HideZerkalo() {
        windowZerkalo.HideWindow();
	}
	//----------------------------------------------------------------------
    public void ZerkaloRazbit() {
        isZerkaloRazbita = true;
        SaveSceneStates();
    }
    //------------------------------
	public void VziatMolekul() {
        isMalekulaPresent = false;
        SaveSceneStates();

        // HideZerkalo is passed as the HUD callback, so the Zerkalo window closes once the item
        // has been added.
        hudManager.AddPredmet("P_B21Molekula4", "obj2_molekul",new PredmetAdder.CallBackMethod(HideZerkalo));
    }
    //----------------------------------------------------------------------
    public void ClickDver() {
        if (!IsAllowOperation()) return;

		if (CloseOpenedWindows()) return;
        //------------------------------
		windowDver.callBackAfterFadeAnimated = new SceneWindow.CallBackAfterFadeAnimatedType(AfterOpenCloseDver);
		windowDver.ShowWindow();
    }
    //------------------------------
    private void HideDver() {
        windowDver.HideWindow();
    }
    //------------------------------
    public void PutWinds() {
		isWingsNaDveri = true;
		SaveSceneStates();
    }
    //------------------------------
    public void PutStatuja() {
		isStatujaNaDveri = true;
		SaveSceneStates();
    }

	//----------------------------------------------------------------------
	private void AfterOpenCloseDver(bool isFaceStartToEnd) {
		// Only the closing fade matters: if both pieces are on the door when the window finishes
		// hiding, the angel sequence starts. After that the door is open and dverCollider is off,
		// so this does not repeat.
		if (isFaceStartToEnd) {
		} else {
			if (isStatujaNaDveri && isWingsNaDveri) {
				StartAnigelAnim();
			}
		}
	}
	//----------------------------------------------------------------------
	private void StartAnigelAnim() {
		// isCustomOperation is raised for the length of the Angel animation and lowered in
		// AfterAngelAnim; _isDverOtkrita is saved first, so the opened door persists even if the
		// scene is left before the animation ends.
		isCustomOperation = true;
		//------------------------------
		_isDverOtkrita = true;
		SaveSceneStates();
		//------------------------------
		GameObject obj = Instantiate(Resources.Load("Angel/Angel"), new Vector3(0f, 0f, -460f), Quaternion.identity) as GameObject;
		SetValueRecursively.SetAlpha(obj.transform, 0f, true);
		//------------------------------
		Angel angel = obj.GetComponent<Angel>();
		angel.callBack = new Angel.CallBackMethod(AfterAngelAnim);
	}
	//----------------------------------------------------------------------
	private void AfterAngelAnim() {
		// The open-door visuals are applied only now, after the animation, although the flag was
		// set when it started.
		isCustomOperation = false;
        //------------------------------
        UpdateSceneObjectStates();
    }
    //----------------------------------------------------------------------
}
