using UnityEngine;

/// <summary>
/// Manages the scene with the flasks. The six bool flags are the whole saved state, and
/// UpdateSceneObjectStates derives every visible object from them.
/// </summary>
public class MG12Manager : BaseMGManager 
{
	public GameObject keyCollider; //То колллайдер отображается, когда ключ присутствует
	public GameObject key; //Ключ, который берется их ячейки
	private bool isKeyPresent=true; //Присутствует ли ключ
	
	public Bumaga bumagaSxema; //Бумага со схемой
	public Bumaga bumagaZapiska; //Бумага с записью о продолжительности операции
	
	public GameObject suxoi_spichka_jitkost_dragHandler;//драгхэндлер для присутсовия ОДНОВРЕМЕННО сухой спирт+спичка+жидкость
	
	private bool isJitkostPresent;//Присутствует ли жидкость
	public RotateMoveStepByStep kolba; //Колба с жидкостью
	public AudioClip nalivaem_jidkost;//+
	
	public RotateMoveStepByStep leftColbaBlue; //Синяя левая колба с жидкостью
	public RotateMoveStepByStep leftColbaRose; //Розовая левая колба с жидкостью
	public GameObject puziri; //Пузыри на левой колбе
	public GameObject leftSvechenieRose; //Свеченеи розовое левой колбы
	
	private bool isSuxoiSpirtPresent; //Присутствует ли сухой спирт
	public RotateMoveStepByStep spirt; //Спирт, который лежит на поверхности
	public AudioClip kladem_spirt;//+
	
	
	public AudioClip spichkoi_podpalivaem_svechu;//+
	private bool isOgonPresent; //Присутствует ли огонь
	
	public GameObject rightBlueSvechenie; //Синее свечение правой колбы
	public GameObject rightGreenSvechenie; //Зеленое свечение правой колбы
	public RotateMoveStepByStep rightColbaBlue; //Синяя правая колба
	public RotateMoveStepByStep rightColbaGreen; //Зеленая правая колба
	public AudioClip reakciya_zapuschena;//+
	
	private bool isSpiralPresent; //Присутствует ли спираль
	
	public GameObject spiralDragHandler; //То присутстует пришклеенный драгхэндлер для возможности метнуть спираль сюда
	public RotateMoveStepByStep spiral; //То присутстует спираль в колбе
	public AudioClip vstavlyaem_spiral;//+
	
	public GameObject shpricDragHandler; //пришклееный тригером дракхэндлер шприца
	public RotateMoveStepByStep shpric; //шприц
	public AudioClip shpricom_nabiraem_kislotu;//+
	
	public RotateMoveStepByStep petlia; //анимация подьема петли
	
