/*
 * Manages scene 39: it loads its flags from GSManager as a StateList keyed by the scene id and
 * applies them to scene objects in UpdateSceneObjectStates. Each change saves immediately, and
 * OnDestroy saves once more. The first arrival spawns an Angel prefab once, blocking input until
 * its callback. The P_B39Roza drop, the runa and kluch pickups and a door opened after the dver
 * window hides each update flags first, then animate or redraw. Operations are refused while
 * either window is mid-process, and clicks with a window open only close it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene39Manager : BaseSceneManager 
{
	/// <summary>
	/// Persisted, so the Angel appears only on the first visit that reaches AfterSceneFadeBlack.
	/// </summary>
	private bool isAngelShowed = false;
	
	public GameObject runa;
	public GameObject runaCollider;
	
	//---------------------------------------------
	
	public GameObject goto40Collider;
	
	//---------------------------------------------
	
	[HideInInspector]
	public bool isRozePresent = false;
	
	/// <summary>
	/// missingRoze runs first when the rose is dropped; its callback starts rozeIsKamnia and fades
	/// in ruziKrasnie.
	/// </summary>
	public RotateMoveStepByStep missingRoze;
	public RotateMoveStepByStep rozeIsKamnia;
	
	public RotateMoveStepByStep ruziKrasnie;
	public GameObject roseDragHandler;
	
	public GameObject glaza;
	public GameObject slezi;
	
	public AudioClip otdaem_cvetok_statue;
	
	//---------------------------------------------
	
	public Scene39WindowDver windowDver;
	
	/// <summary>
	/// Drives the open or closed door objects and which of goto40Collider and dverCollider is
	/// active.
	/// </summary>
	[HideInInspector]
	public bool isDverOtkrit = false;
	
	public RotateMoveStepByStep dverOtkrit;
	public RotateMoveStepByStep dverZakrit;
	public GameObject dverCollider;
	
	/// <summary>
	/// Not saved; AfterFadeKluchWindow reads it when the dver window finishes hiding and clears it
	/// there.
	/// </summary>
	[HideInInspector]
	public bool isOtkrivatDver;
	
	//-----------------------------
	
	[HideInInspector]
	public bool isChashaPresent = false;
	
	public GameObject chasha;
	
	[HideInInspector]
	public bool isTainikOtkrit = false;
	
	public GameObject tainik;
	public GameObject kluchWindowCollider;
	
	//-----------------------------------------
	
	public Scene39WindowKluch windowKluch;
	
	/// <summary>
	/// Private, unlike the other flags; only ClickRuna clears it.
	/// </summary>
	private bool isRunaPresent = true;
	[HideInInspector]
	public bool isKluchPresent = true;
	
	//--------------------------------------------
	
	protected override void LoadSceneStates()
	{
		// A null list means the scene has never been saved, so every flag takes its default.
		StateList states = GSManager.Instance.GetSceneState(this.id);
		
		// Morf flags are loaded first, from the same list, whether or not it is null.
		LoadSceneStatesForMorf(states);
		
		if (states == null)
		{
			isRunaPresent = true;
			
			isDverOtkrit = false;
			isChashaPresent = false;
			isTainikOtkrit = false;
			isRozePresent = false;
			isKluchPresent = true;
			isAngelShowed = false;
		}
		else
		{
			// Each missing key logs a message and falls back to the same default as the null case,
			// so older saves still load.
			if ( !states.TryGetBoolValue( "isRunaPresent", out isRunaPresent ) )
			{
				isRunaPresent = true;
				print ("isRunaPresent state missing");
			}
			
			if ( !states.TryGetBoolValue( "isDverOtkrit", out isDverOtkrit ) )
			{
				isDverOtkrit = false;
				print ("isDverOtkrit state missing");
			}
			
			if ( !states.TryGetBoolValue( "isChashaPresent", out isChashaPresent ) )
			{
				isChashaPresent = false;
				print ("isChashaPresent state missing");
			}
			
			if ( !states.TryGetBoolValue( "isTainikOtkrit", out isTainikOtkrit ) )
			{
				isTainikOtkrit = false;
				print ("isTainikOtkrit state missing");
			}
			
			if ( !states.TryGetBoolValue( "isRozePresent", out isRozePresent ) )
			{
				isRozePresent = false;
				print ("isRozePresent state missing");
			}
			
			if ( !states.TryGetBoolValue( "isKluchPresent", out isKluchPresent ) )
			{
				isKluchPresent = true;
				print ("isKluchPresent state missing");
			}
			
			if ( !states.TryGetBoolValue( "isAngelShowed", out isAngelShowed ) )
			{
				isAngelShowed = false;
				print ("isAngelShowed state missing");
			}
		}
	}
	
	protected override void Start() 
	{		
		base.Start();
		
		// Objects are set from the loaded flags before the scene fades in from black.
		UpdateSceneObjectStates();
		
		this.SceneHideBlack();
	}
	
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		
		// Runs after the fade so the Angel appears over a visible scene.
		if (!isAngelShowed)
			ShowAngle();
	}
	
	protected override void SaveSceneStates()
	{		
		// A fresh list each time; key names must match those read in LoadSceneStates or the value
		// falls back to its default on the next load.
		StateList states = new StateList();
		
		states.Add("isMorfTaken", isMorfTaken);
		states.Add("isMorfVisible", isMorfVisible);
		
		states.Add("isRunaPresent", isRunaPresent);
		
		states.Add("isDverOtkrit", isDverOtkrit);
		states.Add("isChashaPresent", isChashaPresent);
		states.Add("isTainikOtkrit", isTainikOtkrit);
		states.Add("isRozePresent", isRozePresent);
		states.Add("isKluchPresent", isKluchPresent);
		states.Add("isAngelShowed", isAngelShowed);
		
		GSManager.Instance.SetSceneState(this.id, states);
	}
	
	//-------------------------------------------------
	
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		
		//--------------
		
		if (isRunaPresent)
		{
			runa.SetActive(true);
			runaCollider.SetActive(true);
		}
		else
		{
			runa.SetActive(false);
			runaCollider.SetActive(false);
		}
		
		//--------------
		
		if (isDverOtkrit)
		{
			// An open door enables goto40Collider and hides dverCollider, so the door can't be
			// clicked again.
			dverOtkrit.gameObject.SetActive(true);
			dverZakrit.gameObject.SetActive(false);
			
			goto40Collider.SetActive(true);
			
			dverCollider.SetActive(false);
		}
		else
		{
			dverOtkrit.gameObject.SetActive(false);
			dverZakrit.gameObject.SetActive(true);
			
			goto40Collider.SetActive(false);
			
			dverCollider.SetActive(true);
		}
		
		//--------------
		
		if (isChashaPresent)
		{
			chasha.SetActive(true);
		}
		else
		{
			chasha.SetActive(false);
		}
		
		//--------------
		
		if (isTainikOtkrit)
		{
			// The flag is inverted here: an open tainik hides the tainik object.
			tainik.SetActive(false);
		}
		else
		{
			tainik.SetActive(true);
		}
		
		//--------------
		
		if (isRozePresent)
		{
			// With the rose placed, slezi shows only while the kluch is still present. Example:
			// taking the kluch sets isKluchPresent false and the next update hides slezi.
			ruziKrasnie.gameObject.SetActive(true);
			rozeIsKamnia.gameObject.SetActive(false);
			
			glaza.SetActive(true);
			roseDragHandler.SetActive(false);
			
			if (isKluchPresent)
			{
				slezi.SetActive(true);
			}
			else
			{
				slezi.SetActive(false);
			}
		}
		else
		{
			ruziKrasnie.gameObject.SetActive(false);
			missingRoze.gameObject.SetActive(false);
			
			glaza.SetActive(false);
			roseDragHandler.SetActive(true);
			slezi.SetActive(false);
		}
		
		//---------------
		
		if (isKluchPresent)
		{
			kluchWindowCollider.SetActive(true);
		}
		else
		{
			kluchWindowCollider.SetActive(false);
		}
		
	}
	
	//------------------------------------------------------
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Saves after the base cleanup so leaving the scene keeps the latest flags.
		SaveSceneStates();
	}
	
	//------------------------------------------
	
	public override bool IsAllowOperation()
	{
		// Also blocks while either window is mid-process, not just on the base conditions.
		if (!base.IsAllowOperation())
			return false;
		
		if (windowDver.isInProcess)
			return false;
		
		if (windowKluch.isInProcess)
			return false;
		
		return true;
	}
	
	protected override bool IsThereOpenedWindows()
	{
		if (windowDver.isShow)
			return true;
		
		if (windowKluch.isShow)
			return true;
		
		return false;
	}

	public override bool CloseOpenedWindows()
	{
		// Closes only the first open window and returns true, so click handlers that call this
		// spend the click on closing.
		if (windowDver.isShow)
		{
			this.HideDverWindow();
			
			return true;
		}
		
		if (windowKluch.isShow)
		{
			this.HideKluchWindow();
			
			return true;
		}

		return false;
	}
	
	//------------------------------------
	
	public override void ClickBackButton()
	{
		if (!IsAllowOperation())
			return;
		
		SwitchToScene ("ww16");
	}
	
	//------------------------------------
	
	public override void ClickBackground()
	{
		base.ClickBackground();
	}
	
	//------------------------------------
	
	public override bool DragPredmetAndRemove (string name)
	{
		if (!IsAllowDragPredmet())
		{
			return false;
		}

		// Only P_B39Roza is handled here; other names fall through to the base handler.
		if (name == "P_B39Roza")
		{
			StartRozeAnim ();
			
			return true;
		}

		return base.DragPredmetAndRemove (name);
	}
	
	//-------------------------------------
	
	private void ShowAngle ()
	{		
		// The flag is saved before spawning, so leaving during the Angel does not show it again.
		isAngelShowed = true;
		SaveSceneStates ();
		
		//-------
		
		isCustomOperation = true;
		
		//-------
		
		GameObject go = Instantiate (Resources.Load("Angel/Angel"), new Vector3 (0, 0, -460), Quaternion.identity) as GameObject;
		
		// The spawned Angel starts fully transparent; its callback ends the custom operation.
		SetValueRecursively.SetAlpha (go.transform, 0, true);
		
		//-------
		
		Angel angel = go.GetComponent<Angel>();
		angel.callBack = this.AfterAngelShow;
	}
	
	private void AfterAngelShow ()
	{
		isCustomOperation = false;
		
		UpdateSceneObjectStates ();
	}
	
	//-------------------------------------
	
	public void ClickRuna ()
	{
		if (!IsAllowOperation())
			return;
		
		if (CloseOpenedWindows())
			return;
		
		//--------------
		
		isRunaPresent = false;
		// The flag is saved before the HUD item is added.
		SaveSceneStates ();
		
		//--------------
		
		runa.SetActive(false);
		runaCollider.SetActive(false);
		
		hudManager.AddPredmet ("P_B6Runa6", "obj39_runa");
		
		//--------------
		
		UpdateSceneObjectStates ();
	}
	
	//-------------------------------------
	
	public void ClickToTo40 ()
	{
		if (!IsAllowOperation())
			return;
		
		if (CloseOpenedWindows())
			return;
		
		//---------------
		
		SwitchToScene ("ww40");
	}
	
	//-------------------------------------
	
	private void StartRozeAnim ()
	{
		// isCustomOperation blocks other input until AfterRozeKrasniAnim clears it.
		isCustomOperation = true;
		
		//------
		
		isRozePresent = true;
		// The flag is saved before the animation, so the placement survives leaving the scene
		// mid-animation.
		SaveSceneStates ();
		
		//------
		
		missingRoze.gameObject.SetActive(true);
		missingRoze.callBack = this.AfterMissingRozeAnim;
		
		missingRoze.StartCalculate();
		
		//------
		
		audio.PlayOneShot (otdaem_cvetok_statue);
	}
	
	private void AfterMissingRozeAnim ()
	{
		// rozeIsKamnia starts with no callback; only ruziKrasnie's completion ends the operation.
		rozeIsKamnia.gameObject.SetActive(true);
		rozeIsKamnia.StartCalculate();
		
		//------
		
		SetValueRecursively.SetAlpha (ruziKrasnie.transform, 0f, true);
		ruziKrasnie.gameObject.SetActive(true);
		
		//------
		
		ruziKrasnie.callBack = this.AfterRozeKrasniAnim;
		ruziKrasnie.StartCalculate();
	}
	
	private void AfterRozeKrasniAnim ()
	{
		isCustomOperation = false;
		
		UpdateSceneObjectStates ();
	}
	
	//----------------------------------
	
	public void ClickDverWindow ()
	{
		if (!IsAllowOperation())
			return;
		
		if (CloseOpenedWindows())
			return;
		
		//---------------
		
		windowDver.ShowWindow();
		// The callback is assigned after ShowWindow and is called on the dver window's fades in
		// both directions.
		windowDver.callBackAfterFadeAnimated = this.AfterFadeKluchWindow;
	}
	
	private void HideDverWindow ()
	{
		if (!IsAllowOperation())
			return;
		
		//---------------
		
		windowDver.HideWindow();
	}
	
	private void AfterFadeKluchWindow(bool isFadeStartToEnd)
	{
		// Acts only after a hide fade and only when isOtkrivatDver is set. dverOtkrit fades in
		// from alpha 0 while dverZakrit animates, and dverZakrit's completion ends the custom
		// operation.
		if (!isFadeStartToEnd)
		{
			if (isOtkrivatDver)
			{
				isOtkrivatDver = false;
				
				//----
				
				SetValueRecursively.SetAlpha (dverOtkrit.transform, 0f, true);
				
				dverOtkrit.gameObject.SetActive(true);
				dverOtkrit.StartCalculate();
				
				dverZakrit.callBack = this.AfterDverZakritAnim;
				dverZakrit.StartCalculate();
				
				//-----
				
				isCustomOperation = true;
				// isDverOtkrit is not saved here; it is persisted by the next SaveSceneStates
				// call, at the latest from OnDestroy.
				isDverOtkrit = true;
			}
		}
	}
	
	private void AfterDverZakritAnim ()
	{
		isCustomOperation = false;
		
		UpdateSceneObjectStates();
	}
	
	//----------------------------------
	
	public void ClickKluchWindow ()
	{
		if (!IsAllowOperation())
			return;
		
		if (CloseOpenedWindows())
			return;
		
		//---------------
		
		windowKluch.ShowWindow();
	}
	
	private void HideKluchWindow ()
	{
		if (!IsAllowOperation())
			return;
		
		//---------------
		
		windowKluch.HideWindow();
	}
	
	//-------------------------------------
	
	public void VstavlenChasha()
	{
		// Saves at once; the chasha object updates on the next UpdateSceneObjectStates call.
		isChashaPresent = true;
		SaveSceneStates ();
	}
	
	//-------------------------------------
	
	public void TainikOtkrit()
	{
		isTainikOtkrit = true;
		SaveSceneStates ();
	}
	
	//-------------------------------------
	
	public void VziatKluch ()
	{
		// The flag is saved before adding the item; HideKluchWindow is handed to AddPredmet as its
		// callback.
		isKluchPresent = false;
		SaveSceneStates ();
		
		//-------------
		
		hudManager.AddPredmet ("P_B39KluchSklep", "obj39_key", this.HideKluchWindow );
	}
}
