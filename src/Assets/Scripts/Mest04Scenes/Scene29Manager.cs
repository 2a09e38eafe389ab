/*
 * Runs a scene where dropping P_B29Topor chops the boards, and Scene29WindowStol leads on to the
 * key and the grate (reshotka). Four flags (isDoskiNaReshotke, isReshotkaOtkrit, isStolBlizko,
 * isKeyNaStole) are loaded from this scene's StateList. Each is saved on change and on destroy,
 * and UpdateSceneObjectStates maps them onto active objects. The window changes them through
 * StolBlizok, VziataKluch and ReshotkaOtkrit, and once the grate is open, clicking the table goes
 * straight to ww30.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]




public class Scene29Manager : BaseSceneManager
{
	#region Window Object
	public Scene29WindowStol windowStol;
    #endregion

    #region Image Link
    private bool isDoskiNaReshotke;
    public GameObject toporDragHandler;
    public RotateMoveStepByStep topor;
    public AudioClip toporom_rubaem_doski;
    public GameObject doskiNaReshotke;
    public GameObject kusokRazreza;
    public GameObject razrez1;
    public GameObject razrez2;
    public RotateMoveStepByStep doskiNaReshotkeSOskolkami;
    public RotateMoveStepByStep doskiNaPoly;
    public GameObject stol_toGo30_Collider;
    
    [HideInInspector]
    public bool isReshotkaOtkrit;
    public RotateMoveStepByStep reshotkaOpen;
    public RotateMoveStepByStep reshotkaClose;
    
    /// <summary>
    /// Read by Scene29WindowStol.DrawObjectByState to choose the far or near table layout.
    /// </summary>
    [HideInInspector]
    public bool isStolBlizko;
    public GameObject stolDaleko;
    public GameObject stolBlizko;
    public GameObject kluchNaStole;
    /// <summary>
    /// The initial true is overwritten by LoadSceneStates, which also defaults it to true.
    /// </summary>
    [HideInInspector]
    public bool isKeyNaStole = true;
    #endregion
//------------------------------------------------------------------------



    #region Scene Level Methods
    protected override void LoadSceneStates()
	{
        // Loaded by scene id; null gives the starting layout: boards on, grate closed, table far,
        // key on table.
        StateList sceneState = GSManager.Instance.GetSceneState(id);
	    LoadSceneStatesForMorf(sceneState);
		if (sceneState == null) {
			isDoskiNaReshotke = true;
			isReshotkaOtkrit = false;
			isStolBlizko = false;
			isKeyNaStole = true;
		} else {
			bool _isDoskiNaReshotke;
			// Each missing key falls back to the same default as the null case and is printed.
			if (sceneState.TryGetBoolValue("isDoskiNaReshotke", out _isDoskiNaReshotke)) {
				isDoskiNaReshotke = _isDoskiNaReshotke;
			} else {
				isDoskiNaReshotke = true;
				print("isDoskiNaReshotke state missing");
			}
			// ----------------------------------
			bool _isReshotkaOtkrit;
			if (sceneState.TryGetBoolValue("isReshotkaOtkrit", out _isReshotkaOtkrit)) {
				isReshotkaOtkrit = _isReshotkaOtkrit;
			} else {
				isReshotkaOtkrit = false;
				print("isReshotkaOtkrit state missing");
			}
			// ----------------------------------
			bool _isStolBlizko;
			if (sceneState.TryGetBoolValue("isStolBlizko", out _isStolBlizko)) {
				isStolBlizko = _isStolBlizko;
			} else {
				isStolBlizko = false;
				print("isStolBlizko state missing");
			}
			// ----------------------------------
			bool _isKeyNaStole;
			if (sceneState.TryGetBoolValue("isKeyNaStole", out _isKeyNaStole)) {
				isKeyNaStole = _isKeyNaStole;
			} else {
				isKeyNaStole = true;
				print("isKeyNaStole state missing");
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
	protected override void SaveSceneStates()
	{
		// A new list replaces the stored one with the two morf keys and the four scene flags.
		StateList sceneState = new StateList();
		sceneState.Add("isMorfTaken", isMorfTaken);
		sceneState.Add("isMorfVisible", isMorfVisible);
        
		sceneState.Add("isDoskiNaReshotke", isDoskiNaReshotke);
		sceneState.Add("isReshotkaOtkrit", isReshotkaOtkrit);
		sceneState.Add("isStolBlizko", isStolBlizko);
		sceneState.Add("isKeyNaStole", isKeyNaStole);

		GSManager.Instance.SetSceneState(id, sceneState);
	}
	public override void UpdateSceneObjectStates()
	{
        base.UpdateSceneObjectStates();
        // Устанавливаем новое сохранениею
        razrez1.SetActive(false);
        razrez2.SetActive(false);
        topor.gameObject.SetActive(false);
        
        if (isDoskiNaReshotke) {
            doskiNaPoly.gameObject.SetActive(false);
            // While the boards remain, the axe drop zone is live and stol_toGo30_Collider is off;
            // after chopping the reverse holds.
            doskiNaReshotke.SetActive(true);
            
            kusokRazreza.SetActive(true);
            kusokRazreza.SetActive(true);
            
            toporDragHandler.SetActive(true);
            stol_toGo30_Collider.SetActive(false);
        } else  {
            doskiNaPoly.gameObject.SetActive(true);
            doskiNaReshotke.SetActive(false);
            
            kusokRazreza.SetActive(false);
            kusokRazreza.SetActive(false);
            
            toporDragHandler.SetActive(false);
            stol_toGo30_Collider.SetActive(true);
        }
        // ======================================================
        if (isReshotkaOtkrit) {
            // Exactly one of the open and closed grate objects is active.
            reshotkaOpen.gameObject.SetActive(true);
            reshotkaClose.gameObject.SetActive(false);
        } else {
            reshotkaOpen.gameObject.SetActive(false);
            reshotkaClose.gameObject.SetActive(true);
        }
        // ======================================================
        if (isStolBlizko) {
            // A near table shows kluchNaStole per isKeyNaStole; a far table hides it whatever that
            // flag says, e.g. isStolBlizko false with isKeyNaStole true still hides it.
            stolDaleko.SetActive(false);
            stolBlizko.SetActive(true);
            if (isKeyNaStole) {
                kluchNaStole.SetActive(true);
            } else  {
                kluchNaStole.SetActive(false);
            }
        } else  {
            stolDaleko.SetActive(true);
            stolBlizko.SetActive(false);
            
            kluchNaStole.SetActive(false);
        }
    }
	protected override void OnDestroy()
	{
		// Saving on teardown keeps the latest flags when the scene is left.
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
        if (windowStol.isInProcess) {
            // A fade of the table window blocks every action that checks this, including hiding
            // it.
            return false;
        }
		return true;
    }
	protected override bool IsThereOpenedWindows()
	{
		if (windowStol.isShow) {
			return true;
		}
		return false;
	}
	public override bool CloseOpenedWindows()
	{
		// Есть открытое окно или несколько окон, которые можно закрыть
		if (windowStol.isShow) {
			// Returns true even if HideStolWindow declines, so the click is treated as used.
			HideStolWindow();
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
        SwitchToScene("ww28");
	} 
    public override void ClickBackground()
    {
        // No scene-specific background handling; the base class decides.
        base.ClickBackground();
    }
	public override bool DragPredmetAndRemove(string name)
    {
        if (!IsAllowDragPredmet()) {
            return false;
        }
		// Only P_B29Topor is handled here; other names go to the base class and its answer is
		// returned.
		if (name == "P_B29Topor") {
			StartToporAnim();
			return true;
		}
		return base.DragPredmetAndRemove(name);
	}
    #endregion
    //------------------------------------------------------------------------




    #region Click Object
    public void ClickStolWindow() {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        if (CloseOpenedWindows()) {
            return;
        }
        if (isReshotkaOtkrit) {
            // Once the grate is open, the table leads to ww30 instead of opening the window.
            SwitchToScene("ww30");
        } else {
            // The fade callback is set on each opening so AfterStolWindowFade runs when this
            // window's fade ends.
            windowStol.callBackAfterFadeAnimated = AfterStolWindowFade;
            windowStol.ShowWindow();
        }
    }
    private void HideStolWindow()
    {
        // Проверяем возможность этого действия
        if (!IsAllowOperation()) {
            return;
        }
        windowStol.HideWindow();
    }
    private void AfterStolWindowFade(bool fadeOut) {
        // Acts only for false, the value for which the window's AfterFadeWindow deactivates its
        // target, and only if the grate was opened while the window was up.
        if (!fadeOut) {
            if (isReshotkaOtkrit) { 
                // reshotkaClose animates while reshotkaOpen starts fully transparent, is activated
                // and animated; its end calls AfterRoshotkaCloseAnim.
                reshotkaClose.StartCalculate();
                reshotkaOpen.transform.SetAlpha(0f, true);
                reshotkaOpen.gameObject.SetActive(true);
                
                reshotkaOpen.callBack = AfterRoshotkaCloseAnim;
                reshotkaOpen.StartCalculate();
            }
        }
    }
    private void AfterRoshotkaCloseAnim() {
        // The refresh sets the final open-grate objects once the animation ends.
        UpdateSceneObjectStates();
    }
    public void StolBlizok() {
        // Called from the window's crossbow step; saved at once so the near table persists.
        isStolBlizko = true;
        SaveSceneStates();
    }
    public void VziataKluch() {
        isKeyNaStole = false;
        SaveSceneStates();
        // The item given here is the one Scene29WindowStol accepts to open the grate.
        hudManager.AddPredmet("P_B29KluchOtBashni", "obj29_key");
    }
    private void StartToporAnim() {
        // Запускаем перетаскивание топора
        isCustomOperation = true;
        // The flag is cleared and saved before the animation runs, and isCustomOperation stays
        // true until AfterDoskiNaPolyAnim.
        isDoskiNaReshotke = false;
        SaveSceneStates();
        toporDragHandler.SetActive(false);
        // The axe starts transparent and is made active before StartCalculate.
        topor.transform.SetAlpha(0f, true);
        topor.gameObject.SetActive(true);
        
        // Step callbacks swap the cut images: at step 3 kusokRazreza gives way to razrez1, at step
        // 6 razrez1 gives way to razrez2.
        topor.SetStepCallBack(3, ShowRazrez1);
        topor.SetStepCallBack(6, ShowRazrez2);
        
        topor.callBack = AfterToporAnim;
        topor.StartCalculate();

        audio.PlayOneShot(toporom_rubaem_doski);

    }
    public void ShowRazrez1() {
            kusokRazreza.SetActive(false);
            razrez1.SetActive(true);
            razrez2.SetActive(false);
    }
    public void ShowRazrez2() {
            kusokRazreza.SetActive(false);
            razrez1.SetActive(false);
            razrez2.SetActive(true);
    }
    private void AfterToporAnim() {
            // Second stage: the boards-with-shards animation plays while doskiNaPoly fades in from
            // zero alpha; only doskiNaPoly's end continues the chain.
            doskiNaReshotkeSOskolkami.gameObject.SetActive(true);
            doskiNaReshotkeSOskolkami.StartCalculate();
            doskiNaPoly.transform.SetAlpha(0f, true);
            doskiNaPoly.gameObject.SetActive(true);
            doskiNaPoly.callBack = AfterDoskiNaPolyAnim;
            doskiNaPoly.StartCalculate();
        }
	private void AfterDoskiNaPolyAnim() {
        // Clears the flag set in StartToporAnim; the refresh then hides the axe and cut images and
        // shows the isDoskiNaReshotke false layout.
        isCustomOperation = false;
        UpdateSceneObjectStates();
 }
    public void ReshotkaOtkrit() {
        // Called from the window's key step; the grate objects change later, in
        // AfterStolWindowFade.
        isReshotkaOtkrit = true;
        SaveSceneStates();
    }
    #endregion
}
