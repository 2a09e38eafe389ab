/*
 * Zapiska close-up window for Scene5Manager. It shows the fishing rod while
 * sceneManager.isUdochkaPresent is true and lets the player take it. A paper view opens through
 * bumaga. After a fade-in, it shows the hint "scene5_openangelwindow". Showing and hiding return
 * false, and do nothing, while the manager's IsAllowOperation is false.
 */
using UnityEngine;

public class Scene5WindowZapiska : SceneWindow
{
 public Scene5Manager sceneManager;
 public GameObject udochkaCollider;

 public GameObject udochka;
 public GameObject udochkaBlik;

 public Bumaga bumaga;
 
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
 /// The rod, its highlight and its collider are switched together, so a rod that has been taken
 /// cannot be clicked again.
 /// </summary>
 public override void DrawObjectByState()
 {
  // этот метод называем для того чтобы нарисовать окно в том состоянии, в котором было в последний раз когда было открыто
  target.gameObject.SetActive(true);
  back.SetActive(true);
  if (sceneManager.isUdochkaPresent)
  {
   udochka.SetActive(true);
   udochkaBlik.SetActive(true);
   udochkaCollider.SetActive(true);
  }
  else
  {
   udochka.SetActive(false);
   udochkaBlik.SetActive(false);
   udochkaCollider.SetActive(false);
  }
  sceneManager.UpdateSceneObjectStates();
 }




 public override void AfterFadeWindow(bool isFadeStartToEnd)
 {
  base.AfterFadeWindow(isFadeStartToEnd);
  if (isFadeStartToEnd)
  {
   // The hint is shown only after the fade-in has finished. After a fade-out, the target is turned
   // off.
   sceneManager.ShowHintAlways("scene5_openangelwindow");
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



 public void ClickUdochka()
 {
  // The flag must be cleared before VziatUdochka, because that method saves the state right away.
  sceneManager.isUdochkaPresent = false;
  sceneManager.VziatUdochka();
  DrawObjectByState();
 }



 /// <summary>
 /// Gated by IsAllowOperation, unlike ClickUdochka. It activates bumaga before calling ShowFade.
 /// </summary>
 public void ClickZapiska()
 {
  if (!sceneManager.IsAllowOperation())
   return;
  bumaga.gameObject.SetActive(true);
  bumaga.ShowFade();
 }
 #endregion
}
