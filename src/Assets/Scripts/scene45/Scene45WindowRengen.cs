/*
 * Runs a window where dropping P_B45Snimok places rengen with a fade-in; until then
 * rengenDraghandler is shown to accept the drop. Visibility depends only on
 * sceneManager.isRengenPresent in DrawObjectByState.
 */
using UnityEngine;

public class Scene45WindowRengen : SceneWindow
{

	public Scene45Manager sceneManager;

	public RotateMoveStepByStep rengen;
	public GameObject rengenDraghandler;

	public AudioClip prikladyvaem_snimok;

	protected override void Start ()
	{
		base.Start ();
	}

	protected override void Update ()
	{
		base.Update ();
	}

	public override bool ShowWindow ()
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
			audio.PlayOneShot(zakrytieOknaAudio);
		return true;
	}

	public override void DrawObjectByState ()
	{
		// Активизируем сами
		target.gameObject.SetActive(true);
		back.SetActive(true);

		// Показ снимка.
		if (sceneManager.isRengenPresent) {
			rengen.gameObject.SetActive(true);
			rengenDraghandler.SetActive(false);
		} else {
			rengen.gameObject.SetActive(false);
			rengenDraghandler.SetActive(true);
		}

		// Обновление статуса сцены.
		sceneManager.UpdateSceneObjectStates();
	}

	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive(false);	
		}
	}

	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;

		if (predmetName == "P_B45Snimok") {
			StartRengenAnim();
			return true;
		}
		return false;
	}
	//=====================================================================

	private void StartRengenAnim () {
		_otherProcesses = true;

		sceneManager.hudManager.AddJournalPage(80, true);
		GSManager.Instance.SetHOGCaseActive(46, 2);

		audio.PlayOneShot(prikladyvaem_snimok);

		sceneManager.RengenNameste();
		SetValueRecursively.SetAlpha(rengen.transform, 0.0f, true);
		rengen.gameObject.SetActive(true);
		rengen.callBack = AfterRengenAnim;
		rengen.StartCalculate();
	}

	private void AfterRengenAnim () 
	{
		_otherProcesses = false;
		DrawObjectByState();
	}


}
