/*
 * Runs a placement mini game with six positions and six figures. _states maps each position to the
 * figure placed there, or to -1 when empty, and is saved per position under the mini game id.
 * Figures first arrive by drag through MG5ZveriDragHandler. Once all six positions are filled,
 * clicking a position lifts its figure onto a cursor that follows the mouse, and releasing it over
 * a position swaps the two figures. When every position i holds figure i, the svechenie animation
 * plays and its callback marks the game done and returns to ww13.
 */
using UnityEngine;

public class MG5Manager : BaseMGManager {
	
	public Transform[] positions;
	
	public Transform[] cursor;
	public Transform[] nameste;
	
	/// <summary>
	/// The index is the position and the value is the figure index shown there, or -1.
	/// </summary>
	[HideInInspector]
	public int[] _states = new int[6];
	
	/// <summary>
	/// Both are -1 when nothing is carried; Update follows the mouse only while currentZverIndex is
	/// set.
	/// </summary>
	int currentPosIndex = -1;
	int currentZverIndex = -1;
	
	public AudioClip vytyagivaem_figurku;
	public AudioClip vstavlyaem_figurku;
	
	/// <summary>
	/// Set when the final animation starts, and it blocks further clicks and drags.
	/// </summary>
	bool isFinishing = false;
	public RotateMoveStepByStep svechenie;
	public AudioClip vse_figurki_vstavilis_pravilno;
	
	protected override void LoadSceneStates() {
		
		var states = GSManager.Instance.GetMGState(id);
		
		if (states == null) {
			for (int i = 0; i < 6; i ++) {
				_states[i] = -1;
			}
		} else {
			for (int i = 0; i < 6; i ++) {
				if (!states.TryGetIntValue ("_state_" + i, out _states [i])) {
					_states [i] = -1;
					print ("_state_" + i + " state missing");
				}
			}
		}
		
	}
	
	protected override void Start() {
		base.Start();

		if(IsVzeZveriNameste()) {
			hudManager.SetVisibleSkip();
		} else {
			hudManager.SetVisibleHint();
		}

		UpdateSceneObjectStates();

		SceneHideBlack();
	}

	protected override void AfterSceneFadeBlack() {
		base.AfterSceneFadeBlack();
		
		if(!IsVzeZveriNameste()) {
			hudManager.AnimateToUp();
			hudManager.SetVisibleHint();
		} else {
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
	}

	protected override void SaveSceneStates() {
		var states = new StateList();
		
		for(int i = 0; i < 6; i ++) {
			states.Add ("_state_" + i, _states[i]);
		}
		
		GSManager.Instance.SetMGState(id, states);
	}
	
	public override void ClickBackButton () {
		SwitchToScene ("ww13");
	}
	
	public override void ClickBackground () {
	}
	
	public override bool DragPredmetAndRemove(string name) {
		
		return false;
	}
	
	protected override void UpdateSceneObjectStates () {
		// Hides every figure, then shows each filled position's figure at that position, so a
		// figure absent from _states stays hidden.
		foreach (var t in nameste) {
			t.gameObject.SetActive(false);
		}
		
		for (int i = 0; i < 6; i ++) {
			if(_states[i] != -1) {
				nameste[_states[i]].position = positions[i].position;
				nameste[_states[i]].gameObject.SetActive(true);
			}
		}
	}

	public void ClickPos (int index) {
		if(!IsAllowOperation()) {
			return;
		}
		
		if(isFinishing) {
			return;
		}
		
		// Rearranging stays locked until every position is filled; before that, a click shows the
		// mg5_zverugi hint.
		for (int i = 0; i < 6; i ++) {
			if (_states [i] == -1) {
				ShowHintCloseWindow("mg5_zverugi", null);
				return;
			}
		}
		
		if (_states [index] == -1)
			return;
		
		currentPosIndex = index;
		currentZverIndex = _states [index];
		
		// Hides the placed figure and shows its cursor copy. The direct Update call first moves
		// the cursor to the mouse.
		nameste [currentZverIndex].gameObject.SetActive (false);
		
		Update ();
		
		cursor [currentZverIndex].gameObject.SetActive (true);
		
		audio.PlayOneShot (vytyagivaem_figurku);
	}
	
	void Update () {
		if (currentZverIndex != -1) {
			// Takes only x and y from the mouse in world space and keeps the cursor's own z.
			var worldPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			cursor [currentZverIndex].position = new Vector3 (worldPos.x, worldPos.y, cursor[currentZverIndex].position.z);
			
			if (Input.GetMouseButtonUp (0)) {
				cursor[currentZverIndex].gameObject.SetActive (false);
				
				var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// A release that hits no DragHandler within 2000 units leaves _states unchanged,
				// so the refresh puts the figure back where it was.
				if (Physics.Raycast (ray, out hit, 2000)) {
					var dh = hit.transform.gameObject.GetComponent<DragHandler> ();
					if (dh) {
						// The target position comes from the hit object's name, so those objects
						// must be named with position indices.
						int index = int.Parse(dh.gameObject.name);
						
						// Swaps the two figures. Carrying figure 2 from position 0 onto position
						// 4, which holds figure 5, leaves 2 at position 4 and 5 at position 0;
						// dropping on the same position changes nothing.
						int tmp = _states [index];
						_states [index] = currentZverIndex;
						_states [currentPosIndex] = tmp;
						
						audio.PlayOneShot(vstavlyaem_figurku);
						
					}
				}
				
				currentPosIndex = -1;
				currentZverIndex = -1;
				
				UpdateSceneObjectStates();
				
				CheckForFinish ();
			}
		}
	}
	
	public bool DragZver (int pos, int zverIndex) {
		if(!IsAllowDragPredmet()) {
			return false;
		}
		
		if(isFinishing) {
			return false;
		}
		
		// While some position is still empty, an occupied position rejects the drop; once all are
		// filled, a drop overwrites whatever is there.
		if(_states[pos] != -1 && !IsVzeZveriNameste()) {
			return false;
		}
		
		_states[pos] = zverIndex;
		SaveSceneStates();
		audio.PlayOneShot(vstavlyaem_figurku);
		
		if(IsVzeZveriNameste()) {
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
			
			CheckForFinish();
		}
		
		UpdateSceneObjectStates();
		
		return true;
	}
	
	private bool IsVzeZveriNameste () {
		foreach(var i in _states) {
			if(i == -1) {
				return false;
			}
		}
		
		return true;
	}
	
	void CheckForFinish () {
		// The game is finished only when every position i holds figure i.
		for (int i = 0; i < 6; i++) {
			if(_states[i] != i) {
				return;
			}
		}
		
		SetValueRecursively.SetAlpha (svechenie.transform, 0.0f, true);
		svechenie.gameObject.SetActive (true);
		svechenie.callBack = new RotateMoveStepByStep.CallBackMethod (AfterSvechenie);
		
		svechenie.StartCalculate ();
		
		isFinishing = true;
		
		SoundManager.Instance.PlayOneShot (vse_figurki_vstavilis_pravilno);
	}

	public void AfterSvechenie () {
		GSManager.Instance.SetMG5ForScene11Done ();

		MiniGameFinished();

		SwitchToScene ("ww13");
	}

	/// <summary>
	/// Writes the solved layout and sets the scene-11 done flag, then returns to ww13 without the
	/// svechenie animation.
	/// </summary>
	public override void ClickSkip () {
		base.ClickSkip ();

		for (int i = 0; i < 6; i ++) {
			_states [i] = i;
		}
		
		GSManager.Instance.SetMG5ForScene11Done ();
		
		SwitchToScene ("ww13");
	}
}
