using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene28Manager : BaseSceneManager 
{
	public GameObject doskiNaReshotke; 
	public GameObject doskiNaPole;  //за доску можно таскать, оттуда берать ее и класть на другое место

	bool isReshotkaOtkrito = false;
	public GameObject reshotkaOtkrito;
	public GameObject reshotkaZakrito;
	
	bool isChashaPresent;
	public GameObject chasha, chashaCollider;
	
	//Окошко ангела
	public Scene28WindowAngel windowAngel;
	[HideInInspector]
	public bool isArfaPresent;
	public GameObject arfa, zakritiDver, otkritiDver, svechi, angelCollider;
	

	private bool isDoskiNaReshotke = true; //если true то доска лежит на решотке, иначе - на поле 

	[HideInInspector]
	public bool isSvechiPresent = true;

	//метод загружает состояния сцены и сохраняет их в переменные, если какие-то переменные недоступны - ставит по умолчанию
	protected override void LoadSceneStates()
	{
		StateList  ss = GSManager.Instance.GetSceneState(id); 
		LoadSceneStatesForMorf(ss);
		
		if(ss == null)
		{
			isArfaPresent = false;
			// On a first visit the cup and candles are present and the harp is not.
			isChashaPresent = true;
			isSvechiPresent = true;
		}
		else
		{
			if(!ss.TryGetBoolValue("isArfaPresent", out isArfaPresent)) 
			{
				isArfaPresent = false;
				print("isArfaPresent state missing");
			}
			if(!ss.TryGetBoolValue("isChashaPresent", out isChashaPresent)) 
			{
				isChashaPresent = true;
				print("isChashaPresent state missing");
			}
			if(!ss.TryGetBoolValue("isSvechiPresent", out isSvechiPresent)) 
			{
				isSvechiPresent = true;
				print("isSvechiPresent state missing");
			}
		}

		//на решетке ли доска? true или false
		isReshotkaOtkrito = GSManager.Instance.GetScene29ReshotkaOtkrito();
		isDoskiNaReshotke = GSManager.Instance.GetScene29DoskiNaReshotke();
	}

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		UpdateSceneObjectStates(); //состояние всех объектов сцены обновляется
		SceneHideBlack(); //переход на сцену с черного экрана
	}

	//сохранение состояния сцены в глобальную переменную
	protected override void SaveSceneStates()
	{ 	
		StateList ss = new StateList();
		ss.Add("isMorfTaken", isMorfTaken);
		ss.Add("isMorfVisible", isMorfVisible);
		ss.Add("isArfaPresent", isArfaPresent);
		ss.Add("isChashaPresent", isChashaPresent);
		ss.Add("isSvechiPresent", isSvechiPresent);
		
		GSManager.Instance.SetSceneState(id, ss);
	}

	//обновить состояния объектов
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();

		//чаша
		if(isChashaPresent) 
		{
			chasha.SetActive(true);
			chashaCollider.SetActive(true);
		}
		else
		{
			chasha.SetActive(false);
			chashaCollider.SetActive(false);
		}

		//ангелочек
		if(isArfaPresent)
		{
			arfa.SetActive(true);
			zakritiDver.SetActive(false);
			otkritiDver.SetActive(true);

			// The candles count only once the harp is in. Without the harp the angel collider
			// stays on so the window can open to take it.
			if(isSvechiPresent)
			{
				svechi.SetActive(true);
				angelCollider.SetActive(true);
			}
			else
			{
				svechi.SetActive(false);
				angelCollider.SetActive(false);
			}
		}
		else
		{
			arfa.SetActive(false);
			otkritiDver.SetActive(false);
			zakritiDver.SetActive(true);

			svechi.SetActive(false);
			angelCollider.SetActive(true);
		}

		//доска
		if(isReshotkaOtkrito) 
		{
			doskiNaPole.SetActive(true);
			doskiNaReshotke.SetActive(false); 
			
			reshotkaOtkrito.SetActive(true);
			reshotkaZakrito.SetActive(false);
		}
		else
		{  
			reshotkaOtkrito.SetActive(false);
			reshotkaZakrito.SetActive(true);
			
			if(isDoskiNaReshotke) 
			{
				doskiNaPole.SetActive(false);
				doskiNaReshotke.SetActive(true);
			}
			else
			{
				doskiNaPole.SetActive(true);
				doskiNaReshotke.SetActive(false);
			}
		}
	}

	//при уничтожении сцены записывает ее состояние
	protected override void OnDestroy()
	{
		base.OnDestroy();
		SaveSceneStates();
	}


	//можно ли щелкать по объектам сцены? - те не происходит процессов - обычный случай
	public override bool IsAllowOperation()
	{
		if (!base.IsAllowOperation()) 
		{
			return false;
		}
		// Clicks are blocked while the angel window animates.
		if(windowAngel.isInProcess) 
		{
			return false;
		}
		return true;
	}

	protected override bool IsThereOpenedWindows()
	{
		if(windowAngel.isShow) 
		{
			return true;
		}
		
		return false;
	}
	
	//закрытие всех открытых окошек
	public override bool CloseOpenedWindows()
	{
		if(windowAngel.isShow)
		{
			HideAngelWindow();
			return true;
		}
		return false;
	}

	//стрелка назад - всегда на сцену 26
	public override void ClickBackButton()
	{
		if (!IsAllowOperation()) 
		{
			return;
		}
		SwitchToScene("ww26");
	}
	
	//щелчок на фон
	public override void ClickBackground()
	{
		base.ClickBackground();
	}


	//сцены "туда"

	//переход на Решетку
	public void ClickGoTo29()
	{
		if (!IsAllowOperation()) 
		{
			return;
		}
		if (CloseOpenedWindows()) 
		{
			return;
		}
		SwitchToScene("ww29");
	}


	//попап чаши
	public void ClickChasha()
	{
		if (!IsAllowOperation()) 
		{
			return;
		}
		
		if(CloseOpenedWindows())
		{
			return;
		}
		
		isChashaPresent = false; //чаша исчезает со сцены
		SaveSceneStates();
		hudManager.AddPredmet("P_B34Chasha", "obj28_chasha"); //добавляется как предмет в инвентарь
		UpdateSceneObjectStates();
	}

	//окно ангела
	public void ClickAngelWindow()
	{
		if (!IsAllowOperation()) 
		{
			return;
		}
		
		if(CloseOpenedWindows())
		{
			return;
		}

		windowAngel.ShowWindow();
	}
	
	private void HideAngelWindow()
	{
		if (!IsAllowOperation()) 
		{
			return;
		}
		
		windowAngel.HideWindow();
	}

	/// <summary>
	/// This only records the flag. Visuals are handled by the window, whose redraw refreshes the
	/// scene.
	/// </summary>
	public void VstavilArfa()
	{
		isArfaPresent = true;
		SaveSceneStates();
	}

	public void VziataSvecha()
	{
		isSvechiPresent = false;
		SaveSceneStates();
		// HideAngelWindow goes to AddPredmet as its callback, so the window is not closed here
		// directly.
		hudManager.AddPredmet("P_B35Svechi", "obj28_svechi", HideAngelWindow);
	}
}
