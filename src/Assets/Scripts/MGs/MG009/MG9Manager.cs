/*
 * Runs a ring-rotation puzzle: the player first drops a disk item into the scene, then drags two
 * rotatable rings of 12 pieces each and can park pieces in side slots, a big and a small slot on
 * each side. Each ring's layout lives in an int array. A value of 0–11 is the slot a piece sits
 * in, at 30° per slot, and -1 to -4 mark the four side slots. UpdateSceneObjectStates turns those
 * arrays into transforms and then checks for the solved layout. Update drives dragging, the snap
 * ease and the slide animations, while busy flags plus diskCorrectAngle keep the input handlers
 * idle during them. Only the insertion and completion flags are saved, so the rings are
 * rescrambled on every load.
 */
using UnityEngine;

public class MG9Manager : BaseMGManager
{
	/// <summary>
	/// Saved flags for whether the disk item has been inserted and whether the puzzle was
	/// completed. Both default to false when the saved state or a key is absent.
	/// </summary>
	private bool isDiskPresent;
	private bool isMGDone;

	public GameObject diskDragHandler; //объект-обработчик перетаскивания диска с бокса на место	
	public RotateMoveStepByStep disk1; //диск, показывающийся после перетаскивания на место
	
	public AudioClip vstavlyaem_disk;
	public AudioClip beremsya_za_disk;
	public AudioClip otpuskaem_vraschayuschiisya_disk;
	public AudioClip otodvigaem_fishku;
	public AudioClip vozvraschaem_fishku;
	public Transform diskiCenter;
	
	
	/// <summary>
	/// Screen-space pivot for drag angles. It is taken from disk2 and used for both rings' handles.
	/// </summary>
	private Vector2 screenCenter;
	/// <summary>
	/// Pointer position at press time and the signed total angle reached so far in this drag.
	/// Update passes only the change since the previous frame to RotateDisk, and CoorrectStates
	/// reads the total to tell a click from a drag and to count how many slots to shift.
	/// </summary>
	private Vector2 startVector = Vector2.zero;
	private float lastAngle = 0.0f;
	/// <summary>
	/// Accumulated handle rotation, kept in the range -180 to 180 by RotateDisk. One value is
	/// shared by both handles.
	/// </summary>
	private float rotatingDiskCurrentAngle= 0.0f;
	
	/// <summary>
	/// Leftover offset in degrees that the pieces still have to ease out after a drag snaps to
	/// whole slots. While it is non-zero, dragging and every click handler are blocked.
	/// </summary>
	public float diskCorrectAngle = 0.0f;//если не 0 - диск двигается к целевому своему положению
	
	//leftBigIndex,leftSmallIndex,rightBigIndex,rightSmallIndex
	public int leftBigIndex = -1;
	public int leftSmallIndex = -1;
	public int rightBigIndex = -1;
	public int rightSmallIndex = -1;

	/// <summary>
	/// Each side-slot index above holds the element parked there, or -1 when the slot is empty.
	/// These flags record whether that element belongs to disk3 (true) or disk2, so returning it
	/// writes back to the right array.
	/// </summary>
	public bool leftBigIndexIs3 = false;
	public bool leftSmallIndexIs3 = false;
	public bool rightBigIndexIs3 = false;
	public bool rightSmallIndexIs3 = false;
	
	//нажата ли вторая ручка диска вращения
	private bool isDisk2Clicked = false;
	//вторая ручка диска вращения
	public Transform disk2;
	//стадии элементов на втором диске
	public int[] disk2States = new int[12];
	//родители, объекты, поворачиваемые вместе с кругом - содержат в себе объекты внутренней части
	public Transform[] disk2Elements = new Transform[12];
	//вложенные во внешние объекты объекты, внутренняя часть объекта
	public Transform[] disk2ElementsInside = new Transform[12];
	
	//нажата ли третья ручка диска вращения
	private bool isDisk3Clicked = false;
	//третья ручка диска вращения
	public Transform disk3;
	//стадии элементов на третьем диске
	public int[] disk3States = new int[12];
	//родители, объекты, поворачиваемые вместе с кругом - содержат в себе объекты внутренней части
	public Transform[] disk3Elements = new Transform[12];
	//вложенные во внешние объекты объекты, внутренняя часть объекта
	public Transform[] disk3ElementsInside = new Transform[12];

