/*
 * Runs a close-up window where dropping a stone item plays the stone animation, then two light
 * effects, and finally hides the window. The stone drop is the only input it handles.
 * DrawObjectByState just enables the window content and refreshes the manager's scene objects.
 * _otherProcesses stays set from the drop until the circle-light animation finishes.
 */
using UnityEngine;

public class Scene18WindowDver3 : SceneWindow
{
	public Scene18Manager sceneManager;
	public GameObject kamenDragHandler;
	public RotateMoveStepByStep kamen;
	public FlashingLights kamenFlashing;
	public RotateMoveStepByStep uzorSvet;
	public RotateMoveStepByStep krugiSvet;
	// Use this for initialization
	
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
		case "P_B18DragKamen": KamenVstavlen(); return true;
		}
		return false;
	}
	
	public void KamenVstavlen()
	{
		// Manager state is recorded and map level "ww21" is opened before any animation starts.
		sceneManager.KamenVstavlena();
		sceneManager.hudManager.OpenMapLevel("ww21");
		_otherProcesses = true;
		kamen.gameObject.SetActive(true);
		kamen.callBack = AfterKamenAnim;
		kamen.StartCalculate();
	}
	
	private void AfterKamenAnim()
	{
		kamenFlashing.gameObject.SetActive(true);
		kamenFlashing.enabled = true;
		// Both light objects are set to alpha 0 before being activated and animated. Only
		// krugiSvet gets a callback, so the window closes when krugiSvet finishes, whatever the
		// state of uzorSvet.
		uzorSvet.transform.SetAlpha(0);
		uzorSvet.gameObject.SetActive(true);
		uzorSvet.StartCalculate();
		krugiSvet.transform.SetAlpha(0);
		krugiSvet.gameObject.SetActive(true);
		krugiSvet.callBack = AfterKrugiSvet;
		krugiSvet.StartCalculate();
	}
	
	private void AfterKrugiSvet()
	{
		// Reparenting under target means the circles are switched off along with target when
		// AfterFadeWindow deactivates it after a hide.
		krugiSvet.transform.parent = target;
		_otherProcesses = false;
		HideWindow();
	}
}
