using UnityEngine;


/// <summary>
/// Cannon window. Powder must be dragged in first, then the ball, and each step saves through the
/// scene manager.
/// </summary>
public class Scene3WindowPushka : SceneWindow
{
    #region Connect With Scene
    public Scene3Manager sceneManager;
    #endregion
    //------------------------------------------
    
    #region Linked Image Object
    public GameObject poroxDragHandler;
    public GameObject yadroDragHandler;
    public AudioClip zasypaem_poroh_v_pushku;
    public RotateMoveStepByStep poroxAnim;
    
    public AudioClip brosaem_yadro_v_pushku;
    public RotateMoveStepByStep yadroAnim;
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
            // Refused while the scene is busy; nothing is drawn and false is returned.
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
        // Handlers follow state. With no powder, only the powder slot shows. With powder but no
        // ball, only the ball slot shows. With both loaded, neither shows.
        target.gameObject.SetActive(true);
        back.SetActive(true);
        
        // Если пушка без пороха - нужно показать поле для пороха
        if (sceneManager.isPoroxPresent) 
        {
            poroxDragHandler.SetActive(false);
            
            if (!sceneManager.isYadroPresent)
            {
                yadroDragHandler.SetActive(true);
            }
            else
            {
                yadroDragHandler.SetActive(false);
            }
        }
        else
        {
            poroxDragHandler.SetActive(true);
            yadroDragHandler.SetActive(false);
        }
        
        // Переотображаем активные объекты сцены которые менялись вместе с открытием окон
        sceneManager.UpdateSceneObjectStates();
    }
    
    // after show window and after hide window call it
    public override void AfterFadeWindow(bool isFadeStartToEnd) 
    {
        base.AfterFadeWindow(isFadeStartToEnd);
        
        if (isFadeStartToEnd)
        {
            
        }
        else 
        {
            // The target is turned off only once the closing fade has finished.
            target.gameObject.SetActive(false);
        }
    }
    
    // Перетаскивание предметов
    public override bool DragPredmetAndRemove(string predmetName) 
    {
        if (!sceneManager.IsAllowDragPredmet()) 
        {
            return false;
        }
        // Items other than the two below return false and are not consumed.
        if (predmetName == "P_B3MeshochekSporohom") 
        {
			StartPoroxAnim();
            
            return true;
        }
        if (predmetName == "P_B3Yadro") 
        {
			StartYadroAnim();
            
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

        // Порох
        private void StartPoroxAnim()
        {
			// State is saved before the animation, so leaving mid-animation keeps the powder
			// loaded.
			sceneManager.PoroxVPushke();
            // Запускаем
			poroxAnim.gameObject.SetActive(true);
            poroxAnim.callBack = AfterPoroxAnim;
            poroxAnim.StartCalculate();
            
            audio.PlayOneShot(zasypaem_poroh_v_pushku);
        }
		private void AfterPoroxAnim() 
        {
			poroxAnim.gameObject.SetActive(false);
            // The redraw brings up the ball slot now that powder is in.
            DrawObjectByState();
        }
        
        
        
		// Ядро
        private void StartYadroAnim()
        {
			sceneManager.YadroVPushke();
            // Запускаем
			yadroAnim.gameObject.SetActive(true);
            yadroAnim.callBack = AfterYadroAnim;
            yadroAnim.StartCalculate();
            
            audio.PlayOneShot(brosaem_yadro_v_pushku);
        }
		private void AfterYadroAnim() 
        {
            // Redraw, then close; the window has nothing left to do once the ball is in.
            DrawObjectByState();
            HideWindow();
        }
    #endregion
}
