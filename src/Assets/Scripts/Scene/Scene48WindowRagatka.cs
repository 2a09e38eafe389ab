/*
 * Detail window where two items are dropped in a fixed order, then the kamen is dragged by touch
 * or mouse onto a target. P_B48Rogatka enables the P_B48Jgyt drop, and that enables clicking the
 * kamen. _otherProcesses is raised during each item animation and cleared in its callback, which
 * then redraws from the manager's flags. Placing the kamen plays the jgutNatianut animation and
 * hides the window, and the manager's close-fade callback then moves the katushka.
 */
using UnityEngine;

public class Scene48WindowRagatka : SceneWindow {
	public Scene48Manager sceneManager;

	public RotateMoveStepByStep ragatka;
	public GameObject ragatkaDragHandler;

	public AudioClip vstavlyaem_rogatinu;

	public RotateMoveStepByStep jgut_visit;
	public GameObject jgutDragHandler;
	
	public AudioClip odevaem_remen_2;

	public GameObject kamen;
	public GameObject kamenPos;
	public GameObject kamenCollider;
	public GameObject kamenDragHandler;

	/// <summary>
	/// True from ClickKamen until release; while it is true, Update moves the kamen every frame.
	/// </summary>
	private bool isKamenVziat = false;
	/// <summary>
	/// Clamp bounds for the dragged kamen position. Start multiplies the X bounds by
	/// Globals.ResizeFactorSceneHor; with a factor of 1.5, minX 10 becomes 15. The Y bounds are
	/// used as set.
	/// </summary>
	public float minX = 10;
	public float maxX = 20;
	public float minY = 10;
	public float maxY = 20;

	public RotateMoveStepByStep jgutNatianut;
	
	public AudioClip kladem_kamen_na_remen;

	public RotateMoveStepByStep jgutVisitHide;
	
	protected override void Start ()
	{
		base.Start();

		minX *= Globals.ResizeFactorSceneHor;
		maxX *= Globals.ResizeFactorSceneHor;
	}

	

	public override bool ShowWindow () 
	{
		if (!sceneManager.IsAllowOperation()){
			return false;
		}
		DrawObjectByState();

		base.ShowWindow();
		
		return true;
	}

	
	
	public override bool HideWindow () 
	{		
		if (!sceneManager.IsAllowOperation()){
			return false;
		}
				
	
		base.HideWindow();
		

		if (zakrytieOknaAudio){
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}
	
	
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);

		
		// kamenDragHandler is reset off on every redraw; only ClickKamen switches it on.
		kamenDragHandler.SetActive(false);
		
		// Without the ragatka, only its drop target is live and the kamen is visible but
		// unclickable. With the ragatka but no jgut, the jgut target is live. With both, the kamen
		// is clickable only while isKamenPresent is set.
		if (sceneManager.isRagatkaPresent){
			ragatka.gameObject.SetActive(true);
			ragatkaDragHandler.SetActive(false);
			
			if (sceneManager.isJgutPresent){
				jgut_visit.gameObject.SetActive(true);
				jgutDragHandler.SetActive(false);
				
				if (sceneManager.isKamenPresent){
					kamen.SetActive(true);
					kamenCollider.SetActive(true);
				} else {
					kamen.SetActive(false);
					kamenCollider.SetActive(false);
				}
			} else {
				jgut_visit.gameObject.SetActive(false);
				jgutDragHandler.SetActive(true);
				
				kamen.SetActive(true);
				kamenCollider.SetActive(false);
			}
		} else {			
			ragatka.gameObject.SetActive(false);
			ragatkaDragHandler.SetActive(true);
			
			kamen.SetActive(true);
			kamenCollider.SetActive(false);
		}



