/*
 * Drives a close-up window built on the manager's isButilkaCelaya and isSerdceNaPoly flags.
 * DrawObjectByState rebuilds the view from those flags and then refreshes the main scene.
 * ClickButilka records the change in the manager first, then plays the animations and redraws in
 * their callback. ClickSerdce and ClickZapiska answer the colliders that become active in the
 * changed state.
 */
using UnityEngine;

public class Scene34WindowButilka : SceneWindow
{
	public Scene34Manager sceneManager;
	public RotateMoveStepByStep butilkaNaVode;
	public GameObject butilkaCollider;
	public RotateMoveStepByStep butilkaRazbitayaSerdce;
	public GameObject butilkaRazbitaya;
	public GameObject serdceCollider;
	public GameObject serdce;
	public GameObject serdceBlik;
	public GameObject listokCollider;
	public AudioClip sbrasyvaem_butylku;
	public Bumaga bumaga;
	public GameObject bumagaCollider;

	protected override void Start ()
	{
		base.Start ();
	}
	
	protected override void Update ()
	{
		base.Update ();
	}

	/// <summary>
	/// Draws from the current flags before the base show, so the window opens already matching
	/// them.
	/// </summary>
	public override bool ShowWindow ()
	{
		if (!sceneManager.IsAllowOperation ())
			return false;
		DrawObjectByState ();
		base.ShowWindow ();
		return true;
	}

	public override bool HideWindow ()
	{
		if (!sceneManager.IsAllowOperation ())
			return false;
		base.HideWindow ();
		// A UnityEngine.Object in a bool test is true only when it is assigned and not destroyed,
		// so an empty slot skips the sound.
		if (zakrytieOknaAudio) {
			audio.PlayOneShot (zakrytieOknaAudio);
		}
		return true;
	}
	
	/// <summary>
	/// When intact, only butilkaNaVode and its collider are active. When not, the broken bottle and
	/// the listok and bumaga colliders turn on, and serdce with its blik and collider show only
	/// while isSerdceNaPoly is true.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive (true);
		back.SetActive (true);
		if (sceneManager.isButilkaCelaya) {
			butilkaNaVode.gameObject.SetActive (true);
			butilkaCollider.SetActive (true);
			butilkaRazbitaya.gameObject.SetActive (false);
			serdceCollider.SetActive (false);
			listokCollider.SetActive (false);
			bumagaCollider.SetActive (false);
		} else {
			butilkaRazbitayaSerdce.gameObject.SetActive (true);
			butilkaNaVode.gameObject.SetActive (false);
			butilkaCollider.SetActive (false);
			butilkaRazbitaya.gameObject.SetActive (true);
			listokCollider.SetActive (true);
			if (sceneManager.isSerdceNaPoly) {
				serdce.SetActive (true);
				serdceBlik.SetActive (true);
				serdceCollider.SetActive (true);
			} else {
				serdce.SetActive (false);
				serdceBlik.SetActive (false);
				serdceCollider.SetActive (false);
			}
			bumagaCollider.SetActive (true);
		}
		sceneManager.UpdateSceneObjectStates ();
	}

	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);
		// Only a reverse fade (isFadeStartToEnd false) deactivates target; a forward fade leaves
		// it as it is.
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// This window accepts no dragged item.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName)
	{
		return false;
	}

	/// <summary>
	/// Saves the changed state before animating, so the result survives leaving mid-animation.
	/// butilkaRazbitayaSerdce is set to alpha 0 before its step animation runs. Turning serdceBlik
	/// off and on again makes Unity run its OnDisable and OnEnable.
	/// </summary>
	public void ClickButilka ()
	{
		_otherProcesses = true;
		sceneManager.ButilkaRazbit ();
		butilkaNaVode.StartCalculate();
		SetValueRecursively.SetAlpha (butilkaRazbitayaSerdce.transform, 0, true);
		butilkaRazbitayaSerdce.gameObject.SetActive(true);
		serdceBlik.SetActive(false);
		serdceBlik.SetActive(true);
		butilkaRazbitayaSerdce.callBack = AfterButilkaAnim;
		butilkaRazbitayaSerdce.StartCalculate();
		audio.PlayOneShot(sbrasyvaem_butylku);
	}
	
	private void AfterButilkaAnim ()
	{
		DrawObjectByState ();
		_otherProcesses = false;
	}
	
	public void ClickSerdce ()
	{
		sceneManager.VziatSerdce ();
		DrawObjectByState();
	}

	public void ClickZapiska ()
	{
		if (!sceneManager.IsAllowOperation ())
			return;
		bumaga.gameObject.SetActive (true);
		bumaga.ShowFade ();
		sceneManager.hudManager.AddJournalPage(58, true);
	}
}
