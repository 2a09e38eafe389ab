/*
 * Runs the bell-tower scene that ends the game, keeping three saved flags: whether the coin can
 * still fall, whether the coin is still in the coin window, and whether the lever has been placed.
 * Every click handler follows the same order: first the IsAllowOperation gate, then
 * CloseOpenedWindows, where closing a window uses up the click. Clicking the ropes drops the coin
 * once, through a two-stage animation chain that sets isCustomOperation while it runs. The two
 * window classes call back into this manager to take the coin, place the lever and finish the
 * game, which clears all player states, plays a video and returns to "MainMenu".
 */
using UnityEngine;

/// <summary>
/// управляем одной сценой
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Scene50Manager : BaseSceneManager
{
 #region состояние объектов
 
 /// <summary>
 /// колокол
 /// </summary>
 public RopePhysic[] ropes;
 public AudioClip klikaem_po_kolokolu;
 /// <summary>
 /// First stage of the coin drop. Its callBack is set to AfterMoneta1Anim each time StartMonetaAnim
 /// runs, and that method then starts monetaAnim.
 /// </summary>
 public RotateMoveStepByStep moneta1Frame;


 /// <summary>
 /// монетка
 /// </summary>
 public FrameAnimate monetaAnim;
 public AudioClip vypadaet_monetka;
 /// <summary>
 /// ворона
 /// </summary>
 public FrameAnimate voronaNameste;
 /// <summary>
 /// voronaLitit takes the place of voronaNameste when the bird is clicked. Neither object, nor
 /// voronaCollider, is among the keys that SaveSceneStates writes.
 /// </summary>
 public FrameAnimate voronaLitit;
 public GameObject voronaCollider;
 public AudioClip klik_po_ptice;
 /// <summary>
 /// окно с монетой
 /// </summary>
 public Scene50WindowMoneta windowMoneta;
 /// <summary>
 /// окно с рычагом
 /// </summary>
 public Scene50WindowRichag windowRichag;
 /// <summary>
 /// Written by RichagNameste and read by Scene50WindowRichag.DrawObjectByState.
 /// UpdateSceneObjectStates maps it to richagRight.
 /// </summary>
 [HideInInspector]
 public bool isRichagPresent;
 public GameObject richagRight;
 /// <summary>
 /// Stays true until the first rope click, so the coin drop can happen only once for a saved game.
 /// </summary>
 private bool isMonetaPresent = true;
 /// <summary>
 /// Read by Scene50WindowMoneta to decide whether the coin is drawn, and set to false by
 /// Vziatmoneta.
 /// </summary>
 [HideInInspector]
 public bool isMonetaChuchelaPresent = true;


 #endregion

 #region инициализация сцены
 /// <summary>
 /// A null StateList means this scene has never been saved, so every flag gets its default.
 /// Otherwise each key is read on its own, and a missing key falls back to the same default and is
 /// printed. The defaults are: both coin flags true and the lever flag false.
 /// </summary>
 protected override void LoadSceneStates()
 {
  StateList states = GSManager.Instance.GetSceneState(id);
  if (states == null)
  {
   // если записи в хранилище состояний нет то выставляем значения по умолчанию
   isMonetaChuchelaPresent = true;
   isMonetaPresent = true;
   isRichagPresent = false;
  }
  else
  {
   if (!states.TryGetBoolValue("isMonetaChuchelaPresent", out isMonetaChuchelaPresent))
   {
    isMonetaChuchelaPresent = true;
    print("isMonetaChuchelaPresent state missing");
   }
   if (!states.TryGetBoolValue("isMonetaPresent", out isMonetaPresent))
   {
    isMonetaPresent = true;
    print("isMonetaPresent state missing");
   }
   if (!states.TryGetBoolValue("isRichagPresent", out isRichagPresent))
   {
    isRichagPresent = false;
    print("isRichagPresent state missing");
   }
  }
 }
 
 protected override void Start()
 {
  base.Start();
  // Runs after base.Start, so richagRight already matches isRichagPresent before the black screen
  // is hidden.
  UpdateSceneObjectStates();
  SceneHideBlack(); //можно просто скрыть черный экран 
 }

 protected override void AfterSceneFadeBlack()
 {
  base.AfterSceneFadeBlack();
  hudManager.AddJournalPage(85, true);
 }
 #endregion

 #region базовые функции сцены

 /// <summary>
 /// Builds a new list with the same three key names that LoadSceneStates reads. If a key is renamed
 /// on only one side, the value is lost and falls back to its default when loaded.
 /// </summary>
 protected override void SaveSceneStates()
 {
  StateList states = new StateList();
  states.Add("isMonetaChuchelaPresent", isMonetaChuchelaPresent);
  states.Add("isMonetaPresent", isMonetaPresent);
  states.Add("isRichagPresent", isRichagPresent);
  GSManager.Instance.SetSceneState(id, states);
 }
 
 /// <summary>
 /// richagRight is the only scene object here driven by saved state. The coin and bird objects are
 /// switched by their animation callbacks.
 /// </summary>
 public override void UpdateSceneObjectStates()
 {
  if (isRichagPresent)
  {
   richagRight.SetActive(true);
  }
  else
  {
   richagRight.SetActive(false);
  }
 }

 protected override void OnDestroy()
 {
  base.OnDestroy();
 }
 #endregion

 #region методы для клика по объекту

 /// <summary>
 /// Besides the base checks, this blocks every click while either window is in the middle of
 /// showing or hiding, which both windows report through isInProcess.
 /// </summary>
 public override bool IsAllowOperation()
 {
  if (!base.IsAllowOperation())
   return false;
  // если запущены какие то анимации
  if (windowMoneta.isInProcess)
   return false;
  if (windowRichag.isInProcess)
   return false;
  return true;
 }

 protected override bool IsThereOpenedWindows()
 {
  if (windowMoneta.isShow)
   return true;
  if (windowRichag.isShow)
   return true;
  return false;
 }

 /// <summary>
 /// Closes at most one window per call, checking the coin window first. Returning true tells the
 /// click handlers that the click was spent on closing.
 /// </summary>
 public override bool CloseOpenedWindows()
 {
  if (windowMoneta.isShow)
  {
   HideMonetaWindow();
   return true;
  }
  if (windowRichag.isShow)
  {
   HideRichagWindow();
   return true;
  }
  return false;
 }

 public override void ClickBackButton()
 {
  if (!IsAllowOperation())
   return;
 }

 public override void ClickBackground()
 {
  base.ClickBackground();
 }

 public override void ClickMorf()
 {
  if (!IsAllowOperation())
   return;
 }

 #region колокол
 public void ClickRope()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  // Every rope is stopped and started again, so a rope that is still swinging restarts its
  // animation from the beginning.
  audio.PlayOneShot(klikaem_po_kolokolu);
  foreach (RopePhysic rope in ropes)
  {
   rope.StopAnimate();
   rope.StartAnimate();
  }
  
  // The flag is cleared and saved before the animation starts. If the scene is left mid-drop, the
  // coin does not fall again.
  if (isMonetaPresent)
  {
   isMonetaPresent = false;
   SaveSceneStates();
   GSManager.Instance.SetHOGCaseActive(49, 2);
   StartMonetaAnim();
  }
 }

 /// <summary>
 /// isCustomOperation stays true through the whole chain: moneta1Frame.StartCalculate, then
 /// AfterMoneta1Anim, then monetaAnim.StartAnimate, then AfterMonetaAnim, which clears it.
 /// </summary>
 private void StartMonetaAnim()
 {
  isCustomOperation = true;
  audio.PlayOneShot(vypadaet_monetka);
  monetaAnim.gameObject.SetActive(true);
  moneta1Frame.gameObject.SetActive(true);
  moneta1Frame.callBack = AfterMoneta1Anim;
  moneta1Frame.StartCalculate();

 }

 private void AfterMoneta1Anim()
 {
  moneta1Frame.gameObject.SetActive(false);
  monetaAnim.gameObject.SetActive(true);
  monetaAnim.callBack = AfterMonetaAnim;
  monetaAnim.StartAnimate();
 }

 private void AfterMonetaAnim()
 {
  isCustomOperation = false;
  monetaAnim.gameObject.SetActive(false);
 }

 public void ClickGoTo49()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  // Leaves for scene "ww49" only if no window was open; otherwise the click just closes that
  // window.
  SwitchToScene("ww49");
 }

 public void ClickVorona()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  isCustomOperation = true;
  // The collider is turned off first, so the bird cannot be clicked again while it flies.
  // isCustomOperation is held until AfterVoronaLitit.
  voronaCollider.SetActive(false);
  audio.PlayOneShot(klik_po_ptice);
  voronaNameste.gameObject.SetActive(false);
  voronaLitit.gameObject.SetActive(true);
  
  voronaLitit.callBack = AfterVoronaLitit;
  voronaLitit.StartAnimate();
 }

 private void AfterVoronaLitit()
 {
  voronaLitit.gameObject.SetActive(false);
  isCustomOperation = false;
 }

 public void ClickMonetaWindow()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  windowMoneta.ShowWindow();
 }

 void HideMonetaWindow()
 {
  if (!IsAllowOperation())
   return;
  windowMoneta.HideWindow();
 }

 /// <summary>
 /// Called from Scene50WindowMoneta.ClickMoneta. The flag is cleared and saved before the item
 /// "P_B46Moneta9" is added to the HUD, and the window redraws afterwards.
 /// </summary>
 public void Vziatmoneta()
 {
  isMonetaChuchelaPresent = false;
  SaveSceneStates();
  hudManager.AddPredmet("P_B46Moneta9", "obj50_moneta");
 }
 #endregion

 #region рычаг
 public void ClickRichagWindow()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  windowRichag.ShowWindow();
 }

 void HideRichagWindow()
 {
  if (!IsAllowOperation())
   return;
  windowRichag.HideWindow();
 }

 /// <summary>
 /// Called by Scene50WindowRichag when "P_B50RichagKrest" is dropped. The state is saved at once,
 /// before the insert animation plays.
 /// </summary>
 public void RichagNameste()
 {
  isRichagPresent = true;
  SaveSceneStates();
 }

 /// <summary>
 /// Called when the wheel animation in the lever window ends. All player states are cleared before
 /// the video starts, so nothing from this playthrough remains stored when the scene switches to
 /// "MainMenu".
 /// </summary>
 public void FinishTheGame()
 {
  BFG.logGameCompleted();
  print("play video CE_Rolik_02");
  GSManager.Instance.ClearPlayerAllStates();
  hudManager.GameComplete();
  PlayVideoAndroid();
 }
 #endregion

 #region работой с видео роликом

 /// <summary>
 /// Sound, input and custom operations are turned off for the video. If PlayVideo returns true, the
 /// finish step is scheduled after Constants.VIDEO_TIME_FOR_BLACK seconds through Invoke, which
 /// finds the method by its name string. If it returns false, the finish step runs at once.
 /// </summary>
 private void PlayVideoAndroid()
 {
  // выключаем звуки
  StopAudioSoundManager();
  isCustomOperation = true;
  // запрещаем нажимать экран
  AllowClick.allowClick = false;
  // запускаем ролик
  if (VideoPlayer.PlayVideo("CE_Rolik_02.mp4"))
  {
   Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
  }
  else
  {
   PrepareAndroidVideoPlayBackFinish();
  }
 }

 /// <summary>
 /// Needed because Invoke can only call methods without parameters, so this passes an empty file
 /// name on to AndroidVideoPlayBackFinish.
 /// </summary>
 private void PrepareAndroidVideoPlayBackFinish()
 {
  AndroidVideoPlayBackFinish(string.Empty);
 }

 /// <summary>
 /// Turns sound and input back on, then always leaves for "MainMenu". The file name argument is not
 /// used.
 /// </summary>
 public override void AndroidVideoPlayBackFinish(string videoFileName)
 {
  PlayAudioSoundManager();
  isCustomOperation = false;
  AllowClick.allowClick = true;
  
  SwitchToScene("MainMenu");

 } 
 #endregion
 #endregion
}
