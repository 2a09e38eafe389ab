/*
 * A popup window with two stages, keyed on Scene14Manager.isVerevkaRazrezani. Before the cut it
 * shows back1, verevka1 and a scalpel drag target. After the cut it shows back2, plus the runa
 * while isRunaPresent. Dropping "P_B11Skalpel" records the cut, then chains RotateMoveStepByStep
 * animations: skalpel, revealing razrezi 0 to 2 at steps 3, 4 and 5; then verevka2 with verevka1;
 * then back1. Finally it redraws and clears _otherProcesses. ClickRuna hands the runa to the
 * manager.
 */
using UnityEngine;

public class Scene14WindowManiken : SceneWindow {

	public Scene14Manager sceneManager;
	public RotateMoveStepByStep back1;
	public RotateMoveStepByStep verevka1;
	public RotateMoveStepByStep verevka2;
	public RotateMoveStepByStep skalpel;
	public GameObject skalpelDragHandler;
	public GameObject[] razrezi;

	public AudioClip razrezaem_skalpelem_shvy;

	public GameObject back2;

	public GameObject runa;
	public GameObject runaCollider;

	protected override void Start ()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	public override bool ShowWindow()
	{
		if (!sceneManager.IsAllowOperation())
			return false;

		DrawObjectByState();

		base.ShowWindow();

		return true;
	}

	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		
		base.HideWindow();
			
		if (zakrytieOknaAudio)
		{
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}

	/// <summary>
	/// All three razrezi are hidden on every draw, and only the step callbacks reveal them, so the
	/// array needs at least three entries. The cut branch also hides the scalpel and both verevka
	/// objects left over from the animation.
	/// </summary>
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		razrezi[0].SetActive(false);
		razrezi[1].SetActive(false);
		razrezi[2].SetActive(false);

		if (sceneManager.isVerevkaRazrezani)
		{
			skalpel.gameObject.SetActive(false);
			back1.gameObject.SetActive(false);
			back2.gameObject.SetActive(true);
			skalpelDragHandler.SetActive(false);
			verevka1.gameObject.SetActive(false);
			verevka2.gameObject.SetActive(false);

			if(sceneManager.isRunaPresent)
			{
				runa.SetActive(true);
				runaCollider.SetActive(true);
			}
			else
			{
				runa.SetActive(false);
				runaCollider.SetActive(false);
			}
		}
		else
		{
			back2.gameObject.SetActive(false);
			back1.gameObject.SetActive(true);
			verevka1.gameObject.SetActive(true);
			skalpelDragHandler.SetActive(true);
			runa.SetActive(false);
			runaCollider.SetActive(false);
		}

		sceneManager.UpdateSceneObjectStates();
	}

	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);

		if (isFadeStartToEnd)
		{

		}
		else
		{
			target.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns true only for "P_B11Skalpel" after starting the animation chain; it returns false
	/// otherwise, or when the manager blocks drags.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		
		if(predmetName == "P_B11Skalpel")
		{
			StartVerevkaAnim();
			return true;
		}
		
		return false;
	}


	/// <summary>
	/// The cut is saved before anything moves. The skalpel starts at alpha 0, and the step
	/// callbacks let the cut marks appear in time with its motion. _otherProcesses stays true until
	/// AfterBack1Anim.
	/// </summary>
	private void StartVerevkaAnim()
	{
		_otherProcesses = true;
		sceneManager.VerevkaRazrezan();
		SetValueRecursively.SetAlpha (skalpel.transform, 0.0f, true);
		skalpel.gameObject.SetActive(true);
		skalpel.SetStepCallBack (3, AfterSkalpelStep3);
		skalpel.SetStepCallBack (4, AfterSkalpelStep4);
		skalpel.SetStepCallBack (5, AfterSkalpelStep5);
		skalpel.callBack = AfterSkalpelAnim;
		skalpel.StartCalculate();
		audio.PlayOneShot(razrezaem_skalpelem_shvy);
	}

	private void AfterSkalpelStep3()
	{
		razrezi[0].SetActive(true);
	}

	private void AfterSkalpelStep4()
	{
		razrezi[1].SetActive(true);
	}

	private void AfterSkalpelStep5()
	{
		razrezi[2].SetActive(true);
	}

	/// <summary>
	/// verevka2 and verevka1 start together, but only verevka2 has a callback, so the chain
	/// continues when it finishes.
	/// </summary>
	private void AfterSkalpelAnim()
	{
		SetValueRecursively.SetAlpha (verevka2.transform, 0.0f, true);
		verevka2.gameObject.SetActive(true);
		verevka2.callBack = AfterVerevka2Anim;
		verevka2.StartCalculate();

		verevka1.StartCalculate();
	}

	/// <summary>
	/// back2 and runa are activated before back1 animates. The back1 callback is assigned before
	/// StartCalculate so the end of that motion is not missed.
	/// </summary>
	private void AfterVerevka2Anim()
	{
		back2.SetActive(true);
		runa.SetActive(true);
		back1.callBack = AfterBack1Anim;
		back1.StartCalculate();
	}

	/// <summary>
	/// The final redraw takes the cut branch, which tidies the animated objects, and only then is
	/// input released.
	/// </summary>
	private void AfterBack1Anim()
	{
		DrawObjectByState();

		_otherProcesses = false;
	}


	/// <summary>
	/// VziatRuna also asks hudManager to close this window through HideManikenWindow.
	/// </summary>
	public void ClickRuna()
	{
		if (!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.VziatRuna();
		DrawObjectByState();
	}
}
