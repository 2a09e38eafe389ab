/*
 * Runs a hidden-object scene with two custom drag cases: case 0 uses the najovka object and case 1
 * uses the moneta object. Unlike the simpler scenes, a successful drop starts RotateMoveStepByStep
 * animations. The case finishes only when the last animation's callback runs, so isCustomOperation
 * and the camera gesture stay open until then. A drag that doesn't happen is undone by the Click's
 * callback. UpdateSceneObjectStates sets every object from cases[0], cases[1] and activeCaseIndex,
 * and is called at Start, after a failed drag and at the end of each chain.
 */
using UnityEngine;

public class HOG5Manager : BaseHOGManager {
    public GameObject najovkaCollider;
    public GameObject najovkaDragHandler;
    public GameObject najovkaNaMeste;
    public GameObject papugai;
    public RotateMoveStepByStep reshotkaNaPalu;
    public RotateMoveStepByStep reshotkaRezaem;

    public AudioClip nojovka_padaet;
    public AudioClip raspilivaem_kletku;
    public RotateMoveStepByStep najovkaAnim;

    public GameObject monetaCollider;
    public GameObject monetaNaMeste;
    public GameObject monetaDragHandler;
    public RotateMoveStepByStep dverOtkrito;
    public RotateMoveStepByStep dverZakrito;
    public RotateMoveStepByStep monetaAnim;
    public GameObject palatenco;

    public AudioClip moneta_padaet;
    public AudioClip monetu_brosaem_v_kopilku;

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
	/// "Najovka" and "Moneta" match the DragName values set in ClickNojovka and ClickMoneta; other
	/// names fall through to the base handling.
	/// </summary>
	public override bool DragPredmetAndRemove(string name) {
		if(!IsAllowDragPredmet())
			return false;
		
		//custom function
		if(name == "Najovka") {
		    StartNajovkaAnim();
		    return true;
		}
        else
        if(name == "Moneta") {
            StartMonetaAnim();
            return true;
        }

        return base.DragPredmetAndRemove(name);
	}


	/// <summary>
	/// Done and not-done states mirror each other: done shows reshotkaNaPalu and hides papugai and
	/// reshotkaRezaem; not done does the reverse.
	/// </summary>
	void UpdateSceneObjectStatesCase1() {
		if(cases[0].isActionActive) {
			najovkaCollider.SetActive(false);
			najovkaNaMeste.SetActive(false);
            papugai.SetActive(false);
			reshotkaNaPalu.gameObject.SetActive(true);
			reshotkaRezaem.gameObject.SetActive(false);
		}
		else {
			najovkaCollider.SetActive(true);
			najovkaNaMeste.SetActive(true);
            papugai.SetActive(true);
            reshotkaNaPalu.gameObject.SetActive(false);
			reshotkaRezaem.gameObject.SetActive(true);
		}
		// Runs after the branch, so the najovka collider is on only while case 0 is unfinished and
		// active.
		if(activeCaseIndex != 0)
			najovkaCollider.SetActive(false);
		najovkaDragHandler.SetActive(false);
	}

	/// <summary>
	/// The callback assigned here is AfterKluchDragGOFinger; it handles only drags that didn't
	/// happen.
	/// </summary>
	public void ClickNojovka() {
		if(!IsAllowOperation())
			return;
		StartActionHOGCameraGesture();
		DragGOFinger dgf = najovkaNaMeste.AddComponent<DragGOFinger>();
		dgf.go = najovkaNaMeste.transform;
		dgf.DragName = "Najovka";
		dgf.callBack = AfterKluchDragGOFinger;
		dgf.jumpFactor = 0.3f;
        dgf.relateDist = new Vector2(-70, 0);
		if(objectZTarget != null)
			dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		najovkaCollider.SetActive(false);
		najovkaDragHandler.SetActive(true);
	}
	
	void AfterKluchDragGOFinger(DragGOFinger me, bool isDragHappend) {
		if(!isDragHappend) {
			UpdateSceneObjectStates();
			audio.PlayOneShot(nojovka_padaet);
			EndActionHOGCameraGesture();
		}
	}

