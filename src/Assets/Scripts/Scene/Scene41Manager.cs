/*
 * Keeps the scene 41 state as presence and open flags. It loads them from the GSManager scene
 * store, using a default for any missing key. It writes them back after each flag change and on
 * destroy. Three windows read these flags to draw themselves and call back into the Vziat/Vzial
 * methods, which clear a flag, save, and for most pickups add an item to the HUD.
 * UpdateSceneObjectStates mirrors the flags onto the main scene objects. Click handlers check
 * IsAllowOperation first, and a click while a window is open only closes that window.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class Scene41Manager : BaseSceneManager
{
	/// <summary>
	/// The flags are hidden from the Inspector. Their initializers match the defaults
	/// LoadSceneStates uses for a fresh scene: all true except isPolkaOtkrito.
	/// </summary>
	[HideInInspector]
	public bool isButtonRedPresent = true;
	
	[HideInInspector]
	public bool isButtonGreenPresent = true;

	[HideInInspector]
	public bool isPincetPresent = true;
	
	[HideInInspector]
	public bool isPolkaOtkrito = false;
	
	[HideInInspector]
	public bool isMonetaPresent = true;
	
	[HideInInspector]
	public bool isPazlPresent = true;

	[HideInInspector]
	public bool isReshotkaPresent = true;
	
	[HideInInspector]
	public bool isBolt1Present = true;
	
	[HideInInspector]
	public bool isBolt2Present = true;
	
	[HideInInspector]
	public bool isBolt3Present = true;
	
	[HideInInspector]
	public bool isBolt4Present = true;
	
	[HideInInspector]
	public bool isButtonReshotka = true;

	public Scene41WindowMadved windowMedved = null;
	
    public GameObject button_red = null;
    
    public GameObject button_red_lenta = null;

	public Scene41WindowPolka windowPolka = null;

    public GameObject polkaOpen = null;
    
    public GameObject polkaCollider = null;
    
	public Scene41WindowReshotka windowReshotka = null;
	
	public GameObject reshokaNotPresent = null;

	protected override void LoadSceneStates()
    {
        StateList states = GSManager.Instance.GetSceneState(id);

        // A null list means nothing is stored for this scene id, so every flag takes its
        // fresh-scene default.
        if (states == null)
        {
            isButtonRedPresent = true;
            isButtonGreenPresent = true;
            isPincetPresent = true;
			isPolkaOtkrito = false;
			isMonetaPresent = true;
			isPazlPresent = true;
			isReshotkaPresent = true;
			isBolt1Present = true;
			isBolt2Present = true;
			isBolt3Present = true;
			isBolt4Present = true;
			isButtonReshotka = true;
        }
        else
        {
            // Each key is read separately, so one missing key falls back to its default and logs
            // its name without resetting the other flags.
            if (! states.TryGetBoolValue("isButtonRedPresent", out isButtonRedPresent))
            {
				isButtonRedPresent = true;
				print("isButtonRedPresent state missing");
			}

            if (! states.TryGetBoolValue("isButtonGreenPresent", out isButtonGreenPresent))
            {
				isButtonGreenPresent = true;
				print("isButtonGreenPresent state missing");
			}

			if (! states.TryGetBoolValue("isPincetPresent", out isPincetPresent))
			{
				isPincetPresent = true;
				print("isPincetPresent state missing");
			}

			if (! states.TryGetBoolValue("isPolkaOtkrito", out isPolkaOtkrito))
			{
				isPolkaOtkrito = false;
				print("isPolkaOtkrito state missing");
			}
			
			if (! states.TryGetBoolValue("isMonetaPresent", out isMonetaPresent))
			{
				isMonetaPresent = true;
				print("isMonetaPresent state missing");
			}
			
			if (! states.TryGetBoolValue("isPazlPresent", out isPazlPresent))
			{
				isPazlPresent = true;
				print("isPazlPresent state missing");
			}

			if (! states.TryGetBoolValue("isReshotkaPresent", out isReshotkaPresent))
			{
				isReshotkaPresent = true;
				print("isReshotkaPresent state missing");
			}
			
			if (! states.TryGetBoolValue("isBolt1Present", out isBolt1Present))
			{
				isBolt1Present = true;
				print("isBolt1Present state missing");
			}

			if (! states.TryGetBoolValue("isBolt2Present", out isBolt2Present))
			{
				isBolt2Present = true;
				print("isBolt2Present state missing");
			}
			
			if (! states.TryGetBoolValue("isBolt3Present", out isBolt3Present))
			{
				isBolt3Present = true;
				print("isBolt3Present state missing");
			}

			if (! states.TryGetBoolValue("isBolt4Present", out isBolt4Present))
			{
				isBolt4Present = true;
				print("isBolt4Present state missing");
			}
			
			if (! states.TryGetBoolValue("isButtonReshotka", out isButtonReshotka))
			{
				isButtonReshotka = true;
				print("isButtonReshotka state missing");
			}
		}
    }

    // Use this for initialization
    protected override void Start()
    {
		base.Start();
		
		// Scene objects are synced to the flags before SceneHideBlack, so they already match the
		// state when the scene is uncovered.
		UpdateSceneObjectStates();
		
		SceneHideBlack();
    }

    protected override void SaveSceneStates()
    {
        // A new list is built on each save and holds exactly the twelve keys that LoadSceneStates
        // reads back.
        StateList states = new StateList();
        
        states.Add("isButtonRedPresent", isButtonRedPresent);
        states.Add("isButtonGreenPresent", isButtonGreenPresent);
		states.Add("isPincetPresent", isPincetPresent);
		states.Add("isPolkaOtkrito", isPolkaOtkrito);
		states.Add("isMonetaPresent", isMonetaPresent);
		states.Add("isPazlPresent", isPazlPresent);
		states.Add("isReshotkaPresent", isReshotkaPresent);
		states.Add("isBolt1Present", isBolt1Present);
		states.Add("isBolt2Present", isBolt2Present);
		states.Add("isBolt3Present", isBolt3Present);
		states.Add("isBolt4Present", isBolt4Present);
		states.Add("isButtonReshotka", isButtonReshotka);

        GSManager.Instance.SetSceneState(id, states);
    }

    // обновляем объекты на сцене в соответствии с её состоянием
    public override void UpdateSceneObjectStates()
    {
        // Exactly one of button_red and button_red_lenta is active at any time.
        if (isButtonRedPresent)
        {
            button_red.SetActive(true);
			button_red_lenta.SetActive(false);
		}
        else
        {
            button_red.SetActive(false);
            button_red_lenta.SetActive(true);
        }

        if (isPolkaOtkrito)
        {	polkaOpen.SetActive(true); }
        else
        {	polkaOpen.SetActive(false); }

        // polkaCollider turns off only when isPincetPresent, isButtonGreenPresent, isMonetaPresent
        // and isPazlPresent are all false. With isMonetaPresent alone still true, it stays on.
        if (! isPincetPresent && ! isButtonGreenPresent && ! isMonetaPresent && ! isPazlPresent)
        {	polkaCollider.SetActive(false); }
        else
        {	polkaCollider.SetActive(true);  }
		
		// reshokaNotPresent is the inverse view and is active once isReshotkaPresent is false.
		if (isReshotkaPresent)
		{	reshokaNotPresent.SetActive(false); }
		else
		{	reshokaNotPresent.SetActive(true);  }
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Saving here keeps the current flags on leaving the scene, even when no pickup has
		// triggered a save since the last one.
		SaveSceneStates();
	}

    // можно ли сейчас выполнить какие-либо действия ?
    public override bool IsAllowOperation()
    {
        if ( ! base.IsAllowOperation() )
        { return false; }
		
		// Besides the base checks, a running process in any of the three windows blocks all
		// operations.
		if (windowMedved.isInProcess)
		{ return false; }

		if (windowPolka.isInProcess)
		{ return false; }
		
		if (windowReshotka.isInProcess)
		{ return false;	}
		
        return true;
    }

    // есть ли открытые окна ?
    protected override bool IsThereOpenedWindows()
    {
	 	if (windowMedved.isShow)
			return true;		
		
		if (windowPolka.isShow)
			return true;		
		
		if (windowReshotka.isShow)
			return true;		
		
        return false;
    }
    
    // закрывает открытые окна и возвращает true произошло закрытие
    public override bool CloseOpenedWindows()
    {		
	 	// Only the first open window found is closed, checked in the order Medved, Polka,
	 	// Reshotka. A true result tells click handlers to stop there.
	 	if (windowMedved.isShow)
		{
			HideMedvedWindow();
			return true;		
		}
	
		if (windowPolka.isShow)
		{
			HidePolkaWindow();
			return true;		
		}
		
		if (windowReshotka.isShow)
		{
			HideReshotkaWindow();
			return true;		
		}
		
        return false;
    }
    
    public override void ClickBackButton()
    {
        // Only the permission check runs, and no action follows in this scene.
        if (! IsAllowOperation())
        { return; }
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }
    
    public override void ClickMorf()
    {
        if (! IsAllowOperation())
        { return; }
    }

	public void ClickGoTo42()
	{
        if (! IsAllowOperation())
        { return; }
	
        //  если есть окна - закрываем, нечего не делаем
        if (CloseOpenedWindows())
        { return; }

        SwitchToScene("ww42");
	}
	
	public void ClickMedvedWindow()
	{
        if (! IsAllowOperation())
        { return; }
		
        if (CloseOpenedWindows())
        { return; }
		
		windowMedved.ShowWindow();
	}

	/// <summary>
	/// CloseOpenedWindows reaches the hide helpers without a check of its own, so the permission
	/// guard sits here.
	/// </summary>
	private void HideMedvedWindow()
	{
        if (! IsAllowOperation())
        { return; }
		
		windowMedved.HideWindow();
	}
	
	public void VziatButtonRed()
	{
		// Pickups clear the flag and save at once before adding the item to the HUD. The taken
		// state is stored even if no redraw follows.
		isButtonRedPresent = false;
		SaveSceneStates();
        hudManager.AddPredmet("P_B42Knopka3", "obj41_buttonbear");
	}
	
	public void ClickPolkaWindow()
	{
        if (! IsAllowOperation())
        { return; }
		
        if (CloseOpenedWindows())
        { return; }
		
		windowPolka.ShowWindow();
    }

	private void HidePolkaWindow()
	{
        if (! IsAllowOperation())
        { return; }
		
		windowPolka.HideWindow();
	}	

	public void VziatButtonGreen()
	{
		isButtonGreenPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B42Knopka2", "obj41_buttongreen");
	}

	public void VziatPincet()
	{
		isPincetPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B42Pincet", "obj41_pincet");
	}

	/// <summary>
	/// This only records the open state and saves. No HUD item is added, and the window redraws the
	/// objects itself.
	/// </summary>
	public void PolkaOtkrito()
	{
		isPolkaOtkrito = true;
		SaveSceneStates();
	}
	
	public void VziatMoneta()
	{
		isMonetaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B46Moneta6", "obj41_poneta");
	}
	
	public void VziatPazl()
	{
		isPazlPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B43Pazl", "obj41_pazl");
	}
	
    public void ClickReshotkaWindow()
    {
        if (! IsAllowOperation())
        { return; }
		
        if (CloseOpenedWindows())
        { return; }
		
        windowReshotka.ShowWindow();		
    }

    private void HideReshotkaWindow()
    {
        if (! IsAllowOperation())
        { return; }
		
        windowReshotka.HideWindow();
    }

	/// <summary>
	/// The bolt flags, like isButtonReshotka, are only saved and loaded. UpdateSceneObjectStates
	/// does not mirror them onto any object.
	/// </summary>
	public void VzialBolt1()
	{
		isBolt1Present = false;
		SaveSceneStates();
	}

	public void VzialBolt2()
	{
		isBolt2Present = false;
		SaveSceneStates();
	}

	public void VzialBolt3()
	{
		isBolt3Present = false;
		SaveSceneStates();
	}
	
	public void VzialBolt4()
	{
		isBolt4Present = false;
		SaveSceneStates();
	}	

	/// <summary>
	/// Clearing isReshotkaPresent makes the next UpdateSceneObjectStates activate
	/// reshokaNotPresent. This method saves but does not redraw.
	/// </summary>
	public void UdalitReshotku()
	{
		isReshotkaPresent = false;
		SaveSceneStates();
	}
	
	public void VziatButtonReshotka()
	{
		isButtonReshotka = false;
		SaveSceneStates();
        hudManager.AddPredmet("P_B42Knopka4", "obj41_buttonreshotka");
	}	
}
