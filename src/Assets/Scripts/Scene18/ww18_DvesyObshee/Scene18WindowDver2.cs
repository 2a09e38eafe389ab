/*
 * Runs a close-up window where the player places a blade item and then pulls a lever, which plays
 * three animations in a chain before the window hides itself. Which parts are visible depends on
 * the manager's isLezviePresent flag. DrawObjectByState re-applies that flag each time the window
 * is shown and after each action, then asks the manager to refresh its own scene objects. Show and
 * hide both return false and do nothing while sceneManager.IsAllowOperation is false.
 * _otherProcesses is set when the lever is clicked and is cleared only by the last animation
 * callback.
 */
using UnityEngine;

public class Scene18WindowDver2 : SceneWindow
{
	public Scene18Manager sceneManager;
	public GameObject lezvieDragHandler;
	public GameObject richagCollider;
	public AudioClip vstavlyaem_gilotinnyi_noj;
	public RotateMoveStepByStep richag;
	public AudioClip padaet_gilotinnyi_noj;
	public RotateMoveStepByStep lezvie;
	public RotateMoveStepByStep zamok;
	
	protected override void Start () 
	{
		base.Start();
	}
	    
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}
	
	public override bool ShowWindow()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		base.HideWindow();
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		// With the blade in place, the drop target is hidden and the lever collider becomes
		// clickable. Without it, only the drop target is live, so the lever cannot be pulled
		// before the blade is placed.
		if (sceneManager.isLezviePresent)
		{
			lezvie.gameObject.SetActive(true);
			lezvieDragHandler.SetActive(false);
			richagCollider.SetActive(true);
		}
		else
		{
			lezvie.gameObject.SetActive(false);
			lezvieDragHandler.SetActive(true);
			richagCollider.SetActive(false	);
		}
		
		richag.gameObject.SetActive(true);
		zamok.gameObject.SetActive(true);
		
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
	
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet()) return false;
		switch (predmetName)
		{
		// Only this item name is consumed here. Every other name falls through to false.
		case "P_B18Gilyotina": StartLezvieVstaviNaMeste(); return true;
		}
		return false;
	}
	
	private void StartLezvieVstaviNaMeste()
	{
		audio.PlayOneShot(vstavlyaem_gilotinnyi_noj);
		// The manager is told first so that the following DrawObjectByState sees the updated
		// presence flag.
		sceneManager.VstavilLezvie();
		DrawObjectByState();
	}
	
	public void ClickRichag()
	{
		// The flag stays set across all three animations and is cleared only in AfterZamokAnim.
		_otherProcesses = true;
		sceneManager.ClickRichag();
		sceneManager.hudManager.OpenMapLevel(new string[] {"ww19", "ww22"});
		DrawObjectByState();
		// The callback is assigned before StartCalculate, which chains lever, then blade
		// (AfterRichagAnim), then lock (AfterLezvieAnim), then hide (AfterZamokAnim).
		richag.callBack = AfterRichagAnim;
		richag.StartCalculate();
		audio.PlayOneShot(padaet_gilotinnyi_noj);
	}
	
	private void AfterRichagAnim()
	{
		lezvie.callBack = AfterLezvieAnim;
		lezvie.StartCalculate();
	}
	
	private void AfterLezvieAnim()
	{
		zamok.callBack = AfterZamokAnim;
		zamok.StartCalculate();
	}
	
	private void AfterZamokAnim()
	{
		zamok.gameObject.SetActive(false);
		// The flag is cleared before HideWindow, which still returns early if the manager reports
		// that operations are not allowed.
		_otherProcesses = false;
		HideWindow();
	}
}
