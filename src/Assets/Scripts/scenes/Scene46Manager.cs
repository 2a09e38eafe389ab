/*
 * Runs scene 46: it loads, saves and redraws the scene's progress flags, and handles clicks on
 * scene objects and on six detail windows. LoadSceneStates fills the flags from GSManager, or from
 * defaults when nothing is stored. UpdateSceneObjectStates turns the flags into active or inactive
 * GameObjects. Each pickup method clears its flag, saves and gives an inventory item. Animated
 * actions raise isCustomOperation, chain RotateMoveStepByStep or FrameAnimate callbacks, then
 * clear it and redraw. The window classes read the public flags and call back into the Vzi* and
 * Palci methods.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene46Manager : BaseSceneManager
{
	public GameObject azot;
	public GameObject azotCollider;

	/// <summary>
	/// Far curtains; once true, the closed-curtain object and its collider stay hidden.
	/// </summary>
	private bool isShtoriOpen;
	public RotateMoveStepByStep shtoriClose;
	public GameObject shtoriDalnieCollider;
	public AudioClip otkryvaem_shtory_F;

	public GameObject hOGCollider;
	public GameObject hogParticles;
	/// <summary>
	/// Not in the saved StateList; LoadSceneStates reads it from the global HOG case for scene 46,
	/// and ClickShtoriDalnie sets it.
	/// </summary>
	private bool isHogActive;

	public Scene46WindowKniga windowKniga;
	public GameObject kniga;

	public Scene46WindowManeta windowMoneta;
	public GameObject butulkaCollider;
	public GameObject butilkaWindowCollider;
	public RotateMoveStepByStep butulka;
	public FrameAnimate butulkaPadanie;
	public GameObject oskolki;
	public AudioClip klikaem_po_butylke;

	public Scene46WindowPalci windowPalci;
	private bool isShtoriBlijnieOpen;
	public RotateMoveStepByStep shtoriBlijnieOpen;
	public RotateMoveStepByStep shtoriBlijnieClose;
	public AudioClip otkryvaem_shtory_R;
	public RotateMoveStepByStep palciAnim;
	public GameObject palciKrishka;
	public GameObject palciPravilnie;
	/// <summary>
	/// Public so Scene46WindowPalci's chain through PalciKrishkaOpen and AfterFadeWindowPalci can
	/// use it; persisted like the others.
	/// </summary>
	[HideInInspector]
	public bool isPalciKrishkaOpen;

	public Scene46WindowRengen windowRengen;

	public Scene46WindowRichag windowRichag;
	/// <summary>
	/// Gates the lever window: while false, ClickRichagWindow switches to the MG15 scene instead.
	/// </summary>
	private bool isMG15Proiden;

	public RotateMoveStepByStep mgDverOpen;
	public RotateMoveStepByStep mgDverClose;

	public Scene46WindowTruba windowTruba;
	public GameObject truba;

	private bool isAzotPresent = true;
	[HideInInspector]
	public bool isBookPresent = true;
	[HideInInspector]
	public bool isTablekaPresent = true;
	[HideInInspector]
	public bool isButulkaCeli = true;
	[HideInInspector]
	public bool isMonetaButulkePresent = true;
	[HideInInspector]
	public bool isRengenPresent = true;
	[HideInInspector]
	public bool isRichagPresent = true;
	[HideInInspector]
	public bool isTrubaPresent = true;

	#region implemented abstract members of BaseSceneManager

	protected override void LoadSceneStates ()
	{
		// A null result means the scene has never been saved, so every flag takes its starting
		// value: items present, curtains and lid closed, MG15 not done.
		StateList sceneState = GSManager.Instance.GetSceneState(id);
		if (sceneState == null) {
			isTrubaPresent = true;
			isAzotPresent = true;
			isRengenPresent = true;
			isButulkaCeli = true;
			isMonetaButulkePresent = true;
			isMG15Proiden = false;
			isRichagPresent = true;
			isShtoriOpen = false;
			isShtoriBlijnieOpen = false;
			isPalciKrishkaOpen = false;
			isBookPresent = true;
			isTablekaPresent = true;
		} else {
			// Each key falls back to the same default as the null branch when missing, so a save
			// made before a key existed still loads; the key strings must match SaveSceneStates
			// exactly.
			if (!sceneState.TryGetBoolValue ("isTrubaPresent", out isTrubaPresent)) {
				isTrubaPresent = true;
				print ("isTrubaPresent state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isAzotPresent", out isAzotPresent)) {
				isAzotPresent = true;
				print ("isAzotPresent state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isRengenPresent", out isRengenPresent)) {
				isRengenPresent = true;
				print ("isRengenPresent state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isButulkaCeli", out isButulkaCeli)) {
				isButulkaCeli = true;
				print ("isButulkaCeli state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isMonetaButulkePresent", out isMonetaButulkePresent)) {
				isMonetaButulkePresent = true;
				print ("isMonetaButulkePresent state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isMG15Proiden", out isMG15Proiden)) {
				isMG15Proiden = false;
				print ("isMG15Proiden state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isRichagPresent", out isRichagPresent)) {
				isRichagPresent = true;
				print ("isRichagPresent state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isShtoriOpen", out isShtoriOpen)) {
				isShtoriOpen = false;
				print ("isShtoriOpen state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isShtoriBlijnieOpen", out isShtoriBlijnieOpen)) {
				isShtoriBlijnieOpen = false;
				print ("isShtoriBlijnieOpen state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isPalciKrishkaOpen", out isPalciKrishkaOpen)) {
				isPalciKrishkaOpen = false;
				print ("isPalciKrishkaOpen state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isBookPresent", out isBookPresent)) {
				isBookPresent = true;
				print ("isBookPresent state missing"); //debug
			}
			if (!sceneState.TryGetBoolValue ("isTablekaPresent", out isTablekaPresent)) {
				isTablekaPresent = true;
				print ("isTablekaPresent state missing"); //debug
			}
		}
		// Picks up an MG15 completion recorded globally (after returning from the MG15 scene) and
		// saves at once, so the local flag stays true even if the global one is not checked again.
		if (!isMG15Proiden && GSManager.Instance.GetMG15Done ()) {
			isMG15Proiden = true;
			SaveSceneStates ();
		}
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase (46);
	}

	protected override void Start ()
	{
		base.Start ();
		// Objects are synced to the loaded flags before SceneHideBlack runs, so the scene is not
		// shown in its default layout first.
		UpdateSceneObjectStates ();
		SceneHideBlack ();
	}

	protected override void AfterSceneFadeBlack ()
	{
		base.AfterSceneFadeBlack ();
		// Adds journal page 77 each time the fade to black finishes; the second argument is passed
		// through to hudManager unchanged.
		hudManager.AddJournalPage (77, true);
	}
	
	protected override void SaveSceneStates ()
	{
		// Builds a fresh list with all twelve persisted flags on every save, replacing the stored
		// state for this scene id; isHogActive is not included.
		StateList sceneState = new StateList();
		sceneState.Add ("isTrubaPresent", isTrubaPresent);
		sceneState.Add ("isAzotPresent", isAzotPresent);
		sceneState.Add ("isRengenPresent", isRengenPresent);
		sceneState.Add ("isButulkaCeli", isButulkaCeli);
		sceneState.Add ("isMonetaButulkePresent", isMonetaButulkePresent);
		sceneState.Add ("isMG15Proiden", isMG15Proiden);
		sceneState.Add ("isRichagPresent", isRichagPresent);
		sceneState.Add ("isShtoriOpen", isShtoriOpen);
		sceneState.Add ("isShtoriBlijnieOpen", isShtoriBlijnieOpen);
		sceneState.Add ("isPalciKrishkaOpen", isPalciKrishkaOpen);
		sceneState.Add ("isBookPresent", isBookPresent);
		sceneState.Add ("isTablekaPresent", isTablekaPresent);
		GSManager.Instance.SetSceneState (id, sceneState);
	}

	/// <summary>
	/// Some flags (tablet, coin, X-ray, lever) are not drawn here; the detail windows read them
	/// when they draw their own contents.
	/// </summary>
	public override void UpdateSceneObjectStates()
	{
		if (isTrubaPresent) {
			truba.SetActive(true);
		} else {
			truba.SetActive(false);
		}

		if (isAzotPresent) {
			azot.SetActive(true);
			azotCollider.SetActive(true);
		} else {
			azot.SetActive(false);
			azotCollider.SetActive(false);
		}

		// An intact bottle shows the bottle and its click collider; a broken one shows the shards
		// and enables the window collider instead.
		if (isButulkaCeli) {
			butulka.gameObject.SetActive(true);
			oskolki.SetActive(false);
			butulkaCollider.SetActive(true);
			butilkaWindowCollider.SetActive(false);
		} else {
			butulka.gameObject.SetActive(false);
			oskolki.SetActive(true);
			butulkaCollider.SetActive(false);
			butilkaWindowCollider.SetActive(true);
		}

		if (isMG15Proiden) {
			mgDverClose.gameObject.SetActive(false);
			mgDverOpen.gameObject.SetActive(true);
		} else {
			mgDverClose.gameObject.SetActive(true);
			mgDverOpen.gameObject.SetActive(false);
		}

		if (isShtoriOpen) {
			shtoriClose.gameObject.SetActive(false);
			shtoriDalnieCollider.SetActive(false);
		} else {
			shtoriClose.gameObject.SetActive(true);
			shtoriDalnieCollider.SetActive(true);
		}

		// With the near curtains open and the lid still shut, the closed lid is shown and the
		// correct-fingers object hidden; once the lid is open, neither object is touched here, so
		// they keep the state the finger animation left.
		if (isShtoriBlijnieOpen) {
			shtoriBlijnieClose.gameObject.SetActive (false);
			shtoriBlijnieOpen.gameObject.SetActive(true);
			if (!isPalciKrishkaOpen) {
				palciKrishka.SetActive(true);
				palciPravilnie.SetActive(false);
			}
		} else {
			shtoriBlijnieClose.gameObject.SetActive (true);
			shtoriBlijnieOpen.gameObject.SetActive(false);
		}

		if (isBookPresent) {
			kniga.SetActive(true);
		} else {
			kniga.SetActive(false);
		}

		// isHogActive is set by LoadSceneStates or ClickShtoriDalnie and decides whether the HOG
		// entry collider and particles show.
		if (isHogActive) {
			hOGCollider.SetActive(true);
			hogParticles.SetActive (true);
		} else {
			hOGCollider.SetActive(false);
			hogParticles.SetActive (false);
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		// Saving on destroy keeps progress when the scene unloads by any route, not only through
		// the pickup methods.
		SaveSceneStates ();
	}

	public override bool IsAllowOperation()
	{
		// Input is refused while any of the six windows reports isInProcess, on top of the base
		// class checks.
		if (!base.IsAllowOperation()) return false;
		if (windowKniga.isInProcess) return false;
		if (windowMoneta.isInProcess) return false;
		if (windowPalci.isInProcess) return false;
		if (windowRengen.isInProcess) return false;
		if (windowRichag.isInProcess) return false;
		if (windowTruba.isInProcess) return false;
		return true;
	}

	protected override bool IsThereOpenedWindows ()
	{
		if (windowKniga.isShow) return true;
		if (windowMoneta.isShow) return true;
		if (windowPalci.isShow) return true;
		if (windowRengen.isShow) return true;
		if (windowRichag.isShow) return true;
		if (windowTruba.isShow) return true;
		
		return false;
	}

	/// <summary>
	/// Closes only the first open window in this fixed order and returns true, so the calling click
	/// handler stops there. A click with a window open only closes it. The Hide* methods have their
	/// own IsAllowOperation guard and may do nothing, but true is still returned.
	/// </summary>
	public override bool CloseOpenedWindows ()
	{
		if (windowKniga.isShow) {
			HideKnigaWindow();
			return true;
		}

		if (windowMoneta.isShow) {
			HideMonetaWindow();
			return true;
		}

		if (windowPalci.isShow) {
			HidePalciWindow();
			return true;
		}

		if (windowRengen.isShow) {
			HideRengenWindow();
			return true;
		}

		if (windowRichag.isShow) {
			HideRichagWindow();
			return true;
		}

		if (windowTruba.isShow) {
			HideTrubaWindow();
			return true;
		}

		return false;
	}

	public override void ClickBackButton ()
	{
		if (!IsAllowOperation()) return;
		// Back goes to scene "ww44".
		SwitchToScene ("ww44");
	}

	public override void ClickBackground ()
	{
		base.ClickBackground ();
	}

	public override void ClickMorf ()
	{
		// Only the guard runs; this scene has no further morph action.
		if (!IsAllowOperation()) return;
	}

	#endregion

	public void ClickAzot()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows ()) return;

		// The flag is cleared and saved before the item is added, so the nitrogen pickup cannot be
		// repeated after a reload.
		isAzotPresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B48Azot", "obj46_abot");
		UpdateSceneObjectStates ();
	}

	public void ClickShtoriDalnie()
	{
		// Raised for the curtain animation and cleared in AfterShtoriOpen.
		isCustomOperation = true;

		// Opening the far curtains activates HOG case 1 for scene 46 and shows the HOG entry after
		// the redraw.
		GSManager.Instance.SetHOGCaseActive (46, 1);
		isHogActive = true;

		isShtoriOpen = true;
		// Saved before the animation, so leaving the scene mid-animation still restores the
		// curtains as open; the collider is hidden at once so the click cannot start a second run.
		SaveSceneStates ();
		shtoriDalnieCollider.SetActive (false);


		audio.PlayOneShot (otkryvaem_shtory_F);

		// The callback must be set before StartCalculate, since the animation calls
		// AfterShtoriOpen when it finishes.
		shtoriClose.callBack = AfterShtoriOpen;
		shtoriClose.StartCalculate ();
	}

	private void AfterShtoriOpen()
	{
		isCustomOperation = false;
		// Redraw with isShtoriOpen true hides shtoriClose and its collider, ending the sequence.
		UpdateSceneObjectStates ();
	}

	public void ClickHOG()
	{
		if (!IsAllowOperation()) return;
		SwitchToScene ("HOG46");
	}

	public void ClickKnigaWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows ()) return;
		windowKniga.ShowWindow ();
	}

	private void HideKnigaWindow()
	{
		if (!IsAllowOperation()) return;
		windowKniga.HideWindow ();
	}

	public void VziatTabletka()
	{
		isTablekaPresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B43Spirt", "obj46_spirt");
	}

	public void VziatBook()
	{
		isBookPresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B47KnigaScorp", "obj46_kniga");
	}

	#region butulka

	/// <summary>
	/// The bottle is marked broken and saved first. Then its move animation runs and chains into
	/// the fall frame animation. The final redraw swaps the bottle for the shards.
	/// </summary>
	public void ClickButilka()
	{
		isCustomOperation = true;
		isButulkaCeli = false;
		SaveSceneStates ();
		audio.PlayOneShot (klikaem_po_butylke);
		// Forces the bottle active so the move animation plays even if the object had been hidden.
		butulka.gameObject.SetActive (true);
		butulka.callBack = AfterButulkaNaStoleAnim;
		butulka.StartCalculate ();
	}

	private void AfterButulkaNaStoleAnim()
	{
		// Second stage of the bottle chain, started from the first animation's callback.
		butulkaPadanie.callBack = AfterButilkaPadanieAnim;
		butulkaPadanie.StartAnimate ();
	}

	private void AfterButilkaPadanieAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates ();
	}

	#endregion

	#region moneta

	public void ClickMonetaWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows ()) return;
		windowMoneta.ShowWindow ();
	}

	private void HideMonetaWindow()
	{
		if (!IsAllowOperation()) return;
		windowMoneta.HideWindow ();
	}

	public void VziatMonetaButilka()
	{
		isMonetaButulkePresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B46Moneta5", "obj46_moneta");
	}

	#endregion

	#region palci

	/// <summary>
	/// Marks the near curtains open and saves before animating. The open-curtain object starts at
	/// alpha 0 and the open and close animations start together, so both play at the same time.
	/// </summary>
	private void StartBlijnieShtoriAnim()
	{
		isCustomOperation = true;
		isShtoriBlijnieOpen = true;
		SaveSceneStates ();
		audio.PlayOneShot (otkryvaem_shtory_R);
		// The lid is shown here because UpdateSceneObjectStates runs only after the animation.
		palciKrishka.SetActive (true);
		SetValueRecursively.SetAlpha(shtoriBlijnieOpen.transform, 0f, true);

		shtoriBlijnieOpen.callBack = AfterShtoriBlijnieAnim;
		shtoriBlijnieOpen.gameObject.SetActive(true);
		shtoriBlijnieOpen.StartCalculate ();
		shtoriBlijnieClose.StartCalculate ();
	}

	private void AfterShtoriBlijnieAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates ();
	}

	/// <summary>
	/// Three outcomes. Closed curtains play the opening animation. Open curtains with the lid still
	/// shut open the finger puzzle. Once the lid is open, the click opens the book window.
	/// </summary>
	public void ClickPalciWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows ()) return;

		if (isShtoriBlijnieOpen) {
			if (isPalciKrishkaOpen) {
				ClickKnigaWindow ();
			} else {
				// The fade callback is re-registered on every show so AfterFadeWindowPalci can
				// play the finger animation after the puzzle is solved.
				windowPalci.callBackAfterFadeAnimated = AfterFadeWindowPalci;
				windowPalci.ShowWindow ();
			}
		} else {
			StartBlijnieShtoriAnim ();
		}
	}

	private void HidePalciWindow()
	{
		if (!IsAllowOperation()) return;
		windowPalci.HideWindow ();
	}

	/// <summary>
	/// Called by Scene46WindowPalci on a correct combination; only sets and saves the flag, and the
	/// animation follows in AfterFadeWindowPalci.
	/// </summary>
	public void PalciKrishkaOpen()
	{
		isPalciKrishkaOpen = true;
		SaveSceneStates ();
	}

	/// <summary>
	/// Runs after each fade of the finger window and ignores the direction; the animation starts
	/// only once the lid flag is true, for example after the solved puzzle hides the window.
	/// </summary>
	private void AfterFadeWindowPalci(bool isFadeStartToEnd)
	{
		if (isPalciKrishkaOpen) {
			isCustomOperation = true;
			palciAnim.gameObject.SetActive (true);
			palciAnim.callBack = AfterPalciAnim;
			palciAnim.StartCalculate ();
		}
	}

	private void AfterPalciAnim()
	{
		isCustomOperation = false;
		// Redraw after the animation; with the lid open, the lid objects are left as the animation
		// set them.
		UpdateSceneObjectStates ();
	}

	#endregion

	#region rengen

	public void ClickRengenWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows ()) return;
		windowRengen.ShowWindow ();
	}

	private void HideRengenWindow()
	{
		if (!IsAllowOperation()) return;
		windowRengen.HideWindow ();
	}

	public void VziatRengen()
	{
		isRengenPresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B45Snimok", "obj46_rengen");
	}


	#endregion

	#region richag

	public void ClickRichagWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows ()) return;
		// The lever window opens only after MG15 is done; otherwise the click leaves for the MG15
		// scene, and LoadSceneStates picks up the result on return.
		if (isMG15Proiden) {
			windowRichag.ShowWindow ();
		} else {
			SwitchToScene("MG15");
		}
	}

	private void HideRichagWindow()
	{
		if (!IsAllowOperation()) return;
		windowRichag.HideWindow ();
	}

	public void VziatRichag()
	{
		isRichagPresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B50RichagKrest", "obj46_richag");
	}

	#endregion

	#region truba

	public void ClickTrubaWindow()
	{
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows ()) return;
		windowTruba.ShowWindow ();
	}

	private void HideTrubaWindow()
	{
		if (!IsAllowOperation()) return;
		windowTruba.HideWindow ();
	}

	/// <summary>
	/// Only clears and saves the pipe flag; the next UpdateSceneObjectStates hides the pipe.
	/// </summary>
	public void TrubaUpal()
	{
		isTrubaPresent = false;
		SaveSceneStates ();
	}

	/// <summary>
	/// Only gives the inventory item; the pipe flag is not changed here.
	/// </summary>
	public void VziatTruba()
	{
		hudManager.AddPredmet ("P_B44Truba", "obj46_truba");
	}

	#endregion
}
