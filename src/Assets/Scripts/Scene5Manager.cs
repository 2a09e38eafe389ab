/*
 * Runs the scene with the karona, the door, the zapiska window and the HOG entry. Four flags are
 * saved here, along with the base morf state. isHogActive is read from GSManager on every load but
 * is not saved here. UpdateSceneObjectStates turns each flag into an object and collider pair. On
 * an entry where the zapiska is not yet present, a video may play; it makes the zapiska present,
 * saves and adds a journal page. Clicks either switch scenes or open windowZapiska, and state is
 * also saved when the scene is destroyed.
 */
using UnityEngine;

/// <summary>
/// управляем одной сценой
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Scene5Manager : BaseSceneManager
{
 #region состояние объектов

 /// <summary>
 /// Saved under the key "_isKaronaPresent", which includes the underscore. It defaults to true.
 /// </summary>
 private bool _isKaronaPresent;

 public GameObject karona;
 public GameObject karonaBlik;
 
 /// <summary>
 /// Nothing in this class sets this flag to true; it is only loaded. Scene5_1Manager calls
 /// GSManager.Instance.SetScene5DverOtkrito once all four statue pieces are placed.
 /// </summary>
 private bool isDverOtkrito;
 public GameObject dverCollider;
 public GameObject dverOtkrito;
 public GameObject vxodCollider;
 
 public GameObject hOGCollider;

 public GameObject hogParticles;
 private bool isHogActive;

 private bool isZapiskaPresent;
 public GameObject zapiskaWindowCollider;
 public GameObject zapiska;
 
 public Scene5WindowZapiska windowZapiska;

 /// <summary>
 /// Public so Scene5WindowZapiska can read it and set it to false before calling VziatUdochka.
 /// </summary>
 [HideInInspector]
 public bool
  isUdochkaPresent = true;
 #endregion

 #region инициализация сцены
 protected override void LoadSceneStates()
 {
  StateList states = GSManager.Instance.GetSceneState(id);
  // Morf state is loaded before the null check, so it is handled the same way whether or not this
  // scene's own keys exist.
  LoadSceneStatesForMorf(states);
  if (states == null)
  {
   // если записи в хранилище состояний нет то выставляем значения по умолчанию
   _isKaronaPresent = true;
   isDverOtkrito = false;
   isZapiskaPresent = false;
   isUdochkaPresent = true;
  }
  else
  {
   if (!states.TryGetBoolValue("_isKaronaPresent", out _isKaronaPresent))
   {
    _isKaronaPresent = true;
    print("_isKaronaPresent state missing");
   }
   if (!states.TryGetBoolValue("isDverOtkrito", out isDverOtkrito))
   {
    isDverOtkrito = false;
    print("isDverOtkrito state missing");
   }
   if (!states.TryGetBoolValue("isZapiskaPresent", out isZapiskaPresent))
   {
    isZapiskaPresent = false;
    print("isZapiskaPresent state missing");
   }
   if (!states.TryGetBoolValue("isUdochkaPresent", out isUdochkaPresent))
   {
    isUdochkaPresent = true;
    print("isUdochkaPresent state missing");
   }
  }
  // This value comes from GSManager on every load instead of from this scene's saved list, so the
  // HOG entry follows the current game progress.
  isHogActive = GSManager.Instance.GetHOGHaseActiveCase(5);
 }
 
 protected override void Start()
 {
  base.Start();
  UpdateSceneObjectStates();

  // Example: on the first visit, isZapiskaPresent is false. If GetScene6Runa3InPresent returns
  // true, PlayVideoAndroid sets the flag to true and saves it, so the next visit takes the else
  // branch and only hides the black screen.
  if (!isZapiskaPresent)
  {
   // если первый раз входит в сцен то возможно нужно показать ролик
   bool val = GSManager.Instance.GetScene6Runa3InPresent();
   if (val)
    PlayVideoAndroid();
   else
    SceneHideBlack(); //можно просто скрыть черный экран 
  }
  else
   SceneHideBlack(); //можно просто скрыть черный экран 
 }
 #endregion

 #region работой с видео роликом

 private void PlayVideoAndroid()
 {
  // State is changed and saved before the video plays, so the video plays at most once even if the
  // game is left during playback.
  isZapiskaPresent = true;
  SaveSceneStates();
  hudManager.AddJournalPage(22, false);
  UpdateSceneObjectStates();
  
  // выключаем звуки
  StopAudioSoundManager();
  isCustomOperation = true;
  // запрещаем нажимать экран
  AllowClick.allowClick = false;
  // запускаем ролик
  if (VideoPlayer.PlayVideo("feedback_04.mp4"))
  {
   // Invoke finds PrepareAndroidVideoPlayBackFinish by its name string, so the two must stay in
   // sync.
   Invoke("PrepareAndroidVideoPlayBackFinish",Constants.VIDEO_TIME_FOR_BLACK);
  }
  else
  {
   PrepareAndroidVideoPlayBackFinish();
  }
 }

 private void PrepareAndroidVideoPlayBackFinish()
 {
  AndroidVideoPlayBackFinish(string.Empty);
 }

 /// <summary>
 /// Unlike the final video in scene 50, this stays in the scene. SceneHideBlack is never called on
 /// the video path, so the fader is set hidden directly and AfterSceneFadeBlack is called by hand.
 /// </summary>
 public override void AndroidVideoPlayBackFinish(string videoFileName)
 {
  SceneFaderBlack.Instance.SetHideState();
  // событие после того, как черный экран скрылся
  AfterSceneFadeBlack();
  
  PlayAudioSoundManager();
  isCustomOperation = false;
  AllowClick.allowClick = true;
 } 
 #endregion
 #region базовые функции сцены

 /// <summary>
 /// isMorfTaken and isMorfVisible are saved together with this scene's flags, so
 /// LoadSceneStatesForMorf reads them from the same list.
 /// </summary>
 protected override void SaveSceneStates()
 {
  StateList states = new StateList();
  states.Add("isMorfTaken", isMorfTaken);
  states.Add("isMorfVisible", isMorfVisible);
  states.Add("_isKaronaPresent", _isKaronaPresent);
  states.Add("isDverOtkrito", isDverOtkrito);
  states.Add("isZapiskaPresent", isZapiskaPresent);
  states.Add("isUdochkaPresent", isUdochkaPresent);
  GSManager.Instance.SetSceneState(id, states);
 }

 
 public override void UpdateSceneObjectStates()
 {
  base.UpdateSceneObjectStates();
  if (_isKaronaPresent)
  {
   karona.SetActive(true);
   karonaBlik.SetActive(true);
  }
  else
  {
   karona.SetActive(false);
   karonaBlik.SetActive(false);
  }
  // Closed door: dverCollider is active. Open door: dverCollider is off, and vxodCollider with the
  // open door sprite is on, which leads to "ww6".
  if (isDverOtkrito)
  {
   dverCollider.SetActive(false);
   vxodCollider.SetActive(true);
   dverOtkrito.SetActive(true);
  }
  else
  {
   dverCollider.SetActive(true);
   vxodCollider.SetActive(false);
   dverOtkrito.SetActive(false);
  }
  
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

  if (isZapiskaPresent)
  {
   zapiskaWindowCollider.SetActive(true);
   zapiska.SetActive(true);
  }
  else
  {
   zapiskaWindowCollider.SetActive(false);
   zapiska.SetActive(false);
  }

  
  // Called after all objects are set, so it sees the current visibility.
  bleskManager.CheckForActivate();
 }

 protected override void OnDestroy()
 {
  base.OnDestroy();
  // сохраняем состояния сцены. возможно, что мы сохраняем состояние, 
  // когда еще не закончили все анимации
  SaveSceneStates();
 }
 #endregion
 #region методы для клика по объекту

 public override bool IsAllowOperation()
 {
  if (!base.IsAllowOperation())
   return false;
  // если запущены какие то анимации
  if (windowZapiska.isInProcess)
   return false;
  return true;
 }

 protected override bool IsThereOpenedWindows()
 {
  if (windowZapiska.isShow)
   return true;
  return false;
 }

 public override bool CloseOpenedWindows()
 {
  if (windowZapiska.isShow)
  {
   HideZapiskaWindow();
   return true;
  }
  return false;
 }

 public override void ClickBackButton()
 {
  if (!IsAllowOperation())
   return;
  SwitchToScene("ww3_1");
 }

 public override void ClickBackground()
 {
  if (!IsAllowOperation())
   return;
  // A background click closes any open window and hides the hint; it is not consumed the way
  // object clicks are.
  CloseOpenedWindows();
  hint.HideAnimated();
 }

 public void ClickKarona()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  // Clicking the karona here does not pick it up; it goes to scene "ww5_2".
  SwitchToScene("ww5_2");
 }

 public void ClickDver()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  
  SwitchToScene("ww5_1");
 }

 public void ClickVoitiCherezDver()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  
  SwitchToScene("ww6");
 }


 public void ClickHOG()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;

  SwitchToScene("HOG5");
 }

 public void ClickOnZapiska()
 {
  if (!IsAllowOperation())
   return;
  if (CloseOpenedWindows())
   return;
  windowZapiska.ShowWindow();
  // Journal page 16 is added each time the window opens.
  hudManager.AddJournalPage(16, true);
 }

 public void HideZapiskaWindow()
 {
  windowZapiska.HideWindow();
 }

 /// <summary>
 /// The caller, Scene5WindowZapiska.ClickUdochka, has already set isUdochkaPresent to false, so the
 /// saved list stores the rod as taken before the item is added.
 /// </summary>
 public void VziatUdochka()
 {
  SaveSceneStates();
  hudManager.AddPredmet("P_B7Udochka", "obj5_udochka");
 }
 #endregion
}
