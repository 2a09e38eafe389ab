/*
 * Statue puzzle with four slots, each filled by dropping one of the items "P_B5-1ChastStat1" to
 * "P_B5-1ChastStat4". Each placement hides that slot's drop target, sets and saves its flag, shows
 * the piece, and checks whether all four slots are filled. When they are, it opens the
 * "ww6"/"ww6_1" map levels and marks the scene 5 door open through GSManager. It then plays the
 * blik animation four times, plays the statue rotation, and returns to "ww5".
 */
using UnityEngine;

/// <summary>
/// управляем одной сценой
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Scene5_1Manager : BaseSceneManager
{
 #region состояние объектов
 /// <summary>
 /// Drop targets, active only while their slot is empty. UpdateSceneObjectStates always sets each
 /// one opposite to its piece.
 /// </summary>
 public GameObject karonaHandler;
 public GameObject mechHandler;
 public GameObject derjavaHandler;
 public GameObject ojerelieHandler;

 public GameObject karona;
 public GameObject mech;
 public GameObject derjava;
 public GameObject ojerelie;

 /// <summary>
 /// Overlay objects that are activated at zero alpha when a piece is placed. This class does not
 /// start their StartCalculate.
 /// </summary>
 public RotateMoveStepByStep karonaOver;
 public RotateMoveStepByStep mechOver;
 public RotateMoveStepByStep derjavaOver;
 public RotateMoveStepByStep ojerelieOver;
 public AudioClip vstavlyaem_chto_to;
 public BlikAnimate blikAnim;
 private bool isKaronaPresent;
 private bool isMechPresent;
 private bool isDerjavaPresent;
 /// <summary>
 /// Tracks the ojerelie slot and is saved under the key "isKulonPresent".
 /// </summary>
 private bool isKulonPresent;
 public AudioClip otkryvayutsya_vorota;
 public FrameAnimate rotateAnim;
 public GameObject statuja;
 public GameObject rotatedStauja;
 #endregion

 #region инициализация сцены
 /// <summary>
 /// A missing state list or a missing key means that slot is empty.
 /// </summary>
 protected override void LoadSceneStates()
 {
  StateList states = GSManager.Instance.GetSceneState(id);
  if (states == null)
  {
   // если записи в хранилище состояний нет то выставляем значения по умолчанию
   isDerjavaPresent = false;
   isKulonPresent = false;
   isKaronaPresent = false;
   isMechPresent =false;

  }
  else
  {
   if (!states.TryGetBoolValue("isDerjavaPresent", out isDerjavaPresent))
   {
    isDerjavaPresent = false;
    print("isDerjavaPresent state missing");
   }
   if (!states.TryGetBoolValue("isKulonPresent", out isKulonPresent))
   {
    isKulonPresent = false;
    print("isKulonPresent state missing");
   }
   if (!states.TryGetBoolValue("isKaronaPresent", out isKaronaPresent))
   {
    isKaronaPresent = false;
    print("isKaronaPresent state missing");
   }
   if (!states.TryGetBoolValue("isMechPresent", out isMechPresent))
   {
    isMechPresent = false;
    print("isMechPresent state missing");
   }
  }
 }
 
 protected override void Start()
 {
  base.Start();
  UpdateSceneObjectStates();
  SceneHideBlack(); //можно просто скрыть черный экран 
 }

 protected override void AfterSceneFadeBlack()
 {
  base.AfterSceneFadeBlack();
  // The completion check also runs on every entry. If all four flags were already saved as true,
  // the whole opening sequence plays again on this visit.
  ProveritPsePredmetiNaMestax();
 }
 #endregion

 #region базовые функции сцены

 /// <summary>
 /// All four keys match the names LoadSceneStates reads; if one is renamed on only one side, that
 /// slot counts as empty again.
 /// </summary>
 protected override void SaveSceneStates()
 {
  StateList states = new StateList();
  states.Add("isDerjavaPresent", isDerjavaPresent);
  states.Add("isKulonPresent", isKulonPresent);
  states.Add("isKaronaPresent", isKaronaPresent);
  states.Add("isMechPresent", isMechPresent);
  GSManager.Instance.SetSceneState(id, states);
 }
 
 public override void UpdateSceneObjectStates()
 {
  if(isKaronaPresent)
  {
   karona.SetActive(true);
   karonaHandler.SetActive(false);
  }
  else
  {
   karona.SetActive(false);
   karonaHandler.SetActive(true);
  }
  if(isMechPresent)
  {
   mech.SetActive(true);
   mechHandler.SetActive(false);
  }
  else
  {
   mech.SetActive(false);
   mechHandler.SetActive(true);
  }
  if(isDerjavaPresent)
  {
   derjava.SetActive(true);
   derjavaHandler.SetActive(false);
  }
  else
  {
   derjava.SetActive(false);
   derjavaHandler.SetActive(true);
  }
  if(isKulonPresent)
  {
   ojerelie.SetActive(true);
   ojerelieHandler.SetActive(false);
  }
  else
  {
   ojerelie.SetActive(false);
   ojerelieHandler.SetActive(true);
  }

 }

 /// <summary>
 /// Saves again on exit, in addition to the save made at each placement.
 /// </summary>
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
  return true;
 }

 protected override bool IsThereOpenedWindows()
 {
  return false;
 }

 public override bool CloseOpenedWindows()
 {
  return false;
 }

 public override void ClickBackButton()
 {
  if (!IsAllowOperation())
   return;
  SwitchToScene("ww5");
 }

 public override void ClickBackground()
 {
  if (!IsAllowOperation())
   return;
  CloseOpenedWindows();
  hint.HideAnimated();
 }

 public override void ClickMorf()
 {
  if (!IsAllowOperation())
   return;
 }

 /// <summary>
 /// Each item name maps to exactly one slot, and any other name returns false. The same item
 /// dropped a second time runs its slot's steps again.
 /// </summary>
 public override bool DragPredmetAndRemove(string name)
 {
  if (!IsAllowDragPredmet())
   return false;
  if (name == "P_B5-1ChastStat1")
  {
   StartAnimateKarona();
   return true;
  }
  else if (name == "P_B5-1ChastStat2")
  {
   StartAnimateMech();
   return true;
  }
  else if (name == "P_B5-1ChastStat3")
  {
   StartAnimateDerjava();
   return true;
  }
  else if (name == "P_B5-1ChastStat4")
  {
   StartAnimateOjerelie();
   return true;
  }
  return false;
 }

 void StartAnimateKarona()
 {
  karonaHandler.SetActive(false);
  // The flag is set and saved before ProveritPsePredmetiNaMestax runs, so the last piece placed
  // counts toward the check. Example: three slots are full and "P_B5-1ChastStat1" is dropped;
  // isKaronaPresent becomes true, all four flags are true, and the sequence starts.
  isKaronaPresent = true;
  SaveSceneStates();
  karona.SetActive(true);
  SetValueRecursively.SetAlpha(karonaOver.transform,0);
  karonaOver.gameObject.SetActive(true);
  ProveritPsePredmetiNaMestax();
  audio.PlayOneShot(vstavlyaem_chto_to);
 }

 void StartAnimateMech()
 {
  mechHandler.SetActive(false);
  isMechPresent = true;
  SaveSceneStates();
  mech.SetActive(true);
  SetValueRecursively.SetAlpha(mechOver.transform,0);
  mechOver.gameObject.SetActive(true);
  ProveritPsePredmetiNaMestax();
  audio.PlayOneShot(vstavlyaem_chto_to);
 }

 void StartAnimateDerjava()
 {
  derjavaHandler.SetActive(false);
  isDerjavaPresent = true;
  SaveSceneStates();
  derjava.SetActive(true);
  SetValueRecursively.SetAlpha(derjavaOver.transform,0);
  derjavaOver.gameObject.SetActive(true);
  ProveritPsePredmetiNaMestax();
  audio.PlayOneShot(vstavlyaem_chto_to);
 }

 void StartAnimateOjerelie()
 {
  ojerelieHandler.SetActive(false);
  isKulonPresent = true;
  SaveSceneStates();
  ojerelie.SetActive(true);
  SetValueRecursively.SetAlpha(ojerelieOver.transform,0);
  ojerelieOver.gameObject.SetActive(true);
  ProveritPsePredmetiNaMestax();
  audio.PlayOneShot(vstavlyaem_chto_to);
 }

 /// <summary>
 /// isCustomOperation is set to true here and is not cleared in this class before the scene switch
 /// at the end of the chain.
 /// </summary>
 private void ProveritPsePredmetiNaMestax()
 {
  if (isKaronaPresent && isMechPresent && isDerjavaPresent && isKulonPresent)
  {
   hudManager.OpenMapLevel(new string[] {"ww6", "ww6_1"});
   GSManager.Instance.SetScene5DverOtkrito();
   blikAnim.callBack = After1BlikAnim;
   blikAnim.StartAnimate();
   isCustomOperation = true;
   audio.PlayOneShot(otkryvayutsya_vorota);
  }
 }

 /// <summary>
 /// Each of the first three callbacks flips isBlikForward and starts the animation again, so it
 /// plays four times in all before the rotation.
 /// </summary>
 void After1BlikAnim()
 {
  blikAnim.isBlikForward = false;
  blikAnim.callBack = After2BlikAnim;
  blikAnim.StartAnimate();
 }

 void After2BlikAnim()
 {
  blikAnim.isBlikForward = true;
  blikAnim.callBack = After3BlikAnim;
  blikAnim.StartAnimate();
 }

 void After3BlikAnim()
 {
  blikAnim.isBlikForward = false;
  blikAnim.callBack = After4BlikAnim;
  blikAnim.StartAnimate();
 }

 void After4BlikAnim()
 {
  rotateAnim.gameObject.SetActive(true);
  rotateAnim.callBack = AfterRotateAnim;
  rotateAnim.StartAnimate();
  // The still statue and all four pieces are hidden as the rotation starts, so only the rotating
  // frames are visible.
  statuja.SetActive(false);
  karona.SetActive(false);
  mech.SetActive(false);
  derjava.SetActive(false);
  ojerelie.SetActive(false);
 }

 void AfterRotateAnim()
 {
  // rotatedStauja is shown just before the switch back to "ww5".
  rotatedStauja.SetActive(true);
  SwitchToScene("ww5");
 }
 #endregion
}