		sceneManager.UpdateSceneObjectStates();
	}

	
	
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {

		} else {
			target.gameObject.SetActive(false);
		}
	}	



	public override bool DragPredmetAndRemove (string predmetName)
	{

		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}

		// The first two names are inventory items. "kamen" matches the name DragPredmetOnObject
		// passes to DragHandler.DragPredmet.
		if (predmetName == "P_B48Rogatka"){
			StartRagatkaAnim();

			return true;
		}


		if (predmetName == "P_B48Jgyt"){
			StartJgutVisitAnim();			
			
			return true;
		}		
		


		if (predmetName == "kamen"){
			StartKamenAnim();			
			
			return true;
		}
		
		return false;
	}
	
	
	
	/// <summary>
	/// The flag is saved before the animation. The ragatka is faded in from alpha 0, and the redraw
	/// in AfterRagatkaAnim then turns on the jgut drop target.
	/// </summary>
	private void StartRagatkaAnim()
	{
		_otherProcesses = true;
		sceneManager.RogatkaVstavlen();
		
		audio.PlayOneShot(vstavlyaem_rogatinu);
		
		ragatkaDragHandler.SetActive(false);
		SetValueRecursively.SetAlpha (ragatka.transform, 0f, true);				
		ragatka.gameObject.SetActive(true);
		ragatka.callBack = AfterRagatkaAnim;
		ragatka.StartCalculate();
	}
	

	
	private void AfterRagatkaAnim()
	{
		_otherProcesses = false;

		DrawObjectByState();
    }
	
	
	
	
	
	/// <summary>
	/// Same sequence as StartRagatkaAnim for the jgut; its redraw makes the kamen clickable while
	/// isKamenPresent holds.
	/// </summary>
	private void StartJgutVisitAnim()
	{
		_otherProcesses = true;
		sceneManager.JgutVstavlen();
		
		audio.PlayOneShot(odevaem_remen_2);
		
		jgutDragHandler.SetActive(false);
		SetValueRecursively.SetAlpha (jgut_visit.transform, 0f, true);				
		jgut_visit.gameObject.SetActive(true);
		jgut_visit.callBack = AfterJgutVisitAnim;
		jgut_visit.StartCalculate();
	}
	
	
	
	private void AfterJgutVisitAnim()
	{
		_otherProcesses = false;
		
		DrawObjectByState();
	}
	
	
	
	public void ClickKamen()
	{
		isKamenVziat = true;
		
		kamenCollider.SetActive(false);
		kamenDragHandler.SetActive(true);
	}
	
	

	/// <summary>
	/// While dragging, the first touch position (or zero with no touch) is scaled to scene units,
	/// offset by Jacheika.permeshaemRel (x added, y subtracted) and clamped. Example: factors 0.1,
	/// touch (100, 200) and offset (2, 1) give (10, 20), then (12, 19), which is inside the bounds
	/// 10 to 20.
	/// </summary>
	protected override void Update () 
	{
		base.Update();


		
		if (isKamenVziat){
			Vector2 touchPos = new Vector2(0, 0);
			if (Input.touches.Length >= 1) {
				touchPos = Input.touches[0].position;
			}
			
			Vector2 scenePos = new Vector2(0, 0);
			scenePos.x = touchPos.x * Globals.ResizeScenePosToScreenCoordHor;
			scenePos.y = touchPos.y * Globals.ResizeScenePosToScreenCoordVert;
			
			
			Vector3 currentPos = kamen.transform.position;
			currentPos.x = scenePos.x + Jacheika.permeshaemRel.x;
			currentPos.y = scenePos.y - Jacheika.permeshaemRel.y;
			
			currentPos.x = Mathf.Clamp(currentPos.x, minX, maxX);
			currentPos.y = Mathf.Clamp(currentPos.y, minY, maxY);
			
			
			kamen.transform.position = currentPos;
			
			
			
			// On release, a ray is cast at the touch point shifted by half the offset. A hit that
			// accepts the kamen hides it and its handler. Otherwise the kamen returns to kamenPos,
			// and the redraw re-enables its collider for another try.
			if (Input.GetMouseButtonUp(0))
			{
				bool isReleaseOtherpredmet = DragPredmetOnObject(
					new Vector2(
					touchPos.x + Jacheika.permeshaemRel.x / 2, 
					touchPos.y - Jacheika.permeshaemRel.y / 2
					)
					);
				
				if (isReleaseOtherpredmet) {

					kamen.SetActive(false);
					kamenDragHandler.SetActive(false);

					isKamenVziat = false;

				} else {
					// esli pustili tam zhe
					
					isKamenVziat = false;
					kamen.transform.position = kamenPos.transform.position; 

					DrawObjectByState();
				}
			} else {
				// esli eto test na IOS			
				if (Input.touches.Length >= 1) {
					// The touch branch checks for Ended or Canceled and handles them the same way
					// as a mouse-up.
					if ((Input.touches[0].phase == TouchPhase.Ended)||(Input.touches[0].phase == TouchPhase.Canceled)){	
						
						bool isReleaseOtherpredmet = DragPredmetOnObject(
							new Vector2(
							Input.touches[0].position.x + Jacheika.permeshaemRel.x / 2, 
							Input.touches[0].position.y - Jacheika.permeshaemRel.y / 2	
							)
							);
						
						if (isReleaseOtherpredmet) {

							kamen.SetActive(false);
							kamenDragHandler.SetActive(false);

							isKamenVziat = false;
							
						} else {
							// esli pustili tam zhe						
							
							isKamenVziat = false;
							kamen.transform.position = kamenPos.transform.position; 

							DrawObjectByState();
						}
					}
				}

			}
		}
	}
	
	
	
	
	/// <summary>
	/// Casts from the main camera up to 2000 units. It returns true only when the first object hit
	/// has a DragHandler and that handler accepts "kamen".
	/// </summary>
	private bool DragPredmetOnObject (Vector2 touchPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(touchPos);
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast(ray, out hit, 2000)) {
			DragHandler dragH = hit.transform.gameObject.GetComponent<DragHandler>();
			if (dragH) {			
				if (dragH.DragPredmet("kamen")) {						
					return true;
				} else {						
					return false;
				}
			} else {
				return false;
			}
			
		} else {
			return false;
		}
	}

	
	

	
	
	/// <summary>
	/// isKamenPresent is written directly on the manager, without a save here. jgutNatianut carries
	/// the callback; jgutVisitHide runs alongside it with none.
	/// </summary>
	private void StartKamenAnim()
	{
		_otherProcesses = true;
		sceneManager.isKamenPresent = false;
		
		audio.PlayOneShot(kladem_kamen_na_remen);
		
		SetValueRecursively.SetAlpha (jgutNatianut.transform, 0f, true);				
		jgutNatianut.gameObject.SetActive(true);
		jgutNatianut.callBack = AfterJgutNatianutAnim;
		jgutNatianut.StartCalculate();

		jgutVisitHide.gameObject.SetActive (true);
		jgutVisitHide.StartCalculate ();
	}
	
	
	
	private void AfterJgutNatianutAnim()
	{
		// The hanging jgut is hidden once the stretched one has finished animating.
		jgut_visit.gameObject.SetActive(false);

		_otherProcesses = false;
		
		// Hiding the window starts the closing fade that the manager's AfterRagatkaWindowFade
		// waits for; it moves the katushka if it is still at the top.
		HideWindow();
	}
}