	/// <summary>
	/// isActionActive is set before the animations start, while the visibility refresh waits for
	/// AfterNajovkaAnim. Until then the objects keep the state set up here rather than the done
	/// state.
	/// </summary>
	void StartNajovkaAnim() {
		isCustomOperation = true;
		najovkaNaMeste.SetActive(false);
		cases[activeCaseIndex].isActionActive = true;

        // Each object is given zero alpha recursively before it is activated; any change from that
        // alpha is left to its RotateMoveStepByStep animation.
        SetValueRecursively.SetAlpha(najovkaAnim.transform, 0, true);
        najovkaAnim.gameObject.SetActive(true);
        // Only najovkaAnim carries the callback, so the case finishes when that animation ends;
        // reshotkaRezaem and reshotkaNaPalu run without one.
        najovkaAnim.callBack = AfterNajovkaAnim;
        najovkaAnim.StartCalculate();
        reshotkaRezaem.StartCalculate();

        SetValueRecursively.SetAlpha(reshotkaNaPalu.transform, 0, true);
        reshotkaNaPalu.gameObject.SetActive(true);
        reshotkaNaPalu.StartCalculate();

		audio.PlayOneShot(raspilivaem_kletku);
	}

	void AfterNajovkaAnim() {
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}

    /// <summary>
    /// Done shows dverOtkrito and hides dverZakrito and palatenco; not done shows dverZakrito and
    /// palatenco and hides dverOtkrito.
    /// </summary>
    void UpdateSceneObjectStatesCase2() {
        if (cases[1].isActionActive) {
            monetaCollider.SetActive(false);
            monetaNaMeste.SetActive(false);
            dverOtkrito.gameObject.SetActive(true);
            dverZakrito.gameObject.SetActive(false);
            palatenco.SetActive(false);
        }
        else {
            monetaCollider.SetActive(true);
            monetaNaMeste.SetActive(true);
            dverOtkrito.gameObject.SetActive(false);
            dverZakrito.gameObject.SetActive(true);
            palatenco.SetActive(true);
        }
        if (activeCaseIndex != 1)
            monetaCollider.SetActive(false);
        monetaDragHandler.SetActive(false);
    }

    /// <summary>
    /// The callback is AfterAtveorkaDragGOFinger, with a smaller jumpFactor and a relateDist of
    /// (-50, 30).
    /// </summary>
    public void ClickMoneta() {
        if (!IsAllowOperation())
            return;
        StartActionHOGCameraGesture();
        DragGOFinger dgf = monetaNaMeste.AddComponent<DragGOFinger>();
        dgf.go = monetaNaMeste.transform;
        dgf.DragName = "Moneta";
        dgf.callBack = AfterAtveorkaDragGOFinger;
        dgf.jumpFactor = 0.11f;
        dgf.relateDist = new Vector2(-50, 30);
        if (objectZTarget != null)
            dgf.transformZValue = objectZTarget.position.z;
        dgf.StartTransforming();
        monetaCollider.SetActive(false);
        monetaDragHandler.SetActive(true);
    }

    void AfterAtveorkaDragGOFinger(DragGOFinger me, bool isDragHappend) {
        if (!isDragHappend) {
            UpdateSceneObjectStates();
            audio.PlayOneShot(moneta_padaet);
            EndActionHOGCameraGesture();
        }
    }

    /// <summary>
    /// Starts a two-step chain: monetaAnim runs first, and its callback AfterMonetaAnim starts the
    /// door animations, whose callback AfterDverOtkritAnim ends the case.
    /// </summary>
    void StartMonetaAnim() {
        isCustomOperation = true;
        monetaNaMeste.SetActive(false);
        cases[activeCaseIndex].isActionActive = true;

        monetaAnim.gameObject.SetActive(true);
        monetaAnim.callBack = AfterMonetaAnim;
        monetaAnim.StartCalculate();

        audio.PlayOneShot(monetu_brosaem_v_kopilku);
    }

    /// <summary>
    /// monetaAnim is hidden before the door step, since UpdateSceneObjectStates never touches it.
    /// </summary>
    void AfterMonetaAnim() {
        monetaAnim.gameObject.SetActive(false);
        // dverOtkrito gets zero alpha before activation, and only it carries the final callback;
        // dverZakrito animates without one.
        SetValueRecursively.SetAlpha(dverOtkrito.transform, 0, true);
        dverOtkrito.gameObject.SetActive(true);
        dverOtkrito.callBack = AfterDverOtkritAnim;
        dverOtkrito.StartCalculate();
        dverZakrito.StartCalculate();
    }

    /// <summary>
    /// The last link of the chain: it runs only after the door animation, and only then clear
    /// isCustomOperation and end the gesture opened in ClickMoneta.
    /// </summary>
    void AfterDverOtkritAnim() {
        textContainer.ActionActivated();
        UpdateSceneObjectStates();
        isCustomOperation = false;
        EndActionHOGCameraGesture();
    }
}
