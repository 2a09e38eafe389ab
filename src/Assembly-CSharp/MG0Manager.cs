/*
 * Runs a puzzle of five nested rotating planets that are solved when every angle is zero. The
 * planet item must first be dragged in; this is saved as isMissingPlanetPresent, and until then
 * only the hint collider is shown. Clicking a planet records the pointer start and the screen
 * position of center. Update then turns that planet and every planet after it by the change in
 * pointer angle around center. On release, angles within correctAngle snap to zero and blik
 * animations play. Once all five are zero, the svechenie objects, map opening and shesterenki
 * rotation run before returning to ww1.
 */
using System;
using System.Collections;
using UnityEngine;

public class MG0Manager : BaseMGManager {
	public AudioClip vstavlyaem_planetu;

	public Transform[] planets = new Transform[5];
	public Transform[] shesterenki = new Transform[4];
	public float[] correctAngle = new float[5];
	public GameObject missingPlanet;

	public BlikAnimate[] blikAnim = new BlikAnimate[5];
    private bool isMissingPlanetPresent;
	private UnityEngine.Vector2 startVector = UnityEngine.Vector2.zero;
	public Transform center;
	public Camera cam;
	public GameObject hintCollider;
	private int rotatingPlanetIndex;
	private bool isPlanetClicked;
	/// <summary>
	/// Current planet angles in degrees; zero means in place. RotatePlanets wraps values above 180
	/// or below -180 by one full turn.
	/// </summary>
	private float[] angles = new float[5];
	/// <summary>
	/// Pointer angle, measured from the drag start, as of the previous frame. Update applies only
	/// the difference, so each frame's movement is added once.
	/// </summary>
	private float lastAngle;
	private Vector2 screenCenter;

	public AudioClip beremsya_za_planety;
	public AudioClip otpuskaem_planetu;
	public AudioClip planeta_fiksiruetsya;


    protected override void LoadSceneStates()
    {
        StateList state = GSManager.Instance.GetMGState(this.id);
        if (state == null)
        {
            isMissingPlanetPresent = false;
        }
        else if (!state.TryGetBoolValue("isMissingPlanetPresent", out isMissingPlanetPresent))
        {
			isMissingPlanetPresent=false;

            print("isMissingPlanetPresent state missing");
        }

        // Angles are not part of the saved state, so each load starts the planets at new random
        // angles between 0 and 360.
        for (int i=0; i<5; i++) {
            angles[i] = UnityEngine.Random.Range(0.0f, 360.0f);
        }
    }

    protected override void Start()
    {
        base.Start();
		if (isMissingPlanetPresent) {
			hudManager.SetVisibleSkip();
		}
		else {
			hudManager.SetVisibleHint();
		}

		UpdateSceneObjectStates();

		hudManager.AddJournalPage(4, false);

		SceneHideBlack();
	}

