/*
 * Implements the five-finger puzzle window. Each finger has three poses (index 0 to 2) and steps
 * through them back and forth on clicks. DrawPalci copies the chosen pose to the finger and its
 * marker. CheckForCorrect tests the combination. When the scene-45 X-ray flag from GSManager is
 * set and the poses read 2,2,0,2,2, it tells Scene46Manager to open the lid, plays the glow
 * animation and hides the window. _otherProcesses blocks finger clicks from the solve until the
 * glow ends.
 */
using UnityEngine;

public class Scene46WindowPalci : SceneWindow
{
	public Scene46Manager sceneManager;
	public AudioClip pereklyuchaem_palec;

	#region Palec

	/// <summary>
	/// Finger transforms, indexed 0 to 4 to match palec0States through palec4States; only their
	/// rotation is set.
	/// </summary>
	public Transform[] palec;
	
	/// <summary>
	/// Three pose transforms per finger; the index fields select one, so each array needs at least
	/// three entries.
	/// </summary>
	public Transform[] palec0States = new Transform[3];
	/// <summary>
	/// Every finger starts in the middle pose, 1, moving upward; the indices are not saved, so
	/// reopening the scene resets them.
	/// </summary>
	private int palec0Index = 1;
	private bool isPalec0UpMove = true;
	/// <summary>
	/// Its position and rotation are copied from marker0States, and StopCalculate and
	/// StartCalculate restart its animation on each click.
	/// </summary>
	public RotateMoveStepByStep marker0;
	public Transform[] marker0States = new Transform[3];

	public Transform[] palec1States = new Transform[3];
	private int palec1Index = 1;
	private bool isPalec1UpMove = true;
	public RotateMoveStepByStep marker1;
	public Transform[] marker1States = new Transform[3];

	public Transform[] palec2States = new Transform[3];
	private int palec2Index = 1;
	private bool isPalec2UpMove = true;
	public RotateMoveStepByStep marker2;
	public Transform[] marker2States = new Transform[3];

	public Transform[] palec3States = new Transform[3];
	private int palec3Index = 1;
	private bool isPalec3UpMove = true;
	public RotateMoveStepByStep marker3;
	public Transform[] marker3States = new Transform[3];

	public Transform[] palec4States = new Transform[3];
	private int palec4Index = 1;
	private bool isPalec4UpMove = true;
	public RotateMoveStepByStep marker4;
	public Transform[] marker4States = new Transform[3];

	/// <summary>
	/// Glow played on a solved puzzle; its callback hides the window.
	/// </summary>
	public RotateMoveStepByStep zasvet;
	public AudioClip otodvinulas_kryshka;

