/*
 * Keeps one saved flag saying whether a collectible object is still in the scene. LoadSceneStates
 * reads the flag from GSManager by scene id, treats a missing state as present, and then shows or
 * hides the object and its collider together. Clicking the object gives an item to the HUD and
 * clears the flag, and OnDestroy saves the flag back.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene_Manager_template : BaseSceneManager {

	[HideInInspector]
	private	bool _isDerjavaPresent;

	public GameObject derjava;
	public GameObject derjavaCollider;

	protected override void Start()
	{
		base.Start ();
	}

	protected override void LoadSceneStates()
	{
		
		StateList sl = GSManager.Instance.GetSceneState(id);
		if (sl == null)
		{
			_isDerjavaPresent = true;
		}
		else
		{
			// A missing key also defaults to present, so the object is offered again rather than
			// lost.
			if (!sl.TryGetBoolValue("_isDerjavaPresent", out _isDerjavaPresent)){
				_isDerjavaPresent = true;
				print("_isDerjavaPresent state missing");
			}
		}
		UpdateSceneObjectStates();
	}
	
	protected override void SaveSceneStates()
	{
		// A new list replaces whatever was stored under this id.
		StateList sl = new StateList();
		sl.Add("_isDerjavaPresent", _isDerjavaPresent);
		GSManager.Instance.SetSceneState(id, sl);
	}


	public override void UpdateSceneObjectStates()
	{
		if (_isDerjavaPresent){
			derjava.SetActive(true);
			derjavaCollider.SetActive(true);
		} else {
			derjava.SetActive(false);
			derjavaCollider.SetActive(false);
		}
	
	}
	
	protected override void OnDestroy()
	{
		SaveSceneStates();
	}
	
	
	public override bool IsAllowOperation()
	{
		if (!hudManager.IsAllowActions())
			return false;
		
		return true;
	}
	
	protected override bool IsThereOpenedWindows()
	{		
		return false;
	}
	
	public override bool CloseOpenedWindows()
	{
		return false;
	}
	
	public override void ClickBackButton()
	{
		Application.LoadLevel("ww4");
	}
	
	public override void ClickBackground()
	{
		if (!IsAllowOperation())
			return;

		CloseOpenedWindows();
		hint.HideAnimated();
	}
	
	public override void ClickMorf()
	{
	}

	public void ClickDerjava ()
	{
		// CloseOpenedWindows always returns false here, so every click goes on to the pickup.
		if (CloseOpenedWindows())
			return;

		hudManager.AddPredmet("P_B5-1ChastStat3", "Orb");
		// OnDestroy saves this cleared flag, so the object stays hidden on the next visit.
		_isDerjavaPresent = false;
		UpdateSceneObjectStates();
	}
}
