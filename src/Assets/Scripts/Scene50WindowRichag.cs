/*
 * Lever window and final puzzle step. Dropping "P_B50RichagKrest" marks the lever as present in
 * Scene50Manager and plays the insert animation. Clicking the lever then hides the right lever,
 * shows the left lever, spins the wheel and calls FinishTheGame. _otherProcesses is true during
 * each of these animation chains.
 */
using UnityEngine;

public class Scene50WindowRichag : SceneWindow
{
 public Scene50Manager sceneManager;

 /// <summary>
 /// richagPravi is used for inserting the lever; richagPraviHide and richagLevi are used for
 /// turning it.
 /// </summary>
 public RotateMoveStepByStep richagLevi;
 public RotateMoveStepByStep richagPravi;
 public RotateMoveStepByStep richagPraviHide;
 public GameObject richagDragHandler;
 public GameObject richagCollider;
 public AudioClip vstavlyaem_rychag_5;
 public AudioClip provorachivaem_rychag_5;

 
 public GameObject kaleso1Frame;
 public GameObject kalesoLastFrame;
 public FrameAnimate kaleso;

 // Use this for initialization
 protected override void Start()
 {
  base.Start();
 }

 protected override void Update()
 {
  base.Update();
 }

 public override bool ShowWindow()
 {
  if (!sceneManager.IsAllowOperation())
   return false;
  DrawObjectByState();
  base.ShowWindow();
  return true;
 }

 public override bool HideWindow()
 {
  if (!sceneManager.IsAllowOperation())
   return false;
  base.HideWindow();
  if (zakrytieOknaAudio)
   audio.PlayOneShot(zakrytieOknaAudio);
  return true;
 }

 /// <summary>
 /// kaleso1Frame is always turned on here. With the lever present, the drop target is hidden and
 /// the lever collider is shown, so the next click turns the lever. Without the lever, only the
 /// drop target is turned on.
 /// </summary>
 public override void DrawObjectByState()
 {
  // этот метод называем для того чтобы нарисовать окно в том состоянии, в котором было в последний раз когда было открыто
  target.gameObject.SetActive(true);
  back.SetActive(true);
  kaleso1Frame.SetActive(true);
  if (sceneManager.isRichagPresent)
  {
   richagDragHandler.SetActive(false);
   richagCollider.SetActive(true);
   richagPravi.gameObject.SetActive(true);
  }
  else
  {
   richagDragHandler.SetActive(true);
  }
  sceneManager.UpdateSceneObjectStates();
 }




 public override void AfterFadeWindow(bool isFadeStartToEnd)
 {
  base.AfterFadeWindow(isFadeStartToEnd);
  if (isFadeStartToEnd)
  {
  }
  else
  {
   target.gameObject.SetActive(false);
  }
 }


 public override bool DragPredmetAndRemove(string predmetName)
 {
  if (!sceneManager.IsAllowDragPredmet())
   return false;
  // Only this item name is accepted; any other dragged item returns false.
  if (predmetName == "P_B50RichagKrest")
  {
   StartUstanovitRichagAnim();
   return true;
  }
   return false;
 }

 private void StartUstanovitRichagAnim()
 {
  _otherProcesses = true;
  // The lever state is saved before the animation starts, so it stays placed even if the window is
  // left early.
  sceneManager.RichagNameste();
  audio.PlayOneShot(vstavlyaem_rychag_5);
  // The lever starts at zero alpha before it is activated and animated.
  SetValueRecursively.SetAlpha(richagPravi.transform,0);
  richagPravi.gameObject.SetActive(true);
  richagPravi.callBack = AfterRichagAnim;
  richagPravi.StartCalculate();
 }

 /// <summary>
 /// The redraw now finds isRichagPresent true, hides the drop target and shows the clickable lever.
 /// </summary>
 void AfterRichagAnim()
 {
  _otherProcesses = false;
  DrawObjectByState();
 }
 #region методы по клику на объекты сцены



 public void ClickRichag()
 {
  // Both animations start at the same time. Only richagLevi gets a callBack, so the chain
  // continues from where richagLevi ends.
  _otherProcesses = true;
  audio.PlayOneShot(provorachivaem_rychag_5);
  richagPraviHide.gameObject.SetActive(true);
  richagPraviHide.StartCalculate();
  
  SetValueRecursively.SetAlpha(richagLevi.transform,0);
  richagLevi.gameObject.SetActive(true);
  richagLevi.callBack = AfterRichagLeviAnim;
  richagLevi.StartCalculate();
 }

 void AfterRichagLeviAnim()
 {
  kaleso.gameObject.SetActive(true);
  kaleso.callBack = AfterKalesoAnim;
  kaleso.StartAnimate();
 }

 /// <summary>
 /// The last wheel frame is shown before the manager clears all states and starts the final video.
 /// </summary>
 void AfterKalesoAnim()
 {
  _otherProcesses = false;
  kalesoLastFrame.SetActive(true);
  sceneManager.FinishTheGame();
 }
 #endregion
}
