/*
 * Runs a puzzle of four outer disks, each with four slots holding element indices, and a central
 * disk 0 whose four slots are borrowed from the outer disks. The HUD shows a hint until the star
 * item is dragged in; after that it shows skip. A click starts a drag, and Update turns the disk
 * with the pointer. On release the disk snaps to a multiple of 90 degrees and eases there.
 * PutCorrectStates then shifts the slot indices, and UpdateSceneObjectStates re-parents every
 * element and runs CheckForFinish. Only isMGDone and isZvezdaPresent are saved.
 */
using UnityEngine;

public class MG11Manager : BaseMGManager 
{
	bool isMGDone;
	bool isZvezdaPresent;
	
	protected override void LoadSceneStates()
	{
		StateList sl = GSManager.Instance.GetMGState(id);

		if (sl != null) {
			// A missing key defaults to false and is logged.
			if(!sl.TryGetBoolValue("isMGDone", out isMGDone))
			{
				isMGDone=false;

				print("isMGDone state missing");
			}

			if(!sl.TryGetBoolValue("isZvezdaPresent", out isZvezdaPresent))
			{
				isZvezdaPresent=false;

				print("isZvezdaPresent state missing");
			}
		} else {
			isMGDone=false;

			isZvezdaPresent=false;
		}

		
		
		// Gear counts are cached from the transform arrays, and Update uses the same counts to
		// index the Dir arrays, so each Dir array must be at least as long.
		shesterenki1Count = shesterenki1.Length;
		shesterenki2Count = shesterenki2.Length;
		shesterenki3Count = shesterenki3.Length;
		shesterenki4Count = shesterenki4.Length;
	}

	protected override void Start ()
	{
		base.Start ();

		if (isZvezdaPresent) {
			hudManager.SetVisibleSkip ();
		} else {
			hudManager.SetVisibleHint();
		}
		
		UpdateSceneObjectStates ();
		SceneHideBlack ();
	}

	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack ();