	private bool isJitkostVziat; //После того как кинули шприц и жидкость в колбу появился драгхэндлер на правую колбу с жидкостью
	protected override void LoadSceneStates()
	{
		// A null state means the scene has never been saved, so every flag takes its default.
		StateList state= GSManager.Instance.GetMGState(id);
		if(state==null)//первый заход
		{
			//По умолчанию
			isKeyPresent=true;
			
			isJitkostPresent=false;
			isSuxoiSpirtPresent=false;
			isSpiralPresent=false;
			isOgonPresent=false;
			isJitkostVziat=false;
		}
		else
		{
			// Each key is read on its own, so a save that lacks one key resets only that flag and
			// keeps the others.
			if(!state.TryGetBoolValue("isKeyPresent", out isKeyPresent))
			{
				isKeyPresent=true;
				print ("isKeyPresent state missing");
			}
			
			if(!state.TryGetBoolValue("isJitkostPresent", out isJitkostPresent))
			{
				isJitkostPresent=false;
				print ("isJitkostPresent state missing");
			}
			if(!state.TryGetBoolValue("isSuxoiSpirtPresent", out isSuxoiSpirtPresent))
			{
				isSuxoiSpirtPresent=false;
				print ("isSuxoiSpirtPresent state missing");
			}
			if(!state.TryGetBoolValue("isSpiralPresent", out isSpiralPresent))
			{
				isSpiralPresent=false;
				print ("isSpiralPresent state missing");
			}
			if(!state.TryGetBoolValue("isOgonPresent", out isOgonPresent))
			{
				isOgonPresent=false;
				print ("isOgonPresent state missing");
			}
			if(!state.TryGetBoolValue("isJitkostVziat", out isJitkostVziat))
			{
				isJitkostVziat=false;
				print ("isJitkostVziat state missing");
			}
		}

	}
	protected override void Start ()
	{
		base.Start ();
		
		hudManager.SetVisibleHint();

		
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	
	protected override void AfterSceneFadeBlack ()
	{
		base.AfterSceneFadeBlack ();
		
		//Показываем запись про МГ12+1(переход) - все мгини записаны с +1
		hudManager.AddJournalPage(74, true);
		
	}
	
	/// <summary>
	/// The list is rebuilt with all six flags on every save. A new flag needs the same key string
	/// here and in LoadSceneStates.
	/// </summary>
	protected override void SaveSceneStates ()
	{
		StateList state= new StateList();
		state.Add("isKeyPresent", isKeyPresent);
		
		state.Add("isJitkostPresent", isJitkostPresent);
		state.Add("isSuxoiSpirtPresent", isSuxoiSpirtPresent);
		state.Add("isSpiralPresent", isSpiralPresent);
		state.Add("isOgonPresent", isOgonPresent);
		state.Add("isJitkostVziat", isJitkostVziat);

		
		GSManager.Instance.SetMGState(id, state);
		
		
	}
	
	public override void ClickBackButton ()
	{
		//+1 к 43 -переход
		SwitchToScene("ww43");
	}
	
	public override void ClickBackground ()
	{
		base.ClickBackground ();
	}
	
	public override bool DragPredmetAndRemove (string name)
	{
		// Returns true only for the five item names below. The matches are also rejected until the
		// dry spirit has been placed.
		if(!IsAllowDragPredmet())
			return false;
		
		if(IsThereOpenedWindows())
			return false;
		
		if(name=="P_B43Shpric")
		{
			StartShpricAnim();
			return true;
		}		
		if(name=="P_B43ProbirkaReagent")
		{
			StartKolbaJitkostAnim();
			return true;
		}		
		if(name=="P_B43Spichki")
		{
			if(!isSuxoiSpirtPresent)
				return false;
			StartSpchkiOgonAnim();
			return true;
		}		
		if(name=="P_B43Spiral")
		{
			StartSpiralAnim();
			return true;
		}		
		if(name=="P_B43Spirt")
		{
			StartSpirtAnim();
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// This only mirrors the flags. It can be called any number of times, and it runs after every
	/// change and on Start.
	/// </summary>
	protected override void UpdateSceneObjectStates ()
	{
		if(isKeyPresent)
		{
			key.SetActive(true);
			keyCollider.SetActive(true);
		}
		else
		{
			key.SetActive(false);
			keyCollider.SetActive(false);
		}
		
		//Спираль
		if(isSpiralPresent)
		{
			spiralDragHandler.SetActive(false);
			spiral.gameObject.SetActive(true);
		}
		else
		{
			spiralDragHandler.SetActive(true);
			spiral.gameObject.SetActive(false);
		}
		
		//Сухой спирт
		if(isSuxoiSpirtPresent)
		{
			spirt.gameObject.SetActive(true);
		}
		else
		{
			spirt.gameObject.SetActive(false);
		}


		if(isJitkostPresent)
		{
			leftColbaBlue.gameObject.SetActive(false);
			leftColbaRose.gameObject.SetActive(true);
			leftSvechenieRose.SetActive(true);
			
			if(isOgonPresent)
				puziri.SetActive(true);
			else
				puziri.SetActive(false);
		}
		else
		{
			leftColbaBlue.gameObject.SetActive(true);
			leftColbaRose.gameObject.SetActive(false);
			leftSvechenieRose.SetActive(false);
			puziri.SetActive(false);
		}
		
		// The right flask turns green only once liquid, fire and spiral are all present. The
		// syringe handler shows only in that state, and only until the acid has been taken.
		if(isJitkostPresent && isOgonPresent && isSpiralPresent)
		{
			rightColbaBlue.gameObject.SetActive(false);
			rightBlueSvechenie.SetActive(false);
			
			rightColbaGreen.gameObject.SetActive(true);
			rightGreenSvechenie.SetActive(true);
			
			if(isJitkostVziat)
				shpricDragHandler.SetActive(false);
			else shpricDragHandler.SetActive(true);
		}
		else
		{
			rightColbaBlue.gameObject.SetActive(true);
			rightBlueSvechenie.SetActive(true);

			rightColbaGreen.gameObject.SetActive(false);
			rightGreenSvechenie.SetActive(false);
			
			shpricDragHandler.SetActive(false);
		}
		
		//Сухой спирт, спичка, жидкость
		if(isSuxoiSpirtPresent && isJitkostPresent && isOgonPresent)
		{
			suxoi_spichka_jitkost_dragHandler.SetActive(false);
		}
		else
		{
			suxoi_spichka_jitkost_dragHandler.SetActive(true);
		}
	}
	//БУМАГИ
	public void ClickKey()
	{
		//Пометка объекта, как подобранного (сохранение состояния), обновление объектов, уведомление инвенторя	
		isKeyPresent=false;
		// The flag is saved before the item goes into the inventory, so the key stays gone on
		// re-entry.
		SaveSceneStates();
		hudManager.AddPredmet("P_B41Kluch", "objmg12_key");
		
		UpdateSceneObjectStates();
	}
	
	public void ClickSxema()
	{
		if(!IsAllowOperation())
			return;
		
		//Отображение бумаги в полноэкранном режиме
		bumagaSxema.gameObject.SetActive(true);
		bumagaSxema.ShowFade();
	}
	
	public void ClickZapiska()
	{
		if(!IsAllowOperation())
			return;
		
		//Отображение бумаги в полноэкранном режиме
		bumagaZapiska.gameObject.SetActive(true);
		bumagaZapiska.ShowFade();
	}

	//ЖИДКОСТЬ В КОЛБУ
	void StartKolbaJitkostAnim()
	{
		//переменные для хранения состояния
		isJitkostPresent=true;
		// Flags are saved as the animation starts, so leaving mid-animation restores the finished
		// result. isCustomOperation stays true until the callback clears it.
		isCustomOperation=true;
		SaveSceneStates();
		
		//обновление вида объектов
		SetValueRecursively.SetAlpha(kolba.transform, 0.0f, true);
		kolba.gameObject.SetActive(true);
		
		//начальные настройки для анимации
		kolba.callBack=AfterKolbaJitkostAnim;
		
		//запуск анимации
		kolba.StartCalculate();
		leftColbaBlue.StartCalculate();
		SetValueRecursively.SetAlpha(leftColbaRose.transform, 0.0f, true);
		leftColbaRose.gameObject.SetActive(true);
		leftColbaRose.StartCalculate();
		
		audio.PlayOneShot(nalivaem_jidkost);
	}
	void AfterKolbaJitkostAnim()
	{
		//все, что надо после анимации
		kolba.gameObject.SetActive(false);
		isCustomOperation=false;
		
		//Если для этого необходимо начать анимацию или совместно с ней
		if(isOgonPresent && isJitkostPresent && isSpiralPresent)
		{
			StartAnimateJitkostcherezSpriraal();
		}
		else UpdateSceneObjectStates();
	}
	
	//СУХОЙ СПИРТ
	void StartSpirtAnim()
	{
		isSuxoiSpirtPresent=true;
		isCustomOperation=true;
		SaveSceneStates();
		
		SetValueRecursively.SetAlpha(spirt.transform, 0.0f, true);
		spirt.gameObject.SetActive(true);
		
		spirt.callBack=AfterSpirtAnim;
		
		spirt.StartCalculate();
		audio.PlayOneShot(kladem_spirt);
	}
	void AfterSpirtAnim()
	{
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Lighting has no animation of its own, so isCustomOperation is cleared in the same call.
	/// </summary>
	void StartSpchkiOgonAnim()
	{
		isOgonPresent=true;
		isCustomOperation=true;
		SaveSceneStates();
		
		audio.PlayOneShot(spichkoi_podpalivaem_svechu);
		
		isCustomOperation=false;
		if(isOgonPresent && isJitkostPresent && isSpiralPresent)
		{
			StartAnimateJitkostcherezSpriraal();
		}
		else UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Hints follow the setup order: spirit, then matches, then flask. Once all three are present,
	/// a click does nothing.
	/// </summary>
	public void ClickLeftJitkost()
	{
		if(!isSuxoiSpirtPresent)
		{
			ShowHintCloseWindow("mg12_spirt", null);
		}
		else if(!isOgonPresent)
		{
			ShowHintCloseWindow("mg12_spichki", null);
		}
		else if(!isJitkostPresent)
		{
			ShowHintCloseWindow("mg12_kolba", null);
		}
	}
	//ЖИДКОСТЬ ЧЕРЕЗ СПИРАЛЬ
	void StartAnimateJitkostcherezSpriraal()
	{
		isCustomOperation=true;
		AfterJitkostCherezTrubu();
	}
	void AfterJitkostCherezTrubu()
	{
		
		rightColbaBlue.StartCalculate();
		
		SetValueRecursively.SetAlpha(rightColbaGreen.transform, 0.0f, true);
		rightColbaGreen.gameObject.SetActive(true);
		
		rightColbaGreen.callBack=AfterRightColbaAnim;
		
		rightColbaGreen.StartCalculate();
		audio.PlayOneShot(reakciya_zapuschena);
	}
	void AfterRightColbaAnim()
	{
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	//СПИРАЛЬ
	void StartSpiralAnim()
	{
		isCustomOperation=true;
		isSpiralPresent=true;
		SaveSceneStates();
		audio.PlayOneShot(vstavlyaem_spiral);
		
		SetValueRecursively.SetAlpha(spiral.transform, 0.0f, true);
		spiral.gameObject.SetActive(true);
		
		spiral.callBack=delegate()
		{
			isCustomOperation=false;
			//Если для этого необходимо начать анимацию или совместно с ней
			if(isOgonPresent && isJitkostPresent && isSpiralPresent)
			{
				StartAnimateJitkostcherezSpriraal();
			}
			else UpdateSceneObjectStates();
		};
		spiral.StartCalculate();
		
	}
	void AfterSpiralAnim()
	{
		UpdateSceneObjectStates();
		isCustomOperation=false;
	}
	
	//ШПРИЦ
	void StartShpricAnim()
	{
		isCustomOperation=true;
		// The flag is saved as true at the start, so on return the syringe handler stays hidden.
		isJitkostVziat=true;
		SaveSceneStates();
		
		SetValueRecursively.SetAlpha(shpric.transform, 0.0f, true);
		shpric.gameObject.SetActive(true);
		
		shpric.callBack=AfterShpricAnim;
		//Вниз
		shpric.SetStepCallBack(2, AfterShpricDownAnim);
		shpric.StartCalculate();
		audio.PlayOneShot(shpricom_nabiraem_kislotu);
	}
	void AfterShpricDownAnim()
	{
		petlia.StartCalculate();
	}
	/// <summary>
	/// The acid syringe is added to the inventory before the mini-game is reported finished.
	/// </summary>
	void AfterShpricAnim()
	{
		shpric.gameObject.SetActive(false);
		isCustomOperation=false;
		hudManager.AddPredmet("P_B43KislotaShpric", "objmg12_kislotashpric");
		MiniGameFinished();
	}
}
