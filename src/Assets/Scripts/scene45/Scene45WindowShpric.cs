/*
 * Displays two pickable objects, jgut and shpric, each shown with its collider only while the
 * matching sceneManager flag is set. Clicks pass the manager's IsAllowOperation check, record the
 * pickup and redraw; no dropped item is accepted.
 */
using UnityEngine;

public class Scene45WindowShpric : SceneWindow
{

	public Scene45Manager sceneManager;

	public GameObject jgutCollider;
	public GameObject jgut;

	public GameObject shpricCollider;
	public GameObject shpric;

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

		if (sceneManager.isShpricPresent) {
			shpric.SetActive(true);
			shpricCollider.SetActive(true);
		} else {
			shpric.SetActive(false);
			shpricCollider.SetActive(false);
		}

		if (sceneManager.isJgutPresent) {
			jgut.SetActive(true);
			jgutCollider.SetActive(true);
		} else {
			jgut.SetActive(false);
			jgutCollider.SetActive(false);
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

	/// <summary>
	/// Accepts no item: it returns false whether or not dragging is allowed.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		return false;
	}

	/// <summary>
	/// Забирает жгут.
	/// </summary>
	public void ClickJgut() {
		if (!sceneManager.IsAllowOperation())
			return;
		sceneManager.VziatJgut();
		DrawObjectByState();
	}

	/// <summary>
	/// Забирает шприц.
	/// </summary>
	public void ClickShpric() {
		if (!sceneManager.IsAllowOperation())
			return;
		sceneManager.VziatShpric();
		DrawObjectByState();
	}



}
