/*
 * Runs scene 32. It restores whether the key and belt are still lying there and whether the wall
 * has been broken, mirrors these flags onto scene objects, and saves them after each change and on
 * destroy. On the first visit an angel is spawned once the fade-in ends. Taking the key or the
 * belt clears its flag, saves, puts the item in the inventory and hides it. Clicking the wall
 * opens Scene32WindowStena while the wall is whole; that window calls StenaRazbit when the wall is
 * broken, and after that the same click leads to scene ww33.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene32Manager : BaseSceneManager {

    // был ли показан ангел
    private bool isAngelShowed = false;

    // присутствие ключа
    private bool isKluchPresent = false;
    // объект ключа
    public GameObject kluch;
    // зона активации ключа
    public GameObject kluchCollider;

    // присутствие ремня
    private bool isRemenPresent = false;
    // объект ремня
    public GameObject remen;
    // зона активации ремня
    public GameObject remenCollider;
    // окошко стены
    public Scene32WindowStena windowStena;

    // разбита стена на сцене
    [HideInInspector]
    public bool isStenaRazbita = false;
    // стена как на сцене после ангелочка
    public GameObject stenaPosleAngela;
    // разбитая стена
    public GameObject stenaRazbita;

    /// <summary>
    /// With no saved list, or for any missing key, the key and belt default to present and the wall
    /// and angel flags to false, so a fresh game starts with both items in place.
    /// </summary>
    protected override void LoadSceneStates()
	{
        StateList result = GSManager.Instance.GetSceneState(id);

        LoadSceneStatesForMorf(result);

		// если состояний нет - пытаемся сохранить по умолчанию
		if (result == null)
		{
            isKluchPresent = true;
            isRemenPresent = true;
            isStenaRazbita = false;
            isAngelShowed = false;
		}
		// тогда можно пытаться получить состояния
		else
		{
            if (result.TryGetBoolValue("isKluchPresent", out isKluchPresent) == false)
            {
                isKluchPresent = true;
                print("isKluchPresent state missing");
            }

            if (result.TryGetBoolValue("isRemenPresent", out isRemenPresent) == false)
            {
                isRemenPresent = true;
                print("isRemenPresent state missing");
            }

            if (result.TryGetBoolValue("isStenaRazbita", out isStenaRazbita) == false)
            {
                isStenaRazbita = false;
                print("isStenaRazbita state missing");
            }

            if (result.TryGetBoolValue("isAngelShowed", out isAngelShowed) == false)
            {
                isAngelShowed = false;
                print("isAngelShowed state missing");
            }
        }
    }

	// Use this for initialization
	protected override void Start () {
        base.Start();
        
        // выставляем состояния
        UpdateSceneObjectStates();

        SceneHideBlack();
	}

    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
        
        // Only the first completed fade-in spawns the angel, because ShowAngle sets and saves the
        // flag right away.
        if (isAngelShowed == false)
        {
            ShowAngle();
        }
    }

	// сохраняем состояния
	protected override void SaveSceneStates()
	{
		// Every flag that must persist is listed here, because the list is built anew on each
		// save.
		StateList result = new StateList();
		
        result.Add("isMorfTaken", isMorfTaken);
        result.Add("isMorfVisible", isMorfVisible);
        result.Add("isKluchPresent", isKluchPresent);
        result.Add("isRemenPresent", isRemenPresent);
        result.Add("isStenaRazbita", isStenaRazbita);
        result.Add("isAngelShowed", isAngelShowed);

		// вызываем метод установки
		GSManager.Instance.SetSceneState(id, result);
	}

    // обновление состояний объектов на сцене
    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();

        // Each item and its click zone are switched together, so a taken item can be neither seen
        // nor clicked.
        if (isKluchPresent)
        {
            kluch.gameObject.SetActive(true);
            kluchCollider.SetActive(true);
        }
        else
        {
            kluch.gameObject.SetActive(false);
            kluchCollider.SetActive(false);
        }

        if (isRemenPresent)
        {
            remen.gameObject.SetActive(true);
            remenCollider.SetActive(true);
        }
        else
        {
            remen.gameObject.SetActive(false);
            remenCollider.SetActive(false);
        }

        // The whole wall and the broken wall exclude each other.
        if (isStenaRazbita)
        {
            stenaPosleAngela.SetActive(false);
            stenaRazbita.SetActive(true);
        }
        else
        {
            stenaPosleAngela.SetActive(true);
            stenaRazbita.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        if (base.IsAllowOperation() == false)
            return false;

        // Input is also refused while the wall window is in transition.
        if (windowStena.isInProcess == true)
            return false;

        return true;
    }

    protected override bool IsThereOpenedWindows()
    {
        if (windowStena.isShow == true)
            return true;

        return false;
    }

    // закрыть все открытые окошки
    public override bool CloseOpenedWindows()
    {
        // Returning true lets click handlers treat the click as used up by closing the window.
        if (windowStena.isShow == true)
        {
            HideStenaWindow();
            return true;
        }

        return false;
    }

    #region НАЖАТИЕ НА КНОПКУ ВОЗВРАТА В КАРТУ ======================================================================

    /// <summary>
    /// Apart from the permission check, the back button does nothing in this scene.
    /// </summary>
    public override void ClickBackButton()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

    }

    #endregion

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    #region ПЕРЕТАСКИВАНИЕ ПРЕДМЕТА НА КАРТИНКУ С УДАЛЕНИЕМ ПРЕДМЕТА ================================================

    // реакция на перетаскивание предмета и удаление из инвентаря
    public override bool DragPredmetAndRemove(string name)
    {
        // The scene handles no item itself: drops are only gated by IsAllowDragPredmet and then
        // passed to the base handling; the hammer is handled by the wall window.
        if (IsAllowDragPredmet() == false)
            return false;

        return base.DragPredmetAndRemove(name);
    }

    #endregion
    
    #region РАБОТА С АНГЕЛОМ ===========================================================================================

    private void ShowAngle()
    {
        // The flag is set and saved before spawning, so the angel does not repeat after leaving
        // mid-animation.
        isAngelShowed = true;
        SaveSceneStates();

        isCustomOperation = true;


        // The prefab starts transparent; AfterAngelShow, handed to the Angel script as its
        // callback, clears isCustomOperation and refreshes the objects.
        GameObject angelInstance = Instantiate(Resources.Load("Angel/Angel"), new Vector3(0f, 0f, -460f), Quaternion.identity) as GameObject;
        angelInstance.transform.SetAlpha(0);

        Angel angelScript = angelInstance.GetComponent<Angel>();
        angelScript.callBack = AfterAngelShow;
    }

    void AfterAngelShow()
    {
        isCustomOperation = false;
        UpdateSceneObjectStates();
    }

    #endregion

    #region НАЖАТИЕ НА ЗОНУ ПЕРЕХОДА В ДРУГИЕ ЛОКАЦИИ ================================================================
    // нажатие на зону перехода в другие сцены
    public void ClickGoTo24()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

        if (CloseOpenedWindows())
            return;

        SwitchToScene("ww24");


    }

    #endregion

    #region РАБОТА С КЛЮЧОМ У ГСЧ ========================================================================

    // нажатие на ключик
    public void ClickKluch()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;



        if (CloseOpenedWindows())
            return;

        // The flag is cleared and saved before the item goes to the inventory, and the refresh
        // then hides the key and its click zone.
        isKluchPresent = false;
        SaveSceneStates();

        // кладем ключик в инвентарь
        hudManager.AddPredmet("P_B24Kluch", "obj32_key");
        
        UpdateSceneObjectStates();
    }

    #endregion

    #region РАБОТА С РЕМНЕМ У ГСЧ ========================================================================

    // нажатие на ремень, висящий в кабинете
    public void ClickRemen()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;



        if (CloseOpenedWindows())
            return;

        // Same order as for the key: clear, save, add the belt to the inventory, refresh.
        isRemenPresent = false;
        SaveSceneStates();

        // кладем ремень в инвентарь
        hudManager.AddPredmet("P_B25Remen", "obj32_remen");

        UpdateSceneObjectStates();
    }

    #endregion
	
    #region РАБОТА С ОКОШКОМ ============================================================================

    // нажатие на стену, открывающее окошко стены
    public void ClickStenaWindow()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;



        if (CloseOpenedWindows())
            return;


        // Once broken, the wall works as a passage to ww33 instead of opening the window.
        if (isStenaRazbita == true)
        {
            SwitchToScene("ww33", 150f, new Vector2(-20, -50f));
        }
        else
        {
            windowStena.ShowWindow();
        }
    }

    // скрыть окошко стены
    void HideStenaWindow()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

        windowStena.HideWindow();
    }

    #endregion

    // разбить стену на сцене
    public void StenaRazbit()
    {
        // Called by the wall window when the hammer is used. It only records and saves the flag;
        // the window's DrawObjectByState triggers the object refresh.
        isStenaRazbita = true;
        SaveSceneStates();
    }
}
