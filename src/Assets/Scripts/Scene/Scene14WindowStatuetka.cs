/*
 * A popup window for Scene13Manager's statuetka. While isAmuletNameste is false, it shows the
 * amulet drag target and doskaLeft/doskaRight. Once it is set, it shows the amulet and hides both
 * doska, showing kenguru while isKenguruNameste is set, and orex follows isOrexNameste on its own.
 * Dropping "P_B13Medalyon" records the amulet, hides the manager's hint, and plays amuletAnim
 * followed by both doska animations, with _otherProcesses set throughout. ClickOrex and
 * ClickKenguru hand items to the manager and redraw.
 */
using UnityEngine;

public class Scene13WindowStatuetka : SceneWindow {

	public Scene13Manager sceneManager;

	public GameObject orex;

	public RotateMoveStepByStep amuletAnim;
	public GameObject amulet;
	public GameObject amuletDragHandler;
	public GameObject kenguru;
	public RotateMoveStepByStep doskaLeft;
	public RotateMoveStepByStep doskaRight;

	public AudioClip vstavlyaem_serdechko;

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
	/// amuletAnim is deactivated only in the not-yet-placed branch; the placed branch shows the
	/// static amulet and hides the doska objects.
	/// </summary>
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);


		if(sceneManager.isAmuletNameste)
		{
			amulet.SetActive(true);
			amuletDragHandler.SetActive(false);
			doskaLeft.gameObject.SetActive(false);
			doskaRight.gameObject.SetActive(false);

			if(sceneManager.isKenguruNameste)
			{
				kenguru.SetActive(true);
			}
			else
			{
				kenguru.SetActive(false);
			}
		}
		else
		{
			amuletAnim.gameObject.SetActive(false);
			amuletDragHandler.SetActive(true);
			kenguru.SetActive(false);
			doskaLeft.gameObject.SetActive(true);
			doskaRight.gameObject.SetActive(true);
		}

		if (sceneManager.isOrexNameste)
		{
			orex.SetActive(true);
		}
		else
		{
			orex.SetActive(false);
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
	/// Returns true only for "P_B13Medalyon", after starting the animation. It returns false for
	/// any other item or when drags are blocked.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		
		if(predmetName == "P_B13Medalyon")
		{
			StartAmuletAnim();
			return true;
		}
		
		return false;
	}

	
	/// <summary>
	/// VstavilAmulet runs before the animation, so the manager's state is already updated. The
	/// amulet is set to alpha 0 before amuletAnim starts, and _otherProcesses stays true until
	/// AfterDoskaAnim.
	/// </summary>
	private void StartAmuletAnim()
	{
		_otherProcesses = true;
		sceneManager.VstavilAmulet();
		SetValueRecursively.SetAlpha(amulet.transform, 0.0f, true);
		amuletAnim.gameObject.SetActive(true);
		amuletAnim.callBack = AfterAmuletAnim;
		amuletAnim.StartCalculate();
		audio.PlayOneShot(vstavlyaem_serdechko);
		sceneManager.hint.HideAnimated();
	}

	/// <summary>
	/// Both doska start at once, but only doskaRight has a callback, so the redraw follows its
	/// finish. kenguru is shown right away instead of waiting for the doska animations.
	/// </summary>
	private void AfterAmuletAnim()
	{
		doskaLeft.gameObject.SetActive(true);
		doskaRight.gameObject.SetActive(true);

		doskaRight.callBack = AfterDoskaAnim;
		doskaLeft.StartCalculate();
		doskaRight.StartCalculate();

		kenguru.SetActive(true);
	}

	/// <summary>
	/// The redraw takes the amulet-placed branch, which hides both doska, and then input is
	/// released.
	/// </summary>
	private void AfterDoskaAnim()
	{
		DrawObjectByState();
		
		_otherProcesses = false;
	}

	
	public void ClickOrex()
	{
		if (!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.OrexVziat();
		DrawObjectByState();
	}

	public void ClickKenguru()
	{
		if (!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.KenguruVziat();
		DrawObjectByState();
	}
}
