/*
 * Runs a weighing mini game in which a body tilts toward whichever side holds more weight. The two
 * stone sets are dragged in first, after which each click animates one stone between its upper
 * position and its lower one. When the animation ends, CalculateVesi recomputes the two totals and
 * the target angle. Update eases the body's rotation toward that target, and once it rests level
 * with the required stone layout the game is saved as done and the scene switches back. Only the
 * three flags are persisted, so after a reload any present stones show in their upper positions,
 * as the arrays start.
 */
using UnityEngine;

public class MG6Manager : BaseMGManager {
	public GameObject blackDragHandler;
	public GameObject whiteDragHandler;

	private bool isMGDone;
	private bool isBlackKamniPresent;
	private bool isWhiteKamniPresent;

	public AudioClip kamushki_v_misku;
	public AudioClip kamushek_v_chashu;
	public AudioClip kamushek_na_polku;

	public Transform body;
	public Transform leftBase;
	public Transform rightBase;

	public Transform leftVesi;
	public Transform rightVesi;

	private float currentAragacum;
	private float blackQash;
	private float whiteQash;
	private float currentAngle;
	private float targetAngle;


	public Transform[] blackUpPos = new Transform[4];
	public Transform[] blackUpKamni = new Transform[4];
	public Transform[] blackDownKamni = new Transform[4];

	/// <summary>
	/// True means black stone i sits at its upper position and is left out of blackQash;
	/// StartKamniBlack sets all four to false.
	/// </summary>
	private bool[] blackisUp = {
		true,
		true,
		true,
		true
	};

	public GameObject[] blackUpCollider = new GameObject[4];
	public GameObject[] blackDownCollider = new GameObject[4];


	public Transform[] whiteUpPos = new Transform[4];
	public Transform[] whiteUpKamni = new Transform[4];
	public Transform[] whiteDownKamni = new Transform[4];

	private bool[] whiteisUp = {
		true,
		true,
		true,
		true
	};

	public GameObject[] whiteUpCollider = new GameObject[4];
	public GameObject[] whiteDownCollider = new GameObject[4];



	/// <summary>
	/// marumPercent is the percentage of currentAragacum removed per second, and aragacumFactor
	/// scales how hard the angle gap pushes it.
	/// </summary>
	public float marumPercent = 1;
	public float aragacumFactor = 1;

	public float[] blackWeight = new float[4];
	public float[] whiteWeight = new float[4];
	/// <summary>
	/// Starting value of blackQash, so with no stones counted the black side still outweighs the
	/// white side, which starts at 0.
	/// </summary>
	public float blackPlateQash = 0.5f;

	/// <summary>
	/// With no saved state, or with a key missing from it, each flag falls back to false; a missing
	/// key is also printed.
	/// </summary>
	protected override void LoadSceneStates () {
		var state = GSManager.Instance.GetMGState(id);
		
		if (state == null) {
			isBlackKamniPresent = false;
			isWhiteKamniPresent = false;
			isMGDone = false;
		} else {

			if (! state.TryGetBoolValue("isBlackKamniPresent", out isBlackKamniPresent)) {
				isBlackKamniPresent = false;
				print ("isBlackKamniPresent state missing");
			}

			if (! state.TryGetBoolValue("isWhiteKamniPresent", out isWhiteKamniPresent)) {
				isWhiteKamniPresent = false;
				print ("isWhiteKamniPresent state missing");
			}

			if (! state.TryGetBoolValue("isMGDone", out isMGDone)) {
				isMGDone = false;
				print ("isMGDone state missing");
			}

		}
	}

	protected override void Start () {
		base.Start ();

		// Skip is offered only once both stone sets are in; until then the hint is shown.
		if (isBlackKamniPresent && isWhiteKamniPresent) {
			hudManager.SetVisibleSkip();
		} else {
			hudManager.SetVisibleHint();
		}
		
		UpdateSceneObjectStates();
		SceneHideBlack();
	}

