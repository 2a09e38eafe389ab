/*
 * A popup window whose contents follow Scene13Manager's isOgonGarit and isDrakonNameste. While
 * isOgonGarit is true, it shows backImageOgnem, the fire particles, drakon and the drag target for
 * the item. Otherwise it shows backImage and shows drakon only while isDrakonNameste is set.
 * Dropping "P_B13Ognetushitel" plays the ognetushitel animation with _otherProcesses set, then
 * redraws.
 */
using UnityEngine;

public class Scene13WindowKamen : SceneWindow {

	public Scene13Manager sceneManager;

	public GameObject backImage;
	public GameObject backImageOgnem;
	public GameObject drakon;
	public GameObject drakonCollider;

	public RotateMoveStepByStep ognetushitel;
	public GameObject ognetushitelDragHandler;
	public ParticleSystem fire;

	public AudioClip ognetushitelem_tushim_koster;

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
	/// Each branch sets the background, fire and drag handler explicitly, so redrawing after the
	/// manager changes its flags switches everything over without any leftover state.
	/// </summary>
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);

		if (sceneManager.isOgonGarit)
		{
			backImage.SetActive(false);
			backImageOgnem.SetActive(true);
			ognetushitelDragHandler.SetActive(true);
			drakon.SetActive(true);
			fire.gameObject.SetActive(true);
		}
		else
		{
			backImage.SetActive(true);
			backImageOgnem.SetActive(false);
			ognetushitelDragHandler.SetActive(false);

			if(sceneManager.isDrakonNameste)
			{
				drakon.SetActive(true);
				drakonCollider.SetActive(true);
			}
			else
			{
				drakon.SetActive(false);
				drakonCollider.SetActive(false);
			}
			
			fire.gameObject.SetActive(false);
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
	/// Returns true only for "P_B13Ognetushitel", after starting the animation. It returns false
	/// for any other item, or whenever the manager disallows drags.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		
		if(predmetName == "P_B13Ognetushitel")
		{
			StartOgnetushitelAnim();
			return true;
		}
		
		return false;
	}

	public void ClickDrakon()
	{
		if (!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.DrakonVziat();
		DrawObjectByState();
	}

	/// <summary>
	/// OgonPotushen runs first, so the manager's flag changes before the animation plays. drakon is
	/// kept active, and the ognetushitel is set to alpha 0 before it starts. _otherProcesses stays
	/// true until AfterOgnetushitel.
	/// </summary>
	private void StartOgnetushitelAnim()
	{
		_otherProcesses = true;
		sceneManager.OgonPotushen();
		drakon.SetActive(true);
		SetValueRecursively.SetAlpha (ognetushitel.transform, 0.0f, true);
		ognetushitel.gameObject.SetActive(true);
		ognetushitel.callBack = AfterOgnetushitel;
		ognetushitel.StartCalculate();
		audio.PlayOneShot(ognetushitelem_tushim_koster);
	}
	
	/// <summary>
	/// Redraws after hiding the animated object. Since the fire flag has already been changed, the
	/// non-burning branch is drawn, and only then is input released.
	/// </summary>
	private void AfterOgnetushitel()
	{
		ognetushitel.gameObject.SetActive(false);

		DrawObjectByState();
		
		_otherProcesses = false;
	}
}
