/*
 * A clock window in which the hands are turned by dragging. After ClickMinutaStrelka, Update
 * tracks the held mouse: it measures the angle from a start vector to the pointer around the dial
 * centre, adds or removes an hour each time that angle wraps past 0, and rotates both hands from
 * lastAngle and currentChasi. On release, three hour and minute combinations report the clock as
 * set to Scene10Manager. Dropping P_B10Strelka inserts the hand through the manager, and
 * DrawObjectByState swaps the drag handle for the tap board once the manager's isStrelkaPresent is
 * true.
 */
using UnityEngine;

public class Scene10WindowChasi : SceneWindow
{
	public Scene10Manager sceneManager;
	
	public GameObject minutaStrelka;
	public GameObject chasStrelka;
	public GameObject strelkaDragHandler;
	
	public AudioClip vstavlyaem_strelku;
	
	public AudioClip otpuskaem_strelku;
	
	
	public Transform center;
	public Camera cam;
	
   private Vector2 screenCenter;
	
	private bool isStrelkaClicked=false;
	
	public float lastAngle=0;
	
	public int currentChasi;
	
	public float currentAngle;
	
	public AudioClip berem_strelku;
	
	public GameObject tapBoard;
	public string[] tapHints;
	
	/// <summary>
	/// Degrees per hour on the hour hand: 12 hours × 30 = 360.
	/// </summary>
	private float oneHoursAngle=30f;

	private Vector2 startVector=Vector2.zero;


   // Use this for initialization
   protected override void Start ()
   {
		base.Start ();
   }
   
   // Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
	
		if(Input.GetMouseButtonUp(0))
		{
			if(isStrelkaClicked)
			{
				isStrelkaClicked=false;
				
				// Turns lastAngle into minutes at 6 degrees each, so lastAngle 120 gives 20. A
				// release is accepted only with currentChasi 9, 13 or 17 and ugol from 10 to 60.
				// These three tests cannot both match, because each needs a different hour.
				int ugol=(int)(lastAngle/6f);
				
				if(currentChasi==9 && 10<=ugol && ugol<=60)
				{
					sceneManager.ShowHintAlways("scene10_clock9_10");
					sceneManager.ChasiPravelnoSobrano();
				}
				if(currentChasi==13 && 10<=ugol && ugol<=60)
				{
					sceneManager.ShowHintAlways("scene10_clock1_2");
					sceneManager.ChasiPravelnoSobrano();
				}
				if(currentChasi==17 && 10<=ugol && ugol<=60)
				{
					sceneManager.ShowHintAlways("scene10_clock5_6");
					sceneManager.ChasiPravelnoSobrano();
				}

				audio.PlayOneShot(otpuskaem_strelku);
			}
		}
		
		if(isStrelkaClicked)
		{
			Vector2 currentPosition = Input.mousePosition;
			            
			// startVector sits 50 pixels above the centre, so angle 0 is measured from straight
			// up.
			Vector3 v1 = startVector - screenCenter;
         Vector3 v2 = currentPosition - screenCenter;
         
         currentAngle = MG0Manager.DirectionalAngle(v1,v2,Vector3.back);
         
         print(v1+" "+v2);
         
         // A jump from above 300 to below 90 counts as crossing 0 forward and adds an hour,
         // wrapping 24 to 0. Example: lastAngle 350 then 5 turns currentChasi 11 into 12. The
         // reverse jump subtracts an hour and wraps -1 to 23.
         if(0<=currentAngle && currentAngle<90f && 300<lastAngle && lastAngle<360f)
         {
				lastAngle=currentAngle;
				currentChasi++;
				if(currentChasi>=24)
					currentChasi-=24;
		}
		else if(0<=lastAngle && lastAngle<90f && 300<currentAngle && currentAngle<360f)
		{
			lastAngle=currentAngle;
			currentChasi--;
			if(currentChasi<0)
				currentChasi+=24;
		}
		else
		{
			lastAngle=currentAngle;
		}
         
			UpdateStreliPosici();
		}
	}
   
   
   void UpdateStreliPosici()
   {
   	minutaStrelka.transform.localRotation=Quaternion.AngleAxis(lastAngle,Vector3.back);
		// The hour hand moves in proportion to the minute angle. With currentChasi 13 and
		// lastAngle 60, (13 + 60/360) × 30 = 395 degrees, which draws the same as 35.
		chasStrelka.transform.localRotation=Quaternion.AngleAxis((currentChasi+lastAngle/360f)*oneHoursAngle,Vector3.back);
   }

   
   public override bool ShowWindow()
   {
   	if(!sceneManager.IsAllowOperation())
			return false;
			
		// Each opening resets the clock to lastAngle 300 and currentChasi 11, so the hour hand is
		// drawn at (11 + 300/360) × 30 = 355 degrees.
		lastAngle=oneHoursAngle*10;
		currentChasi=11;
		UpdateStreliPosici();
		
		DrawObjectByState();

		base.ShowWindow();
		
		return true;
   }
   
   public override bool HideWindow()
	{
		if(!sceneManager.IsAllowOperation())
			return false;
		
		base.HideWindow();
		if(zakrytieOknaAudio)
		{
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		// If the hand is in but the clock is not set, a random tap hint appears 0.1 s after
		// closing. With no hand, the hint is hidden. A set clock does neither.
		if(sceneManager.isStrelkaPresent && !sceneManager.isChasePravilnoStavleni)
		{
			Invoke("ClickBoard",0.1f);
		}
		else if(!sceneManager.isStrelkaPresent)
		{
			sceneManager.hint.HideAnimated();
		}
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		chasStrelka.SetActive(true);
		if(sceneManager.isStrelkaPresent)
		{
			minutaStrelka.SetActive(true);
			strelkaDragHandler.SetActive(false);
			tapBoard.SetActive(true);
		}
		else
		{
			minutaStrelka.SetActive(false);
			strelkaDragHandler.SetActive(true);
			tapBoard.SetActive(false);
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
			
		
		// Only this item name is accepted; any other item returns false.
		if(predmetName=="P_B10Strelka")
		{
			MinStrelkaVstavleno();
			return true;
		}
		return false;
   }
   
   void MinStrelkaVstavleno()
   {
		sceneManager.VstavilStrelku();
		DrawObjectByState();
		audio.PlayOneShot(vstavlyaem_strelku);
   }
	
	public void ClickMinutaStrelka()
	{
		if(!sceneManager.IsAllowOperation())
			return;

		// A repeat press only logs an error, then restarts the drag from the freshly computed
		// centre.
		if(isStrelkaClicked)
		{
			Debug.LogError("Planet is already clicked: planet ");
		}
		
		// The centre is recomputed in screen space on each press.
		screenCenter=cam.WorldToScreenPoint(center.position);
		startVector=screenCenter+new Vector2(0,50);
		
		isStrelkaClicked=true;
		
		audio.PlayOneShot(berem_strelku);
	}
	
	
	public void ClickBoard()
	{
		// The integer Random.Range excludes its upper bound, so the index stays inside tapHints.
		int number=Random.Range(0,tapHints.Length);
		sceneManager.ShowHintAlways(tapHints[number]);
	}
}
