/*
 * Runs a find-the-items mini game that only opens once the kartina has been dragged in. Before
 * that, only the kartina drag handler and the left button group are shown; afterwards the fifteen
 * colliders become clickable. The found flags and isMGDone are saved to GSManager under the mini
 * game id, while the kartina flag has its own scene-11 accessors. Each click marks an index found,
 * saves, refreshes the scene and plays that item's overs animation, whose callback finishes the
 * game and returns to ww11 once all fifteen are found.
 */
using UnityEngine;

public class MG3Manager : BaseMGManager {
	public SpriteSheet krestik;

	private bool isKartinaNameste = false;
	public GameObject kartinaDragHandler;
	public GameObject kartina;
	public AudioClip veshaem_kartinu;

	private bool isMGDone = false;

	public GameObject[] buttons;

	public GameObject leftButtonsGroup;
	public GameObject rightButtonsGroup;

	public RotateMoveStepByStep[] overs;
	public GameObject[] colliders;

	/// <summary>
	/// colliders, overs and buttons must each hold at least 15 elements, since every loop here
	/// indexes 0 to 14.
	/// </summary>
	private bool[] isFounded = new bool[15];

	public AudioClip klikaem_po_odinakovym;
	public AudioClip krestikAudio;

	protected override void LoadSceneStates() {
		var states = GSManager.Instance.GetMGState(id);
		
		// The kartina flag is read from its own accessor, so it is loaded even when no state list
		// exists for this id.
		isKartinaNameste = GSManager.Instance.GetMG3ForScene11KortinaNameste();

		if (states == null) {
			
			for (int i = 0; i < 15; i++) {
				isFounded [i] = false;
			}

			isMGDone = false;
		} else {
			for (int i = 0; i < 15; i++) {
				// A missing key loads as not found, so a partial save resumes with those items
				// still to find.
				if (!states.TryGetBoolValue ("isFounded_" + i, out isFounded [i])) {
					isFounded [i] = false;
					print ("isFounded_" + i + " state missing");
				}
			}

			if (!states.TryGetBoolValue ("isMGDone", out isMGDone)) {
				isMGDone = false;
				print ("isMGDone state missing");
			}
		}
		
	}
	
	protected override void Start() {
		base.Start();
		
		// The hint is offered before the kartina is hung, and skip only after.
		if(isKartinaNameste) {
			hudManager.SetVisibleSkip();
		} else {
			hudManager.SetVisibleHint();
		}

		UpdateSceneObjectStates();

		SceneHideBlack();
	}

	protected override void AfterSceneFadeBlack() {
		base.AfterSceneFadeBlack();
		
		if(isKartinaNameste) {
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
	}
	
	protected override void SaveSceneStates() {
		var states = new StateList();
		
		for(int i = 0; i < 15; i ++) {
			states.Add ("isFounded_" + i, isFounded[i]);
		}
		
		states.Add("isMGDone", isMGDone);
		
		GSManager.Instance.SetMGState(id, states);

		if(isKartinaNameste) {
			GSManager.Instance.SetMG3ForScene11KortinaNameste();
		}

	}

	public override void ClickBackButton () {
		SwitchToScene ("ww11");
	}

	public override void ClickBackground () {
	}
	
	public override bool DragPredmetAndRemove(string name) {
		
		if(name == "P_B11Kartina") {
			KartinaVstavlena();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Makes three passes over the kartina flag: the kartina against its drag handler, colliders
	/// and overs per found flag, then the button strip.
	/// </summary>
	protected override void UpdateSceneObjectStates () {
		if (isKartinaNameste) {
			kartina.SetActive (true);
			kartinaDragHandler.SetActive (false);
		} else {
			kartina.SetActive (false);
			kartinaDragHandler.SetActive (true);
		}

		if (isKartinaNameste) {
			for (int i = 0; i < 15; i++) {
				// A found item loses its collider so it cannot be clicked again, and its overs
				// object stays shown.
				if (isFounded [i]) {
					colliders [i].SetActive (false);
					overs [i].gameObject.SetActive (true);
				} else {
					colliders [i].SetActive (true);
					overs [i].gameObject.SetActive (false);
				}
			}
		} else {
			for (int i = 0; i < 15; i++) {
				colliders [i].SetActive (false);
				overs [i].gameObject.SetActive (false);
			}
		}

		if(isKartinaNameste) {
			// Buttons are hidden by count, not by index: with 4 found, buttons 0 to 3 hide and 4
			// to 14 stay, whichever items were found.
			var count = GetFoundedCount();
			for (int i = 0; i < 15; i++) {
				if(i < count) {
					buttons[i].SetActive(false);
				} else {
					buttons[i].SetActive(true);
				}
			}

			leftButtonsGroup.SetActive(false);
			rightButtonsGroup.SetActive(false);
		} else {
			for(int i = 0; i < 15; i++) {
				buttons[i].SetActive(false);
			}

			leftButtonsGroup.SetActive(true);
			rightButtonsGroup.SetActive(false);
		}
	}

	void Update() {
	}
	
	/// <summary>
	/// Runs when P_B11Kartina is dropped. It persists the flag, switches the HUD to mini game mode
	/// with skip, and reveals the colliders.
	/// </summary>
	private void KartinaVstavlena () {
		isKartinaNameste = true;
		SaveSceneStates();
		hudManager.SwitchToModeMG(GetPanelStrings());
		hudManager.SetVisibleSkip();
		UpdateSceneObjectStates();
		audio.PlayOneShot(veshaem_kartinu);
	}

	public void PlayKrestik () {
		audio.PlayOneShot (krestikAudio);
	}

	private int GetFoundedCount() {
		int count = 0;
		foreach(bool b in isFounded) {
			if(b) {
				count ++;
			}
		}
		return count;
	}

	public void ClickObject (int index) {
		isFounded [index] = true;
		SaveSceneStates();

		// Alpha is zeroed before UpdateSceneObjectStates activates the overs object, so the object
		// appears at zero alpha when its animation starts.
		SetValueRecursively.SetAlpha (overs[index].transform, 0.0f, true);

		UpdateSceneObjectStates ();

		// The callback is set before StartCalculate so that it is in place when the animation
		// ends.
		overs [index].callBack = new RotateMoveStepByStep.CallBackMethod (AfterFadeAnim);

		overs [index].StartCalculate ();

		audio.PlayOneShot (klikaem_po_odinakovym);
	}

	/// <summary>
	/// Runs after each item's animation and returns unless all 15 are found, so only an animation
	/// ending after the last find finishes the game.
	/// </summary>
	void AfterFadeAnim () {
		for (int i = 0; i < 15; i++) {
			if (!isFounded [i])
				return;
		}

		GSManager.Instance.SetMG3ForScene11KartinaMGZaDone ();
		isMGDone = true;
		SaveSceneStates();

		MiniGameFinished ();
		SwitchToScene("ww11");
	}

	/// <summary>
	/// Marks every item found and saves the game as done, then returns to ww11 without the overs
	/// animations.
	/// </summary>
	public override void ClickSkip () {
		base.ClickSkip ();

		for (int i = 0; i < 15; i++) {
			isFounded [i] = true;
		}

		for (int i = 0; i < 15; i++) {
			if (!isFounded [i])
				return;
		}

		GSManager.Instance.SetMG3ForScene11KartinaMGZaDone ();

		isMGDone = true;
		SaveSceneStates ();

		SwitchToScene ("ww11");
	}
}
