/*
 * Runs one game scene by keeping a set of bool flags for its puzzles, storing them through
 * GSManager under the scene id, and turning scene objects on or off to match. LoadSceneStates
 * reads the flags and gives any missing key a default. Start draws the flags with
 * UpdateSceneObjectStates, each change saves the whole set at once, and OnDestroy saves a last
 * time. The close-up puzzles live in windowButilka, windowDver and windowLesnica. The two windows
 * shown here read the flags directly and call public setters such as ButilkaRazbit or
 * SerdceNaDvere. IsAllowOperation refuses clicks while any window reports isInProcess.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene34Manager : BaseSceneManager
{
	/// <summary>
	/// Once LoadSceneStates runs, it overwrites every flag from saved state or from a default, so
	/// these initializers are not what the scene starts with.
	/// </summary>
	[HideInInspector]
	public bool isListiaNaMeshokPresent = true;
	public RotateMoveStepByStep listiaNadMeshkom;
	[HideInInspector]
	public bool isMeshokPresent;
	public GameObject meshok;
	public GameObject meshokCollider;
	/// <summary>
	/// Plays when P_B34Grabli is dropped. Its callBack, AfterGrablinAnim, ends the custom
	/// operation.
	/// </summary>
	public RotateMoveStepByStep grablin;
	/// <summary>
	/// Active only while isListiaNaMeshokPresent is true, as set in UpdateSceneObjectStates.
	/// </summary>
	public GameObject grablinDragHandler;
	public AudioClip grablyami_sgrebaem_listya;
	public Scene34WindowButilka windowButilka;
	[HideInInspector]
	public bool isButilkaCelaya = true;
	public GameObject butilkaNaVode;
	public GameObject razbitayaButilka;
	[HideInInspector]
	public bool isSerdceNaPoly = true;
	public Scene34WindowDver windowDver;
	/// <summary>
	/// Private, unlike the other flags. Only LoadSceneStates sets it, either from saved state or
	/// when GetMG10Done reports true.
	/// </summary>
	private bool isDverOtkrit;
	public GameObject otkritayaDver;

	/// <summary>
	/// Starts true. OtkrivatZamok clears it once both wines in the door window are poured. While it
	/// is true and the door is shut, chasha is shown.
	/// </summary>
	[HideInInspector]
	public bool isAllChashiPresent = true;
	[HideInInspector]
	public bool isRightChashaPresent;
	[HideInInspector]
	public bool isVino1Present;
	[HideInInspector]
	public bool isVino2Present;
	[HideInInspector]
	public bool isSerdceNaDverePresent;
	[HideInInspector]
	public bool isAngelNaDverePresent;
	public GameObject chasha;

	public Scene34WindowLesnica windowLesnica;

	[HideInInspector]
	public bool isListiaNaLesnice = true;
	[HideInInspector]
	public bool isLesnicaPresent = true;
	public GameObject listia;
	public GameObject lesnica;
	public GameObject lesnicaCollider;

	/// <summary>
	/// With no saved state (null), every flag takes its starting value. Otherwise each key is read
	/// on its own, and a missing key falls back to that same starting value and prints a log line.
	/// </summary>
	protected override void LoadSceneStates ()
	{
		StateList sceneState = GSManager.Instance.GetSceneState (id);
		LoadSceneStatesForMorf (sceneState);
		if (sceneState == null) {
			isListiaNaLesnice = true;
			isLesnicaPresent = true;

			isListiaNaMeshokPresent = true;
			isMeshokPresent = true;

			isButilkaCelaya = true;
			isSerdceNaPoly = true;

			isDverOtkrit = false;
			isAllChashiPresent = true;
			isRightChashaPresent = false;
			isVino1Present = false;
			isVino2Present = false;
			isSerdceNaDverePresent = false;
			isAngelNaDverePresent = false;
		} else {
			if (!sceneState.TryGetBoolValue ("isListiaNaLesnice", out isListiaNaLesnice)) {
				isListiaNaLesnice = true;
				print ("isListiaNaLesnice state missing");
			}
			if (!sceneState.TryGetBoolValue ("isLesnicaPresent", out isLesnicaPresent)) {
				isLesnicaPresent = true;
				print ("isLesnicaPresent state missing");
			}

			if (!sceneState.TryGetBoolValue ("isListiaNaMeshokPresent", out isListiaNaMeshokPresent)) {
				isListiaNaMeshokPresent = true;
				print ("isListiaNaMeshokPresent state missing");
			}
			if (!sceneState.TryGetBoolValue ("isMeshokPresent", out isMeshokPresent)) {
				isMeshokPresent = true;
				print ("isMeshokPresent state missing");
			}

			if (!sceneState.TryGetBoolValue ("isButilkaCelaya", out isButilkaCelaya)) {
				isButilkaCelaya = true;
				print ("isButilkaCelaya state missing");
			}
			if (!sceneState.TryGetBoolValue ("isSerdceNaPoly", out isSerdceNaPoly)) {
				isSerdceNaPoly = true;
				print ("isSerdceNaPoly state missing");
			}

			if (!sceneState.TryGetBoolValue ("isDverOtkrit", out isDverOtkrit)) {
				isDverOtkrit = false;
				print ("isDverOtkrit state missing");
			}
			if (!sceneState.TryGetBoolValue ("isAllChashiPresent", out isAllChashiPresent)) {
				isAllChashiPresent = true;
				print ("isAllChashiPresent state missing");
			}
			if (!sceneState.TryGetBoolValue ("isRightChashaPresent", out isRightChashaPresent)) {
				isRightChashaPresent = false;
				print ("isRightChashaPresent state missing");
			}
			if (!sceneState.TryGetBoolValue ("isVino1Present", out isVino1Present)) {
				isVino1Present = false;
				print ("isVino1Present state missing");
			}
			if (!sceneState.TryGetBoolValue ("isVino2Present", out isVino2Present)) {
				isVino2Present = false;
				print ("isVino2Present state missing");
			}
			if (!sceneState.TryGetBoolValue ("isSerdceNaDverePresent", out isSerdceNaDverePresent)) {
				isSerdceNaDverePresent = false;
				print ("isSerdceNaDverePresent state missing");
			}
			if (!sceneState.TryGetBoolValue ("isAngelNaDverePresent", out isAngelNaDverePresent)) {
				isAngelNaDverePresent = false;
				print ("isAngelNaDverePresent state missing");
			}
		}
		// Once GetMG10Done is true, the first load that finds the door shut opens it, saves, and
		// opens the ww35 map level. Because the saved flag is then true, this branch does not
		// repeat.
		if (!isDverOtkrit && GSManager.Instance.GetMG10Done()) {
			isDverOtkrit = true;
			SaveSceneStates();
			hudManager.OpenMapLevel ("ww35");
		}
	}

	/// <summary>
	/// Draws objects from the loaded flags after base.Start and before SceneHideBlack.
	/// </summary>
	protected override void Start ()
	{
		base.Start ();
		UpdateSceneObjectStates ();
		SceneHideBlack ();
	}

	/// <summary>
	/// Builds a fresh StateList holding every flag, including the base isMorfTaken and
	/// isMorfVisible. Key strings must match the ones read in LoadSceneStates, or the value resets
	/// to its default on the next load.
	/// </summary>
	protected override void SaveSceneStates ()
	{
		StateList sceneState = new StateList ();
		sceneState.Add ("isMorfTaken", isMorfTaken);
		sceneState.Add ("isMorfVisible", isMorfVisible);
		sceneState.Add ("isListiaNaLesnice", isListiaNaLesnice);
		sceneState.Add ("isLesnicaPresent", isLesnicaPresent);
		sceneState.Add ("isListiaNaMeshokPresent", isListiaNaMeshokPresent);
		sceneState.Add ("isMeshokPresent", isMeshokPresent);
		sceneState.Add ("isButilkaCelaya", isButilkaCelaya);
		sceneState.Add ("isSerdceNaPoly", isSerdceNaPoly);
		sceneState.Add ("isDverOtkrit", isDverOtkrit);
		sceneState.Add ("isAllChashiPresent", isAllChashiPresent);
		sceneState.Add ("isRightChashaPresent", isRightChashaPresent);
		sceneState.Add ("isVino1Present", isVino1Present);
		sceneState.Add ("isVino2Present", isVino2Present);
		sceneState.Add ("isSerdceNaDverePresent", isSerdceNaDverePresent);
		sceneState.Add ("isAngelNaDverePresent", isAngelNaDverePresent);
		GSManager.Instance.SetSceneState (id, sceneState);
	}

	/// <summary>
	/// Only derives each object's active state from the flags and changes no flag, so it can be
	/// called at any time; both windows call it at the end of each redraw.
	/// </summary>
	public override void UpdateSceneObjectStates ()
	{
		base.UpdateSceneObjectStates ();
		
		if (isListiaNaLesnice) {
			listia.SetActive (true);
		} else {
			listia.SetActive (false);
		}

		if (isLesnicaPresent) {
			lesnica.SetActive (true);
			lesnicaCollider.SetActive (true);
		} else {
			lesnica.SetActive (false);
			lesnicaCollider.SetActive (false);
		}

		// The meshok area has three stages. With leaves present, listiaNadMeshkom and
		// grablinDragHandler are shown and meshok is hidden. With leaves raked and meshok still
		// there, meshok and its collider show. With meshok taken, everything here is hidden.
		if (isListiaNaMeshokPresent) {
			listiaNadMeshkom.gameObject.SetActive (true);
			meshok.SetActive (false);
			grablinDragHandler.SetActive (true);
			meshokCollider.SetActive (false);
		} else {
			grablinDragHandler.SetActive (false);
			listiaNadMeshkom.gameObject.SetActive (false);
			if (isMeshokPresent) {
				meshok.SetActive (true);
				meshokCollider.SetActive (true);
			} else {
				meshok.SetActive (false);
				meshokCollider.SetActive (false);
			}
		}

		if (isButilkaCelaya) {
			butilkaNaVode.SetActive (true);
			razbitayaButilka.SetActive (false);
		} else {
			butilkaNaVode.SetActive (false);
			razbitayaButilka.SetActive (true);
		}
		
		// An open door hides chasha whatever isAllChashiPresent says. With the door shut, chasha
		// shows until OtkrivatZamok clears that flag.
		if (isDverOtkrit) {
			otkritayaDver.SetActive (true);
			chasha.SetActive (false);
		} else {
			otkritayaDver.SetActive (false);
			if (isAllChashiPresent) {
				chasha.SetActive (true);
			} else {
				chasha.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Saves once more on teardown, after the base OnDestroy.
	/// </summary>
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		SaveSceneStates ();
	}

	/// <summary>
	/// Returns false if the base refuses or if any of the three windows reports isInProcess.
	/// </summary>
	public override bool IsAllowOperation ()
	{
		if (!base.IsAllowOperation ())
			return false;
		if (windowButilka.isInProcess)
			return false;
		if (windowDver.isInProcess)
			return false;
		if (windowLesnica.isInProcess)
			return false;
		return true;
	}

	protected override bool IsThereOpenedWindows ()
	{
		if (windowButilka.isShow)
			return true;
		if (windowDver.isShow)
			return true;
		if (windowLesnica.isShow)
			return true;
		return false;
	}

	/// <summary>
	/// Closes only the first shown window, checked in the order windowButilka, windowDver,
	/// windowLesnica, and returns true. The Click methods return early on true, so a click made
	/// while a window is open only closes it.
	/// </summary>
	public override bool CloseOpenedWindows ()
	{
		if (windowButilka.isShow) {
			HideButilkaWindow ();
			return true;
		}
		if (windowDver.isShow) {
			HideDverWindow ();
			return true;
		}
		if (windowLesnica.isShow) {
			HideLesnicaWindow ();
			return true;
		}
		return false;
	}

	public override void ClickBackButton ()
	{
		if (!IsAllowOperation ())
			return;
		SwitchToScene ("ww31");
	}

	public override void ClickBackground ()
	{
		base.ClickBackground ();
	}

	/// <summary>
	/// Handles only P_B34Grabli here and sends every other name to the base. If IsAllowDragPredmet
	/// refuses, the result is false for every name.
	/// </summary>
	public override bool DragPredmetAndRemove (string name)
	{
		if (!IsAllowDragPredmet ())
			return false;
		if (name == "P_B34Grabli") {
			StartListiaNadMeshkomAnim ();
			return true;
		}
		return base.DragPredmetAndRemove (name);
	}
	
	/// <summary>
	/// Clears the flag and saves before animating, so leaving mid-animation keeps the result.
	/// meshok shows at once, but the full redraw waits for grablin's callback. listiaNadMeshkom has
	/// no callback here, so isCustomOperation stays true until grablin alone finishes.
	/// </summary>
	private void StartListiaNadMeshkomAnim ()
	{
		isCustomOperation = true;
		isListiaNaMeshokPresent = false;
		SaveSceneStates();
		meshok.SetActive (true);
		grablin.gameObject.SetActive(true);
		grablin.callBack = AfterGrablinAnim;
		grablin.StartCalculate();
		listiaNadMeshkom.StartCalculate();
		audio.PlayOneShot(grablyami_sgrebaem_listya);
	}
	
	private void AfterGrablinAnim ()
	{
		UpdateSceneObjectStates ();
		isCustomOperation = false;
	}

	/// <summary>
	/// Adds P_B33Meshochek and hides meshok on redraw. meshokCollider is active only while the
	/// leaves are gone and isMeshokPresent is true, so the click cannot repeat.
	/// </summary>
	public void ClickMeshok ()
	{
		if (!IsAllowOperation ())
			return;
		if (CloseOpenedWindows ())
			return;
		isMeshokPresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B33Meshochek", "obj34_meshochek");
		UpdateSceneObjectStates ();
	}

	public void ClickButilkaWindow ()
	{
		if (!IsAllowOperation ())
			return;
		if (CloseOpenedWindows ())
			return;
		windowButilka.ShowWindow ();
	}

	void HideButilkaWindow ()
	{
		if (!IsAllowOperation ())
			return;
		windowButilka.HideWindow ();
	}

	/// <summary>
	/// Called from windowButilka's ClickButilka. It only flips the flag and saves; the window
	/// redraws after its animation.
	/// </summary>
	public void ButilkaRazbit ()
	{
		isButilkaCelaya = false;
		SaveSceneStates ();
	}
	
	/// <summary>
	/// Called from windowButilka's ClickSerdce. The P_B34Serdechko item added here is one that
	/// windowDver accepts in StartSerdceAnim.
	/// </summary>
	public void VziatSerdce ()
	{
		isSerdceNaPoly = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B34Serdechko", "obj34_serdechko");
	}

	/// <summary>
	/// Has three outcomes. An open door goes to ww35. Both serdce and angel placed goes straight to
	/// MG10. Otherwise the door window opens with AfterDverWindowFade registered.
	/// </summary>
	public void ClickDverWindow ()
	{
		if (!IsAllowOperation ())
			return;
		if (CloseOpenedWindows ())
			return;
		if (isDverOtkrit) {
			SwitchToScene ("ww35");
		} else if (isSerdceNaDverePresent && isAngelNaDverePresent) {
			SwitchToScene ("MG10");
		} else {
			windowDver.callBackAfterFadeAnimated = AfterDverWindowFade;
			windowDver.ShowWindow ();
		}
	}
	
	void HideDverWindow ()
	{
		if (!IsAllowOperation ())
			return;
		windowDver.HideWindow ();
	}

	/// <summary>
	/// Runs when windowDver reports a finished fade through callBackAfterFadeAnimated. Once both
	/// the angel and serdce flags are set, it switches to MG10.
	/// </summary>
	void AfterDverWindowFade (bool a)
	{
		if (isAngelNaDverePresent && isSerdceNaDverePresent) {
			SwitchToScene ("MG10");
		}
	}

	/// <summary>
	/// NalivalBeloeVino through AngelNaDvere are windowDver's setters. Each sets one flag and saves
	/// at once, and the window does the redraw.
	/// </summary>
	public void NalivalBeloeVino ()
	{
		isVino1Present = true;
		SaveSceneStates ();
	}
	
	public void NalivalKrasnoeVino ()
	{
		isVino2Present = true;
		SaveSceneStates ();
	}
	
	public void ChashaNameste ()
	{
		isRightChashaPresent = true;
		SaveSceneStates ();
	}
	
	public void OtkrivatZamok ()
	{
		isAllChashiPresent = false;
		SaveSceneStates ();
	}
	
	public void SerdceNaDvere ()
	{
		isSerdceNaDverePresent = true;
		SaveSceneStates ();
	}
	
	public void AngelNaDvere ()
	{
		isAngelNaDverePresent = true;
		SaveSceneStates ();
	}

	public void ClickLesnicaWindow ()
	{
		if (!IsAllowOperation ())
			return;
		if (CloseOpenedWindows ())
			return;
		windowLesnica.ShowWindow ();
	}
	
	void HideLesnicaWindow ()
	{
		if (!IsAllowOperation ())
			return;
		windowLesnica.HideWindow ();
	}
	
	/// <summary>
	/// UdalilListionIzLesnic and VziatLesnica are public setters for isListiaNaLesnice and
	/// isLesnicaPresent. Once VziatLesnica clears isLesnicaPresent, the next
	/// UpdateSceneObjectStates hides lesnica and its collider.
	/// </summary>
	public void UdalilListionIzLesnic ()
	{
		isListiaNaLesnice = false;
		SaveSceneStates();
	}
	
	public void VziatLesnica ()
	{
		isLesnicaPresent = false;
		SaveSceneStates ();
		hudManager.AddPredmet ("P_B31Stremyanka", "obj34_lesnica");
	}
}
