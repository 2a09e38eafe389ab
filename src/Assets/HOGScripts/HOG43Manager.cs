/*
 * Runs a hidden-object scene with two custom drag cases: case 0 uses the magnit object and case 1
 * uses the skoch object. Each case follows the same path. A Click method attaches a DragGOFinger
 * to the object's NaMeste copy, and either the drag callback restores the scene or
 * DragPredmetAndRemove receives the matching name and completes the case. UpdateSceneObjectStates
 * rebuilds the visibility of both cases from cases[i].isActionActive and activeCaseIndex, and it
 * is the step that undoes a Click's collider and handler changes.
 */
using UnityEngine;

public class HOG43Manager : BaseHOGManager {

	public GameObject magnitCollider;
	public GameObject magnitDragHandler;
	public GameObject magnitNaMeste;
	public RotateMoveStepByStep kluchVBanke;

    public AudioClip magnit_padaet;
    public AudioClip magnitom_vytaskivaem_klyuch;

    public GameObject skochCollider;
    public GameObject skochNaMeste;
    public GameObject skochDragHandler;
    public GameObject dollarKuski;

    public AudioClip skotch_padaet;
    public AudioClip skleivaem_dollar;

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
	/// "Magnit" and "Skoch" must stay equal to the DragName values set in ClickMagnit and
	/// ClickSkoch; other names fall through to the base class.
	/// </summary>
	public override bool DragPredmetAndRemove(string name) {
		if(!IsAllowDragPredmet())
			return false;
		
		//custom function
		if(name == "Magnit") {
		    StartMagnitAnim();
		    return true;
		}
        else
        if(name == "Skoch") {
            StartSkochAnim();
            return true;
        }

        return base.DragPredmetAndRemove(name);
	}


	void UpdateSceneObjectStatesCase1() {
		if(cases[0].isActionActive) {
			magnitCollider.SetActive(false);
			magnitNaMeste.SetActive(false);
			kluchVBanke.gameObject.SetActive(false);
		}
		else {
			magnitCollider.SetActive(true);
			magnitNaMeste.SetActive(true);
			kluchVBanke.gameObject.SetActive(true);
		}
		// The active-case check comes last so it can switch off a collider the else branch just
		// turned on; the magnit can only be clicked while case 0 is both unfinished and active.
		if(activeCaseIndex != 0)
			magnitCollider.SetActive(false);
		magnitDragHandler.SetActive(false);
	}

	/// <summary>
	/// Does nothing unless IsAllowOperation passes. Otherwise it starts the camera gesture, which
	/// AfterMagnitDragGOFinger or AfterMagnitAnim later ends. The collider is turned off and the
	/// drag handler on until UpdateSceneObjectStates reverses both.
	/// </summary>
	public void ClickMagnit() {
		if(!IsAllowOperation())
			return;
		StartActionHOGCameraGesture();
		DragGOFinger dgf = magnitNaMeste.AddComponent<DragGOFinger>();
		dgf.go = magnitNaMeste.transform;
		dgf.DragName = "Magnit";
		dgf.callBack = AfterMagnitDragGOFinger;
		dgf.jumpFactor = 0.3f;
		if(objectZTarget != null)
			dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		magnitCollider.SetActive(false);
		magnitDragHandler.SetActive(true);
	}
	
	/// <summary>
	/// Acts only when no drag happened: it resets visibility, plays the drop sound and ends the
	/// gesture. A successful drop is handled in DragPredmetAndRemove instead.
	/// </summary>
	void AfterMagnitDragGOFinger(DragGOFinger me, bool isDragHappend) {
		if(!isDragHappend) {
			UpdateSceneObjectStates();
			audio.PlayOneShot(magnit_padaet);
			EndActionHOGCameraGesture();
		}
	}

	/// <summary>
	/// Sets the active case's isActionActive before the state refresh in AfterMagnitAnim, so the
	/// refresh already sees the case as done and hides kluchVBanke and the magnit.
	/// </summary>
	void StartMagnitAnim() {
		isCustomOperation = true;
		magnitNaMeste.SetActive(false);
		cases[activeCaseIndex].isActionActive = true;
        audio.PlayOneShot(magnitom_vytaskivaem_klyuch);
        AfterMagnitAnim();
	}

	void AfterMagnitAnim() {
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}

    /// <summary>
    /// Same pattern as case 0 but reads cases[1] and requires activeCaseIndex 1 for the skoch
    /// collider.
    /// </summary>
    void UpdateSceneObjectStatesCase2() {
        if (cases[1].isActionActive) {
            skochCollider.SetActive(false);
            skochNaMeste.SetActive(false);
            dollarKuski.SetActive(false);
        }
        else {
            skochCollider.SetActive(true);
            skochNaMeste.SetActive(true);
            dollarKuski.SetActive(true);
        }
        if (activeCaseIndex != 1)
            skochCollider.SetActive(false);
        skochDragHandler.SetActive(false);
    }

    public void ClickSkoch() {
        if (!IsAllowOperation())
            return;
        StartActionHOGCameraGesture();
        DragGOFinger dgf = skochNaMeste.AddComponent<DragGOFinger>();
        dgf.go = skochNaMeste.transform;
        dgf.DragName = "Skoch";
        dgf.callBack = AfterSkochDragGOFinger;
        dgf.jumpFactor = 0.11f;
        if (objectZTarget != null)
            dgf.transformZValue = objectZTarget.position.z;
        dgf.StartTransforming();
        skochCollider.SetActive(false);
        skochDragHandler.SetActive(true);
    }

    void AfterSkochDragGOFinger(DragGOFinger me, bool isDragHappend) {
        if (!isDragHappend) {
            UpdateSceneObjectStates();
            audio.PlayOneShot(skotch_padaet);
            EndActionHOGCameraGesture();
        }
    }

    /// <summary>
    /// Completes synchronously: AfterSkochAnim is called directly, so isCustomOperation is set and
    /// cleared within this call.
    /// </summary>
    void StartSkochAnim() {
        isCustomOperation = true;
        skochNaMeste.SetActive(false);
        cases[activeCaseIndex].isActionActive = true;
        audio.PlayOneShot(skleivaem_dollar);
        AfterSkochAnim();
    }

    void AfterSkochAnim() {
        textContainer.ActionActivated();
        UpdateSceneObjectStates();
        isCustomOperation = false;
        EndActionHOGCameraGesture();
    }
}
