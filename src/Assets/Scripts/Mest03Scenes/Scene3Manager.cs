/*
 * Drives a scene whose cannon (Пушка) is loaded through Scene3WindowPushka. That window calls
 * PoroxVPushke and YadroVPushke, which set public flags and save at once. UpdateSceneObjectStates
 * then maps those two flags, plus three flags read from GSManager, onto which objects are active.
 * Once isYadroPresent is set and isStatuyaRazrushena is still false, dropping P_B27Spichki runs
 * the cux animation; AfterCuxAnim then sets isStatuyaRazrushena, opens map ww38, adds journal page
 * 65 and plays a video. Clicks pass IsAllowOperation first, and an open window is closed before
 * any other click acts.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class Scene3Manager : BaseSceneManager
{
    #region Image Link
    // Menu
    private bool isBashniaDverOtkrito;
    public GameObject bashniaDverOpen;
    public GameObject bashniaDverClose;
    
    private bool isSvetEtaja2Vkluchen;
    public GameObject svet_1_2_etajei;
    
    public GameObject statuyaCelaya;
    public GameObject statuyaRazrushena;
    
    public GameObject spichkaDragHandler;
    
    // Воин разрушен
    private bool isStatuyaRazrushena;
    
    public AudioClip spichkoi_podpalivaem_svechu;
    public RotateMoveStepByStep cux;
    
    public GameObject tapMonumentCollider;
    #endregion
    //------------------------------------------------------------------------
    
    #region Window Object
    public Scene3WindowPushka windowPushka;
    #endregion
    
    #region Variables
    
    // Пушка
    [HideInInspector]
    public bool isPoroxPresent;
    [HideInInspector]
    public bool isYadroPresent;
    public GameObject pushkaCollider;
    #endregion
    //------------------------------------------------------------------------













    #region Scene Level Methods
    protected override void LoadSceneStates()
	{
        // Saved values come back as a StateList keyed by this scene's id; null means nothing was
        // stored, so both cannon flags start false.
        StateList sceneState = GSManager.Instance.GetSceneState(id);
	    // Morf flags are read from the same list before the null check, so LoadSceneStatesForMorf
	    // gets null too when nothing was stored.
	    LoadSceneStatesForMorf(sceneState);
        if (sceneState == null)
        {
            isPoroxPresent = false;
            isYadroPresent = false;
        }
        else
        {
            bool _isPoroxPresent;
            // Each key is read on its own; a missing key falls back to false and is printed, so a
            // list lacking one key still sets the other.
            if (sceneState.TryGetBoolValue("isPoroxPresent", out _isPoroxPresent))
            {
                isPoroxPresent = _isPoroxPresent;
            }
            else
            {
                isPoroxPresent = false;
                print("isPoroxPresent state missing");
            }
            // ---------------------------------------------
            bool _isYadroPresent;
            if (sceneState.TryGetBoolValue("isYadroPresent", out _isYadroPresent))
            {
                isYadroPresent = _isYadroPresent;
            }
            else
            {
                isYadroPresent = false;
                print("isYadroPresent state missing");
            }
        }
        //---------------------------------------------
        isBashniaDverOtkrito = GSManager.Instance.GetScene5DverOtkrito();
        isSvetEtaja2Vkluchen = GSManager.Instance.GetScene10IsSvet2EtajaVkluchon();
        // Сцена 38
        isStatuyaRazrushena = GSManager.Instance.GetScene38IsOpen();
	}
	protected override void Start()
	{
		base.Start();
        // Устанавливаем новое сохранениею
        UpdateSceneObjectStates();
        
        // Objects are set from the loaded flags before SceneHideBlack is called.
        SceneHideBlack();
 	}
	protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
		// Добавляем страницу журнала
		hudManager.AddJournalPage(7, true);
    }
	protected override void SaveSceneStates()
	{
		// A fresh list replaces the stored one, holding only the two morf keys and the two cannon
		// keys.
		StateList sceneState = new StateList();
		sceneState.Add("isMorfTaken", isMorfTaken);
		sceneState.Add("isMorfVisible", isMorfVisible);
        
		sceneState.Add("isPoroxPresent", isPoroxPresent);
		sceneState.Add("isYadroPresent", isYadroPresent);
        
		GSManager.Instance.SetSceneState(id, sceneState);
	}
	public override void UpdateSceneObjectStates()
	{
        base.UpdateSceneObjectStates();
        // Обновляем картинки пушки
        if (isYadroPresent)
        {
            // With the ball in, the cannon no longer takes clicks, and the spichka drop zone shows
            // only while the statue is intact: ball in and statue whole gives the handler on, ball
            // in and statue destroyed gives it off.
            pushkaCollider.SetActive(false);
            
            if (isStatuyaRazrushena)
            {
                spichkaDragHandler.SetActive(false);
            }
            else
            {
                spichkaDragHandler.SetActive(true);
            }
        }
        else 
        {
            // Without the ball the cannon stays clickable and the spichka drop zone is off
            // whatever isStatuyaRazrushena says.
            pushkaCollider.SetActive(true);
            spichkaDragHandler.SetActive(false);
        }
        
        if (isStatuyaRazrushena)
        {
            // A destroyed statue swaps the two statue images and removes the monument tap
            // collider.
            statuyaRazrushena.SetActive(true);
            statuyaCelaya.SetActive(false);
            
            tapMonumentCollider.SetActive(false);
        } 
        else 
        {
            statuyaRazrushena.SetActive(false);
            statuyaCelaya.SetActive(true);
            
            tapMonumentCollider.SetActive(true);
        }
        // меню
        if (isBashniaDverOtkrito) {
            // Exactly one of the two door images is active, following the flag read from
            // GSManager.
            bashniaDverOpen.SetActive(true);
            bashniaDverClose.SetActive(false);
        } else {
            bashniaDverOpen.SetActive(false);
            bashniaDverClose.SetActive(true);
        }
        // menu
        if (isSvetEtaja2Vkluchen) {
            svet_1_2_etajei.SetActive(true);
        } else {
            svet_1_2_etajei.SetActive(false);
        }
    }
	protected override void OnDestroy()
	{
		// State is written on teardown as well as on each change, so leaving the scene keeps the
		// latest cannon flags.
		base.OnDestroy();
		// Обязательно перед уходом со сцены -
		// сохраняем состояние прогресса
		SaveSceneStates();
	}
	public override bool IsAllowOperation()
    {
        if (!base.IsAllowOperation())
        {
            return false;
        }
        // Только позиции, связанные с данной сценой
        if (windowPushka.isInProcess)
        {
            // A window fade in progress blocks every action that checks this, including closing
            // the window through HideKniga.
            return false;
        }
        return true;
    }
	protected override bool IsThereOpenedWindows()
	{
		if (windowPushka.isShow)
		{
			return true;
		}
		return false;
	}
	public override bool CloseOpenedWindows()
	{
		// Есть открытое окно или несколько окон, которые можно закрыть
		if (windowPushka.isShow)
		{
			// Returns true even when HideKniga declines to act, so callers treat the click as used
			// either way.
			HideKniga();
			return true;
		}
		return false;
	}
    public override void ClickBackButton()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) 
        {
            return;
        }
        // Переходим на предыдущую сцену
        SwitchToScene("ww2");
	} 
    public override void ClickBackground()
    {
        if (!IsAllowOperation()) 
        {
            return;
        }
        // Если есть открытое окно -
        // закриваем его и выходим.
        if (CloseOpenedWindows()) 
        {
            return;
        }
		
		// With no window to close, a background click only hides the hint animation.
		hint.HideAnimated();
    }
	public override bool DragPredmetAndRemove(string name)
    {
        if (!IsAllowDragPredmet()) 
        {
            return false;
        }
		// Only P_B27Spichki is accepted here; the powder and ball items are taken by
		// Scene3WindowPushka's own DragPredmetAndRemove.
		if (name == "P_B27Spichki") 
        {
			StartSpichkaAnim();
            
			return true;
		}
        
		return false;
	}
    
    #endregion
    //------------------------------------------------------------------------












    #region Click Object
    
    // На сцену с пирамидами
    public void ClickPloshad()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation())
        {
            return;
        }
        
        // Если есть открытое окно -
        // закриваем его и выходим.
        if (CloseOpenedWindows())
        {
            return;
        }
        
		SwitchToScene("ww3_1", 100, new Vector2(100, -100));
    }
    private void StartSpichkaAnim()
    {
        // isCustomOperation stays true for the whole animation and is cleared in AfterCuxAnim.
        isCustomOperation = true;
        
        cux.gameObject.SetActive(true);

        // The callback is assigned before StartCalculate so the end of the animation reaches
        // AfterCuxAnim.
        cux.callBack = AfterCuxAnim;
        cux.StartCalculate();

        audio.PlayOneShot(spichkoi_podpalivaem_svechu);

    }
    private void AfterCuxAnim()
    {
        // открытие новой карты
        hudManager.OpenMapLevel("ww38");
        
        // The flag is set before UpdateSceneObjectStates so the refresh shows the destroyed statue
        // and turns off the spichka drop zone and monument collider.
        isStatuyaRazrushena = true;
        SaveSceneStates();
        
        UpdateSceneObjectStates();
        hudManager.AddJournalPage(65, true);
        
        cux.gameObject.SetActive(false);
        
        // Cleared here and set again at once by PlayVideoAndroid, which holds it until playback
        // finishes.
        isCustomOperation = false;

        PlayVideoAndroid();       
    }

    private void PlayVideoAndroid() 
    {
        // Выключаем звуки
        StopAudioSoundManager();
        isCustomOperation = true;
        // Clicks stay blocked through AllowClick until AndroidVideoPlayBackFinish restores them.
        AllowClick.allowClick = false;
        
        // Запускаем видео    
	    if ( VideoPlayer.PlayVideo("demon_gordinja_death.mp4"))
	    {
	        // When the video starts, the finish handler runs after Constants.VIDEO_TIME_FOR_BLACK
	        // seconds; Invoke finds the method by this string, so renaming it breaks the call.
	        Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
		}
	    else
	    {
	        // If the video does not start, sound and input are restored immediately.
	        AndroidVideoPlayBackFinish(string.Empty);
	    }
    }
    private void PrepareAndroidVideoPlayBackFinish()
    {
            // Wraps the override so Invoke can call a method without parameters.
            AndroidVideoPlayBackFinish(string.Empty);
    }
    public override void AndroidVideoPlayBackFinish(string videoFileName)
    {
    
        //Включаем звуки
        PlayAudioSoundManager();
        // The file name is ignored; this only undoes what PlayVideoAndroid set.
        isCustomOperation = false;
        AllowClick.allowClick = true;
    }

    
    // ПУШКА
    public void ClickPushka()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation())
        {
            return;
        }
        
        // Если есть открытое окно -
        // закриваем его и выходим.
        if (CloseOpenedWindows())
        {
            return;
        }
        
        // Отображаем окно
        windowPushka.ShowWindow();
    }
    private void HideKniga()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation())
        {
            return;
        }
        windowPushka.HideWindow();
    }


    #endregion
    //------------------------------------------------------------------------
    
    
    
    
    #region Operations In window
    public void PoroxVPushke()
    {
        // Called from Scene3WindowPushka when powder is dropped; saved at once rather than only on
        // OnDestroy.
        isPoroxPresent = true;
        SaveSceneStates();
    }
    public void YadroVPushke()
    {
        // With this flag set, the next UpdateSceneObjectStates turns off pushkaCollider and
        // enables the spichka drop zone if the statue is intact.
        isYadroPresent = true;
        SaveSceneStates();
    }
    #endregion
}
