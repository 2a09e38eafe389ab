/*
 * Runs a hidden-object scene with two custom drag cases: case 0 uses the orexakol object and case
 * 1 uses the coffe object. Each Click method starts a camera gesture and attaches a DragGOFinger.
 * A drag that doesn't happen is undone by the matching callback, and a drop with the right name
 * completes the active case through DragPredmetAndRemove. UpdateSceneObjectStates switches paired
 * objects in opposite directions, such as orexCeli against orexRazbitMusor. CaseFinished adds a
 * call to GSManager when case 0 finishes.
 */
using UnityEngine;

public class HOG49Manager : BaseHOGManager {

	public GameObject orexakolCollider;
	public GameObject orexakolDragHandler;
	public GameObject orexakolNaMeste;
	public GameObject orexCeli;
	public GameObject orexRazbitMusor;

	public AudioClip orehokol_padaet;
	public AudioClip raskalyvaem_oreh;

    public GameObject coffeCollider;
    public GameObject coffeNaMeste;
    public GameObject coffeDragHandler;
    public RotateMoveStepByStep kofemolkaZakrito;
    public RotateMoveStepByStep kofemolkaOtkrito;

    public AudioClip kofe_padaet;
    public AudioClip zasypaem_kofe;

	protected override StateList LoadSceneStates() {
		StateList sl = base.LoadSceneStates();

		return sl;
	}

	protected override void Start() {
		base.Start();

		UpdateSceneObjectStates();
		SceneHideBlack();
	}

	protected override void SaveSceneState(StateList sl) {
		base.SaveSceneState(null);
	}

	protected override void UpdateSceneObjectStates() {
		base.UpdateSceneObjectStates();

		UpdateSceneObjectStatesCase1();
		UpdateSceneObjectStatesCase2();
	}

	/// <summary>
	/// "Orexakol" and "Coffe" are the DragName values given in ClickOrexakol and ClickCoffe; any
	/// other name goes to the base class.
	/// </summary>
	public override bool DragPredmetAndRemove(string name) {
		if(!IsAllowDragPredmet())
			return false;

		//custom function
		if(name == "Orexakol") {
			StartOrexakolAnim();
			return true;
		}
		else
		if(name == "Coffe") {
			StartCoffeAnim();
			return true;
		}

		return base.DragPredmetAndRemove(name);
	}


	/// <summary>
	/// Done and not-done states are exact opposites: when done, orexRazbitMusor is shown and
	/// orexCeli is hidden; when not done, the reverse.
	/// </summary>
	void UpdateSceneObjectStatesCase1() {
		if(cases[0].isActionActive) {
			orexakolCollider.SetActive(false);
			orexakolNaMeste.SetActive(false);
			orexCeli.SetActive(false);
			orexRazbitMusor.SetActive(true);
		}
		else {
			orexakolCollider.SetActive(true);
			orexakolNaMeste.SetActive(true);
			orexCeli.SetActive(true);
			orexRazbitMusor.SetActive(false);
		}
		// Applied after the branch so the collider can only be on while case 0 is unfinished and
		// active.
		if(activeCaseIndex != 0)
			orexakolCollider.SetActive(false);
		orexakolDragHandler.SetActive(false);
	}

	/// <summary>
	/// Returns early if IsAllowOperation fails. Otherwise it opens a gesture that only the drag
	/// callback or AfterOrexakolAnim closes, so every path that starts here must reach
	/// EndActionHOGCameraGesture.
	/// </summary>
	public void ClickOrexakol() {
		if(!IsAllowOperation())
			return;
		StartActionHOGCameraGesture();
		DragGOFinger dgf = orexakolNaMeste.AddComponent<DragGOFinger>();
		dgf.go = orexakolNaMeste.transform;
		dgf.DragName = "Orexakol";
		dgf.callBack = AfterOrexakolDragGOFinger;
		dgf.jumpFactor = 0.3f;
		dgf.relateDist = new Vector2 (-50, 50);
		if(objectZTarget != null)
			dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		orexakolCollider.SetActive(false);
		orexakolDragHandler.SetActive(true);
	}
	
