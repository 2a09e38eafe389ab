using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene27Manager : BaseSceneManager
{
	bool isObektivPresent = false; //есть ли объектив в наличии	
	public RotateMoveStepByStep obektiv;

	bool isKasetaPresent = false; //есть ли кассета в наличии, по умолчанию - false
	public GameObject kasetnica; 
	public GameObject kasetObektivDragHandler; //драг-зоны для объектива и кассеты
	public RotateMoveStepByStep kasetaAnim1; 
	public RotateMoveStepByStep kasetaAnim2; //анимации того, как вставляется кассета - сначала одна, затем вторая
	
	public GameObject krasniMiganieKameri; //анимация горящей лампочки, показывает, что вставлен, но не полностью
	public GameObject zeloniMiganieKameri; //анимация горящей лапочки, показывает, что все вставлено

	public AudioClip videokasseta_insert;
	public AudioClip vstavlyaem_obektiv;

	bool isSharNameste = false; //есть ли хр. шар в наличии
	public RotateMoveStepByStep shar; 
	public GameObject sharDragHandler; //драг-зона для хр. шара
	public AudioClip vstavlyaem_shar;

	bool isSvechiPresent = false; //есть ли свечи в наличии
	public RotateMoveStepByStep svechi; 
	public GameObject svechiDragHandler; //драг-зона для свечей
	public AudioClip vstavlyaem_svechi;

	bool isMasloPresent = false; //есть ли масло в наличии
	public RotateMoveStepByStep maslo; 
	public GameObject masloDragHandler; //драг-зона для масла
	public AudioClip nalivaem_maslo_v_svechi;

	bool isSvechiZajeni = false; //зажжены ли свечи?
	public GameObject ogonDraghandler; //зона для клика по драг-зоне
	public GameObject ogni;
	public GameObject svechenieSvech;
	public AudioClip spichkoi_podpalivaem_svechu;

	bool isKasetaSMagieiVzeta = false;
	
	public GameObject svetObektiva1; 
	public GameObject svetObektiva2; //свет объектива пробегает
	public AudioClip vstavlyaem_videokassetu;

	//Окошко книги
	public Scene27WindowKniga windowKniga;
	[HideInInspector]
	public bool isKluchPresent = true;
	public GameObject kluch;

	//И метод загружает все состояния сцены, если с состояниями будет какие-то ошибки - обнуляет все
	protected override void LoadSceneStates()
	{
		StateList ss = GSManager.Instance.GetSceneState(id);
		LoadSceneStatesForMorf(ss);
		if(ss == null)
		{
			isKluchPresent = true;
			isObektivPresent = false;
			isKasetaPresent = false;
			isSharNameste = false;
			isSvechiPresent = false;
			isMasloPresent = false;
			isSvechiZajeni = false;
			isKasetaSMagieiVzeta=false;
		}
		else
		{
			if(!ss.TryGetBoolValue("isKluchPresent", out isKluchPresent)) 
			{
				isKluchPresent = true; //ключ есть
				print("isKluchPresent state missing");
			}
			if(!ss.TryGetBoolValue("isObektivPresent", out isObektivPresent)) 
			{
				isObektivPresent = false;
				print("isObektivPresent state missing");
			}
			if(!ss.TryGetBoolValue("isKasetaPresent", out isKasetaPresent))
			{
				isKasetaPresent = false;
				print("isKasetaPresent state missing");
			}
			if(!ss.TryGetBoolValue("isSharNameste", out isSharNameste))
			{
				isSharNameste = false;
				print("isSharNameste state missing");
			}
			if(!ss.TryGetBoolValue("isSvechiPresent", out isSvechiPresent))
			{
				isSvechiPresent = false;
				print("isSvechiPresent state missing");
			}
			if(!ss.TryGetBoolValue("isMasloPresent", out isMasloPresent))
			{
				isMasloPresent = false;
				print("isMasloPresent state missing");
			}
			if(!ss.TryGetBoolValue("isSvechiZajeni", out isSvechiZajeni))
			{
				isSvechiZajeni = false;
				print("isSvechiZajeni state missing");
			}
			if(!ss.TryGetBoolValue("isKasetaSMagieiVzeta", out isKasetaSMagieiVzeta))
			{
				isKasetaSMagieiVzeta = false;
				print("isKasetaSMagieiVzeta state missing");
			}
		}
	}


	protected override void Start ()
	{
		base.Start();
		UpdateSceneObjectStates();
		SceneHideBlack();
	}


	//Сохранение состояния сцены
	protected override void SaveSceneStates()
	{ 	
		StateList ss = new StateList();
		ss.Add("isMorfTaken", isMorfTaken);
		ss.Add("isMorfVisible", isMorfVisible);
		ss.Add("isKluchPresent", isKluchPresent);
		ss.Add("isObektivPresent", isObektivPresent);
		ss.Add("isKasetaPresent", isKasetaPresent);
		ss.Add("isSharNameste", isSharNameste);
		ss.Add("isSvechiPresent", isSvechiPresent);
		ss.Add("isMasloPresent", isMasloPresent);
		ss.Add("isSvechiZajeni", isSvechiZajeni);
		ss.Add("isKasetaSMagieiVzeta", isKasetaSMagieiVzeta);
		GSManager.Instance.SetSceneState(id, ss);
	}

	//изменяет состояния объектов сцены - включает или выключает драг-зоны, например для кассеты, если в камере есть объектив и шар
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();

		if(isKluchPresent) kluch.SetActive(true); else kluch.SetActive(false);

		if(isKasetaSMagieiVzeta)
		{
			shar.gameObject.SetActive(true); sharDragHandler.SetActive(false);
			obektiv.gameObject.SetActive(true); kasetObektivDragHandler.SetActive(false);
			kasetnica.SetActive(false); 
			svechi.gameObject.SetActive(true); svechiDragHandler.SetActive(false);
			maslo.gameObject.SetActive(false); masloDragHandler.gameObject.SetActive(false);
			ogni.gameObject.SetActive(false); ogonDraghandler.SetActive(false);
			svechenieSvech.SetActive(false);
			krasniMiganieKameri.SetActive(false); zeloniMiganieKameri.SetActive(false);

			return;
		}

		if(isKasetaPresent) kasetnica.SetActive(false); else kasetnica.SetActive(true);
		if(isObektivPresent) obektiv.gameObject.SetActive(true); else obektiv.gameObject.SetActive(false);

		if(isKasetaPresent && isObektivPresent) kasetObektivDragHandler.SetActive(false); 
		else kasetObektivDragHandler.SetActive(true);

		if(isKasetaPresent) //если кассета есть...
		{
			if(isObektivPresent)
			{
				zeloniMiganieKameri.gameObject.SetActive(true); 
				krasniMiganieKameri.gameObject.SetActive(false);
			}
			else
			{
				zeloniMiganieKameri.gameObject.SetActive(false); 
				krasniMiganieKameri.gameObject.SetActive(true);
			}
		} 
		else 
		{
			if(isObektivPresent) //если только объектив есть - показываем красную лампочку
			{
				zeloniMiganieKameri.gameObject.SetActive(false); 
				krasniMiganieKameri.gameObject.SetActive(true);
			}
			else //если нет ничего - лампочки не горят
			{
				zeloniMiganieKameri.gameObject.SetActive(false);
				krasniMiganieKameri.gameObject.SetActive(false); 
			}
		}

		if(isSharNameste) //если хр шар на месте
		{
			shar.gameObject.SetActive(true);
			sharDragHandler.SetActive(false); //зона для драгания шара выключается
		}
		else
		{
			shar.gameObject.SetActive(false);
			sharDragHandler.SetActive(true); //зона для драгания шара включается
		}

		if(isSvechiPresent) //если есть свечи
		{
			svechi.gameObject.SetActive(true);
			svechiDragHandler.SetActive(false);
			if(isSvechiPresent) //если на месте свечи
			{
				svechi.gameObject.SetActive(true);
				svechiDragHandler.SetActive(false);
				if(isMasloPresent) //если масло есть
				{
					maslo.gameObject.SetActive(true);
					masloDragHandler.SetActive(false);
					if(isSvechiZajeni) //если свечи зажжены - отображаем их!
					{
						svechenieSvech.SetActive(true);
						ogni.SetActive(true);
						ogonDraghandler.SetActive(false);
					}
					else //если свечи не зажжены - даем зажечь!
					{
						svechenieSvech.SetActive(false);
						ogni.SetActive(false);
						ogonDraghandler.SetActive(true);
					}
				}
				else //если масла нет - даем его следать
				{
					maslo.gameObject.SetActive(false);
					masloDragHandler.SetActive(true);
					svechenieSvech.SetActive(false);
					ogni.SetActive(false);
					ogonDraghandler.SetActive(false);
				}
			}
			else
			{
				maslo.gameObject.SetActive(false);
				masloDragHandler.SetActive(false);
				
				svechenieSvech.SetActive(false);
				ogni.SetActive(false);
				ogonDraghandler.SetActive(false);
			}
		}
		else //если свечей нет - даем вставить
		{
			svechi.gameObject.SetActive(false);
			svechiDragHandler.SetActive(true);
			
			maslo.gameObject.SetActive(false);
			masloDragHandler.SetActive(false);
			
			svechenieSvech.SetActive(false);
			ogni.SetActive(false);
			ogonDraghandler.SetActive(false);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		SaveSceneStates();
	}

	public override bool IsAllowOperation()
	{
		if (!base.IsAllowOperation())
		{
			return false;
		}
		return true;
	}

	protected override bool IsThereOpenedWindows()
	{
		if (!base.IsAllowOperation())
		{
			return false;
		}
		if (windowKniga.isInProcess)
			return false;

		return true;
	}
	
	public override bool CloseOpenedWindows()
	{
		if (windowKniga.isShow)
		{
			HideKnigaWindow();
			return true;
		}
		
		return false;
	}

	public override void ClickBackButton()
	{
		if (!IsAllowOperation())
		{
			return;
		}

		SwitchToScene("ww26");
	}

	public override void ClickBackground()
	{
		base.ClickBackground();
	}


	public override bool DragPredmetAndRemove(string name)
	{
		if (!IsAllowDragPredmet()) 
		{
			return false;
		}

		if(name == "P_B27Videokfsseta") 
		{
			VstavilKasety();
			return true;
		}
		
		if(name == "P_B27Obiektiv") 
		{
			VstavilObektiv();
			return true;
		}

		if(name == "P_B27HrustalniyShar") 
		{
			VstavilShar();
			return true;
		}

		if(name == "P_B27SvechiMaslyanie") 
		{
			VstavilSvechi();
			return true;
		}

		if(name == "P_B27OlivMaslo") 
		{
			VstavilMaslo();
			return true;
		}

		if(name == "P_B27Spichki") 
		{
			VstavlenOgon();
			return false;
		}

		return base.DragPredmetAndRemove(name);
	}

	public void ClickKasetObektivMesta()
	{
		if(!isKasetaPresent&&!isObektivPresent)
		{
			string[] hints1 = {"scene27_obektiv", "scene27_kaseta"};
			int hintIndex1 = Random.Range(0, 2); 
			ShowHintCloseWindow(hints1[hintIndex1], null);
			return;
		}

		if(!isObektivPresent)
		{
			ShowHintCloseWindow("scene27_obektiv", null);
			return;
		}

		if(!isKasetaPresent)
		{
			ShowHintCloseWindow("scene27_kaseta", null);
			return;
		}
	}

	private void VstavilKasety()
	{
		isKasetaPresent = true;
		SaveSceneStates();
		
		//по идее, если драггать, то кассета должна вставать
		SetValueRecursively.SetAlpha(kasetaAnim1.transform, 0, true);
		kasetaAnim1.gameObject.SetActive(true);
		kasetaAnim1.callBack = AfterKaseta1Anim;
		kasetaAnim1.StartCalculate();
		
		//custom operation чтобы не клацали попапы
		isCustomOperation = true;
		audio.PlayOneShot(videokasseta_insert);
	}
	
	private void AfterKaseta1Anim()
	{
		kasetaAnim2.gameObject.SetActive(true);
		kasetaAnim1.gameObject.SetActive(false);
		
		kasetaAnim2.callBack = Afterkaseta2Anim;
		kasetaAnim2.StartCalculate();
	}
	
	private void Afterkaseta2Anim()
	{
		kasetaAnim2.gameObject.SetActive(false);
		UpdateSceneObjectStates();
		isCustomOperation = false;
		CheckForStartKaldovanie();
	}

	private void VstavilObektiv()
	{
		isObektivPresent = true;
		SaveSceneStates();
		
		//по идее, если драггать, то объектив должен вставать
		SetValueRecursively.SetAlpha(obektiv.transform, 0, true);
		obektiv.gameObject.SetActive(true);
		obektiv.callBack = AfterObjectivAnim;
		obektiv.StartCalculate();
		
		//custom operation чтобы не клацали попапы
		isCustomOperation = true;
		audio.PlayOneShot(vstavlyaem_obektiv);
	}

	private void AfterObjectivAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
		CheckForStartKaldovanie();
	}
	
	private void VstavilShar()
	{
		isSharNameste = true;
		SaveSceneStates();
	
		//по идее, если драггать, то шар должен вставать
		SetValueRecursively.SetAlpha(shar.transform, 0, true);
		shar.gameObject.SetActive(true);
		shar.callBack = AfterSharAnim;
		shar.StartCalculate();
		
		//custom operation чтобы не клацали попапы
		isCustomOperation = true;
		audio.PlayOneShot(vstavlyaem_shar);
	}
	
	private void AfterSharAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
		CheckForStartKaldovanie();
	}
	
	private void VstavilSvechi()
	{
		isSvechiPresent = true;
		SaveSceneStates();
		
		
		//по идее, если драггать, то свечи должны вставать
		SetValueRecursively.SetAlpha(svechi.transform, 0, true);
		svechi.gameObject.SetActive(true);
		svechi.callBack = AfterSvechiAnim;
		svechi.StartCalculate();
		
		//custom operation чтобы не клацали попапы
		isCustomOperation = true;
		audio.PlayOneShot(vstavlyaem_svechi);
	}
	
	private void AfterSvechiAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}

	private void VstavilMaslo()
	{
		isMasloPresent = true;
		SaveSceneStates();
		
		//по идее, если драггать, то масло должно наливаться
		SetValueRecursively.SetAlpha(maslo.transform, 0, true);
		maslo.gameObject.SetActive(true);
		maslo.callBack = AfterMasloAnim;
		maslo.StartCalculate();
		
		//custom operation чтобы не клацали попапы
		isCustomOperation = true;
		audio.PlayOneShot(nalivaem_maslo_v_svechi);
	}
	
	private void AfterMasloAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}

	private void VstavlenOgon()
	{
		isSvechiZajeni = true;
		SaveSceneStates();
		ogni.gameObject.SetActive(true);
		UpdateSceneObjectStates();
		CheckForStartKaldovanie();
		audio.PlayOneShot(spichkoi_podpalivaem_svechu);
	}

	//Игрок вставил все предметы? Тогда запускается колдовство
	private void CheckForStartKaldovanie()
	{
		if(!isKasetaPresent||!isObektivPresent||!isSharNameste||!isSvechiZajeni) return;

		audio.PlayOneShot(vstavlyaem_videokassetu);

		svetObektiva1.SetActive(true);
		svetObektiva2.SetActive(true);
		isCustomOperation = true;
		Invoke("KaldovanieZakonchen", 5);
	}

	//После проигрывания анимации - гаснет свет и кассета добавляется в инвентарь
	private void KaldovanieZakonchen()
	{
		isKasetaSMagieiVzeta = true;

		svetObektiva1.SetActive(false);
		svetObektiva2.SetActive(false);

		UpdateSceneObjectStates();

		hudManager.AddPredmet("P_B24Videozapis", "obj27_kaseta");

		isCustomOperation = false;
	}

	//Окно книги показывается
	public void ClickKnigaWindow()
	{
		if (!IsAllowOperation())
		{
			return;
		}
		
		if (CloseOpenedWindows())
		{
			return;
		}

		windowKniga.ShowWindow();
		
		hudManager.AddJournalPage(49, true);
	}

	private void HideKnigaWindow()
	{
		if (!IsAllowOperation())
		{
			return;
		}
		
		windowKniga.HideWindow();
	}

	public void VziatKluch()
	{
		isKluchPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B26Kluch", "obj27_key");
	}
}
