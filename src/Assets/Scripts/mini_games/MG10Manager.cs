/*
 * Runs a puzzle of three angels that the player turns by dragging, each carrying a heart and an
 * arrow. ClickAngel starts a drag. While it lasts, Update turns the chosen angel by the pointer's
 * change in angle each frame. On release, CheckForFinish reads three flags that
 * CheckForSerdcePosAndStrelkaColor recomputes every frame from the angle differences between
 * angels. When all three flags hold, the next map level opens, the game is marked done and the
 * scene returns to ww34. Only isMGDone is saved and restored; the angels' angles start at zero
 * each time.
 */
using UnityEngine;

public class MG10Manager : BaseMGManager
{
	bool isMGDone;

	protected override void LoadSceneStates()
	{
		StateList sl = GSManager.Instance.GetMGState(id);

		if (sl != null) {
			// A saved list without the key falls back to not done and logs the gap.
			if (!sl.TryGetBoolValue("isMGDone", out isMGDone)) {
				isMGDone = false;
				print("isMGDone state missing");
			}
		} else {
			isMGDone = false;
		}




		
		// The first angel's screen position is the drag pivot for every angel, whichever one is
		// being turned.
		screenCenter = Camera.main.WorldToScreenPoint (angels [0].position);
	}


	protected override void Start ()
	{


		base.Start ();
		
		hudManager.SetVisibleSkip ();



		UpdateSceneObjectStates ();
		SceneHideBlack ();
	}

	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack ();

