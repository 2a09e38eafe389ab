using UnityEngine;


/// <summary>
/// Scene 30. The fuse flag is saved here, and the lift is lit and the ww37 exit enabled only after
/// it is inserted. The angel is shown once.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class Scene30Manager : BaseSceneManager
{
    #region Image Link
    private bool isAngelShowed;
    public GameObject goTo37Collider;
    #endregion
	
	#region Window Object
	public Scene30WindowListok windowListok;
	public Scene30WindowLift windowLift;
    #endregion
    
    #region Variables Of Progress
    
    [HideInInspector]
    public bool isBatareaNameste;
    // Лифт
    public GameObject liftOsveshen;
    public GameObject liftCollider;
    #endregion
    //------------------------------------------------------------------------


    #region Scene Level Methods
    protected override void LoadSceneStates()
	{
        StateList sceneState = GSManager.Instance.GetSceneState(id);
	    LoadSceneStatesForMorf(sceneState);
		if (sceneState == null) {
			isBatareaNameste = false;
			// Fresh scene: no fuse, angel not yet shown.
			isAngelShowed = false;
		} else {
			bool _isBatareaNameste;
			if (sceneState.TryGetBoolValue("isBatareaNameste", out _isBatareaNameste)) {
				isBatareaNameste = _isBatareaNameste;
			} else {
				isBatareaNameste = false;
				print("isBatareaNameste state missing");
			}
            // --------------------------------------
			bool _isAngelShowed;
			if (sceneState.TryGetBoolValue("isAngelShowed", out _isAngelShowed)) {
				isAngelShowed = _isAngelShowed;
			} else {
				isAngelShowed = false;
				print("isAngelShowed state missing");
			}
		}
	}
	protected override void Start()
	{
		base.Start();
        // Устанавливаем новое сохранениею
        UpdateSceneObjectStates();
        
        SceneHideBlack();
 	}
    protected override void AfterSceneFadeBlack() 
    {
        base.AfterSceneFadeBlack();
        
        // The angel appears once per save, because ShowAngle sets the flag before spawning.
        if (!isAngelShowed) {
            ShowAngle();
        }
    }
	
    protected override void SaveSceneStates()
	{
		StateList sceneState = new StateList();
		sceneState.Add("isMorfTaken", isMorfTaken);
		sceneState.Add("isMorfVisible", isMorfVisible);
        
		sceneState.Add("isBatareaNameste", isBatareaNameste);
		sceneState.Add("isAngelShowed", isAngelShowed);

		GSManager.Instance.SetSceneState(id, sceneState);
	}
	public override void UpdateSceneObjectStates()
	{
        base.UpdateSceneObjectStates();
        // Устанавливаем новое сохранениею
        if (isBatareaNameste) {
            // Если батарея есть, оставляем один выход
            goTo37Collider.SetActive(true);
            liftOsveshen.SetActive(true);
            liftCollider.SetActive(false);
        } else {
            // Если батареики нет, можно выйти только наружу (есть выход в окно)
            goTo37Collider.SetActive(false);
            liftOsveshen.SetActive(false);
            liftCollider.SetActive(true);
        }
    }
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Обязательно перед уходом со сцены -
		// сохраняем состояние прогресса
		SaveSceneStates();
	}
	public override bool IsAllowOperation()
    {
        if (!base.IsAllowOperation()) {
            return false;
        }
        // Только позиции, связанные с данной сценой
        if (windowListok.isInProcess) {
            return false;
        }
        if (windowLift.isInProcess) {
            return false;
        }
		return true;
    }
	protected override bool IsThereOpenedWindows()
	{
		if (windowListok.isShow) {
			return true;
		}
		if (windowLift.isShow) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only the first open window is closed per call, the listok window before the lift window.
	/// </summary>
	public override bool CloseOpenedWindows()
	{
		// Есть открытое окно или несколько окон, которые можно закрыть
		if (windowListok.isShow) {
			HideListokWindow();
			return true;
		}
		if (windowLift.isShow) {
			HideLiftWindow();
			return true;
		}
		return false;
	}
    public override void ClickBackButton()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        // Переходим на предыдущую сцену
        SwitchToScene("ww29");
	} 
    public override void ClickBackground()
    {
        base.ClickBackground();
    }
    #endregion










    #region Click Object
	
	private void ShowAngle() {
		// Saved before spawning, so leaving during the appearance does not replay it.
		isAngelShowed = true;
		SaveSceneStates();
		
        // Held until the Angel component invokes its callback.
        isCustomOperation = true;
		// ===========================
		// если видим первый раз на карте - нам видно, да покажем его появление
		GameObject prefGameObject = Instantiate(Resources.Load("Angel/Angel"), new Vector3(0,0,-460), Quaternion.identity) as GameObject;
		
		prefGameObject.transform.SetAlpha(0f, true);
		Angel prefScript = (Angel) prefGameObject.GetComponent<Angel>();
		prefScript.callBack = AfterAngelShow;
		
	}
	private void AfterAngelShow() {
        isCustomOperation = false;
        // The refresh applies the fuse state once the angel is done.
        UpdateSceneObjectStates();
	}
    public void ClickGoTo37() {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        // Если есть открытое окно - закриваем его и выходим.
        if (CloseOpenedWindows()) {
            return;
        }
        SwitchToScene("ww37");
    }
    
    // ЛИСТОК NA СТОЛЕ
    public void ClickListokWindow()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        // Если есть открытое окно -
        // закриваем его и выходим.
        if (CloseOpenedWindows()) {
            return;
        }
        // Отображаем окно
        windowListok.ShowWindow();
    }
    private void HideListokWindow()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        windowListok.HideWindow();
    }
    // ЛИФТ
    public void ClickLiftWindow()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        // Если есть открытое окно -
        // закриваем его и выходим.
        if (CloseOpenedWindows()) {
            return;
        }
        // Отображаем окно
        windowLift.ShowWindow();
    }
    private void HideLiftWindow()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        windowLift.HideWindow();
    }

    #endregion
    //------------------------------------------------------------------------
    
    #region Operations In windows
    public void VstavilBatereika() {
        // Saved at once; the lift window redraws right after, which lights the lift.
        isBatareaNameste = true;
        SaveSceneStates();
    }
    #endregion
}
