/*
 * A popup window that shows maska and its collider while sceneManager.isMaskaSChuchelom is true,
 * hands the maska over through ClickMask, and opens a Bumaga through ClickZapiska. Showing and
 * hiding are gated on sceneManager.IsAllowOperation, and dragged items are always rejected.
 */
using UnityEngine;

public class Scene14WindowChuchel : SceneWindow {

	public Scene14Manager sceneManager;

	public GameObject maska;
	public GameObject maskaCollider;

	public Bumaga bumaga;

	protected override void Start ()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Drawing comes before base.ShowWindow, so the contents already match the flags when the
	/// window appears.
	/// </summary>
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


	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);

		if(sceneManager.isMaskaSChuchelom)
		{
			maska.SetActive(true);
			maskaCollider.SetActive(true);
		}
		else
		{
			maska.SetActive(false);
			maskaCollider.SetActive(false);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}

	/// <summary>
	/// When the fade runs end-to-start, which is the closing direction, target is deactivated.
	/// </summary>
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

	public override bool DragPredmetAndRemove(string predmetName)
	{
		return false;
	}

	/// <summary>
	/// The manager clears the flag first, so the redraw that follows hides maska and its collider.
	/// </summary>
	public void ClickMask()
	{
		if (!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.VziatMaskSChuchelom();
		DrawObjectByState();
	}


	public void ClickZapiska()
	{
		if (!sceneManager.IsAllowOperation())
			return;
		
		
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
	}
}