		if (isZvezdaPresent) {
			hudManager.SwitchToModeMG (GetPanelStrings ());
			hudManager.SetVisibleSkip ();
		}
	}

	protected override void SaveSceneStates()
	{
		StateList sl = new StateList ();
		
		sl.Add ("isMGDone", isMGDone);
		sl.Add ("isZvezdaPresent", isZvezdaPresent);


		
		GSManager.Instance.SetMGState (id, sl);
	}


	public override void ClickBackButton ()
	{
		SwitchToScene ("ww26");
	}
	public override void ClickBackground()
	{
		base.ClickBackground ();
	}
	public override bool DragPredmetAndRemove(string name)
	{
		if (!IsAllowDragPredmet ()) {
			return false;
		}
		
		if (IsThereOpenedWindows ()) {
			return false;
		}

		if (name == "P_B26Zvezda") {
			VstavlenZvezda ();
			return true;
		}
		
		return false;
	}

	protected override void UpdateSceneObjectStates ()
	{
		if (isZvezdaPresent) {
			zvezda.gameObject.SetActive(true);
			zvezdaDragHandler.SetActive(false);
		} else {
			zvezda.gameObject.SetActive(false);
			zvezdaDragHandler.SetActive(true);
		}



		#region FillingSlots

		Transform t;
		// Puts every element back on its slot transform with zero local offset and rotation. This
		// also undoes the temporary re-parenting onto disk0Pos made when disk 0 is grabbed.
		for (int i=0; i<4; i++) {
			t = elements[disk1Elements[i]];

			t.parent = disk1Pos[i];
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
		}

		for (int i=0; i<4; i++) {
			t = elements[disk2Elements[i]];
			
			t.parent = disk2Pos[i];
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
		}

		for (int i=0; i<4; i++) {
			t = elements[disk3Elements[i]];
			
			t.parent = disk3Pos[i];
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
		}

		for (int i=0; i<4; i++) {
			t = elements[disk4Elements[i]];
			
			t.parent = disk4Pos[i];
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
		}

		#endregion




		// The win check runs on every refresh, including from Start and after each disk settles.
		CheckForFinish ();

	}



	public RotateMoveStepByStep zvezda;
	public GameObject zvezdaDragHandler;
	public AudioClip vstavlyaem_zvezdu;
	
	void VstavlenZvezda ()
	{
		// Blocks disk clicks until the star animation's callback clears the flag.
		isCustomOperation = true;


		isZvezdaPresent = true;
		
		// Stored right away, before the animation runs.
		SaveSceneStates ();



		hudManager.SwitchToModeMG (GetPanelStrings ());

		hudManager.SetVisibleSkip ();

		// The star starts fully transparent; the callback assigned below re-enables clicks and
		// refreshes the scene.
		SetValueRecursively.SetAlpha (zvezda.transform, 0, true);
		zvezda.gameObject.SetActive (true);
		
		zvezda.callBack = delegate	
		{
			isCustomOperation=false;
			UpdateSceneObjectStates();
		};
		
		zvezda.StartCalculate ();
		
		audio.PlayOneShot (vstavlyaem_zvezdu);
	}

	/// <summary>
	/// While a disk moves, gear sets 1 to 4 copy the rotation of origins 1 to 4. A false Dir entry
	/// applies the inverse rotation, so that gear turns the other way.
	/// </summary>
	public Transform[]shesterenki1;
	public bool[] shesterenki1Dir;
	int shesterenki1Count;
	public Transform[]shesterenki2;
	public bool[] shesterenki2Dir;
	int shesterenki2Count;
	public Transform[]shesterenki3;
	public bool[] shesterenki3Dir;
	int shesterenki3Count;
	public Transform[]shesterenki4;
	public bool[] shesterenki4Dir;
	int shesterenki4Count;

	public AudioClip klikaem_po_disku;

	public void ClickShesterionka (int index)
	{
		// Ignored while a disk is still settling or an animation is running.
		if (correctIndex != -1 || isCustomOperation) {
			return;
		}
		

		Vector2 mousePosition = Input.mousePosition;
		
		rotatingIndex = index;





		startVector = mousePosition;

		currentAngle = 0;

		// Grabbing disk 0 re-parents its four shared elements onto disk 0's slot points so they
		// turn with it; UpdateSceneObjectStates returns them once the disk settles.
		if (rotatingIndex == 0) {

			//1st shesh
			int i = disk1Elements[2];
			elements [i].parent = disk0Pos [0];
			
			//2nd sesh
			i = disk2Elements[3];
			elements [i].parent = disk0Pos [1];
			
			//4th sesh
			i = disk4Elements[0];
			elements [i].parent = disk0Pos [2];
			
			//3rd sesh
			i = disk3Elements[1];
			elements [i].parent = disk0Pos [3];




		}

		
		screenCenter = Camera.main.WorldToScreenPoint (disks [rotatingIndex].position);



		audio.PlayOneShot (klikaem_po_disku);
	}
	
	int rotatingIndex = -1;
	Vector2 startVector;
	float currentAngle;
	Vector2 screenCenter;
	
	int correctIndex = -1;
	float correctAngle;

	public AudioClip disk_zafiksirovalsya;
	
	void Update ()
	{

		// Gears are synced only while a disk is being dragged or settling.
		if (rotatingIndex != -1 || correctIndex != -1) {

			//1st shesh rotate
			for (int i=0; i<shesterenki1Count; i++) {
				if(shesterenki1Dir[i]){
					shesterenki1[i].rotation = origins [1].rotation;	
				}else{
					shesterenki1[i].rotation = Quaternion.Inverse(origins [1].rotation);	
				}
				
				
			}
			
			
			//2nd shesh rotate
			for (int i=0; i<shesterenki2Count; i++) {
				
				if(shesterenki2Dir[i]){
					shesterenki2[i].rotation = origins [2].rotation;	
				}else{
					shesterenki2[i].rotation = Quaternion.Inverse(origins [2].rotation);	
				}
				
				
				
			}
			
			
			//3rth shesh rotate
			for (int i=0; i<shesterenki3Count; i++) {
				if(shesterenki3Dir[i]){
					shesterenki3[i].rotation = origins [3].rotation;	
				}else{
					shesterenki3[i].rotation = Quaternion.Inverse(origins [3].rotation);	
				}
				
				
			}
			
			
			//4th shesh rotate
			for (int i=0; i<shesterenki4Count; i++) {
				if(shesterenki4Dir[i]){
					shesterenki4[i].rotation = origins [4].rotation;	
				}else{
					shesterenki4[i].rotation = Quaternion.Inverse(origins [4].rotation);	
				}
				
				
			}
		}

		if (rotatingIndex != -1) {
			
			Vector2 mousePosition = Input.mousePosition;
			
			currentAngle = MG0Manager.getAngle (startVector, screenCenter, mousePosition);
			
			RotateAngel (rotatingIndex);
			
			if (Input.GetMouseButtonUp (0)) {
				
				correctIndex = rotatingIndex;
				rotatingIndex = -1;
				// Rounds to the nearest multiple of 90 through 45-degree steps: 100 gives div 2
				// and a target of 90, 140 gives div 3 and 180, -50 gives div -1 and -90, and 30
				// gives 0.
				int div = (int)(currentAngle / 45);

				
				if (div % 2 == 0) {
				
					correctAngle = ((float)div) * 45;

				} else {
					// div is odd here, so it is never zero; i is its sign and pushes the target
					// one step further from zero.
					int i = div / Mathf.Abs (div);
					
					
					correctAngle = ((float)div + (float)i) * 45;
				}
				

			}
			
		}
		
		if (correctIndex != -1) {
			

			
			// Each frame closes a Time.deltaTime * 4 share of the remaining gap, until the disk is
			// within 0.2 degrees of the target.
			if (Mathf.Abs (currentAngle - correctAngle) > .2f) {
				
				float f = Mathf.Lerp (currentAngle, correctAngle, Time.deltaTime * 4);
				
				disks [correctIndex].localRotation = Quaternion.AngleAxis (f, Vector3.back);
				
				currentAngle = f;
			} else {

				// The turn is handed from disks to origins: the disk returns to 0, and the origin
				// takes the running total in originAngles, which is never wrapped.
				disks [correctIndex].localRotation = Quaternion.AngleAxis (0, Vector3.back);
				
				originAngles [correctIndex] += correctAngle;
				
				origins [correctIndex].localRotation = Quaternion.AngleAxis (originAngles [correctIndex], Vector3.back);
				
				// Quarter turns: 180 gives 2 and -90 gives -1. The C# remainder keeps the sign,
				// and GetRotatedIndex wraps the negative value.
				int i = (int)(correctAngle / 90);

				i = i % 4;
				
				PutCorrectStates (correctIndex, i);


				
				currentAngle = 0;
				correctAngle = 0;
				
				correctIndex = -1;



				audio.PlayOneShot(disk_zafiksirovalsya);
				
				UpdateSceneObjectStates();
			}
			
		}
	}
	
	void RotateAngel (int index)
	{

		// Wraps the field itself once, so the snap on release works from the wrapped angle.
		if (currentAngle > 180) {
			currentAngle -= 360;
		} else if (currentAngle < -180) {
			currentAngle += 360;
		}

		disks [index].localRotation = Quaternion.AngleAxis (currentAngle, Vector3.back);
	
	}

	/// <summary>
	/// Running total of snapped turns for each origin, indexed like disks.
	/// </summary>
	float[] originAngles=new float[5]{0,0,0,0,0};
	
	/// <summary>
	/// Moves the element at position k to position k + correctCount mod 4. For disk 0 the positions
	/// are the borrowed slots in the order disk1[2], disk2[3], disk4[0], disk3[1]. All four values
	/// are read before any write, so none is overwritten early. For example, a quarter turn of disk
	/// 2 holding {3,4,5,0} gives {0,3,4,5}.
	/// </summary>
	void PutCorrectStates (int correctIndex,int correctCount)
	{
		switch (correctIndex) {
		case 0:
			
			
			int temp0 = disk1Elements [2];
			int temp1 = disk2Elements [3];
			int temp2 = disk4Elements [0];
			int temp3 = disk3Elements [1];



			int i = GetRotatedIndex (0, correctCount);
			int i2= GetRotatedIndex (1, correctCount);
			int i3 = GetRotatedIndex (2, correctCount);
			int i4 = GetRotatedIndex (3, correctCount);

			PutValueForDisk (i, temp0);
			
			PutValueForDisk(i2,temp1);
			PutValueForDisk(i3,temp2);
			PutValueForDisk(i4,temp3);
			
			break;
		case 1:
		case 2:
		case 3:
		case 4:

			int[] tempIntMass = null;

			if(correctIndex == 1){
				tempIntMass = disk1Elements;
			}else if(correctIndex == 2){
				tempIntMass = disk2Elements;
			}else if(correctIndex == 3){
				tempIntMass = disk3Elements;
			}else if(correctIndex == 4){
				tempIntMass = disk4Elements;
			}
			
			int tint0 = tempIntMass [0];
			int tint1 = tempIntMass [1];
			int tint2 = tempIntMass [2];
			int tint3 = tempIntMass [3];
			
			tempIntMass [GetRotatedIndex (0, correctCount)] = tint0;
			tempIntMass [GetRotatedIndex (1, correctCount)] = tint1;
			tempIntMass [GetRotatedIndex (2, correctCount)] = tint2;
			tempIntMass [GetRotatedIndex (3, correctCount)] = tint3;
			
			
			
			break;
			
		}
	}
	/// <summary>
	/// Maps a disk 0 position to the outer slot it shares.
	/// </summary>
	void PutValueForDisk (int diskIndex, int value)
	{
		switch (diskIndex) {
		case 0:
			disk1Elements [2] = value;
			break;
		case 1:
			disk2Elements [3] = value;
			break;
		case 2:
			disk4Elements [0] = value;
			break;
		case 3:
			disk3Elements [1] = value;
			break;
		}
	}
	/// <summary>
	/// Adds count and wraps the result into 0..3: 3 + 2 gives 1, and 0 + (-1) gives 3.
	/// </summary>
	int GetRotatedIndex (int index, int count)
	{
		index += count;

		while (index > 3) {
			index -= 4;
		}

		while (index < 0) {
			index += 4;
		}

		return index;
	}
	
	/// <summary>
	/// A win needs disk 1's three unshared slots to hold elements 0..2, disk 2's to hold 3..5, disk
	/// 3's 6..8 and disk 4's 9..11. The four slots shared with disk 0 are not checked.
	/// </summary>
	void CheckForFinish ()
	{
		if (0 > disk1Elements [0] || disk1Elements [0] > 2) {
			return;
		}
		if (0 > disk1Elements [1] || disk1Elements [1] > 2) {
			return;
		}
		if (0 > disk1Elements [3] || disk1Elements [3] > 2) {
			return;
		}
		
		if (3 > disk2Elements[0] || disk2Elements[0] > 5) {
			return;
		}
		if (3 > disk2Elements [1] || disk2Elements [1] > 5) {
			return;
		}
		if (3 > disk2Elements [2] || disk2Elements [2] > 5) {
			return;
		}
		
		if (6 > disk3Elements [0] || disk3Elements [0] > 8) {
			return;
		}
		
		if (6 > disk3Elements [2] || disk3Elements [2] > 8) {
			return;
		}
		if (6 > disk3Elements [3] || disk3Elements [3] > 8) {
			return;
		}
		
		
		if (9 > disk4Elements [1] || disk4Elements [1] > 11) {
			return;
		}
		if (9 > disk4Elements [2] || disk4Elements [2] > 11) {
			return;
		}
		if (9 > disk4Elements [3] || disk4Elements [3] > 11) {
			return;
		}
		
		hudManager.OpenMapLevel (new string[]{"ww28","ww29"});

		SoundManager.Instance.PlayOneShot (vse_sobranno_pravilno);
		
		
		isMGDone = true;

		


		// Blocks clicks while the glow animation plays; its callback ends the game and returns to
		// ww26.
		isCustomOperation = true;

		


		SetValueRecursively.SetAlpha (svechenie.transform, 0, true);
		svechenie.gameObject.SetActive (true);
		
		svechenie.callBack = delegate	
		{
			MiniGameFinished();
			
			isCustomOperation=false;
			
			SwitchToScene ("ww26");
		};
		
		svechenie.StartCalculate ();
	}
	
	public AudioClip vse_sobranno_pravilno;
	public RotateMoveStepByStep svechenie;
	
	
	public Transform[] elements;

	public Transform[] disks = new Transform[5];
	public Transform[] origins = new Transform[5];
	public Transform[] disk0Pos = new Transform[4];
	public Transform[] disk1Pos = new Transform[4];
	public Transform[] disk2Pos = new Transform[4];
	public Transform[] disk3Pos = new Transform[4];
	public Transform[] disk4Pos = new Transform[4];
	
	/// <summary>
	/// Element index in each slot, set in the inspector and changed only by PutCorrectStates; slot
	/// contents are not saved.
	/// </summary>
	public int[] disk1Elements = new int[4];
	public int[] disk2Elements = new int[4];
	public int[] disk3Elements = new int[4];
	public int[] disk4Elements = new int[4];


	/// <summary>
	/// Skipping grants the same map levels and sound as a solve, and saves explicitly before
	/// leaving.
	/// </summary>
	public override void ClickSkip()
	{
		base.ClickSkip ();

		hudManager.OpenMapLevel (new string[]{"ww28","ww29"});
		
		SoundManager.Instance.PlayOneShot (vse_sobranno_pravilno);
		
		
		isMGDone = true;
		
		SaveSceneStates();

		SwitchToScene ("ww26");
	}
}
