/*
 * Drives the detail window with a tablet and a book: when shown, it draws each item from
 * Scene46Manager's flags, and a click on an item calls the manager to clear the flag, save and
 * give the item, then redraws. Show, hide and pickups all go through the manager's
 * IsAllowOperation gate, and the window target is deactivated once the fade-out finishes.
 */
using UnityEngine;

public class Scene46WindowKniga : SceneWindow
{
	public Scene46Manager sceneManager;

	public GameObject book;
	public GameObject bookCollider;

	public GameObject tabletka;
	public GameObject tabletkaCollider;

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
		// Contents are drawn before base.ShowWindow, so the fade-in starts with the current items
		// already set.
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
		
		if (sceneManager.isTablekaPresent) {
			tabletka.SetActive(true);
			tabletkaCollider.SetActive(true);
		} else {
			tabletka.SetActive(false);
			tabletkaCollider.SetActive(false);
		}

		if (sceneManager.isBookPresent) {
			book.SetActive(true);
			bookCollider.SetActive(true);
		} else {
			book.SetActive(false);
			bookCollider.SetActive(false);
		}

		// Also redraws the main scene, so scene objects match the flags after each pickup.
		sceneManager.UpdateSceneObjectStates ();
	}

	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			// A false argument marks the end of the fade-out, after which the window content is
			// switched off.
			target.gameObject.SetActive (false);
		}
	}

	public override bool DragPredmetAndRemove (string predmetName)
	{
		// No inventory item can be dropped here; the result is false whether or not dragging is
		// allowed.
		if (!sceneManager.IsAllowDragPredmet()) return false;

		return false;
	}

	public void ClickTabletka()
	{
		if (!sceneManager.IsAllowOperation()) return;
		sceneManager.VziatTabletka ();
		DrawObjectByState ();
	}

	public void ClickBook()
	{
		if (!sceneManager.IsAllowOperation()) return;
		// The manager clears and saves the flag first, so the redraw that follows hides the book
		// and its collider.
		sceneManager.VziatBook ();
		DrawObjectByState ();
	}
}