	protected override void AfterSceneFadeBlack () {
		base.AfterSceneFadeBlack ();
		
		if (isBlackKamniPresent && isWhiteKamniPresent) {
			hudManager.SwitchToModeMG (GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
		
		// Sets targetAngle from the current stone flags, so Update has a target once the scene is
		// visible.
		CalculateVesi ();

	}

	protected override void SaveSceneStates() {
		var state = new StateList();
		
		state.Add ("isBlackKamniPresent", isBlackKamniPresent);
		state.Add ("isWhiteKamniPresent", isWhiteKamniPresent);
		state.Add ("isMGDone", isMGDone);
		
		GSManager.Instance.SetMGState (id, state);
	}

	public override void ClickBackButton () {
		SwitchToScene("ww16");
	}

	public override void ClickBackground () {
		
	}

	/// <summary>
	/// Returning true tells the caller the dragged item was used up; any other name is refused.
	/// </summary>
	public override bool DragPredmetAndRemove (string name) {
		if (name == "P_B16KamniBelie") {
			StartKamniWhite();
			return true;
		}

		if (name == "P_B16KamniChernie") {
			StartKamniBlack();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Turns the presence flags and per-stone flags into visible objects and colliders, snapping
	/// each up stone to its up position; an absent set shows no stones and keeps its drag handler
	/// active.
	/// </summary>
	protected override void UpdateSceneObjectStates () {
		if (isBlackKamniPresent) {
			blackDragHandler.SetActive (false);

			for (var i=0; i<4; i++){
				if (blackisUp[i]) {
					blackUpKamni[i].position = blackUpPos[i].position;
					blackUpKamni[i].gameObject.SetActive(true);
					blackDownKamni[i].gameObject.SetActive(false);
					blackUpCollider[i].SetActive(true);
					blackDownCollider[i].SetActive(false);
				} else {
					blackUpKamni[i].gameObject.SetActive(false);
					blackDownKamni[i].gameObject.SetActive(true);
					blackUpCollider[i].SetActive(false);
					blackDownCollider[i].SetActive(true);
				}
			}

		} else {
			blackDragHandler.SetActive (true);

			for (var i=0; i<4; i++){
				blackUpKamni[i].gameObject.SetActive(false);
				blackDownKamni[i].gameObject.SetActive(false);
				blackUpCollider[i].SetActive(false);
				blackDownCollider[i].SetActive(false);
			}
		}


		if (isWhiteKamniPresent) {
			whiteDragHandler.SetActive (false);
			
			for (var i=0; i<4; i++){
				if (whiteisUp[i]) {
					whiteUpKamni[i].position = whiteUpPos[i].position;
					whiteUpKamni[i].gameObject.SetActive(true);
					whiteDownKamni[i].gameObject.SetActive(false);
					whiteUpCollider[i].SetActive(true);
					whiteDownCollider[i].SetActive(false);
				} else {
					whiteUpKamni[i].gameObject.SetActive(false);
					whiteDownKamni[i].gameObject.SetActive(true);
					whiteUpCollider[i].SetActive(false);
					whiteDownCollider[i].SetActive(true);
				}
			}
			
		} else {
			whiteDragHandler.SetActive (true);
			
			for (var i=0; i<4; i++){
				whiteUpKamni[i].gameObject.SetActive(false);
				whiteDownKamni[i].gameObject.SetActive(false);
				whiteUpCollider[i].SetActive(false);
				whiteDownCollider[i].SetActive(false);
			}
		}

	}

	private void StartKamniWhite () {
		isWhiteKamniPresent = true;

		// Freshly added stones all start in their lower positions, so all four are counted in the
		// weight at once.
		for (var i=0; i<4; i++){
			whiteisUp[i] = false;
		}

		SaveSceneStates ();

		if (isBlackKamniPresent && isWhiteKamniPresent) {
			hudManager.SwitchToModeMG (GetPanelStrings());
			hudManager.SetVisibleSkip();
		} else {
			hudManager.SetVisibleHint();
		}

		UpdateSceneObjectStates();

		audio.PlayOneShot(kamushki_v_misku);
	}

	private void StartKamniBlack () {
		isBlackKamniPresent = true;

		for (var i=0; i<4; i++){
			blackisUp[i] = false;
		}

		SaveSceneStates ();

		if (isBlackKamniPresent && isWhiteKamniPresent) {
			hudManager.SwitchToModeMG (GetPanelStrings());
			hudManager.SetVisibleSkip();
		} else {
			hudManager.SetVisibleHint();
		}

		UpdateSceneObjectStates();

		audio.PlayOneShot(kamushki_v_misku);
	}



	public void ClickBlackUp(int index) {
		if (isMGDone) {
			return;
		}


		if ( ! isBlackKamniPresent || ! isWhiteKamniPresent) {
			return;
		}

		audio.PlayOneShot(kamushek_v_chashu);

		// Disabling the clicked collider stops the same stone from being clicked again
		// mid-animation; the callback enables the opposite collider afterward.
		blackUpCollider [index].SetActive (false);

		// The up object is the one animated, from the up position to the down object's transform,
		// with index passed so the callback knows which stone finished.
		var kamen = blackUpKamni[index].gameObject.AddComponent<MG6Kamen> ();
		kamen.callBack = AfterBlackUPAnim;
		kamen.index = index;
		kamen.startPos = blackUpPos [index];
		kamen.endPos = blackDownKamni [index];
		kamen.StartAnim ();
	}

	private void AfterBlackUPAnim (int index) {
		blackisUp [index] = false;
		blackUpKamni[index].gameObject.SetActive (false);
		blackDownKamni[index].gameObject.SetActive (true);
		blackDownCollider [index].SetActive (true);

		CalculateVesi ();
	}

	public void ClickBlackDown(int index) {
		if (isMGDone) {
			return;
		}
		
		
		if ( ! isBlackKamniPresent || ! isWhiteKamniPresent) {
			return;
		}

		audio.PlayOneShot(kamushek_na_polku);

		blackDownCollider [index].SetActive (false);

		// The up object is shown and the down one hidden because the up object travels back,
		// starting from the down position.
		blackUpKamni[index].gameObject.SetActive (true);
		blackDownKamni[index].gameObject.SetActive (false);

		var kamen = blackUpKamni[index].gameObject.AddComponent<MG6Kamen> ();
		kamen.callBack = AfterBlackDownAnim;
		kamen.index = index;
		kamen.startPos = blackDownKamni[index];
		kamen.endPos = blackUpPos[index];
		kamen.StartAnim ();

	}

	private void AfterBlackDownAnim (int index) {
		blackisUp [index] = true;
		blackUpKamni[index].gameObject.SetActive (true);
		blackDownKamni[index].gameObject.SetActive (false);
		blackUpCollider [index].SetActive (true);

		CalculateVesi ();
	}



	public void ClickWhiteUp(int index) {
		if (isMGDone) {
			return;
		}


		if ( ! isBlackKamniPresent || ! isWhiteKamniPresent) {
			return;
		}

		audio.PlayOneShot(kamushek_v_chashu);

		whiteUpCollider [index].SetActive (false);
		
		var kamen = whiteUpKamni[index].gameObject.AddComponent<MG6Kamen> ();
		kamen.callBack = AfterWhiteUPAnim;
		kamen.index = index;
		kamen.startPos = whiteUpPos [index];
		kamen.endPos = whiteDownKamni [index];
		kamen.StartAnim ();
	}
	
	private void AfterWhiteUPAnim (int index) {
		whiteisUp [index] = false;
		whiteUpKamni[index].gameObject.SetActive (false);
		whiteDownKamni[index].gameObject.SetActive (true);
		whiteDownCollider [index].SetActive (true);

		CalculateVesi ();
	}
	
	public void ClickWhiteDown(int index) {
		if (isMGDone) {
			return;
		}


		if ( ! isBlackKamniPresent || ! isWhiteKamniPresent) {
			return;
		}

		audio.PlayOneShot(kamushek_na_polku);

		whiteDownCollider [index].SetActive (false);
		
		whiteUpKamni[index].gameObject.SetActive (true);
		whiteDownKamni[index].gameObject.SetActive (false);
		
		var kamen = whiteUpKamni[index].gameObject.AddComponent<MG6Kamen> ();
		kamen.callBack = AfterWhiteDownAnim;
		kamen.index = index;
		kamen.startPos = whiteDownKamni[index];
		kamen.endPos = whiteUpPos [index];
		kamen.StartAnim ();
		
	}
	
	private void AfterWhiteDownAnim (int index) {
		whiteisUp [index] = true;
		whiteUpKamni[index].gameObject.SetActive (true);
		whiteDownKamni[index].gameObject.SetActive (false);
		whiteUpCollider [index].SetActive (true);

		CalculateVesi ();
	}


	private void Update() {
		if (isMGDone) {
			return;
		}

		// Example: target 8, current 0, aragacumFactor 1, deltaTime 0.02 gives currentAragacum +=
		// 8 × 1 × 0.02 = 0.16, and the sign follows the side the target is on.
		var deltaAngle = Mathf.Abs (targetAngle - currentAngle);

		if (targetAngle > currentAngle) {
			currentAragacum += deltaAngle * aragacumFactor * Time.deltaTime;
		} else {
			currentAragacum -= deltaAngle * aragacumFactor * Time.deltaTime;
		}

		// Damping with marumPercent 1 removes 0.16 / 100 × 1 × 0.02 = 0.000032, so currentAragacum
		// stays near 0.16; a larger marumPercent settles the swing sooner.
		currentAragacum -= currentAragacum/100*marumPercent*Time.deltaTime;

		// currentAragacum is added per frame without deltaTime, so the same settings swing faster
		// at higher frame rates.
		currentAngle += currentAragacum;

		body.localRotation = Quaternion.Euler (0, 0, currentAngle);

		// Only positions are copied, so the plates follow the rotating body's bases without taking
		// on its rotation.
		leftVesi.position = leftBase.position;
		rightVesi.position = rightBase.position;

		// targetAngle is only ever 8, -8 or 0, so the first test passes only when both totals are
		// exactly equal.
		if (
			Mathf.Abs(targetAngle) < 0.05f &&
			currentAragacum < 0.05f &&
			Mathf.Abs(currentAngle) < 0.05f &&
			CheckForCorrectKamni()
		) {

			MGFinished();
		}
	}

	private bool CheckForCorrectKamni () {
		if ( ! isBlackKamniPresent) {
			return false;
		}

		if ( ! isWhiteKamniPresent) {
			return false;
		}

		// The required layout is white stone 0 up with 1 to 3 down, and black stone 2 up with 0, 1
		// and 3 down.
		if ( ! whiteisUp[0] || whiteisUp[1] || whiteisUp[2] || whiteisUp[3]) {
			return false;
		}

		if ( blackisUp[0] || blackisUp[1] || ! blackisUp[2] || blackisUp[3]) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Example: all stones up gives blackQash 0.5 and whiteQash 0, so the target is 8; black stone
	/// 0 down with weight 1 against white stones 0 and 1 down, each weighing 0.75, gives 1.5
	/// against 1.5 and a target of 0.
	/// </summary>
	private void CalculateVesi () {
		blackQash = blackPlateQash;

		for (var i=0; i<4; i++) {
			if (! blackisUp[i]) {
				blackQash += blackWeight[i];
			}
		}

		whiteQash = 0;
		for (var i=0; i<4; i++) {
			if (! whiteisUp[i]) {
				whiteQash += whiteWeight[i];
			}
		}

		if (blackQash > whiteQash) {
			targetAngle = 8;
		} else if (blackQash < whiteQash) {
			targetAngle = -8;
		} else {
			targetAngle = 0;
		}
	}

	/// <summary>
	/// The done flag is saved before leaving, so the guards keep clicks and Update inert if the
	/// scene is loaded again.
	/// </summary>
	private void MGFinished() {
		isMGDone = true;
		SaveSceneStates ();
		MiniGameFinished ();
		
		SwitchToScene("ww16");
	}

	/// <summary>
	/// Unlike MGFinished, skipping marks the game done without calling MiniGameFinished.
	/// </summary>
	public override void ClickSkip() {
		base.ClickSkip ();
		isMGDone = true;
		SaveSceneStates ();
		SwitchToScene("ww16");
	}

}