	protected override void AfterSceneFadeBlack()
    {
		base.AfterSceneFadeBlack();
		// Puzzle panel mode is entered only once the planet is in. Before that, the HUD keeps the
		// hint button set in Start.
		if (isMissingPlanetPresent) {
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
	}

    protected override void SaveSceneStates()
    {
        StateList state = new StateList();

        state.Add("isMissingPlanetPresent", isMissingPlanetPresent);
        
        GSManager.Instance.SetMGState(id, state);
    }

    public override void ClickBackButton() {
        SceneFaderBlack.Instance.SwitchToScene("ww1");
	}
	public override void ClickBackground() {
	}


    public GameObject svechenieLiniy;
    public GameObject svechenieSolnce;
    public GameObject svecheniePlanet;
    public AudioClip srabatyvaet_mehanizm;
    public RotateMeAlways sh0;
    public RotateMeAlways sh1;
    public RotateMeAlways sh2;
    public RotateMeAlways sh3;

    public override bool DragPredmetAndRemove(string name) {
        // Only this item is accepted. The state is saved at once, so the inserted planet persists
        // if the scene is left mid-puzzle.
        if(name == "P_B2Planeta") {
            isMissingPlanetPresent = true;
			SaveSceneStates();
            hudManager.SwitchToModeMG(GetPanelStrings());
            this.UpdateSceneObjectStates();
			audio.PlayOneShot(vstavlyaem_planetu);
            return true;
        }
        return false;
    }

    protected override void UpdateSceneObjectStates()
    {
        if (isMissingPlanetPresent) {
            hintCollider.SetActive(false);
            missingPlanet.gameObject.SetActive(true);
        }
        else {
            hintCollider.SetActive(true);
            missingPlanet.gameObject.SetActive(false);
        }

		this.ApplyAngles();
	}

	public void ClickBlockSphere() {
        if(!IsAllowOperation()) return;

        ShowHintCloseWindow("mg0_sphere", null);
    }

    /// <summary>
    /// Turns the planet at index and every later planet by the same amount, so dragging planet 2
    /// also moves planets 3 and 4. Example: angles[3]=170 and angle=15 gives 185, which is wrapped
    /// to -175.
    /// </summary>
    private void RotatePlanets(int index, float angle) {
        for(int i=index; i<5; i++) {
            angles[i] += angle;
            if(angles[i] > 180.0f) {
                angles[i] -= 360.0f;
            }
            else if(angles[i] < -180.0f) {
                angles[i] += 360.0f;
            }
        }
        this.ApplyAngles();
    }


    /// <summary>
    /// Rotates planets around Vector3.back. Shesterenki 0 to 3 copy the rotation of planets 0 to 3;
    /// planet 4 has no matching entry.
    /// </summary>
    private void ApplyAngles() {
        for(int i=0; i<5; i++) {
            planets[i].localRotation = Quaternion.AngleAxis(angles[i], Vector3.back);
            if(i != 4) {
                shesterenki[i].localRotation = planets[i].localRotation;
            }
        }
    }

    public void ClickOnPlaneta(int index) {
        if(isPlanetClicked) {
            Debug.LogError("Planet is already clicked: planet " + rotatingPlanetIndex);
        }
        // The center is projected to screen space once per drag, because pointer angles are
        // measured around that screen point.
        this.screenCenter = cam.WorldToScreenPoint(center.position);

        Vector3 v = Input.mousePosition;
        startVector = v;
        lastAngle = 0;
        isPlanetClicked = true;
        rotatingPlanetIndex = index;
		audio.PlayOneShot(beremsya_za_planety);

	}

    public void Update() {
        // Release is handled before the drag step, so on the release frame the planets are not
        // moved again.
        if (Input.GetMouseButtonUp(0) && isPlanetClicked) {
            this.isPlanetClicked = false;
            this.rotatingPlanetIndex = -1;

            CheckForPlanetStates();
			ShowPlanetBliks();
			CheckForCompleteGame();

            audio.PlayOneShot(otpuskaem_planetu);
        }
        
        if(isPlanetClicked) {
            Vector3 v = Input.mousePosition;
            // getAngle is measured from the drag's start point, so subtracting lastAngle gives
            // only this frame's step.
            float angle = getAngle(startVector, screenCenter, v);
            this.RotatePlanets(rotatingPlanetIndex, angle - lastAngle);

            lastAngle = angle;
        }
    }

	private void CheckForPlanetStates() {
		for(int i=0; i<5; i++) {
			// An angle strictly between -correctAngle[i] and correctAngle[i] snaps to exactly
			// zero. Example: with correctAngle 10, -7 becomes 0, while 10 stays 10.
			if(-correctAngle[i] < angles[i] && angles[i] < correctAngle[i]) {
				angles[i] = 0;
			}
			else if(-correctAngle[i] < angles[i] && angles[i] < correctAngle[i]) {
				angles[i] = 0;
			}
		}
		ApplyAngles();
	}

	private void ShowPlanetBliks() {
        bool waSet = false;
		for(int i=0; i<5; i++) {
			// The exact comparison relies on solved angles being set to a literal zero by the snap
			// or by ClickSkip.
			if(angles[i] == 0.0f) {
				blikAnim[i].StartAnimate();
                waSet = true;
			}
        }

        if(waSet) {
            this.audio.PlayOneShot(planeta_fiksiruetsya);
        }
	}

	private void CheckForCompleteGame() {
        bool success = true;
        for(int i=0; i<5; i++) {
            // Completion needs all five angles exactly zero. Any other value stops the check.
            if(angles[i] != 0) {
                success = false; 
                break;
            }
        }
        if(success) {
            StartCoroutine(StartSvetAnims());
        }
    }

    /// <summary>
    /// Shows the svechenie objects, marks the scene-1 minigame done and opens map levels ww8 and
    /// MG14 straight away. It then enables the four RotateMeAlways components and waits four
    /// seconds before finishing and switching to ww1.
    /// </summary>
    private IEnumerator StartSvetAnims() {
        svechenieLiniy.SetActive(true);
        svechenieSolnce.SetActive(true);
        svecheniePlanet.SetActive(true);
        SoundManager.Instance.PlayOneShot(srabatyvaet_mehanizm);

        GSManager.Instance.SetMG0ForScene1Done();

        string[] listMaps = {"ww8","MG14"};
        this.hudManager.OpenMapLevel(listMaps);

		sh0.enabled = true;
		sh1.enabled = true;
		sh2.enabled = true;
		sh3.enabled = true;

		yield return new WaitForSeconds(4.0f);

        MiniGameFinished();

		SwitchToScene("ww1");
    }
   
	/// <summary>
	/// Returns the signed angle in degrees from ptA to ptB around ptOrigin, in (-180, 180]. Atan2
	/// receives (x, y), so angles are measured from the +y axis. Example: origin (0,0), A (0,1) and
	/// B (1,0) give atan2(1,0) - atan2(0,1) = pi/2, returned as 90.
	/// </summary>
	public static float getAngle(Vector2 ptA, Vector2 ptOrigin, Vector2 ptB)
	{
		var ptACalc = new Vector2(ptA.x - ptOrigin.x, ptA.y - ptOrigin.y);
		var ptBCalc = new Vector2(ptB.x - ptOrigin.x, ptB.y - ptOrigin.y);

		var angleA = Mathf.Atan2(ptACalc.x, ptACalc.y);
		var angleB = Mathf.Atan2(ptBCalc.x, ptBCalc.y);
		var angleC = angleB - angleA;
		while(angleC <= -Mathf.PI) angleC += Mathf.PI * 2.0f;
		while(angleC >  Mathf.PI) angleC -= Mathf.PI * 2.0f;
		return angleC * Mathf.Rad2Deg;
	 }

	/// <summary>
	/// Projects both vectors onto the plane perpendicular to up and rotates that plane so up aligns
	/// with world up. It returns the y Euler angle of the rotation between them, which Unity
	/// reports in the 0 to 360 range.
	/// </summary>
	public static float DirectionalAngle(Vector3 from, Vector3 to, Vector3 up)
	{
		Vector3 projectOnPlaneOfReferenceFrom = Vector3.Exclude(up, from);
		Vector3 projectOnPlaneOfReferenceTo = Vector3.Exclude(up, to);
 
		Quaternion rotateAroundUpToAlignZ = Quaternion.FromToRotation(up, Vector3.up);
 
		projectOnPlaneOfReferenceFrom = rotateAroundUpToAlignZ * projectOnPlaneOfReferenceFrom;    
		projectOnPlaneOfReferenceTo = rotateAroundUpToAlignZ * projectOnPlaneOfReferenceTo;
 
		float x = Quaternion.FromToRotation(projectOnPlaneOfReferenceFrom, projectOnPlaneOfReferenceTo).eulerAngles.y;
		return x;
	}

	/// <summary>
	/// Setting every angle to zero makes CheckForCompleteGame pass, which runs the finishing
	/// sequence.
	/// </summary>
	public override void ClickSkip() {
		base.ClickSkip();
		for(int i=0; i<5; i++) {
			angles[i] = 0;
		}
		ApplyAngles();
		CheckForCompleteGame();
	}
}
