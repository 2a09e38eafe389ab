using UnityEngine;




/// <summary>
/// Table window. The crossbow pulls the table close and reveals the key; the key in the lock opens
/// the grate.
/// </summary>
public class Scene29WindowStol : SceneWindow
{
    #region Connect With Scene
    public Scene29Manager sceneManager;
    #endregion
    //------------------------------------------
    
    #region Linked Image Object
    
    public RotateMoveStepByStep stolDaleko;
    
    
    // Арбалет
    public GameObject arbaletDragHandler;
    public RotateMoveStepByStep arbalet;
    public AudioClip strelyaem_iz_arbaleta;
    
    // Тетива натянутая
    public RotateMoveStepByStep strelaNatianuta;
    // Стрела вистрелена в дерево
    public RotateMoveStepByStep strelaVistrelena;
    
    // Дерево стрела
    public RotateMoveStepByStep stolArbaletStrela;
    public RotateMoveStepByStep stolBlizkKluch;
    
    // Ключ лежит на столе
    public GameObject kluchNaStole;
    public GameObject kluchNaStoleCollider;
    // Ключ в замке
    public FrameAnimate keyNaZamke;
    public GameObject kluchNaZamkeDragHandler;
    
    
    public AudioClip vhod_v_vysokuyu_bashnyu;
    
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
        
        // Если стол рядом - положим на стол арбалет
        if (sceneManager.isStolBlizko) {
            
            // With the table near, the crossbow slot is hidden, and the key and its collider
            // follow isKeyNaStole.
            stolArbaletStrela.gameObject.SetActive(false);
            stolBlizkKluch.gameObject.SetActive(true);
            
            
            // Если ключ на столе - отобразим его
            if (sceneManager.isKeyNaStole) {
                kluchNaStole.SetActive(true);
                kluchNaStoleCollider.SetActive(true);
            } else {
                kluchNaStole.SetActive(false);
                kluchNaStoleCollider.SetActive(false);
            }
            
            arbaletDragHandler.SetActive(false);
        // Если стол далеко - показываем его    
        } else {
            stolDaleko.gameObject.SetActive(true);
            arbaletDragHandler.SetActive(true);
            
            stolBlizkKluch.gameObject.SetActive(false);
            
            kluchNaStoleCollider.SetActive(false);
            
            kluchNaZamkeDragHandler.SetActive(false);
        }
        
        kluchNaZamkeDragHandler.SetActive(true);
        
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
        if (predmetName == "P_B29Arbalet") {
			StartArbaletAnim();
            return true;
        }
        if (predmetName == "P_B29KluchOtBashni") {
            StartKluchAnim();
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

        
    // Первый шаг: Показать стол ближе
        public void StartArbaletAnim() {
            // Saved before the chain starts, so the table stays near if the scene is left
            // mid-animation.
            sceneManager.StolBlizok();
            
            arbalet.transform.SetAlpha(0f, true);
            arbalet.gameObject.SetActive(true);
            
            // Если есть функция обратного вызова - запишем ее
            arbalet.callBack = AfterArbaletAnim;
            // Анимация перетаскивания пальцем
            arbalet.StartCalculate();
            
            // Held through the whole chain (crossbow, arrow, table) until AfterStolKluchomAnim
            // clears it.
            _otherProcesses = true;
            
            audio.PlayOneShot(strelyaem_iz_arbaleta);
           
        }
        private void AfterArbaletAnim() {
            // The string animation runs alongside the arrow; only the arrow's callback continues
            // the chain.
            strelaNatianuta.StartCalculate();
            
            strelaVistrelena.transform.SetAlpha(0f, true);
            strelaVistrelena.gameObject.SetActive(true);
            
            // Если есть функция обратного вызова - запишем ее
            strelaVistrelena.callBack = AfterStrelaViztrelitAnim;
            // Анимация перетаскивания пальцем
            strelaVistrelena.StartCalculate();
        }
        private void AfterStrelaViztrelitAnim() {
            strelaNatianuta.gameObject.SetActive(false);
            stolArbaletStrela.gameObject.SetActive(true);
            
            stolArbaletStrela.StartCalculate();
            

            stolBlizkKluch.transform.SetAlpha(0f, true);
            stolBlizkKluch.gameObject.SetActive(true);
            
            // Если есть функция обратного вызова - запишем ее
            stolBlizkKluch.callBack = AfterStolKluchomAnim;
            // Анимация перетаскивания пальцем
            stolBlizkKluch.StartCalculate();
        }
        private void AfterStolKluchomAnim() {
            _otherProcesses = false;
            // The redraw shows the key and its collider now that the table is near.
            DrawObjectByState();
        }
    // Вытаскиваем ключ из стола
        public void ClickKeyNaStole() {
            // The key is saved and added to the inventory before the redraw hides it.
            sceneManager.VziataKluch();
            DrawObjectByState();
        }
        
        
    // Второй шаг: ключ в домике 
    // И после этого двери открываются
        private void StartKluchAnim() {
            _otherProcesses = true;
            
            // Grate state and the ww30 map are set before the animation, so they persist even if
            // it is cut short.
            sceneManager.ReshotkaOtkrit();
            
            // открытие новой карты
            sceneManager.hudManager.OpenMapLevel("ww30");
            
            keyNaZamke.gameObject.SetActive(true);
            keyNaZamke.callBack = AfterKeyNaZamkeAnim;
            // FrameAnimate is started with StartAnimate, unlike the step animations.
            keyNaZamke.StartAnimate();
            
            
            audio.PlayOneShot(vhod_v_vysokuyu_bashnyu);
        }
        private void AfterKeyNaZamkeAnim() {
            _otherProcesses = false;
            
            // isReshotkaOtkrit is already set, and the scene's fade callback checks it to animate
            // the grate.
            HideWindow();
        }
        
        
        
    #endregion
}