	#endregion

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
	}

	public override bool ShowWindow ()
	{
		if (!sceneManager.IsAllowOperation ()) return false;
		// Pose drawing happens before the fade-in, so the fingers appear at their current indices.
		DrawObjectByState ();

		base.ShowWindow ();
		return true;
	}

	public override bool HideWindow ()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		base.HideWindow ();
		if (zakrytieOknaAudio) audio.PlayOneShot (zakrytieOknaAudio);
		return true;
	}

	public override void DrawObjectByState ()
	{
		target.gameObject.SetActive (true);
		back.SetActive (true);

		// Also restores each finger and marker to the stored indices when the window opens.
		DrawPalci();

		sceneManager.UpdateSceneObjectStates ();
	}

	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive (false);
		}
	}

	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet()) return false;

		return false;
	}

	public void ClickPalec0()
	{
		// Clicks are ignored while the solve glow is running.
		if (_otherProcesses) return;
		// Steps back and forth over the three poses without staying at an end. Starting from 1
		// upward, clicks give 2, then 3 wraps to 1 and turns downward, then 0, then -1 wraps to 1
		// and turns upward, so the cycle is 1,2,1,0 and repeats.
		if (isPalec0UpMove) {
			palec0Index++;
			if (palec0Index > 2) {
				palec0Index = 1;
				isPalec0UpMove = false;
			}
		} else {
			palec0Index--;
			if (palec0Index < 0) {
				palec0Index = 1;
				isPalec0UpMove = true;
			}
		}
		DrawPalci ();
		audio.PlayOneShot (pereklyuchaem_palec);
		// Stop before start restarts the marker animation even if the previous click's run has not
		// finished.
		marker0.StopCalculate ();
		marker0.StartCalculate ();
		// Checked after every click, so the puzzle solves as soon as the last finger reaches its
		// pose.
		CheckForCorrect ();
	}
	
	public void ClickPalec1()
	{
		if (_otherProcesses) return;
		// Same back-and-forth stepping as finger 0, on this finger's own index and direction.
		if (isPalec1UpMove) {
			palec1Index++;
			if (palec1Index > 2) {
				palec1Index = 1;
				isPalec1UpMove = false;
			}
		} else {
			palec1Index--;
			if (palec1Index < 0) {
				palec1Index = 1;
				isPalec1UpMove = true;
			}
		}
		DrawPalci ();
		audio.PlayOneShot (pereklyuchaem_palec);
		marker1.StopCalculate ();
		marker1.StartCalculate ();
		CheckForCorrect ();
	}
	
	public void ClickPalec2()
	{
		if (_otherProcesses) return;
		if (isPalec2UpMove) {
			palec2Index++;
			if (palec2Index > 2) {
				palec2Index = 1;
				isPalec2UpMove = false;
			}
		} else {
			palec2Index--;
			if (palec2Index < 0) {
				palec2Index = 1;
				isPalec2UpMove = true;
			}
		}
		DrawPalci ();
		audio.PlayOneShot (pereklyuchaem_palec);
		marker2.StopCalculate ();
		marker2.StartCalculate ();
		CheckForCorrect ();
	}
	
	public void ClickPalec3()
	{
		if (_otherProcesses) return;
		if (isPalec3UpMove) {
			palec3Index++;
			if (palec3Index > 2) {
				palec3Index = 1;
				isPalec3UpMove = false;
			}
		} else {
			palec3Index--;
			if (palec3Index < 0) {
				palec3Index = 1;
				isPalec3UpMove = true;
			}
		}
		DrawPalci ();
		audio.PlayOneShot (pereklyuchaem_palec);
		marker3.StopCalculate ();
		marker3.StartCalculate ();
		CheckForCorrect ();
	}
	
	public void ClickPalec4()
	{
		if (_otherProcesses) return;
		if (isPalec4UpMove) {
			palec4Index++;
			if (palec4Index > 2) {
				palec4Index = 1;
				isPalec4UpMove = false;
			}
		} else {
			palec4Index--;
			if (palec4Index < 0) {
				palec4Index = 1;
				isPalec4UpMove = true;
			}
		}
		DrawPalci ();
		audio.PlayOneShot (pereklyuchaem_palec);
		marker4.StopCalculate ();
		marker4.StartCalculate ();
		CheckForCorrect ();
	}

	private void DrawPalci()
	{
		// Finger rotation comes from the pose array, and the marker takes both position and
		// rotation from its own pose array at the same index.
		palec [0].rotation = palec0States [palec0Index].rotation;
		marker0.transform.position = marker0States [palec0Index].position;
		marker0.transform.rotation = marker0States [palec0Index].rotation;
		
		palec [1].rotation = palec1States [palec1Index].rotation;
		marker1.transform.position = marker1States [palec1Index].position;
		marker1.transform.rotation = marker1States [palec1Index].rotation;
		
		palec [2].rotation = palec2States [palec2Index].rotation;
		marker2.transform.position = marker2States [palec2Index].position;
		marker2.transform.rotation = marker2States [palec2Index].rotation;
		
		palec [3].rotation = palec3States [palec3Index].rotation;
		marker3.transform.position = marker3States [palec3Index].position;
		marker3.transform.rotation = marker3States [palec3Index].rotation;
		
		palec [4].rotation = palec4States [palec4Index].rotation;
		marker4.transform.position = marker4States [palec4Index].position;
		marker4.transform.rotation = marker4States [palec4Index].rotation;
	}

	private void CheckForCorrect()
	{
		// Without this flag from scene 45, no combination solves the puzzle.
		bool isPeople = GSManager.Instance.GetScene45ISRengenNameste ();
		if (!isPeople) return;

		// Target poses: fingers 0, 1, 3 and 4 at index 2, finger 2 at index 0. From the start
		// pose, each of the four reaches index 2 in one click and finger 2 reaches 0 in two (1 to
		// 2, then 1... after the turn, 0), so at least three clicks for it.
		if (palec0Index == 2 && palec1Index == 2 && palec2Index == 0
		    && palec3Index == 2 && palec4Index == 2) {
			// Set before the manager call and animation, so no finger click can change the solved
			// state until AfterZasvetAnim.
			_otherProcesses = true;
			sceneManager.PalciKrishkaOpen ();
			// The glow starts at alpha 0 and is activated only after its callback is set.
			SetValueRecursively.SetAlpha(zasvet.transform, 0f, true);
			zasvet.callBack = AfterZasvetAnim;
			zasvet.gameObject.SetActive(true);
			zasvet.StartCalculate();
			audio.PlayOneShot(otodvinulas_kryshka);
		}
	}

	private void AfterZasvetAnim()
	{
		// The flag is cleared before HideWindow. The fade that follows lets the manager's
		// after-fade callback start the finger animation.
		_otherProcesses = false;
		HideWindow ();
	}

}