	/// <summary>
	/// Only one slide runs at a time. One of these four direction flags, together with
	/// animatingIndex, animatingIs2 or animatingIs3, and isAnimatingBig, tells Update which inside
	/// transform to move, which way, and where to stop.
	/// </summary>
	private bool isAnimatingLeftToFree = false;
	private bool isAnimatingLeftToDisk = false;
	private bool isAnimatingRightToFree = false;
	private bool isAnimatingRightToDisk = false;	
	private int animatingIndex = -1;
	
	private bool animatingIs2 = false;
	private bool animatingIs3 = false;
	private bool isAnimatingBig = false;
	
	//проигрывается ли анимация конца головоломки
	private bool isWinAnim = false;
	
	//анимация диска 1
	public RotateMoveStepByStep disk1Anim;
	//анимация диска 2
	public RotateMoveStepByStep disk2Anim;
	//анимация диска 3
	public RotateMoveStepByStep disk3Anim;
	//анимации светов
	public RotateMoveStepByStep[] diskSvech;	
	//анимации кружков на 1 диске
	public RotateMoveStepByStep[] rounds;

	public AudioClip vse_sobrano_pravilno;



	protected override void LoadSceneStates(){
		StateList state=GSManager.Instance.GetMGState(id);
		if(state == null){ //значения нет
			isDiskPresent=false;
			isMGDone=false;
		}else{
			//bool
			if(!state.TryGetBoolValue("isDiskPresent", out isDiskPresent)){
				isDiskPresent=false;
				print("isDiskPresent state missing");
			}
			if(!state.TryGetBoolValue("isMGDone", out isMGDone)){
				isMGDone=false;
				print("isMGDone state missing");
			}
		}
		
		screenCenter = Camera.main.WorldToScreenPoint(disk2.position);
		
		// Ring layouts are not saved. Every load starts from the identity layout with two pieces
		// swapped, disk2 slots 1 and 7 and disk3 slots 6 and 7, and CheckForFinish needs that
		// identity layout back.
		for(int i=0;i<12;i++){
			disk2States[i] = i;
			disk3States[i] = i;
		}
		disk2States[1] = 7;
		disk2States[7] = 1;
		
		disk3States[6] = 7;
		disk3States[7] = 6;
	}


