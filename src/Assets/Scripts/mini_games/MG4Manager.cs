/*
 * Runs a book-ordering mini game in two phases. First the two missing books, P_B11Kniga1 and
 * P_B11Kniga2, must be dragged in; only those two flags and isMGDone are saved, so reloading
 * resets which shelf books are pushed in. Once both are present, clicking books pushes them in,
 * and each click starts a short CalculatePercent timer if it is idle. When the timer is full,
 * Update checks that the pushed books form an unbroken run from index 0 and resets them all if
 * not. Finishing or skipping plays the door sound and lights the knigaEffect objects one by one
 * before the uzor animation returns to ww11.
 */
using UnityEngine;

public class MG4Manager : BaseMGManager {
	public CalculatePercent calcPercent;
	
	public GameObject[] knigiVnutri; 
	public GameObject[] knigiVnaruje; 
	public GameObject[] knigiCollider; 
	/// <summary>
	/// Holds which of the count books are pushed in. It is rebuilt as all false on every load and
	/// is never saved.
	/// </summary>
	private bool[] knigiVnutriState;
	
	public GameObject missingBook1Colloder;
	private bool _isMissingBook1Present = false;
	
	public GameObject missingBook2Colloder;
	private bool _isMissingBook2Present = false;
	
	private bool isMGDone = false;

	public AudioClip vstavlyaem_knigu;
	public AudioClip utaplivaem_knigu;
	public AudioClip knigi_nazad;

	/// <summary>
	/// Delay after a book click before the order check runs; it is passed to calcPercent.time.
	/// </summary>
	public float waitTime = 0.3f;

	public GameObject[] knigaEffect;
	/// <summary>
	/// Index of the next knigaEffect to activate. It starts at 0 and StartBookEffect advances it.
	/// </summary>
	private int currentBookEffectIndex;
	public float bookEffectWait = 0.5f;

	public RotateMoveStepByStep uzor;

	public AudioClip dver_v_biblioteku;

	/// <summary>
	/// Static and reset to 8 on every load. knigiVnutri, knigiVnaruje, knigiCollider and
	/// knigaEffect must each hold at least this many elements.
	/// </summary>
	static int count = 8;

	protected override void LoadSceneStates() {
		
		var states = GSManager.Instance.GetMGState(id);

		if (states == null) {
			
			_isMissingBook1Present = false;
			
			_isMissingBook2Present = false;
			
			isMGDone = false;
		} else {

			if (!states.TryGetBoolValue ("_isMissingBook1Present", out _isMissingBook1Present)) {
				_isMissingBook1Present = false;
				print ("_isMissingBook1Present state missing");
			}

			if (!states.TryGetBoolValue ("_isMissingBook2Present", out _isMissingBook2Present)) {
				_isMissingBook2Present = false;
				print ("_isMissingBook2Present state missing");
			}

			if (!states.TryGetBoolValue ("isMGDone", out isMGDone)) {
				isMGDone = false;
				print ("isMGDone state missing");
			}
		}

		count = 8;
		knigiVnutriState = new bool[count];

		for (int i = 0; i < count; i ++) {
			knigiVnutriState[i] = false;
		}

		// The scene refresh runs during loading, before Start sets up the HUD.
		UpdateSceneObjectStates();
	}
	
	protected override void Start() {
		base.Start();
		
		if(_isMissingBook1Present && _isMissingBook2Present) {
			hudManager.SetVisibleSkip();
		} else {
			hudManager.SetVisibleHint();
		}

		SceneHideBlack();
	}

	protected override void AfterSceneFadeBlack() {
		base.AfterSceneFadeBlack();

		if(_isMissingBook1Present && _isMissingBook2Present) {
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		} 

	}

	protected override void SaveSceneStates() {
		var states = new StateList();
		
		states.Add ("_isMissingBook1Present", _isMissingBook1Present);

		states.Add ("_isMissingBook2Present", _isMissingBook2Present);

		states.Add("isMGDone", isMGDone);
		
		GSManager.Instance.SetMGState(id, states);
	}
	
	public override void ClickBackButton () {
		SwitchToScene ("ww11");
	}
	
	public override void ClickBackground () {
	}
	
	public override bool DragPredmetAndRemove(string name) {
		
		if(name == "P_B11Kniga1") {
			VstavliaetKniga1();
			return true;
		}
		
		if(name == "P_B11Kniga2") {
			VstavliaetKniga2();
			return true;
		}
		
		return false;
	}
	
	protected override void UpdateSceneObjectStates () {
		// Phase one: shelf books show outside but none is clickable. Slots 1 and 3 stay empty
		// while their missing book is absent, and each missing book's collider shows until that
		// book is inserted.
		if(!_isMissingBook1Present || !_isMissingBook2Present) {
			for (int i = 0; i < count; i ++) {
				if(i == 1 && !_isMissingBook1Present) {
					knigiVnaruje[i].SetActive (false);
				} else if(i == 3 && !_isMissingBook2Present) {
					knigiVnaruje[i].SetActive (false);
				} else {
					knigiVnaruje[i].SetActive (true);
				}
				
				knigiVnutri[i].SetActive (false);
				knigiCollider[i].SetActive(false);
			}
			
			if(!_isMissingBook1Present) {
				missingBook1Colloder.SetActive(true);
			} else {
				missingBook1Colloder.SetActive(false);
			}
			
			if(!_isMissingBook2Present) {
				missingBook2Colloder.SetActive(true);
			} else {
				missingBook2Colloder.SetActive(false);
			}
			
		} else {
			// Phase two: each book shows either pushed in or out, and only books still out keep a
			// collider.
			missingBook1Colloder.SetActive(false);
			missingBook2Colloder.SetActive(false);
			
			for (int i = 0; i < count; i ++) {
				if(knigiVnutriState[i]) {
					knigiVnutri[i].SetActive (true);
					knigiVnaruje[i].SetActive (false);
					knigiCollider[i].SetActive(false);
				} else {
					knigiVnutri[i].SetActive (false);
					knigiVnaruje[i].SetActive (true);
					knigiCollider[i].SetActive(true);
				}
			}
		}
	}

