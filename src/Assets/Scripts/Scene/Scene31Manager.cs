/*
 * Runs scene 31. It restores saved flags for the ladder, the curtain and the angel, and shows or
 * hides scene objects to match them. It saves the flags when the angel or ladder step starts and
 * again on destroy. On the first visit an angel is spawned once the fade-in ends. Dropping the
 * ladder item plays the ladder animation and unlocks the way upstairs, and clicking the curtain
 * plays its animation and then turns on the hidden-object zone. Every Click handler here except
 * ClickBackground checks IsAllowOperation first; most also close an open note window instead of
 * acting.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene31Manager : BaseSceneManager {

    // был ли показан ангел
    private bool isAngelShowed = false;
    // появилась ли лестница
    private bool isLesnicaPresent = false;

    // перетаскивание лестницы
    public GameObject lesnicaDragHandler;
    // объекты для лестницы
    public RotateMoveStepByStep lesnica;
    public AudioClip stavim_stremyanku;

    // собран ли занавес
    private bool isZanavesSobran = false;
    // анимация собирания занавеса
    public RotateMoveStepByStep zanavesSobran;
    // опущенный занавес
    public RotateMoveStepByStep zanavesOpushen;
    // зона нажатия на опущенный занавес
    public GameObject zanavesCollider;
    public AudioClip otodvigaem_shtoru;

    // зона активации ХОГ
    public GameObject hOGCollider;
    // партиклы ради которых включается ХОГ
    public GameObject hogParticles;
    // включен ли ХОГ
    private bool isHogActive = false;

    // ссылка на коротенький листок окошко
    public Scene31WindowListok windowListok;

	/// <summary>
	/// Reads the saved list for this scene id. A missing list, or any missing key, falls back to
	/// false for the ladder, curtain and angel flags, and each missing key prints a console note.
	/// The same list, possibly null, is first passed to LoadSceneStatesForMorf.
	/// </summary>
	protected override void LoadSceneStates()
	{
        StateList result = GSManager.Instance.GetSceneState(id);

        LoadSceneStatesForMorf(result);

		// если состояний нет - пытаемся сохранить по умолчанию
		if (result == null)
		{
            isLesnicaPresent = false;
            isZanavesSobran = false;
            isAngelShowed = false;
		}
		// тогда можно пытаться получить состояния
		else
		{
            if (result.TryGetBoolValue("isLesnicaPresent", out isLesnicaPresent) == false)
            {
                isLesnicaPresent = false;
                print("isLesnicaPresent state missing");
            }

            if (result.TryGetBoolValue("isZanavesSobran", out isZanavesSobran) == false)
            {
                isZanavesSobran = false;
                print("isZanavesSobran state missing");
            }

            if (result.TryGetBoolValue("isAngelShowed", out isAngelShowed) == false)
            {
                isAngelShowed = false;
                print("isAngelShowed state missing");
            }
        }

        // The hidden-object flag is not in the saved list; it is queried from GSManager for case
        // 11 on every load.
        isHogActive = GSManager.Instance.GetHOGHaseActiveCase(11);
    }

	// Use this for initialization
	protected override void Start () {
        // Object visibility is applied from the loaded flags before SceneHideBlack is called.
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

        // Journal page 52 is added on every fade-in, not just the first.
        hudManager.AddJournalPage(52, true);
    }

	// сохраняем состояния
	protected override void SaveSceneStates()
	{
		// The list is built anew on each save, so every flag that must persist has to be added
		// here; isHogActive is not stored in it.
		StateList result = new StateList();
		
        result.Add("isMorfTaken", isMorfTaken);
        result.Add("isMorfVisible", isMorfVisible);
        result.Add("isLesnicaPresent", isLesnicaPresent);
        result.Add("isZanavesSobran", isZanavesSobran);
        result.Add("isAngelShowed", isAngelShowed);

		// вызываем метод установки
		GSManager.Instance.SetSceneState(id, result);
	}

    // обновление состояний объектов на сцене
    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();

        // The ladder and its drag handler exclude each other: exactly one of them is active.
        if (isLesnicaPresent)
        {
            lesnica.gameObject.SetActive(true);
            lesnicaDragHandler.SetActive(false);
        }
        else
        {
            lesnica.gameObject.SetActive(false);
            lesnicaDragHandler.SetActive(true);
        }

        // The gathered and lowered curtain also exclude each other, and the click zone exists only
        // while the curtain is lowered.
        if (isZanavesSobran)
        {
            zanavesSobran.gameObject.SetActive(true);
            zanavesOpushen.gameObject.SetActive(false);
            zanavesCollider.SetActive(false);
        }
        else
        {
            zanavesSobran.gameObject.SetActive(false);
            zanavesOpushen.gameObject.SetActive(true);
            zanavesCollider.SetActive(true);
        }

        // The HOG zone and its particles follow isHogActive, which is set on load or after the
        // curtain animation.
        if (isHogActive)
        {
            hOGCollider.SetActive(true);
            hogParticles.SetActive(true);
        }
        else
        {
            hOGCollider.SetActive(false);
            hogParticles.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        // Saving here is what stores changes not saved earlier, such as the curtain flag set in
        // ClickZanaves.
        base.OnDestroy();

        SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        if (base.IsAllowOperation() == false)
            return false;
        
        // While the note window is in transition, every handler that checks this returns without
        // acting.
        if (windowListok.isInProcess == true)
            return false;

        return true;
    }

    protected override bool IsThereOpenedWindows()
    {
        if (windowListok.isShow == true)
            return true;

        return false;
    }

    // закрыть все открытые окошки
    public override bool CloseOpenedWindows()
    {
        // Returning true tells the caller the click was spent on closing the window, so it skips
        // its own action.
        if (windowListok.isShow == true)
        {
            HideListokWindow();
            return true;
        }

        return false;
    }

    #region НАЖАТИЕ НА КНОПКУ ВОЗВРАТА В КАРТУ ======================================================================

    /// <summary>
    /// Leads back to scene ww25 without first closing an open window.
    /// </summary>
    public override void ClickBackButton()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;
        
        // переходим на сцену
        SwitchToScene("ww25");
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
        if (IsAllowDragPredmet() == false)
            return false;

        // Only the ladder item is consumed here and returns true; any other name goes to the base
        // handling.
        switch (name)
        {
            case "P_B31Stremyanka":
                {
                    StartLesnicaAnim();
                    return true;
                }
        }

        return base.DragPredmetAndRemove(name);
    }

    #endregion
    
    #region НАЖАТИЕ НА ЗОНУ ПЕРЕХОДА В ДРУГИЕ ЛОКАЦИИ ================================================================

    // нажатие на зону перехода в другие сцены
    public void ClickGoTo34()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

        if (CloseOpenedWindows())
            return;

        SwitchToScene("ww34", 150f, new Vector2(150f, 0));
    }

    #endregion

    #region ПОЯВЛЕНИЕ АНГЕЛА ============================================================================================

    private void ShowAngle()
    {
        // The flag is saved before the angel exists, so leaving during the animation does not
        // replay it on the next visit.
        isAngelShowed = true;
        SaveSceneStates();

        // isCustomOperation stays set until the angel calls AfterAngelShow.
        isCustomOperation = true;
        hudManager.AddJournalPage(62, true);


        // The prefab is loaded from Resources and starts fully transparent; the Angel script gets
        // AfterAngelShow as its callback.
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

    #region РАБОТА С ЗОНОЙ ПЕРЕХОДА НА ВЕРХНИЙ ЭТАЖ ================================================================

    // нажатие на зону перехода в другие сцены
    public void ClickGoTo36()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

        if (CloseOpenedWindows())
            return;


        // Going upstairs needs the placed ladder; without it, a hint is shown instead.
        if (isLesnicaPresent)
            SwitchToScene("ww36", 200f, new Vector2(0f, 150f));
        else
            ShowHintCloseWindow("scene31_stupenka");

    }

    #endregion

    #region РАБОТА С ЛЕСТНИЦЕЙ ===========================================================================================

    // начинаем анимацию установки лестницы
    public void StartLesnicaAnim()
    {
        // The flag is raised and saved, and map level ww36 opened, before the animation runs, so
        // the result survives leaving mid-animation.
        isCustomOperation = true;

        isLesnicaPresent = true;
        // сохраняем состояния
        SaveSceneStates();

        hudManager.OpenMapLevel("ww36");

        // The ladder starts transparent and is activated before StartCalculate. AfterLesnicaAnim
        // then clears isCustomOperation, and UpdateSceneObjectStates hides the drag handler
        // because isLesnicaPresent is already true.
        lesnica.transform.SetAlpha(0);
        lesnica.gameObject.SetActive(true);

        lesnica.callBack = AfterLesnicaAnim;
        lesnica.StartCalculate();

        audio.PlayOneShot(stavim_stremyanku);
    }

    void AfterLesnicaAnim()
    {
        isCustomOperation = false;
        UpdateSceneObjectStates();
    }

    #endregion

    #region РАБОТА С ЗАНАВЕСОМ ================================================================================================

    // клик на занавес
    public void ClickZanaves()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

        if (CloseOpenedWindows())
            return;


        // Unlike the ladder, this flag is not saved here; it is stored on the next
        // SaveSceneStates, at the latest in OnDestroy.
        isZanavesSobran = true;
        isCustomOperation = true;

        // The click zone is turned off at once, so the curtain cannot be clicked again while it
        // animates.
        zanavesCollider.SetActive(false);


        zanavesSobran.transform.SetAlpha(0);
        zanavesSobran.gameObject.SetActive(true);

        // Both curtain objects animate together, but only the gathered one has a completion
        // callback.
        zanavesSobran.callBack = AfterZanavesSobranAnim;
        zanavesSobran.StartCalculate();
        zanavesOpushen.StartCalculate();

        audio.PlayOneShot(otodvigaem_shtoru);
    }

    void AfterZanavesSobranAnim()
    {
        // Completion records HOG case 11 as active in GSManager and in the local flag. The refresh
        // then shows the HOG click zone and particles before input is released.
        GSManager.Instance.SetHOGCaseActive(11,2);
        isHogActive = true;
        UpdateSceneObjectStates();

        isCustomOperation = false;
    }

    // клик на ХОГ
    public void ClickHOG()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

        // There is no window check here: the HOG zone goes straight to scene HOG11.
        SwitchToScene("HOG11");
    }

    #endregion

    #region РАБОТА С ОКОШКОМ ============================================================================

    // нажатие на листок, открывающий окошко
    public void ClickListokWindow()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;


        
        // A click while the note is already open closes it instead of opening it again.
        if (CloseOpenedWindows())
            return;

        windowListok.ShowWindow();
    }

    // скрыть окошко
    void HideListokWindow()
    {
        // если работа менеджера запрещена - уходим
        if (IsAllowOperation() == false)
            return;

        // Called only from CloseOpenedWindows; the window's HideWindow repeats the same permission
        // check.
        windowListok.HideWindow();
    }

    #endregion

}