	/// <summary>
	/// The HUD shows Skip once the disk is inserted and Hint before that. Objects are laid out from
	/// the loaded state before the scene is revealed.
	/// </summary>
	protected override void Start(){
		base.Start();
		if(isDiskPresent){
			hudManager.SetVisibleSkip();
		}else{
			hudManager.SetVisibleHint();
		}
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	/// <summary>
	/// After the fade, an inserted disk puts the HUD straight into mini-game mode; otherwise the
	/// HUD animates up and keeps the hint.
	/// </summary>
	protected override void AfterSceneFadeBlack(){
		base.AfterSceneFadeBlack();
		if(isDiskPresent){
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}else{
			hudManager.AnimateToUp();
			hudManager.SetVisibleHint();
		}
	}

	/// <summary>
	/// Writes only the two flags, so ring positions and parked pieces are lost when the scene is
	/// left.
	/// </summary>
	protected override void SaveSceneStates(){
		StateList state=new StateList();
		state.Add("isDiskPresent", isDiskPresent);
		state.Add("isMGDone", isMGDone);
		GSManager.Instance.SetMGState(id, state);
	}
	
	
	public override void ClickBackButton(){
		if(!IsAllowOperation()){
			return;
		}
		SwitchToScene("ww33");
	}
	
	public override void ClickBackground(){
		base.ClickBackground();
	}
	
	
	/// <summary>
	/// Accepts only the item named P_B33Disc and returns true for it. Any other name, a blocked
	/// drag or an open window returns false and changes nothing.
	/// </summary>
	public override bool DragPredmetAndRemove(string name){
		if(!IsAllowDragPredmet()){
			return false;
		}
		if(IsThereOpenedWindows()){
			return false;
		}
		
		if(name == "P_B33Disc"){
			StartDistStavlenAnim();
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Sets every transform from the state arrays and then tests for the win. It is called after
	/// each change that settles a layout.
	/// </summary>
	protected override void UpdateSceneObjectStates(){
		if(isDiskPresent){
			diskDragHandler.SetActive(false);
			disk1.gameObject.SetActive(true);
		}else{
			diskDragHandler.SetActive(true);
			disk1.gameObject.SetActive(false);
		}
		
		for(int i=0;i<12;i++){
			// A negative state sends the inside part to a side slot. The element is turned to 270°
			// for the left slots or 90° for the right ones, and the inside part is offset along x,
			// farther for the big slots (-1, -4) than for the small ones (-2, -3).
			if(disk2States[i] < 0){
				if(disk2States[i] == -1){
					disk2Elements[i].localRotation = Quaternion.AngleAxis(270, Vector3.back);
					disk2ElementsInside[i].localPosition = new Vector3(-200, 0, 0);
				}else if(disk2States[i] == -2){
					disk2Elements[i].localRotation = Quaternion.AngleAxis(270, Vector3.back);
					disk2ElementsInside[i].localPosition = new Vector3(-132, 0, 0);
				}else if(disk2States[i] == -3){
					disk2Elements[i].localRotation = Quaternion.AngleAxis(90, Vector3.back);
					disk2ElementsInside[i].localPosition = new Vector3(132, 0, 0);
				}else if(disk2States[i] == -4){
					disk2Elements[i].localRotation = Quaternion.AngleAxis(90, Vector3.back);
					disk2ElementsInside[i].localPosition = new Vector3(200, 0, 0);
				}
				
			}else{
				// A state of 0–11 turns the element to state × 30° about Vector3.back and centres
				// the inside part. For example, state 3 gives 90°, the angle the right slots use,
				// and state 9 gives 270°, the angle the left slots use.
				disk2Elements[i].localRotation = Quaternion.AngleAxis(disk2States[i] * 30, Vector3.back);
				disk2ElementsInside[i].localPosition = new Vector3(0, 0, 0);
			}
		}
		
		// Same mapping for disk3, with smaller side offsets.
		for(int i=0;i<12;i++){
			if(disk3States[i] < 0){
				if(disk3States[i] == -1){
					disk3Elements[i].localRotation = Quaternion.AngleAxis(270, Vector3.back);
					disk3ElementsInside[i].localPosition = new Vector3(-134, 0, 0);
				}else if(disk3States[i] == -2){
					disk3Elements[i].localRotation = Quaternion.AngleAxis(270, Vector3.back);
					disk3ElementsInside[i].localPosition = new Vector3(-69, 0, 0);
				}else if(disk3States[i] == -3){
					disk3Elements[i].localRotation = Quaternion.AngleAxis(90, Vector3.back);
					disk3ElementsInside[i].localPosition = new Vector3(69, 0, 0);
				}else if(disk3States[i] == -4){
					disk3Elements[i].localRotation = Quaternion.AngleAxis(90, Vector3.back);
					disk3ElementsInside[i].localPosition = new Vector3(134, 0, 0);
				}
				
			}else{
				disk3Elements[i].localRotation = Quaternion.AngleAxis(disk3States[i] * 30, Vector3.back);
				disk3ElementsInside[i].localPosition = new Vector3(0, 0, 0);
			}
		}
		
		CheckForFinish();
	}
	
	/// <summary>
	/// Inserts the disk. The flag is saved at once, then disk1 is set to alpha 0, shown, and its
	/// step animation started. isCustomOperation stays set until the animation's callback clears
	/// it.
	/// </summary>
	private void StartDistStavlenAnim(){
		isCustomOperation = true;
		isDiskPresent = true;
		SaveSceneStates();
		audio.PlayOneShot(vstavlyaem_disk);
		SetValueRecursively.SetAlpha(disk1.transform,0,true);
		disk1.gameObject.SetActive(true);
		disk1.callBack = AfterDiskStavlenAnim;
		disk1.StartCalculate();
		hudManager.SwitchToModeMG(GetPanelStrings());
		hudManager.SetVisibleSkip();
	}
	/// <summary>
	/// Callback from disk1's animation. Because isDiskPresent is now true, the refresh hides the
	/// drag handler.
	/// </summary>
	private void AfterDiskStavlenAnim(){
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}
	
	
	
	
	/*
	 * 	ВРАЩЕНИЕ ДИСКОВ, КЛИКИ ПО ВРАЩАЕТМЫМ ДИСКАМ, РАЗМЕЩЕНИЕ РЫБ
	 * */
	
	public void ClickDisk2(){
		// A press is ignored while a snap ease, a slide or the win animation runs.
		if(diskCorrectAngle != 0 || isAnimatingLeftToFree || isAnimatingLeftToDisk || isAnimatingRightToDisk || isAnimatingRightToFree || isWinAnim){
			return;
		}
		// Starts a drag. The press point becomes the reference for all angles, and lastAngle
		// restarts at zero.
		Vector3 mpos = Input.mousePosition;
		startVector = mpos;
		lastAngle = 0;
		isDisk2Clicked = true;
		// No grab sound plays when the press lands on a side collider. Such a press, if it ends
		// with under 5° of turn, becomes a side-slot click in CoorrectStates.
		if(!IsPlaySoundOnClickDist()){
			audio.PlayOneShot(beremsya_za_disk);
		}
	}
	
	public void ClickDisk3(){
		if(diskCorrectAngle != 0 || isAnimatingLeftToFree || isAnimatingLeftToDisk || isAnimatingRightToDisk || isAnimatingRightToFree || isWinAnim){
			return;
		}
		Vector3 mpos = Input.mousePosition;
		startVector = mpos;
		lastAngle = 0;
		isDisk3Clicked = true;
		if(!IsPlaySoundOnClickDist()){
			audio.PlayOneShot(beremsya_za_disk);
		}
	}
	

	
	/// <summary>
	/// Each frame runs in this order: drag rotation, release handling, snap ease, then whichever of
	/// the four slide animations is active.
	/// </summary>
	void Update(){
		// Drag step: the handle turns by the change in angle since the last frame, so lastAngle
		// always holds the total turn of this drag. It is blocked while an ease is pending.
		if(isDisk2Clicked && diskCorrectAngle == 0){
			Vector3 mpos = Input.mousePosition;
			float angle = MG0Manager.getAngle(startVector, screenCenter, mpos);
			RotateDisk(disk2, angle - lastAngle);
			lastAngle = angle;
		}
		
		if(isDisk3Clicked && diskCorrectAngle == 0){
			Vector3 mpos = Input.mousePosition;
			float angle = MG0Manager.getAngle(startVector, screenCenter, mpos);
			RotateDisk(disk3, angle - lastAngle);
			lastAngle = angle;
		}
		
		// On release, the ring being dragged is either treated as a click or snapped to whole
		// slots.
		if(Input.GetMouseButtonUp(0)){
			if(isDisk2Clicked){
				CoorrectStates(disk2, disk2States);
			}else if(isDisk3Clicked){
				CoorrectStates(disk3, disk3States);
			}
		}
		
		// Eases the pieces from their slot angle plus the leftover offset towards the slot angle.
		// Below 0.1° the offset is cleared, the drag flags drop, and the layout is redrawn
		// exactly. The clicked flag stays set during the ease so this block knows which ring to
		// move.
		if(diskCorrectAngle != 0){
			if(Mathf.Abs(diskCorrectAngle) > 0.1f){
				for(int i=0;i<12;i++){
					// Lerps towards zero by a fraction of deltaTime × 2 each time it runs. At 60
					// fps that is about 3% of the remaining angle per pass.
					float newDir = Mathf.Lerp(diskCorrectAngle, 0, Time.deltaTime * 2);
					if(isDisk2Clicked){
						disk2Elements[i].localRotation = Quaternion.AngleAxis(disk2States[i] * 30 + newDir, Vector3.back);
					}else if(isDisk3Clicked){
						disk3Elements[i].localRotation = Quaternion.AngleAxis(disk3States[i] * 30 + newDir, Vector3.back);
					}
					diskCorrectAngle = newDir;
				}
			}
			if(Mathf.Abs(diskCorrectAngle) < 0.1f){
				diskCorrectAngle = 0;
				isDisk2Clicked = false;
				isDisk3Clicked = false;
				UpdateSceneObjectStates();
				audio.PlayOneShot(otpuskaem_vraschayuschiisya_disk);
			}
		}
		
		
		// Slides a piece toward a left side slot. The inside part, already reparented to
		// diskiCenter, moves 800 units per second along -x until it passes a stop value. Then the
		// flags reset and the refresh snaps it to the exact side-slot position.
		if(isAnimatingLeftToFree){
			if(animatingIs3){
				if(isAnimatingBig){
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x < -132){
						isAnimatingLeftToFree = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}else{
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x < -67){
						isAnimatingLeftToFree = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}
			}
			
			if(animatingIs2){
				if(isAnimatingBig){
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x < -203){
						isAnimatingLeftToFree = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}else{
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x < -130){
						isAnimatingLeftToFree = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}
			}
		}
		
		// Mirror of the block above, toward the right side slots along +x.
		if(isAnimatingRightToFree){
			if(animatingIs3){
				if(isAnimatingBig){
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x > 132){
						isAnimatingRightToFree = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}else{
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x > 67){
						isAnimatingRightToFree = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}
			}
			if(animatingIs2){
				if(isAnimatingBig){
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x > 205){
						isAnimatingRightToFree = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}else{
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x > 130){
						isAnimatingRightToFree = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}
			}
		}
		
		// Returns a piece from the left. It moves along +x until it crosses 0, is reparented under
		// its element so it turns with the ring again, and the refresh centres it.
		if(isAnimatingLeftToDisk){
			if(animatingIs3){
				if(isAnimatingBig){
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x > 0){
						disk3ElementsInside[animatingIndex].parent = disk3Elements[animatingIndex];
						isAnimatingLeftToDisk = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}else{
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x > 0){
						disk3ElementsInside[animatingIndex].parent = disk3Elements[animatingIndex];
						isAnimatingLeftToDisk = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}
			}
			
			if(animatingIs2){
				if(isAnimatingBig){
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x > 0){
						disk2ElementsInside[animatingIndex].parent = disk2Elements[animatingIndex];
						isAnimatingLeftToDisk = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}else{
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x > 0){
						disk2ElementsInside[animatingIndex].parent = disk2Elements[animatingIndex];
						isAnimatingLeftToDisk = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}
			}
		}
		
		// Returns a piece from the right, moving along -x until it crosses 0.
		if(isAnimatingRightToDisk){
			if(animatingIs3){
				if(isAnimatingBig){
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x < 0){
						disk3ElementsInside[animatingIndex].parent = disk3Elements[animatingIndex];
						isAnimatingRightToDisk = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}else{
					disk3ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk3ElementsInside[animatingIndex].localPosition.x < 0){
						disk3ElementsInside[animatingIndex].parent = disk3Elements[animatingIndex];
						isAnimatingRightToDisk = false;
						animatingIndex = -1;
						animatingIs3 = false;
						UpdateSceneObjectStates();
					}
				}
			}
			
			if(animatingIs2){
				if(isAnimatingBig){
					print("isAnimatingBig");
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x < 0){
						disk2ElementsInside[animatingIndex].parent = disk2Elements[animatingIndex];
						isAnimatingRightToDisk = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}else{
					print("not isAnimatingBig");
					disk2ElementsInside[animatingIndex].localPosition += new Vector3(-Time.deltaTime * 800, 0, 0);
					if(disk2ElementsInside[animatingIndex].localPosition.x < 0){
						disk2ElementsInside[animatingIndex].parent = disk2Elements[animatingIndex];
						isAnimatingRightToDisk = false;
						animatingIndex = -1;
						animatingIs2 = false;
						UpdateSceneObjectStates();
					}
				}
			}
		}
	}
	
	//поворачивает диск вращения на заданный угол
	void RotateDisk(Transform disk, float angle){
		// Adds the step and wraps the total into -180..180 before setting the handle's rotation.
		// For example, 170 + 20 = 190 becomes -170.
		rotatingDiskCurrentAngle += angle;
		if(rotatingDiskCurrentAngle > 180){
			rotatingDiskCurrentAngle -= 360;
		}else if(rotatingDiskCurrentAngle < -180){
			rotatingDiskCurrentAngle += 360;
		}
		disk.localRotation = Quaternion.AngleAxis(rotatingDiskCurrentAngle, Vector3.back);		
	}
	
	//поворачивает диск к ближайшей целевой позиции, устанавливая diskCorrectAngle
	//соответсвенно обновляет diskStates, обновляет rotatingDiskCurrentAngle
	void CoorrectStates(Transform disk, int[] diskStates){
		// A total turn under 5° counts as a click. The handle is turned back, and a raycast under
		// the pointer looks for a side collider, acting on the first one found.
		if(Mathf.Abs(lastAngle) < 5){
			RotateDisk(disk, -lastAngle);
			isDisk2Clicked = false;
			isDisk3Clicked = false;
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits=Physics.RaycastAll(ray,2000);
			if (hits!=null){
				foreach (RaycastHit hit in hits){
					if(hit.transform.gameObject.name.Equals("disk_left_collider")){
						DiskLeftCollider();
						break;
					}else if(hit.transform.gameObject.name.Equals("disk_right_collider")){
						DiskRightCollider();
						break;
					}
				}
			}
		}else{
			 
		
			// A real drag: the handle is turned back by the whole drag so its rotation does not
			// carry over. The turn is applied to the pieces as whole slot steps instead.
			RotateDisk(disk, -lastAngle);
			// Rounds the turn to the nearest 30° slot. The cast truncates toward zero, and the ±15
			// checks round the remainder. For example, lastAngle 50 gives inCircle 1 with
			// remainder 20, which is over 15, so inCircle becomes 2 and the offset becomes -10.
			// lastAngle -40 gives -1 and -10, which are kept as they are.
			int inCircle = (int)(lastAngle / 30);
			diskCorrectAngle = lastAngle - inCircle * 30;
			if(diskCorrectAngle > 15){
				inCircle ++;
				diskCorrectAngle = diskCorrectAngle - 30;
			}else if(diskCorrectAngle < -15){
				inCircle --;
				diskCorrectAngle = 30 + diskCorrectAngle;
			}
			//коррекция угла окончена
			
			//обновляем данные
			for(int i=0;i<12;i++){
				// Parked pieces, which have negative states, are not on the ring and keep their
				// state.
				if(diskStates[i] < 0){
					continue;
				}
				// Shifts each slot by inCircle with a single wrap into 0–11. For example, slot 10
				// + 3 = 13 becomes 1.
				int fs = diskStates[i] + inCircle;
				if(fs > 11){
					fs -= 12;
				}else if(fs < 0){
					fs += 12;
				}
				diskStates[i] = fs;
			}
			lastAngle = 0;
		
			// Redraws at the new slots and checks for the win; the ease in Update then plays out
			// diskCorrectAngle.
			UpdateSceneObjectStates();
		}
	}
	
	/// <summary>
	/// Parks the piece at the left position (state 9) in a free left side slot, filling the big
	/// slot first and then the small one. A disk3 piece at 9 is taken before a disk2 one. Nothing
	/// happens if both slots are full or no piece sits at 9.
	/// </summary>
	private void DiskLeftCollider(){
		if(diskCorrectAngle != 0 || isAnimatingLeftToFree || isAnimatingLeftToDisk || isAnimatingRightToDisk || isAnimatingRightToFree || isWinAnim){
			return;
		}
		if(leftBigIndex != -1 && leftSmallIndex != -1){
			return;
		}
		int target = -1;
		for(int i=0;i<12;i++){
			if(disk3States[i] == 9){
				target = i;
				break;
			}
		}
		if(target != -1){
			//3
			if(leftBigIndex == -1){
				leftBigIndex = target;
				leftBigIndexIs3 = true;
				disk3States[target] = -1;
				// Reparenting to diskiCenter detaches the inside part from its ring element, so
				// later ring turns do not move it.
				disk3ElementsInside[target].parent = diskiCenter;
				isAnimatingLeftToFree = true;
				animatingIndex = target;
				animatingIs3 = true;
				isAnimatingBig = true;
				audio.PlayOneShot(otodvigaem_fishku);
			}else{
				leftSmallIndex = target;
				leftSmallIndexIs3 = true;
				disk3States[target] = -2;
				disk3ElementsInside[target].parent = diskiCenter;
				isAnimatingLeftToFree = true;
				animatingIndex = target;
				animatingIs3 = true;
				isAnimatingBig = false;
				audio.PlayOneShot(otodvigaem_fishku);
			}
			//двигать из 3 круга в -1/-2
		}else{
			//target 2
			for(int i=0;i<12;i++){
				if(disk2States[i] == 9){
					target = i;
					break;
				}
			}
			if(target != -1){
				//2
				if(leftBigIndex == -1){
					leftBigIndex = target;
					leftBigIndexIs3 = false;
					disk2States[target] = -1;
					disk2ElementsInside[target].parent = diskiCenter;
					isAnimatingLeftToFree = true;
					animatingIndex = target;
					animatingIs2 = true;
					isAnimatingBig = true;
					audio.PlayOneShot(otodvigaem_fishku);
				}else{
					leftSmallIndex = target;
					leftSmallIndexIs3 = false;
					disk2States[target] = -2;
					disk2ElementsInside[target].parent = diskiCenter;
					isAnimatingLeftToFree = true;
					animatingIndex = target;
					animatingIs2 = true;
					isAnimatingBig = false;
					audio.PlayOneShot(otodvigaem_fishku);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Right-side mirror of DiskLeftCollider. It looks for state 3, parks the big slot as -4 and
	/// the small slot as -3.
	/// </summary>
	private void DiskRightCollider(){
		if(diskCorrectAngle != 0 || isAnimatingLeftToFree || isAnimatingLeftToDisk || isAnimatingRightToDisk || isAnimatingRightToFree || isWinAnim){
			return;
		}
		if(rightBigIndex != -1 && rightSmallIndex != -1){
			return;
		}
		int target = -1;
		for(int i=0;i<12;i++){
			if(disk3States[i] == 3){
				target = i;
				break;
			}
		}
		if(target != -1){
			//3
			if(rightBigIndex == -1){
				rightBigIndex = target;
				rightBigIndexIs3 = true;
				disk3States[target] = -4;
				disk3ElementsInside[target].parent = diskiCenter;
				isAnimatingRightToFree = true;
				animatingIndex = target;
				animatingIs3 = true;
				isAnimatingBig = true;
				audio.PlayOneShot(otodvigaem_fishku);
			}else{
				rightSmallIndex = target;
				rightSmallIndexIs3 = true;
				disk3States[target] = -3;
				disk3ElementsInside[target].parent = diskiCenter;
				isAnimatingRightToFree = true;
				animatingIndex = target;
				animatingIs3 = true;
				isAnimatingBig = false;
				audio.PlayOneShot(otodvigaem_fishku);
			}
			//двигать из 3 круга в -4/-3
		}else{
			//target 2
			for(int i=0;i<12;i++){
				if(disk2States[i] == 3){
					target = i;
					break;
				}
			}
			if(target != -1){
				//2
				if(rightBigIndex == -1){
					rightBigIndex = target;
					rightBigIndexIs3 = false;
					disk2States[target] = -4;
					disk2ElementsInside[target].parent = diskiCenter;
					isAnimatingRightToFree = true;
					animatingIndex = target;
					animatingIs2 = true;
					isAnimatingBig = true;
					audio.PlayOneShot(otodvigaem_fishku);
				}else{
					rightSmallIndex = target;
					rightSmallIndexIs3 = false;
					disk2States[target] = -3;
					disk2ElementsInside[target].parent = diskiCenter;
					isAnimatingRightToFree = true;
					animatingIndex = target;
					animatingIs2 = true;
					isAnimatingBig = false;
					audio.PlayOneShot(otodvigaem_fishku);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Returns a parked left piece to state 9. The small slot goes first, so the last parked piece
	/// leaves first; the big one returns only once the small slot is empty.
	/// </summary>
	public void ClickLeftFree(){
		if(diskCorrectAngle != 0 || isAnimatingLeftToFree || isAnimatingLeftToDisk || isAnimatingRightToDisk || isAnimatingRightToFree || isWinAnim){
			return;
		}
		if(leftBigIndex == -1){
			return;
		}
		if(leftSmallIndex != -1){
			if(leftSmallIndexIs3){
				// A disk3 piece returns only if no disk3 piece sits at 9.
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 9){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				// The state is set before the slide, so the position counts as taken at once. The
				// refresh at the end of the slide places the piece at 270°.
				disk3States[leftSmallIndex] = 9;
				isAnimatingLeftToDisk = true;
				animatingIndex = leftSmallIndex;
				animatingIs3 = true;
				isAnimatingBig = false;
				audio.PlayOneShot(vozvraschaem_fishku);
				leftSmallIndex = -1;
			}else{
				// A disk2 piece returns only if neither ring has a piece at 9.
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 9){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				target = -1;
				for(int i=0;i<12;i++){
					if(disk2States[i] == 9){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				disk2States[leftSmallIndex] = 9;
				isAnimatingLeftToDisk = true;
				animatingIndex = leftSmallIndex;
				animatingIs2 = true;
				isAnimatingBig = false;
				audio.PlayOneShot(vozvraschaem_fishku);
				leftSmallIndex = -1;
			}
		}else{
			if(leftBigIndexIs3){
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 9){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				disk3States[leftBigIndex] = 9;
				isAnimatingLeftToDisk = true;
				animatingIndex = leftBigIndex;
				animatingIs3 = true;
				isAnimatingBig = true;
				audio.PlayOneShot(vozvraschaem_fishku);
				leftBigIndex = -1;
			}else{
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 9){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				target = -1;
				for(int i=0;i<12;i++){
					if(disk2States[i] == 9){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				disk2States[leftBigIndex] = 9;
				isAnimatingLeftToDisk = true;
				animatingIndex = leftBigIndex;
				animatingIs2 = true;
				isAnimatingBig = true;
				audio.PlayOneShot(vozvraschaem_fishku);
				leftBigIndex = -1;
			}
		}
	}
	
	/// <summary>
	/// Right-side mirror of ClickLeftFree, using state 3.
	/// </summary>
	public void ClickRightFree(){
		if(diskCorrectAngle != 0 || isAnimatingLeftToFree || isAnimatingLeftToDisk || isAnimatingRightToDisk || isAnimatingRightToFree || isWinAnim){
			return;
		}
		if(rightBigIndex == -1){
			return;
		}
		if(rightSmallIndex != -1){
			if(rightSmallIndexIs3){
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 3){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				disk3States[rightSmallIndex] = 3;
				isAnimatingRightToDisk = true;
				animatingIndex = rightSmallIndex;
				animatingIs3 = true;
				isAnimatingBig = false;
				audio.PlayOneShot(vozvraschaem_fishku);
				rightSmallIndex = -1;
			}else{
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 3){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				target = -1;
				for(int i=0;i<12;i++){
					if(disk2States[i] == 3){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				disk2States[rightSmallIndex] = 3;
				isAnimatingRightToDisk = true;
				animatingIndex = rightSmallIndex;
				animatingIs2 = true;
				isAnimatingBig = false;
				audio.PlayOneShot(vozvraschaem_fishku);
				rightSmallIndex = -1;
			}
		}else{
			if(rightBigIndexIs3){
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 3){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				disk3States[rightBigIndex] = 3;
				isAnimatingRightToDisk = true;
				animatingIndex = rightBigIndex;
				animatingIs3 = true;
				isAnimatingBig = true;
				audio.PlayOneShot(vozvraschaem_fishku);
				rightBigIndex = -1;
			}else{
				int target = -1;
				for(int i=0;i<12;i++){
					if(disk3States[i] == 3){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				target = -1;
				for(int i=0;i<12;i++){
					if(disk2States[i] == 3){
						target = i;
						break;
					}
				}
				if(target != -1){
					return;
				}
				disk2States[rightBigIndex] = 3;
				isAnimatingRightToDisk = true;
				animatingIndex = rightBigIndex;
				animatingIs2 = true;
				isAnimatingBig = true;
				audio.PlayOneShot(vozvraschaem_fishku);
				rightBigIndex = -1;
			}
		}
	}
	
	/// <summary>
	/// Returns true when any raycast hit under the pointer is one of the two side colliders. In
	/// this class it only decides whether the grab sound plays.
	/// </summary>
	public bool IsPlaySoundOnClickDist(){
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] hits=Physics.RaycastAll(ray,2000);
		if (hits!=null){
			foreach (RaycastHit hit in hits){
				if(hit.transform.gameObject.name.Equals("disk_left_collider")){
					return true;
				}else if(hit.transform.gameObject.name.Equals("disk_right_collider")){
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Solved only when every element of both rings is back at its own index. A parked piece has a
	/// negative state, so it fails the test.
	/// </summary>
	private void CheckForFinish(){
		for(int i=0;i<12;i++){
			if(disk2States[i] != i){
				return;
			}
			if(disk3States[i] != i){
				return;
			}
		}
		StartWinAnim(false);
	}
	
	/// <summary>
	/// Runs at most once, guarded by isWinAnim. It blocks the input handlers, marks the puzzle
	/// done, starts the three ring animations, and shows the lights and rounds starting from alpha
	/// 0.
	/// </summary>
	private void StartWinAnim(bool isFromSkip){
		if(isWinAnim){
			return;
		}
		isCustomOperation = true;
		isWinAnim = true;
		isMGDone = true;
		disk1Anim.StartCalculate();
		disk2Anim.StartCalculate();
		disk3Anim.StartCalculate();
		foreach(RotateMoveStepByStep svet in diskSvech){
			SetValueRecursively.SetAlpha(svet.transform,0,true);
			svet.gameObject.SetActive(true);
			svet.StartCalculate();
		}
		foreach(RotateMoveStepByStep round in rounds){
			SetValueRecursively.SetAlpha(round.transform,0,true);
			round.gameObject.SetActive(true);
			round.StartCalculate();
		}
		// Only the last light's callback leaves the scene, so diskSvech must hold at least one
		// entry.
		diskSvech[diskSvech.Length - 1].callBack = AfterDiskSvechAnim;
		audio.PlayOneShot(vse_sobrano_pravilno);
		// When skipping, MiniGameFinished is not called here; base.ClickSkip has already run.
		if(!isFromSkip){
			MiniGameFinished();
		}
	}
	
	/// <summary>
	/// Ends the win sequence by clearing the custom-operation flag and returning to scene ww33.
	/// </summary>
	private void AfterDiskSvechAnim(){
		isCustomOperation = false;
		SwitchToScene("ww33");
	}
	
	/// <summary>
	/// Skip plays the same win sequence as solving.
	/// </summary>
	public override void ClickSkip(){
		base.ClickSkip();
		StartWinAnim(true);
	}
}
