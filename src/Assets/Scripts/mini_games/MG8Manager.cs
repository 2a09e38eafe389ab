/*
 * Runs a coin puzzle with four sets of five coins, each coin needing to sit at its own one of five
 * positions. Dropping the coin item opens the board. Clicking a coin on the shelf or on the board
 * picks it up with a DragGOFinger, and drops through MG8DragHandler reach DragMoneta, which
 * records placements in the vstavlenie arrays. After each change CheckForRotates turns a dial per
 * position by one step for each set whose matching coin is there. When all dials reach four, the
 * finish effects run and the scene returns to ww20. Only the two flags are saved.
 */
using UnityEngine;

public class MG8Manager : BaseMGManager 
{
	/// <summary>
	/// Set once the coin item is dropped; chooses between showing the board and the drop handler,
	/// and is saved.
	/// </summary>
	private bool isMonetiVstavleni;
	
	public GameObject monetiDragHandler;
	public RotateMoveStepByStep shkafUpMoneti;
	
	
	public AudioClip kladem_monetki;
	public AudioClip vytyagivaem_monetu;
	public AudioClip berem_monetku_sleva;
	public AudioClip monetka_padaet;
	public AudioClip vstavlyaem_monetku;
	public AudioClip ctrelka_po;
	public AudioClip ctrelka_protiv;
	
	private bool isMGDone;
	/// <summary>
	/// Set when the finish starts, after which every coin click and drop is ignored.
	/// </summary>
	private bool isDisableForAnim;
	
	// finish
	public AudioClip vse_monety_pravilno;
	public RotateMoveStepByStep[] effect;
	
	
	public GameObject[] polkaMoneti0 = new GameObject[5];
	public GameObject[] polkaMoneti1 = new GameObject[5];
	public GameObject[] polkaMoneti2 = new GameObject[5];
	public GameObject[] polkaMoneti3 = new GameObject[5];
	
	public GameObject[] monetaVstavleni0 = new GameObject[5];
	public GameObject[] monetaVstavleni1 = new GameObject[5];
	public GameObject[] monetaVstavleni2 = new GameObject[5];
	public GameObject[] monetaVstavleni3 = new GameObject[5];
	
	/// <summary>
	/// One array per set, indexed by coin: the value is the position that coin occupies, or -1
	/// while it is on the shelf. Coin i is correct when its value is i.
	/// </summary>
	private int[] vstavlenie0 = new int[5];
	private int[] vstavlenie1 = new int[5];
	private int[] vstavlenie2 = new int[5];
	private int[] vstavlenie3 = new int[5];
	
	public Transform[] pos0 = new Transform[5];
	public Transform[] pos1 = new Transform[5];
	public Transform[] pos2 = new Transform[5];
	public Transform[] pos3 = new Transform[5];
	
	
	public Transform[] rotates = new Transform[5];
	/// <summary>
	/// Dial steps already applied per position, 0 to 4; one move changes a position's count by at
	/// most one, so a single step per check keeps the dial in line.
	/// </summary>
	private int[] currentRotates = new int[5];
	
