using UnityEngine;




/// <summary>
/// Lift window. Inserting the fuse lights the lift, opens the ww37 map and closes the window after
/// one second.
/// </summary>
public class Scene30WindowLift : SceneWindow
{
    #region Connect With Scene
    public Scene30Manager sceneManager;
    #endregion
    //------------------------------------------
    
    #region Linked Image Object

    public GameObject backOsveshen;
    
    public AudioClip vstavlyaem_predohranitel;
    #endregion
    //------------------------------------------
    
    
 
    #region Methods Of MonoBehaviour (Start, Update)
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}
    #endregion
    
    
    
    
    
    #region Method SceneWindow

    // Открытие окна с плавным исчезанием задника
    public override bool ShowWindow()
	{
        // Проверяем возможность этого действия
        if (!sceneManager.IsAllowOperation()) {
            return false;
        }
        // Отображаем окно в соответсвии с состоянием
        DrawObjectByState();
		// Запускаем появление окна
        base.ShowWindow();
		
		return true;
	} 
	
    // Закрытие окна с плавным исчезанием задника
    public override bool HideWindow()
	{
        // Проверяем возможность этого действия
        if (!sceneManager.IsAllowOperation()) {
            return false;
        }
        // Закрываем окно плавным исчезанием
        base.HideWindow();
        // Если есть звук закрытия окна - запускаем его
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
            
		}
		return true;
	}
    // Отрисовка объекта по состоянию
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);

        // Переотображаем активные объекты сцены которые менялись вместе с открытием окон
        sceneManager.UpdateSceneObjectStates();
    }
    
    // after show window and after hide window call it
    public override void AfterFadeWindow(bool isFadeStartToEnd) {
        base.AfterFadeWindow(isFadeStartToEnd);
        if (isFadeStartToEnd){
        }else {
            target.gameObject.SetActive(false);
        }
    }
    public override bool DragPredmetAndRemove(string predmetName) {
        if (!sceneManager.IsAllowDragPredmet()) {
            return false;
        }
        // Other items return false and are not consumed.
        if (predmetName == "P_B30Predohranitel") {
			StartPredohranitelAnim();
            return true;
        }
        return false;
    }
    #endregion
    //------------------------------------------
    
    
    
    
    
    #region Method For Change and Load State
    #endregion
    //------------------------------------------
    
    
    
    
    #region Operations In window

	public void StartPredohranitelAnim() {
        // Held through the one-second pause and cleared in AfterWait.
        _otherProcesses = true;
        
        sceneManager.VstavilBatereika();
        
        // открытие новой карты
        sceneManager.hudManager.OpenMapLevel("ww37");
        
        // The redraw comes after saving, so the scene shows the lit lift and the ww37 exit.
        DrawObjectByState();
        backOsveshen.SetActive(true);
		
        audio.PlayOneShot(vstavlyaem_predohranitel);
        
        // Invoke finds AfterWait by name; renaming it leaves the window open and _otherProcesses
        // set.
        Invoke("AfterWait", 1f);
	}
    private void AfterWait() {
        _otherProcesses = false;
        HideWindow();
    }
        
    #endregion
}
