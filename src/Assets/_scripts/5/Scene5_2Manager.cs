/*
 * Keeps the karona pickup in this scene in step with saved game state. LoadSceneStates reads
 * whether the karona is still there. Start then shows or hides its three objects to match and
 * fades the scene in from black. ClickKarona removes it, records the removal, adds it to the HUD
 * and refreshes the view, and OnDestroy saves once more when the object is destroyed.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Scene5_2Manager : BaseSceneManager
{
	private bool _isKaronaPresent;
	
	public GameObject karona;
	public GameObject karonaBlik;
	public GameObject karonaCollider;
	
	
	protected override void LoadSceneStates()
	{
		_isKaronaPresent = GSManager.Instance.GetScene5KaronaIsPresent();
	}
	
	protected override void Start()
	{
		base.Start();
	
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	/// <summary>
	/// Only the taken case is written. While the karona is still present nothing is stored, so the
	/// saved flag can only go from present to taken.
	/// </summary>
	protected override void SaveSceneStates()
	{
		if ( !_isKaronaPresent )
		{
			GSManager.Instance.SetScene5KaronaVziat();
		}
	}


	
	public override void UpdateSceneObjectStates()
	{
		if ( _isKaronaPresent )
		{
			karona.SetActive( true );
			karonaBlik.SetActive( true );
			karonaCollider.SetActive( true );
		}
		else
		{
			karonaBlik.SetActive( false );
			karona.SetActive( false );
			karonaCollider.SetActive( false );
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		SaveSceneStates();
	}
	
	public override bool IsAllowOperation()
	{
		if ( !base.IsAllowOperation() )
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
		if ( !IsAllowOperation() )
			return;
		
		SwitchToScene( "ww5" );
	}
	
	public override void ClickBackground()
	{
		if ( !IsAllowOperation() )
			return;
		
		CloseOpenedWindows();
		
		hint.HideAnimated();
	}
	
	public override void ClickMorf()
	{
	}
	
	
	public void ClickKarona()
	{
		if ( !IsAllowOperation() )
			return;
		
		// The flag is cleared first so that SaveSceneStates records the removal and the refresh
		// below hides all three karona objects.
		_isKaronaPresent = false;
		
		SaveSceneStates();
		
		hudManager.AddPredmet( "P_B5-1ChastStat1", "obj5_2_karona" );
		
		UpdateSceneObjectStates();
	}
}