	protected override void LoadSceneStates() 
	{
		StateList list = GSManager.Instance.GetMGState(id);
		if (list == null)
		{
			isMonetiVstavleni = false;
			isMGDone = false;
		}
		else 
		{
			if(!list.TryGetBoolValue("isMonetiVstavleni", out isMonetiVstavleni))
            {
				isMonetiVstavleni = false;
				print ("isMonetiVstavleni state missing");
			}
            
			if(!list.TryGetBoolValue("isMGDone", out isMGDone))
            {
				isMGDone = false;
				print ("isMGDone state missing");
			}
		}
		
		// Placements are not saved, so every load starts with all coins on the shelf and dial step
		// counts at zero.
		for (int i = 0; i < 5; i++) 
		{
			vstavlenie0[i] = -1;
			vstavlenie1[i] = -1;
			vstavlenie2[i] = -1;
			vstavlenie3[i] = -1;
			
			currentRotates[i] = 0;
		}
	}
	protected override void Start() 
	{
		base.Start();
		
		if (isMonetiVstavleni)
			hudManager.SetVisibleSkip();
		else 
			hudManager.SetVisibleHint();
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		
		if(isMonetiVstavleni)
		{
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
	}
	
	protected override void SaveSceneStates() 
	{
		StateList list = new StateList();
		list.Add("isMonetiVstavleni", isMonetiVstavleni);
		list.Add("isMGDone", isMGDone);
		GSManager.Instance.SetMGState( id, list);
	}
	
	public override void ClickBackButton()
	{
		SwitchToScene("ww20");
	}
	public override void ClickBackground() 
	{
		base.ClickBackground();
	}
	public override bool DragPredmetAndRemove(string name)
	{
		if (!IsAllowDragPredmet())
			return false;
		if(IsThereOpenedWindows())
			return false;
				
		if ( name == "P_B20Monety" )
		{
			StartMonetiVstavleniUpAnim();
			return true;
		}
		return false;
	}
	
	
	//=====================================================================================
	protected override void UpdateSceneObjectStates ()
	{
		// Board copies are hidden first so that only what the arrays record is shown; before the
		// coin item arrives, the cabinet stays hidden and the drop handler is enabled.
		for (int i = 0; i < 5; i++) 
		{
			monetaVstavleni0[i].gameObject.SetActive(false);
			monetaVstavleni1[i].gameObject.SetActive(false);
			monetaVstavleni2[i].gameObject.SetActive(false);
			monetaVstavleni3[i].gameObject.SetActive(false);
		}
		
		if (!isMonetiVstavleni) 
		{
			shkafUpMoneti.gameObject.SetActive(false);
			monetiDragHandler.SetActive(true);
		}
		else 
		{
			monetiDragHandler.SetActive(false);
			
			for (int i = 0; i < 5; i++) 
			{	
				if (vstavlenie0[i] != -1) 
				{
					// Example: vstavlenie0[2] == 4 moves set 0's coin 2 to pos0[4] and hides its
					// shelf copy.
					monetaVstavleni0[i].transform.position = pos0[vstavlenie0[i]].position;
					monetaVstavleni0[i].SetActive(true);
					polkaMoneti0[i].SetActive(false);
				}
				else 
				{
					monetaVstavleni0[i].SetActive(false);
					polkaMoneti0[i].SetActive(true);
				}
				
				if (vstavlenie1[i] != -1) 
				{
					monetaVstavleni1[i].transform.position = pos1[vstavlenie1[i]].position;
					monetaVstavleni1[i].SetActive(true);
					polkaMoneti1[i].SetActive(false);
				}
				else 
				{
					monetaVstavleni1[i].SetActive(false);
					polkaMoneti1[i].SetActive(true);
				}
				
				if (vstavlenie2[i] != -1) 
				{
					monetaVstavleni2[i].transform.position = pos2[vstavlenie2[i]].position;
					monetaVstavleni2[i].SetActive(true);
					polkaMoneti2[i].SetActive(false);
				}
				else 
				{
					monetaVstavleni2[i].SetActive(false);
					polkaMoneti2[i].SetActive(true);
				}
				
				if (vstavlenie3[i] != -1) 
				{
					monetaVstavleni3[i].transform.position = pos3[vstavlenie3[i]].position;
					monetaVstavleni3[i].SetActive(true);
					polkaMoneti3[i].SetActive(false);
				}
				else 
				{
					monetaVstavleni3[i].SetActive(false);
					polkaMoneti3[i].SetActive(true);
				}
			}
		}
	}
	
	private void StartMonetiVstavleniUpAnim()
	{
		isCustomOperation = true;
		isMonetiVstavleni = true;
		
		
		audio.PlayOneShot(kladem_monetki);
		// The cabinet starts fully transparent, and isCustomOperation stays true until
		// AfterMonetiShowAnim redraws the board.
		SetValueRecursively.SetAlpha( shkafUpMoneti.transform, 0, true);
		shkafUpMoneti.gameObject.SetActive(true);
		shkafUpMoneti.callBack = AfterMonetiShowAnim;
		shkafUpMoneti.StartCalculate();
		
		hudManager.SwitchToModeMG(GetPanelStrings());
		hudManager.SetVisibleSkip();
	}
	private void AfterMonetiShowAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates ();
	}
	public void ClickMonetaNaDoske(int first, int second)
	{
		if (isDisableForAnim)
			return;
		
		int[] list = null;
		switch (first) 
		{
		case 0:	list = vstavlenie0;	break;
		case 1:	list = vstavlenie1;	break;
		case 2:	list = vstavlenie2;	break;
		case 3:	list = vstavlenie3;	break;
		default:	print ("error no: first="+first);	break;
		}	
		
		// Finds which coin of this set sits at the clicked position; an empty position does
		// nothing.
		int index = -1;
		for (int i = 0; i < 5; i++) 
		{
			if (list[i] == second) 
			{
				index = i;
				break;
			}
		}
		if (index == -1)
			return;
		
		audio.PlayOneShot(vytyagivaem_monetu);
		
		// The coin is removed before dials are checked, so lifting a correct coin turns its dial
		// back a step; it is then picked up without the shelf sound.
		list[index] = -1;
		
		CheckForRotates ();
		
		ClickMonetaNaPolkeWithSound (first, index, false);
	}
	public void ClickMonetaNaPolke(int first, int second)
	{
		if (isDisableForAnim)
			return;
		
		int[] list = null;
		switch (first) 
		{
		case 0:	list = vstavlenie0;	break;
		case 1:	list = vstavlenie1;	break;
		case 2:	list = vstavlenie2;	break;
		case 3:	list = vstavlenie3;	break;
		default:	print ("error no: first="+first);	break;
		}
		// A coin already on the board cannot be taken from the shelf.
		if (list[second] != -1)
			return;
		
		ClickMonetaNaPolkeWithSound (first, second, true);
	}
	public void ClickMonetaNaPolkeWithSound(int first, int second, bool isPlaySound)
	{
		GameObject mg = null, mp = null;
		switch (first) 
		{
		case 0:	mg = monetaVstavleni0[second];	mp = polkaMoneti0[second];		break;
		case 1:	mg = monetaVstavleni1[second];	mp = polkaMoneti1[second];		break;
		case 2:	mg = monetaVstavleni2[second];	mp = polkaMoneti2[second];		break;
		case 3:	mg = monetaVstavleni3[second];	mp = polkaMoneti3[second];		break;
		default:	print ("error no: first="+first);	break;
		}
		
		
		// A DragGOFinger is attached to the board copy with basePos at the shelf coin, and the
		// shelf copy is hidden. The callback redraws from the arrays, so a coin that DragMoneta
		// did not place shows on the shelf again.
		mg.gameObject.SetActive(true);
		DragGOFinger drag = mg.gameObject.AddComponent<DragGOFinger>();
		drag.go = mg.transform;
		drag.DragName = mg.name;
		drag.callBack = AfterMonetaDragGOFinger;
		drag.transformZValue = -500;
		drag.StartTransforming();
		drag.relateDist = new Vector2(-80,30);
		drag.basePos = mp.transform.position;
		
		mp.SetActive(false);
		
		if (isPlaySound)
			audio.PlayOneShot( berem_monetku_sleva );
	}
	private void AfterMonetaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if (!isDragHappend)
		{
			audio.PlayOneShot( monetka_padaet );
		}	
		
