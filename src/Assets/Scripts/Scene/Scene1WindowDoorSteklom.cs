/*
 * Window for the glass door in Scene1Manager's scene. Dropping P_B02Kamen opens ww2 and MG1 on the
 * map, marks the glass broken through the manager, and chains two animations: kamen first, then
 * all oskolki together. Only the first shard's callback redraws and closes the window. At rest,
 * DrawObjectByState shows intact or broken glass from isStekloRazbita and keeps kamen and the
 * shards hidden.
 */
using UnityEngine;

public class Scene1WindowDoorSteklom : SceneWindow
{
	public Scene1Manager sceneManager;
	public GameObject kamen;
	public GameObject[] oskolki;
	public GameObject razbitoeSteklo;
	public GameObject razbitoeStekloCenter;
	public GameObject rezervnoeSteklo;
	
	public AudioClip razbivaem_steklo;

   // Use this for initialization
   protected override void Start ()
   {
		base.Start ();
   }
   
   // Update is called once per frame
   protected override void Update ()
   {
		base.Update ();
   }
   
   public override bool ShowWindow()
   {
   	if(!sceneManager.IsAllowOperation())
			return false;
		
		DrawObjectByState();

		base.ShowWindow();
		return true;
   }
   
   public override bool HideWindow()
	{
		if(!sceneManager.IsAllowOperation())
			return false;
		
		base.HideWindow();
		// Every close also hides the manager's hint.
		sceneManager.hint.HideAnimated();
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		if(sceneManager.isStekloRazbita)
		{
			kamen.SetActive(false);
			foreach(GameObject oskolka in oskolki)
			{
				oskolka.SetActive(false);
			}
			razbitoeSteklo.SetActive(true);
            razbitoeStekloCenter.SetActive(false);
			rezervnoeSteklo.SetActive(false);
		}
		else
		{
			kamen.SetActive(false);
			foreach(GameObject oskolka in oskolki)
			{
				oskolka.SetActive(false);
			}
			razbitoeSteklo.SetActive(false);
            razbitoeStekloCenter.SetActive(false);
			rezervnoeSteklo.SetActive(true);
		}
		sceneManager.UpdateSceneObjectStates();
   }
   
   public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if(isFadeStartToEnd)
		{
		}
		else
		{
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName)
   {
   	if(!sceneManager.IsAllowDragPredmet())
			return false;
			
		
		if(predmetName=="P_B02Kamen")
		{
			StartStekloAnimation();
			return true;
		}
		return false;
   }
   
   
   public void StartStekloAnimation()
	{
		sceneManager.hudManager.OpenMapLevel(new string[]{"ww2","MG1"});
		// The flag is saved before the animations start, so leaving mid-animation still keeps the
		// glass broken.
		sceneManager.StekloRazbito();
		RotateMoveStepByStep kamenAnimation= kamen.GetComponent<RotateMoveStepByStep>();
		kamenAnimation.callBack=AfterKemenAnimate;
		kamen.SetActive(true);
		kamenAnimation.StartCalculate();
		audio.PlayOneShot(razbivaem_steklo);
	}
	
	void AfterKemenAnimate()
	{
		razbitoeSteklo.SetActive(true);
		rezervnoeSteklo.SetActive(false);
		kamen.SetActive(false);
		
		// Only oskolki[0] gets a callback, so the window closes when that shard's animation
		// finishes.
		RotateMoveStepByStep oskolokAnimation= oskolki[0].GetComponent<RotateMoveStepByStep>();
		oskolokAnimation.callBack=AfterAnimateOskolka;
		foreach(GameObject oskolka in oskolki)
		{
			oskolka.SetActive(true);
			RotateMoveStepByStep oskolokAnimationLocal= oskolka.GetComponent<RotateMoveStepByStep>();
			oskolokAnimationLocal.StartCalculate();	
		}
	}
	
	void AfterAnimateOskolka()
	{
		// Redraws into the resting broken state, which hides the shards again, then closes through
		// the IsAllowOperation check.
		DrawObjectByState();
		HideWindow();
	}
}