	public void ClickMissingBook (int bookIndex) {
		if (bookIndex == 1) {
			ShowHintCloseWindow("mg4_book1", null);
		} else if (bookIndex == 2) {
			ShowHintCloseWindow("mg4_book2", null);
		}
	}
	
	/// <summary>
	/// Saves the flag before refreshing. The HUD switches to mini game mode only when this insert
	/// completes the pair, whichever book arrives last.
	/// </summary>
	private void VstavliaetKniga1 () {
		_isMissingBook1Present = true;
		SaveSceneStates();
		
		missingBook1Colloder.SetActive (false);

		UpdateSceneObjectStates();
		
		if(_isMissingBook1Present && _isMissingBook2Present) {
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
		
		audio.PlayOneShot (vstavlyaem_knigu);
	}
	
	private void VstavliaetKniga2 () {
		_isMissingBook2Present = true;
		SaveSceneStates();

		missingBook2Colloder.SetActive (false);

		UpdateSceneObjectStates();

		if(_isMissingBook1Present && _isMissingBook2Present) {
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
		
		audio.PlayOneShot (vstavlyaem_knigu);
	}
	
	public void ClickBook (int index) {
		knigiVnutriState[index] = true;
		
		UpdateSceneObjectStates();
		
		audio.PlayOneShot(utaplivaem_knigu);
		
		// A click during a running timer does not restart it, so a quick run of clicks is checked
		// once, waitTime after the first click of the run.
		if (!calcPercent.isRunning) {
			calcPercent.time = waitTime;
			calcPercent.StartCalculate ();
		}
	}
	
	void Update () {
		// Stops the timer before checking, so the check runs once per timer run.
		if (calcPercent.isRunning && calcPercent.currentPercent >= 1.0f) {
			calcPercent.StopCalculate ();
			ChechForCorrectBooks ();
		}
	}
	
	void ChechForCorrectBooks () {
		
		// Tracks the highest index of an unbroken run of pushed books starting at 0, with -999
		// marking a gap. Pushed {0,1,2} gives 2; pushed {0,2} hits the gap at 2 and gives -999;
		// nothing pushed leaves -1, which neither resets nor finishes.
		int count = -1;
		
		for (int i = 0; i < knigiVnutriState.Length; i ++) {
			if (knigiVnutriState [i]) {
				if (count + 1 == i) {
					count = i;
				} else {
					count = -999;
					break;
				}
			}
		}
		
		if (count == -999) {
			for (int i = 0; i < knigiVnutriState.Length; i ++) {
				knigiVnutriState [i] = false;
			}
			
			audio.PlayOneShot (knigi_nazad);
		}
		
		
		UpdateSceneObjectStates ();
		
		// With 8 books, count reaches 7 only when every book is pushed in.
		if (count == knigiVnutriState.Length - 1) {
			StartFinishAnim();
		}
	}
	
	/// <summary>
	/// Pushes every book in and saves the game as done, then runs the same effect chain as
	/// StartFinishAnim.
	/// </summary>
	public override void ClickSkip () {
		base.ClickSkip ();

		for (int i = 0; i < count; i ++) {
			knigiVnutriState[i] = true;
		}
		
		UpdateSceneObjectStates ();
		
		isMGDone = true;
		SaveSceneStates ();

		audio.PlayOneShot (dver_v_biblioteku);
		
		Invoke ("StartBookEffect", 1.0f);
	}
	
	void StartFinishAnim () {
		MiniGameFinished ();
		isMGDone = true;
		SaveSceneStates();
		
		audio.PlayOneShot (dver_v_biblioteku);
		
		Invoke ("StartBookEffect", 1.0f);
	}
	
	/// <summary>
	/// Re-invokes itself every bookEffectWait, lighting one knigaEffect per call; when the index
	/// reaches count it starts uzor and stops. At the default timings uzor starts about 5 seconds
	/// after the finish: 1 second, then 8 steps of 0.5.
	/// </summary>
	void StartBookEffect () {
		if (currentBookEffectIndex == count) {
			SetValueRecursively.SetAlpha (uzor.gameObject.transform, 0.0f, true);
			uzor.callBack = new RotateMoveStepByStep.CallBackMethod (AfterUzorAnim);
			uzor.gameObject.SetActive (true);
			uzor.StartCalculate ();
			return;
		}
		
		knigaEffect [currentBookEffectIndex ++].SetActive (true);
		Invoke ("StartBookEffect", bookEffectWait);
	}
	
	void AfterUzorAnim () {
		SwitchToScene ("ww11");
	}
}