		hudManager.SwitchToModeMG (GetPanelStrings ());
		hudManager.SetVisibleSkip ();
	}

	protected override void SaveSceneStates()
	{
		StateList sl = new StateList ();
		
		sl.Add ("isMGDone", isMGDone);




		GSManager.Instance.SetMGState (id, sl);
	}





	public override void ClickBackButton ()
	{
		SwitchToScene ("ww34");
	}
	public override void ClickBackground()
	{
		base.ClickBackground ();
	}
	public override bool DragPredmetAndRemove(string name)
	{
		if (!IsAllowDragPredmet ()) {
			return false;
		}
		
		if (IsThereOpenedWindows ()) {
			return false;
		}







		return false;
	}



	protected override void UpdateSceneObjectStates ()
	{



	}




	public AudioClip klik_po_angelochku_ili_serdechku;
	public Transform[] angels;
	public Transform[] serdcePos;
	public Transform[] serdce;
	public MeshRenderer[] strelka;

	/// <summary>
	/// Takes an angel index from 0 to 2. The press point becomes the fixed reference, and lastAngle
	/// resets to 0 so the first frame applies the whole measured angle.
	/// </summary>
	public void ClickAngel (int index)
	{
		Vector2 mousePosition = Input.mousePosition;
		
		startVector = mousePosition;
		
		lastAngle = 0;
		isRotating = true;
		angelIndex = index;

		
		audio.PlayOneShot (klik_po_angelochku_ili_serdechku);
	}

	bool isRotating;

	/// <summary>
	/// Current angle of each angel in degrees, kept near -180..180 by RotateAngel; every angel
	/// starts at 0.
	/// </summary>
	float[] rotates = new float[3];
	int angelIndex = -1;

	/// <summary>
	/// Each entry holds an angle window for the difference between two angels, with min in x and
	/// max in y; see CheckForAngle.
	/// </summary>
	public Vector2[] angels0_1;
	public Vector2[] angels0_2;
	
	public Vector2[] angels1_2;
	
	public Vector2[] angels2_0;
	public Vector2[] angels2_1;

	Vector2 startVector;
	float lastAngle;
	Vector2 screenCenter;

	bool is0Ok;
	bool is1Ok;
	bool is2Ok;


	void Update ()
	{

		CheckForSerdcePosAndStrelkaColor ();

		if (isRotating) {
			Vector2 mousePosition = Input.mousePosition;
			// The angle is always measured from the press point, so only its change since the last
			// frame is added to the angel.
			float angle = MG0Manager.getAngle (startVector, screenCenter, mousePosition);
			
			RotateAngel (angle - lastAngle);//how much must angle move

			lastAngle = angle;
		}

		// Release ends the drag and is the only place the win check runs.
		if (Input.GetMouseButtonUp (0) && isRotating) {
			
			isRotating = false;
			
			CheckForFinish ();
		}

	}

	#region RotateAngel
	
	/// <summary>
	/// Adds the delta and wraps once: 170 plus 20 gives 190, which is stored as -170.
	/// </summary>
	void RotateAngel (float angle)
	{
		rotates [angelIndex] += angle;
		
		if (rotates [angelIndex] > 180) {
			rotates [angelIndex] -= 360;
		} else if (rotates [angelIndex] < -180) {
			rotates [angelIndex] += 360;
		}

		
		angels [angelIndex].localRotation = Quaternion.AngleAxis (rotates [angelIndex], Vector3.back);

	}

	/// <summary>
	/// Clears all three flags, then compares each angel's angle with its neighbours' angles. A
	/// match on the first window of the forward array sets the flag. A match on any later window,
	/// or on any window of the second array, clears the flag and dims that angel's arrow to half
	/// alpha. If nothing matches, the flag stays false but the arrow stays at full alpha.
	/// </summary>
	void CheckForSerdcePosAndStrelkaColor ()
	{
		is0Ok = false;
		
		is1Ok = false;
		
		is2Ok = false;

		for (int i=0; i<3; i++) {
			// Hearts are snapped to their anchor points every frame.
			serdce[i].position=serdcePos[i].position;
		}




		float fTheAngle;

		#region retrait 0
		
		bool isNotRetrait0 = true;

		// The difference is wrapped into -180..180: 150 - (-100) = 250 becomes -110.
		fTheAngle = rotates [1] - rotates [0];
		
		if (fTheAngle > 180) {
			fTheAngle -= 360;
		} else if (fTheAngle < -180) {
			fTheAngle += 360;
		}

		for (int i=0; i<angels0_1.Length; i++) {
			if (CheckForAngle (fTheAngle, angels0_1 [i].x, angels0_1 [i].y)) {
				if (i == 0) {
					is0Ok = true;
					isNotRetrait0=true;
				} else {
					is0Ok = false;
					isNotRetrait0=false;
				}

				break;
			}
		}
		
		fTheAngle = rotates [2] - rotates [0];
		
		if (fTheAngle > 180) {
			fTheAngle -= 360;
		} else if (fTheAngle < -180) {
			fTheAngle += 360;
		}
		
		// Any match against angel 2 marks angel 0 wrong, even after a good match with angel 1.
		for (int i=0; i<angels0_2.Length; i++) {
			if (CheckForAngle (fTheAngle, angels0_2 [i].x, angels0_2 [i].y)) {
					is0Ok = false;

				isNotRetrait0=false;
				
				break;
			}
		}


		if (isNotRetrait0) {
				SetValueRecursively.SetAlpha(strelka [0].material, 1);
		} else {
			SetValueRecursively.SetAlpha(strelka [0].material, .5f);
		}
		
		#endregion
		
		#region retrait 1
		bool isNotRetrait1 = true;

		fTheAngle = rotates [2] - rotates [1];
		
		if (fTheAngle > 180) {
			fTheAngle -= 360;
		} else if (fTheAngle < -180) {
			fTheAngle += 360;
		}
		
		for (int i=0; i<angels1_2.Length; i++) {
			if (CheckForAngle (fTheAngle, angels1_2 [i].x, angels1_2 [i].y)) {
				if (i == 0) {
					is1Ok = true;
					isNotRetrait1=true;
				} else {
					is1Ok = false;
					isNotRetrait1=false;
				}

				break;
			}
		}

		if (isNotRetrait1) {
				SetValueRecursively.SetAlpha(strelka [1].material, 1);
		} else {
				SetValueRecursively.SetAlpha(strelka [1].material, .5f);
		}

		#endregion
		
		#region retrait 2
		
		bool isNotRetrait2 = true;

		fTheAngle = rotates [0] - rotates [2];
		
		if (fTheAngle > 180) {
			fTheAngle -= 360;
		} else if (fTheAngle < -180) {
			fTheAngle += 360;
		}
		
		for (int i=0; i<angels2_0.Length; i++) {
			if (CheckForAngle (fTheAngle, angels2_0 [i].x, angels2_0 [i].y)) {
				if (i == 0) {
					is2Ok = true;
					isNotRetrait2=true;
				} else {
					is2Ok = false;
					isNotRetrait2=false;
				}

				break;
			}
		}
		
		fTheAngle = rotates [1] - rotates [2];
		
		if (fTheAngle > 180) {
			fTheAngle -= 360;
		} else if (fTheAngle < -180) {
			fTheAngle += 360;
		}
		
		for (int i=0; i<angels2_1.Length; i++) {
			if (CheckForAngle (fTheAngle, angels2_1 [i].x, angels2_1 [i].y)) {
					is2Ok = false;
				isNotRetrait2=false;

				break;
			}
		}

		if (isNotRetrait2) {
					SetValueRecursively.SetAlpha(strelka [2].material, 1);
		} else {
					SetValueRecursively.SetAlpha(strelka [2].material, .5f);
		}

		#endregion

	}

	/// <summary>
	/// Strict test for currentAngle lying inside (min, max). When min is not below max, the window
	/// wraps past 180: min 170 and max -170 become 170..190. An angle of -175 becomes 185 and
	/// matches, while 0 does not.
	/// </summary>
	bool CheckForAngle (float currentAngle, float minAngle, float maxAngle)
	{
		if (minAngle < maxAngle) {
			if (minAngle < currentAngle && currentAngle < maxAngle) {
				return true;
			} else {
				return false;
			}
		} else {
			if (currentAngle < 0) {
				currentAngle += 360;
			}

			maxAngle += 360;

			if (minAngle < currentAngle && currentAngle < maxAngle) {
				return true;
			} else {
				return false;
			}
		}
	}


	void CheckForFinish ()
	{
		if (is0Ok && is1Ok && is2Ok) {

			hudManager.OpenMapLevel ("ww35");

			isMGDone = true;

			MiniGameFinished ();

			SwitchToScene ("ww34");

		}
	}

	#endregion
	

	/// <summary>
	/// Skipping marks the game done and returns to ww34 without the OpenMapLevel and
	/// MiniGameFinished calls made on a solve.
	/// </summary>
	public override void ClickSkip()
	{
		base.ClickSkip ();
		
		isMGDone = true;
		
		SwitchToScene ("ww34");
	}
}