		UpdateSceneObjectStates();
	}
	public bool DragMoneta(int first, int second, string name)
	{
		if (isDisableForAnim)
			return false; 
		
		int[] list = null;
		switch (first) 
		{
		case 0:	list = vstavlenie0;	break;
		case 1:	list = vstavlenie1;	break;
		case 2:	list = vstavlenie2;	break;
		case 3:	list = vstavlenie3;	break;
		}
		
		// The coin index is the third character of name, which must be a digit; a coin already on
		// the board is refused.
		int index = int.Parse(name.Substring (2, 1)) ;
		if (list[index] != -1)
			return false;
		
		// Any coin of this set already at the target position goes back to the shelf, so each
		// position holds at most one coin per set.
		for (int i = 0; i < 5; i++) 
		{
			if (list[i] == second) 
			{
				list[i] = -1;
			}
		}
		
		list[index] = second;
		
		audio.PlayOneShot (vstavlyaem_monetku);
		
		CheckForRotates();
		
		return true;
	}
	
	
	private void CheckForRotates()
	{
		// Example: if sets 0, 1 and 3 have coin 2 at position 2, the count is 3, and a dial at 2
		// steps turns one more 22.5 degrees about -z.
		for (int i = 0; i < 5; i++) 
		{
			int count = GetCurrectMonetaCount(i);
			if (currentRotates[i] < count) 
			{
				currentRotates[i] = count;
				audio.PlayOneShot(ctrelka_po);
				rotates[i].Rotate(Vector3.back, 22.5f);
			}
			else if (currentRotates[i] > count) 
			{
				currentRotates[i] = count;
				audio.PlayOneShot(ctrelka_protiv);
				rotates[i].Rotate(Vector3.back, -22.5f);
			}
		}
		
		// The finish needs all five dials at four steps, meaning every coin of every set is at its
		// own position.
		for (int i = 0; i < 5; i++) 
		{
			if (currentRotates[i]!=4)
				return;
		}
		
		StartFinishAnim(false);
	}
	private int GetCurrectMonetaCount(int index)
	{
		int count = 0;
		
		if (vstavlenie0[index] == index)
			count++;
			
		if (vstavlenie1[index] == index)
			count++;
		
		if (vstavlenie2[index] == index)
			count++;
		
		if (vstavlenie3[index] == index)
			count++;
		
		return count;
	}
	
	
	
	
	
	private void StartFinishAnim(bool isFromSkip)
	{
		isCustomOperation = true;
		
		// Moves are blocked and isMGDone is saved before the effects start.
		isDisableForAnim = true;
		isMGDone = true;
		SaveSceneStates();
		
		audio.PlayOneShot(vse_monety_pravilno);
		
		// Only the first effect gets the callback, so its end alone switches back to ww20; the
		// skip path does not call MiniGameFinished here.
		effect[0].callBack = AfterEffectFinishAnim;
		
		for (int i = 0; i < effect.Length; i++) 
		{
			SetValueRecursively.SetAlpha( effect[i].transform, 0, true);
			effect[i].gameObject.SetActive(true);
			effect[i].StartCalculate();
		}
		
		if(isFromSkip == false)
		{
			MiniGameFinished();
		}
	}
	private void AfterEffectFinishAnim()
	{
		isCustomOperation = false;
		SwitchToScene("ww20");
	}
	
	
	
	public override void ClickSkip()
	{
		base.ClickSkip();
		
		for (int i = 0; i < 5; i++) 
		{
			// Skip puts every coin at its own position and sets each dial straight to -90 degrees,
			// four 22.5-degree steps from unrotated, without updating currentRotates.
			vstavlenie0[i] = i;
			vstavlenie1[i] = i;
			vstavlenie2[i] = i;
			vstavlenie3[i] = i;
		}
		
		for (int i = 0; i < 5; i++) 
		{
			rotates[i].localRotation = Quaternion.Euler(0, 0, -90);
		}
		
		UpdateSceneObjectStates ();
		StartFinishAnim (true);
	}
}
