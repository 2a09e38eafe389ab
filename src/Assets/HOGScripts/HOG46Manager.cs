/*
 * Runs a hidden-object scene with two custom drag cases: case 0 uses the karandash object and case
 * 1 uses the tapor head. A Click method puts a DragGOFinger on the NaMeste object and shows its
 * drag handler. If no drag happens, the callback refreshes the scene and ends the camera gesture.
 * A drop carrying the matching name reaches DragPredmetAndRemove, which marks the active case done
 * and refreshes. All visibility comes from UpdateSceneObjectStates, which reads cases[0], cases[1]
 * and activeCaseIndex.
 */
using UnityEngine;

public class HOG46Manager : BaseHOGManager {
    public GameObject karandashCollider;
    public GameObject karandashDragHandler;
    public GameObject karandashNaMeste;

    public AudioClip karandash_padaet;
    public AudioClip karandashom_risuem_zvezdu;

    public GameObject taporGalavaCollider;
    public GameObject taporGalavaNaMeste;
    public GameObject taporGalavaDragHandler;
    public GameObject taporRuchka;

    public AudioClip chast_topora_padaet;
    public AudioClip odevaem_chast_topora;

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
	/// The names compared here are the DragName values set in ClickKarandash ("Karandash") and
	/// ClickTapor ("Tapor"); renaming one side alone sends the drop to the base handling.
	/// </summary>
	public override bool DragPredmetAndRemove(string name) {
		if(!IsAllowDragPredmet())
			return false;
		
		//custom function
		if(name == "Karandash") {
		    StartKarandashAnim();
		    return true;
		}
        else
        if(name == "Tapor") {
            StartTaporAnim();
            return true;
        }

        return base.DragPredmetAndRemove(name);
	}


	/// <summary>
	/// Unlike case 1, this case switches only the collider and the NaMeste object; no other scene
	/// object depends on it.
	/// </summary>
	void UpdateSceneObjectStatesCase1() {
		if(cases[0].isActionActive) {
			karandashCollider.SetActive(false);
			karandashNaMeste.SetActive(false);
		}
		else {
			karandashCollider.SetActive(true);
			karandashNaMeste.SetActive(true);
		}
		// Overrides the branch above: with activeCaseIndex 1 the karandash collider is off even if
		// case 0 is unfinished.
		if(activeCaseIndex != 0)
			karandashCollider.SetActive(false);
		karandashDragHandler.SetActive(false);
	}

	public void ClickKarandash() {
		if(!IsAllowOperation())
			return;
		StartActionHOGCameraGesture();
		DragGOFinger dgf = karandashNaMeste.AddComponent<DragGOFinger>();
		dgf.go = karandashNaMeste.transform;
		dgf.DragName = "Karandash";
		dgf.callBack = AfterKarandashDragGOFinger;
		dgf.jumpFactor = 0.3f;
		if(objectZTarget != null)
			dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		karandashCollider.SetActive(false);
		karandashDragHandler.SetActive(true);
	}
	
	void AfterKarandashDragGOFinger(DragGOFinger me, bool isDragHappend) {
		if(!isDragHappend) {
			UpdateSceneObjectStates();
			audio.PlayOneShot(karandash_padaet);
			EndActionHOGCameraGesture();
		}
	}

	/// <summary>
	/// Marks cases[activeCaseIndex], so the case that completes is whichever is active at drop
	/// time, then finishes at once through AfterKarandash.
	/// </summary>
	void StartKarandashAnim() {
		isCustomOperation = true;
		karandashNaMeste.SetActive(false);
		cases[activeCaseIndex].isActionActive = true;
        audio.PlayOneShot(karandashom_risuem_zvezdu);
        AfterKarandash();
	}

	void AfterKarandash() {
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}

    /// <summary>
    /// When case 1 is done, taporRuchka is hidden together with the head's collider and NaMeste
    /// object; otherwise all three are shown.
    /// </summary>
    void UpdateSceneObjectStatesCase2() {
        if (cases[1].isActionActive) {
            taporGalavaCollider.SetActive(false);
            taporGalavaNaMeste.SetActive(false);
            taporRuchka.SetActive(false);
        }
        else {
            taporGalavaCollider.SetActive(true);
            taporGalavaNaMeste.SetActive(true);
            taporRuchka.SetActive(true);
        }
        if (activeCaseIndex != 1)
            taporGalavaCollider.SetActive(false);
        taporGalavaDragHandler.SetActive(false);
    }

    /// <summary>
    /// Same flow as ClickKarandash, but it also sets relateDist on the DragGOFinger and uses a
    /// different jumpFactor; the effect of both values belongs to DragGOFinger.
    /// </summary>
    public void ClickTapor() {
        if (!IsAllowOperation())
            return;
        StartActionHOGCameraGesture();
        DragGOFinger dgf = taporGalavaNaMeste.AddComponent<DragGOFinger>();
        dgf.go = taporGalavaNaMeste.transform;
        dgf.DragName = "Tapor";
        dgf.callBack = AfterTaporDragGOFinger;
        dgf.jumpFactor = 0.11f;
        dgf.relateDist = new Vector2(-80, 50);
        if (objectZTarget != null)
            dgf.transformZValue = objectZTarget.position.z;
        dgf.StartTransforming();
        taporGalavaCollider.SetActive(false);
        taporGalavaDragHandler.SetActive(true);
    }

    /// <summary>
    /// Ignores a completed drag; that path goes through DragPredmetAndRemove and StartTaporAnim.
    /// </summary>
    void AfterTaporDragGOFinger(DragGOFinger me, bool isDragHappend) {
        if (!isDragHappend) {
            UpdateSceneObjectStates();
            audio.PlayOneShot(chast_topora_padaet);
            EndActionHOGCameraGesture();
        }
    }

    void StartTaporAnim() {
        isCustomOperation = true;
        taporGalavaNaMeste.SetActive(false);
        cases[activeCaseIndex].isActionActive = true;
        audio.PlayOneShot(odevaem_chast_topora);
        AfterTaporAnim();
    }

    void AfterTaporAnim() {
        textContainer.ActionActivated();
        UpdateSceneObjectStates();
        isCustomOperation = false;
        EndActionHOGCameraGesture();
    }
}