	void AfterOrexakolDragGOFinger(DragGOFinger me, bool isDragHappend) {
		if(!isDragHappend) {
			UpdateSceneObjectStates();
			audio.PlayOneShot(orehokol_padaet);
			EndActionHOGCameraGesture();
		}
	}

	/// <summary>
	/// Sets isActionActive before AfterOrexakolAnim refreshes, so the refresh shows the done state
	/// at once; for example, orexRazbitMusor becomes visible.
	/// </summary>
	void StartOrexakolAnim() {
		isCustomOperation = true;
		orexakolNaMeste.SetActive(false);
		cases[activeCaseIndex].isActionActive = true;
		audio.PlayOneShot(raskalyvaem_oreh);
		AfterOrexakolAnim();
	}

	void AfterOrexakolAnim() {
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}

	/// <summary>
	/// Calls the base first, then reads activeCaseIndex with whatever value the base leaves; only
	/// index 0 triggers the SetHOGCaseActive call with 43 and 1.
	/// </summary>
	protected override void CaseFinished() {
		base.CaseFinished();
		if(activeCaseIndex == 0) {		// Oreh afinished
			GSManager.Instance.SetHOGCaseActive(43, 1);		//..mark+drop to next scene
		}
	}

    /// <summary>
    /// Case 1 swaps kofemolkaZakrito and kofemolkaOtkrito: done shows only Otkrito, and not done
    /// shows only Zakrito.
    /// </summary>
    void UpdateSceneObjectStatesCase2() {
        if (cases[1].isActionActive) {
            coffeCollider.SetActive(false);
            coffeNaMeste.SetActive(false);
            kofemolkaZakrito.gameObject.SetActive(false);
            kofemolkaOtkrito.gameObject.SetActive(true);
        }
        else {
            coffeCollider.SetActive(true);
            coffeNaMeste.SetActive(true);
            kofemolkaZakrito.gameObject.SetActive(true);
            kofemolkaOtkrito.gameObject.SetActive(false);
        }
        if (activeCaseIndex != 1)
            coffeCollider.SetActive(false);
        coffeDragHandler.SetActive(false);
    }

    /// <summary>
    /// Same flow as ClickOrexakol with a smaller jumpFactor; relateDist is the same (-50, 50).
    /// </summary>
    public void ClickCoffe() {
        if (!IsAllowOperation())
            return;
        StartActionHOGCameraGesture();
        DragGOFinger dgf = coffeNaMeste.AddComponent<DragGOFinger>();
        dgf.go = coffeNaMeste.transform;
        dgf.DragName = "Coffe";
        dgf.callBack = AfterCoffeDragGOFinger;
        dgf.jumpFactor = 0.11f;
        dgf.relateDist = new Vector2(-50, 50);
        if (objectZTarget != null)
            dgf.transformZValue = objectZTarget.position.z;
        dgf.StartTransforming();
        coffeCollider.SetActive(false);
        coffeDragHandler.SetActive(true);
    }

    void AfterCoffeDragGOFinger(DragGOFinger me, bool isDragHappend) {
        if (!isDragHappend) {
            UpdateSceneObjectStates();
            audio.PlayOneShot(kofe_padaet);
            EndActionHOGCameraGesture();
        }
    }

    /// <summary>
    /// Marks the active case done and completes synchronously through AfterCoffeAnim.
    /// </summary>
    void StartCoffeAnim() {
        isCustomOperation = true;
        coffeNaMeste.SetActive(false);
        cases[activeCaseIndex].isActionActive = true;
        audio.PlayOneShot(zasypaem_kofe);
        AfterCoffeAnim();
    }

    void AfterCoffeAnim() {
        textContainer.ActionActivated();
        UpdateSceneObjectStates();
        isCustomOperation = false;
        EndActionHOGCameraGesture();
    }
}
