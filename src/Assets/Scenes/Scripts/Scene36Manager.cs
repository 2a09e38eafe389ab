/*
 * Tracks the puzzle progress of one room as a set of boolean flags, saves them through GSManager
 * under the scene id, and shows or hides the room's objects to match. Each of the five window
 * components calls back into this manager to flip a flag and save, then calls
 * UpdateSceneObjectStates so the room behind the window stays in step. LoadSceneStates falls back
 * to a per-flag default whenever there is no stored state or a key is absent. Start refreshes the
 * objects and plays the intro video only if it has not yet been played. IsAllowOperation and
 * CloseOpenedWindows gate input so that only one window acts at a time.
 */
using UnityEngine;

/// <summary>
/// Комната Вадика
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Scene36Manager : BaseSceneManager
{
	public GameObject molotok;
	public GameObject molotokCollider;
	
	/// <summary>
	/// Only the hammer flag is private; the other flags are public so that the window classes can
	/// read them while drawing. The two star flags start false because the stars are placed by the
	/// player, while every other object starts present.
	/// </summary>
	private bool isMolotokPresent = true;
	[HideInInspector]
	public bool isGvozdPresent = true;
	[HideInInspector]
	public bool isAnglePresent = true;
	[HideInInspector]
	public bool isKusokKartinaPresent = true;
	[HideInInspector]
	public bool isDvercaPresent = true;
	[HideInInspector]
	public bool isElementPresent = true;
	[HideInInspector]
	public bool isShkafRunaPresent = true;	
	[HideInInspector]
	public bool isZvezda1Present = false;
	[HideInInspector]
	public bool isZvezda2Present = false;
	[HideInInspector]
	public bool isBalerinaPresent = true;
	[HideInInspector]
	public bool isRunaPresent = true;
	
	public GameObject demon;
	
	private bool isRolikProigrovan;	//Проигрался начальный видеоролик
	/// <summary>
	/// This file only loads, saves and reads these two flags; if either one is true,
	/// UpdateSceneObjectStates hides the demon and its hint collider.
	/// </summary>
	private bool isDemonVScene3_1;	//На сцене 31 появился демон
	private bool isDemonDie;	//Погиб демон
	
	public Scene36WindowAngelochek windowAngelochek;
	public GameObject angel;
	public GameObject angelCollider;
	
	public Scene36WindowKartina windowKartina;
	public GameObject zvezda1;
	public GameObject zvezda2;
	public GameObject runa;	
	public GameObject kustokKartina;

	public Scene36WindowListok windowListok;
	
	public Scene36WindowPredaxranitel windowPredaxranitel;	
	public GameObject dverca;
	public GameObject element;
	public GameObject predaxranitelCollider;
	
	public Scene36WindowShkaf windowShkaf;
	public GameObject tok;		//Обжигающий ток
	[HideInInspector]
	public bool isShkafDverOtkrit;
	public GameObject shkafDverOtkrit;
	public GameObject shkafDverZakrit;
	public GameObject shkafCollider;
	
	public GameObject shkafHint;
	public GameObject demonHintCollider;
	/// <summary>
	/// These are hint keys passed to ShowHintCloseWindow. ClickDemon picks one at random, and
	/// because the int overload of Random.Range excludes its upper bound, a length of 3 yields
	/// index 0, 1 or 2.
	/// </summary>
	public string[] demonHintsList;
	
	#region KEEP SCENE STATE
	protected override void LoadSceneStates()
	{
		StateList sceneState = GSManager.Instance.GetSceneState(id);
		// The morph state is loaded before the null check, so that call also receives a null list
		// on the first visit.
		LoadSceneStatesForMorf(sceneState);
		// A null state means this scene has never been saved, so every flag takes its starting
		// value.
		if(sceneState==null)
		{
			isMolotokPresent = true;
			isGvozdPresent = true;
			isAnglePresent = true;
			isDvercaPresent = true;
			isElementPresent = true;			
			isZvezda1Present = false;
			isZvezda2Present = false;
			isKusokKartinaPresent = true;
			isBalerinaPresent = true;
			isRunaPresent = true;
			isShkafDverOtkrit = false;
			isShkafRunaPresent = true;
			isRolikProigrovan = false;
			
			//Демон на сцене 31
			isDemonVScene3_1 = false;
			isDemonDie = false;
		}
		else
		{
			// Each key is read separately, so a save that lacks one key resets only that flag to
			// its default and logs the name of the missing key.
			if(!sceneState.TryGetBoolValue("isMolotokPresent", out isMolotokPresent))
			{
				isMolotokPresent = true;
				print("isMolotokPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isGvozdPresent", out isGvozdPresent))
			{
				isGvozdPresent = true;
				print("isGvozdPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isAnglePresent", out isAnglePresent))
			{
				isAnglePresent = true;
				print("isAnglePresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isDvercaPresent", out isDvercaPresent))
			{
				isDvercaPresent = true;
				print("isDvercaPresent state missing");
			}			
			if(!sceneState.TryGetBoolValue("isElementPresent", out isElementPresent))
			{
				isElementPresent = true;
				print("isElementPresent state missing");
			}			
			if(!sceneState.TryGetBoolValue("isZvezda1Present", out isZvezda1Present))
			{
				isZvezda1Present = false;
				print("isZvezda1Present state missing");
			}
			if(!sceneState.TryGetBoolValue("isZvezda2Present", out isZvezda2Present))
			{
				isZvezda2Present = false;
				print("isZvezda2Present state missing");
			}
			if(!sceneState.TryGetBoolValue("isKusokKartinaPresent", out isKusokKartinaPresent))
			{
				isKusokKartinaPresent = true;
				print("isKusokKartinaPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isBalerinaPresent", out isBalerinaPresent))
			{
				isBalerinaPresent = true;
				print("isBalerinaPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isRunaPresent", out isRunaPresent))
			{
				isRunaPresent = true;
				print("isRunaPresent state missing");
			}
			if(!sceneState.TryGetBoolValue("isShkafDverOtkrit", out isShkafDverOtkrit))
			{
				isShkafDverOtkrit = false;
				print("isShkafDverOtkrit state missing");
			}
			if(!sceneState.TryGetBoolValue("isShkafRunaPresent", out isShkafRunaPresent))
			{
				isShkafRunaPresent = true;
				print("isShkafRunaPresent state missing");
			}			
			if(!sceneState.TryGetBoolValue("isRolikProigrovan", out isRolikProigrovan))
			{
				isRolikProigrovan = false;
				print("isRolikProigrovan state missing");
			}
			
			//Demon на сцене 3_1
			if(!sceneState.TryGetBoolValue("isDemonVScene3_1", out isDemonVScene3_1))
			{
				isDemonVScene3_1 = false;
				print("isDemonVScene3_1 state missing");
			}
			if(!sceneState.TryGetBoolValue("isDemonDie", out isDemonDie))
			{
				isDemonDie = false;
				print("isDemonDie state missing");
			}
		}
	}
	
	protected override void Start()
	{
		base.Start();
		// Objects are synced to the loaded flags before the video-or-fade choice, so the room is
		// already correct when it becomes visible.
		UpdateSceneObjectStates();

		if(!isRolikProigrovan)
		{
			PlayVideoAndroid();
		}
		else
		{
			SceneHideBlack();
		}
	}
	
	/// <summary>
	/// The played flag is set and saved before playback starts, so the video will not replay even
	/// if the scene is left while it is still running. Clicks stay blocked and isCustomOperation
	/// stays set until AndroidVideoPlayBackFinish runs.
	/// </summary>
	void PlayVideoAndroid()
	{
		hudManager.AddJournalPage(new int[] {53,54}, false);
		
		isRolikProigrovan = true;
		SaveSceneStates();
		
		BaseSceneManager.StopAudioSoundManager();
		
		isCustomOperation = true;
		AllowClick.allowClick = false;
		// If PlayVideo reports success, the finish handler is delayed by
		// Constants.VIDEO_TIME_FOR_BLACK seconds so the screen stays black first. If it fails, the
		// handler runs at once and the scene is not left locked.
		if(VideoPlayer.PlayVideo("demon_zavist_start.mp4"))
			Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);	//Для начала черный экран
		else
			PrepareAndroidVideoPlayBackFinish();
	}
		
	void PrepareAndroidVideoPlayBackFinish()
	{
		AndroidVideoPlayBackFinish(string.Empty);
	}
	
	/// <summary>
	/// This is reached either from the delayed Invoke with an empty file name or from the
	/// platform's playback-finished call. It undoes everything PlayVideoAndroid switched off.
	/// </summary>
	public override void AndroidVideoPlayBackFinish(string videoFileName)
	{
		//Двигаемся к фейду затемнения
		SceneFaderBlack.Instance.SetHideState();
		AfterSceneFadeBlack();
		
		BaseSceneManager.PlayAudioSoundManager();
		
		isCustomOperation = false;
		AllowClick.allowClick = true;
	}

	protected override void SaveSceneStates()
	{
		// A fresh list is built on every save, so every key read in LoadSceneStates must also be
		// added here or it will fall back to its default on the next load.
		StateList state = new StateList();

		state.Add("isMorfTaken", isMorfTaken);
		state.Add("isMorfVisible", isMorfVisible);
		
		state.Add("isMolotokPresent", isMolotokPresent);
		state.Add("isGvozdPresent", isGvozdPresent);
		state.Add("isAnglePresent",isAnglePresent);
		state.Add("isDvercaPresent", isDvercaPresent);		
		state.Add("isElementPresent", isElementPresent);		
		state.Add("isZvezda1Present", isZvezda1Present);
		state.Add("isZvezda2Present", isZvezda2Present);
		state.Add("isKusokKartinaPresent", isKusokKartinaPresent);
		state.Add("isBalerinaPresent", isBalerinaPresent);
		state.Add("isRunaPresent", isRunaPresent);
		state.Add("isShkafDverOtkrit", isShkafDverOtkrit);
		state.Add("isShkafRunaPresent", isShkafRunaPresent);
		state.Add("isRolikProigrovan", isRolikProigrovan);
		
		//Демон на сцене 31
		state.Add("isDemonVScene3_1", isDemonVScene3_1);
		state.Add("isDemonDie", isDemonDie);
		
		GSManager.Instance.SetSceneState(id, state);
	}
	#endregion

	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();

		//Молоток
		if(isMolotokPresent)
		{
			molotok.SetActive(true);
			molotokCollider.SetActive(true);
		}
		else
		{
			molotok.SetActive(false);
			molotokCollider.SetActive(false);
		}

		//Ангел
		if(isAnglePresent)
		{
			angel.SetActive(true);
			angelCollider.SetActive(true);
		}
		else
		{
			angel.SetActive(false);
			angelCollider.SetActive(false);
		}
		
		//Держатель с элементом
		if(isDvercaPresent)
		{
			dverca.SetActive(true);
			element.SetActive(false);
		}
		else
		{
			dverca.SetActive(false);
			
			if(isElementPresent)
				element.SetActive(true);
			else
				element.SetActive(false);
		}
		//Коллайдер		
		if(!isDvercaPresent && !isElementPresent)
			predaxranitelCollider.SetActive(false);
		else
			predaxranitelCollider.SetActive(true);
		
		//Звездочки
		if(isZvezda1Present)
			zvezda1.SetActive(true);
		else
			zvezda1.SetActive(false);
		
		if(isZvezda2Present)
			zvezda2.SetActive(true);
		else
			zvezda2.SetActive(false);
		//Картина
		if(isKusokKartinaPresent)
		{
			kustokKartina.SetActive(true);
			runa.SetActive(false);
		}
		else
		{
			kustokKartina.SetActive(false);
			if(isRunaPresent)
				runa.SetActive(true);
			else
				runa.SetActive(false);
		}
		//Предохранитель в шкафу
		if(isElementPresent)
		{
			shkafCollider.SetActive(false);
			shkafDverOtkrit.SetActive(false);
			shkafDverZakrit.SetActive(true);
			tok.SetActive(true);
			shkafHint.SetActive(true);
		}
		else
		{
			shkafCollider.SetActive(true);
			tok.SetActive(false);
			shkafHint.SetActive(false);
			if(isShkafDverOtkrit)
			{
				shkafDverOtkrit.SetActive(true);
				shkafDverZakrit.SetActive(false);
			}
			else
			{
				shkafDverOtkrit.SetActive(false);
				shkafDverZakrit.SetActive(true);
			}
		}

		//Демон
		if(isDemonVScene3_1 || isDemonDie)
		{
			demon.SetActive(false);
			demonHintCollider.SetActive(false);
		}
		else
		{
			demon.SetActive(true);
			demonHintCollider.SetActive(true);
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// State is also saved when the manager is destroyed, which covers leaving the scene in any
		// way.
		SaveSceneStates();
	}

	/// <summary>
	/// Returns false while any of the five windows reports isInProcess, which blocks clicks during
	/// their animations.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if(!base.IsAllowOperation())
			return false;
		
		if(windowAngelochek.isInProcess)
			return false;

		if(windowKartina.isInProcess)
			return false;
		
		if(windowListok.isInProcess)
			return false;
		
		if(windowPredaxranitel.isInProcess)
			return false;
		
		if(windowShkaf.isInProcess)
			return false;
		
		return true;
	}

	#region СЦЕНА облакоФон
	#region РАБОТА ОКОН
	protected override bool IsThereOpenedWindows()
	{
		if(windowAngelochek.isShow)
			return true;

		if(windowKartina.isShow)
			return true;
		
		if(windowListok.isShow)
			return true;
		
		if(windowPredaxranitel.isShow)
			return true;
		
		if(windowShkaf.isShow)
			return true;

		return false;
	}

	/// <summary>
	/// Closes only the first open window, checked in a fixed order, and returns true even if that
	/// window refuses to hide because it is busy. The Click handlers return when this is true, so a
	/// click made while a window is open only closes it.
	/// </summary>
	public override bool CloseOpenedWindows()
	{
		if(windowAngelochek.isShow)
		{
			HideAngelochekWindow();
			return true;
		}

		if(windowKartina.isShow)
		{
			HideKartinaWindow();
			return true;
		}
		
		if(windowListok.isShow)
		{
			HideListokWindow();
			return true;
		}
		
		if(windowPredaxranitel.isShow)
		{
			HidePredaxranitelWindow();
			return true;
		}
		
		if(windowShkaf.isShow)
		{
			HideShkafWindow();
			return true;
		}

		return false;
	}
	
	public override void ClickBackButton()
	{
		if(!IsAllowOperation())
			return;
		
		//Куда будем уходить
		SwitchToScene("ww31");
	}
	
	//Щелчек по объекту BackGround
	public override void ClickBackground()
	{
		base.ClickBackground();
	}
	#endregion

	#region Объекты окон
	//Молоток
	public void ClickMolotok()
	{
		// The flag is saved before the item goes to the inventory, and the room is refreshed so
		// the hammer and its collider disappear at once. This handler has no IsAllowOperation
		// check.
		isMolotokPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B32Kuvalda", "obj36_molotok");
		
		GSManager.Instance.SetHOGCaseActive(9,2);
		UpdateSceneObjectStates();
	}
	
	//Ангел чек
	public void ClickAngelochekWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows())
			return;

		windowAngelochek.ShowWindow();
		
		//Добавляем страницу журнала
		hudManager.AddJournalPage(55, true);
	}
	
	void HideAngelochekWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowAngelochek.HideWindow();
	}
	
	//Гвоздь удален
	public void GvodzUdaleon()
	{
		isGvozdPresent = false;
		SaveSceneStates();
	}
	
	//Взяли ангела
	public void VziatAngel()
	{
		isAnglePresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B34Angelochek", "obj36_angel");
	}
	
	//Картина
	public void ClickKartinaWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows())
			return;

		windowKartina.ShowWindow();		
	}
	
	void HideKartinaWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowKartina.HideWindow();
	}
	
	//Ставим Звезду 1 на картину
	public void StavitZvezda1()
	{
		isZvezda1Present = true;
		SaveSceneStates();
	}
	//Ставим Звезду 2 на картину
	public void StavitZvezda2()
	{
		isZvezda2Present = true;
		SaveSceneStates();
	}
	
	//Убираем кусок картины
	public void UdalitKusokKortini()
	{
		isKusokKartinaPresent = false;
		SaveSceneStates();
	}
	//Взяли балерину
	public void VzialBalerina()
	{
		isBalerinaPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B35Balerina", "obj36_balerina");
	}
	
	//Взяли руну из картины
	public void VzialRuna()
	{
		isRunaPresent = false;
		SaveSceneStates();
		
		hudManager.AddPredmet("P_B6Runa7", "obj36_runa");
	}
	
	//Листок
	public void ClickListokWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows())
			return;

		windowListok.ShowWindow();		
	}
	
	void HideListokWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowListok.HideWindow();
	}
	
	//Предохранитель
	public void ClickPredaxranitelWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows())
			return;

		windowPredaxranitel.ShowWindow();		
	}
	
	void HidePredaxranitelWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowPredaxranitel.HideWindow();
	}
	
	//Убрали крышку над предохранителем
	public void UbratKrishku()
	{
		isDvercaPresent = false;
		SaveSceneStates();
	}
	
	//Взяли элемент	
	public void VziatElement()
	{
		isElementPresent = false;
		SaveSceneStates();
		
		// HidePredaxranitelWindow is passed as the callback for adding the item, so the fuse
		// window can be closed through that callback after the element is taken.
		hudManager.AddPredmet("P_B30Predohranitel", "obj36_element", new PredmetAdder.CallBackMethod(HidePredaxranitelWindow));
	}
	
	//Шкаф
	public void ClickShkafWindow()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows())
			return;

		windowShkaf.ShowWindow();		
	}
	
	void HideShkafWindow()
	{
		if(!IsAllowOperation())
			return;
		
		windowShkaf.HideWindow();
	}
	
	//Открылась дверь шкафа
	public void ShkafDverOtkrit()
	{
		isShkafDverOtkrit = true;
		SaveSceneStates();
	}
	
	//Подсказка на дверке шкафа
	public void ClickShkafHint()
	{
		if(!IsAllowOperation())
			return;
		
		if(CloseOpenedWindows())
			return;

		// Like the object windows, this hint is shown only when nothing is busy and no window was
		// open.
		ShowHintCloseWindow("scene36_shkaftok", null);
	}
	
	//Руна в шкафу
	public void VziatShkafRuna()
	{
		isShkafRunaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B6Runa10", "obj36_runa2");
	}
	#endregion
	#endregion

	public void ClickDemon()
	{
		// Unlike the other click handlers, this one shows a random demon hint without checking
		// IsAllowOperation or open windows.
		int index = Random.Range(0, demonHintsList.Length);
		ShowHintCloseWindow(demonHintsList[index], null);
	}
}
