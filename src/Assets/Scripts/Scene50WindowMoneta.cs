/*
 * Shows the coin close-up for Scene50Manager. Each time it opens, it redraws from
 * sceneManager.isMonetaChuchelaPresent. Clicking the coin hands it to the manager and redraws the
 * window. Showing and hiding both return false, and do nothing, while the manager's
 * IsAllowOperation is false.
 */
using UnityEngine;

public class Scene50WindowMoneta : SceneWindow
{
 public Scene50Manager sceneManager;
 public GameObject moneta;
 public GameObject monetaBlik;
 public GameObject monetaCollider;
 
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
 /// The coin, its highlight and its collider are switched together, so a coin that has been taken
 /// can no longer be clicked.
 /// </summary>
 public override void DrawObjectByState()
 {
  // этот метод называем для того чтобы нарисовать окно в том состоянии, в котором было в последний раз когда было открыто
  target.gameObject.SetActive(true);
  back.SetActive(true);
  if (sceneManager.isMonetaChuchelaPresent)
  {
   moneta.SetActive(true);
   monetaCollider.SetActive(true);
   monetaBlik.SetActive(true);
  }
  else
  {
   moneta.SetActive(false);
   monetaBlik.SetActive(false);
   monetaCollider.SetActive(false);
  }
  sceneManager.UpdateSceneObjectStates();
 }




 /// <summary>
 /// After a fade-out (false), the target is turned off. After a fade-in, nothing extra happens.
 /// </summary>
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


 /// <summary>
 /// This window takes no dragged items and returns false in both branches.
 /// </summary>
 public override bool DragPredmetAndRemove(string predmetName)
 {
  if (!sceneManager.IsAllowDragPredmet())
   return false;
  
   return false;
 }


 #region методы по клику на объекты сцены



 /// <summary>
 /// Vziatmoneta clears and saves the flag first, so this redraw hides the coin.
 /// </summary>
 public void ClickMoneta()
 {
  sceneManager.Vziatmoneta();
  DrawObjectByState();
 }
 #endregion
}
