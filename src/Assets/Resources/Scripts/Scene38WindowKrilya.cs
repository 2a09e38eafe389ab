/*
 * Runs a window with two stone slots and two item drops, keeping all progress as flags on
 * Scene38Manager. DrawObjectByState rebuilds every visible object and drop target from those
 * flags. Each successful drop sets its flags first and then starts a RotateMoveStepByStep
 * animation whose callback clears _otherProcesses and redraws. The kuvshin drop is accepted only
 * after both stones and the krilya item are in place. That drop starts a chain: kuvshin, then
 * rotates, then at rotates step 3 the krilyaIzcheznavenia and wings animations, then a final
 * redraw.
 */
using UnityEngine;

public class Scene38WindowKrilya : SceneWindow 
{

	/// <summary>
	/// Holds every flag this window reads and writes (slot filled, slot colour, krilya placed,
	/// kuvshin step done, wings present); the window itself only keeps _otherProcesses.
	/// </summary>
	public Scene38Manager sceneManager;

	//---------------------------------------------------------------
	
	public RotateMoveStepByStep leftBlue;
	/// <summary>
	/// Each slot has one animated object per colour, and DrawObjectByState shows at most one of the
	/// pair, chosen by isLeftKamenBlue or isRightKamenBlue.
	/// </summary>
	public RotateMoveStepByStep leftGreen;

	/// <summary>
	/// Glow objects for the left stone; DrawObjectByState changes them only while both slots are
	/// filled, and turns both off when the left slot is empty.
	/// </summary>
	public SvetSvech leftBlueLight;
	public SvetSvech leftGreenLight;

	public RotateMoveStepByStep rightBlue;
	public RotateMoveStepByStep rightGreen;
	
	public SvetSvech rightBlueLight;
	public SvetSvech rightGreenLight;

	/// <summary>
	/// Drop targets for the stones; each is active only while its slot is empty, which is what
	/// keeps a second stone out of a filled slot.
	/// </summary>
	public GameObject leftKamenDragHandler;
	public GameObject rightKamenDragHandler;

	public AudioClip vstavlyaem_kristall;

	//---------------------------------------------------------------
	
	public RotateMoveStepByStep krilya;
	/// <summary>
	/// Drop target for the krilya item; it is active only while the item is not placed and the
	/// kuvshin step is not done.
	/// </summary>
	public GameObject krilyaDragHandler;
	public AudioClip kladem_krylyshki;

	//---------------------------------------------------------------
	
	public RotateMoveStepByStep kuvshin;
	/// <summary>
	/// Drop target for the kuvshin item; it is enabled only when both slots and the krilya item are
	/// filled and the kuvshin step has not run yet.
	/// </summary>
	public GameObject kuvshinDragHandler;
	public AudioClip sypem_zvezdnuyu_pyl;

	public ParticleSystem particles;
	public ParticleSystem wingsParticleSystem;

	//---------------------------------------------------------------
	
	public RotateMoveStepByStep krilyaIzcheznavenia;
	/// <summary>
	/// wings and wingsCollider are shown together whenever isWingsPresent is true; the wings
	/// animation itself is started from the rotates step callback.
	/// </summary>
	public RotateMoveStepByStep wings;
	public GameObject wingsCollider;

	//---------------------------------------------------------------
	
	public RotateMoveStepByStep rotates;

	/// <summary>
	/// Coloured parts enabled by AfterKuvshinAnim: one big and one small per side, in that side's
	/// stone colour; DrawObjectByState never toggles them.
	/// </summary>
	public GameObject leftBigBlue;
	public GameObject leftSmallBlue;
	public GameObject leftBigGreen;
	public GameObject leftSmallGreen;

	public GameObject rightBigBlue;
	public GameObject rightSmallBlue;
	public GameObject rightBigGreen;
	public GameObject rightSmallGreen;

    
    //-----------------------------------------------

    protected override void Start() 
	{
        base.Start();
	}

	protected override void Update()
	{
        base.Update();
	}

    //----------------------------------------------
	
	public override bool ShowWindow()
	{
		// Returns false without drawing while the manager forbids operations. Otherwise the state
		// is drawn before the base show, so the window opens with the current layout.
		if (!sceneManager.IsAllowOperation())
		{
			return false;
		}
		
		DrawObjectByState();
		
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation())
		{
			return false;
		}
		
		base.HideWindow();
		
		// The closing clip is optional; an unassigned clip is skipped through Unity's
		// object-to-bool check.
		if (zakrytieOknaAudio)
		{
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}
	
	//-----------------------------------------------

	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// When the left slot is filled, its stone matches isLeftKamenBlue. Its light matches only
		// once the right slot is also filled.
		if (sceneManager.isLeftKamenPresent)	//на одном из мест голубой или зеленый камень
		{
			if (sceneManager.isLeftKamenBlue)	//голубой камень
			{
				leftBlue.gameObject.SetActive(true);
				leftGreen.gameObject.SetActive(false);
				
				if (sceneManager.isLeftKamenPresent && sceneManager.isRightKamenPresent)
				{
					leftBlueLight.gameObject.SetActive(true);
					leftGreenLight.gameObject.SetActive(false);
				}
			}					
			else
			{
				leftBlue.gameObject.SetActive(false);
				leftGreen.gameObject.SetActive(true);
				
				if (sceneManager.isLeftKamenPresent && sceneManager.isRightKamenPresent)
				{
					leftBlueLight.gameObject.SetActive(false);
					leftGreenLight.gameObject.SetActive(true);
				}
			}
		}
		else	//на этом месте нет камня
		{
			// An empty slot hides both colour variants and both lights.
			leftBlue.gameObject.SetActive(false);
			leftGreen.gameObject.SetActive(false);
			
			leftBlueLight.gameObject.SetActive(false);
			leftGreenLight.gameObject.SetActive(false);
		}
		
		//----------------------------------------------
		
		if (sceneManager.isRightKamenPresent)			//на одном из мест голубой или зеленый камень
		{
			if (sceneManager.isRightKamenBlue)		//голубой камень
			{
				rightBlue.gameObject.SetActive(true);
				rightGreen.gameObject.SetActive(false);

				if (sceneManager.isLeftKamenPresent && sceneManager.isRightKamenPresent)
				{
					rightBlueLight.gameObject.SetActive(true);
					rightGreenLight.gameObject.SetActive(false);
				}
			}					
			else
			{
				rightBlue.gameObject.SetActive(false);
				rightGreen.gameObject.SetActive(true);
				
				if (sceneManager.isLeftKamenPresent && sceneManager.isRightKamenPresent)
				{
					rightBlueLight.gameObject.SetActive(false);
					rightGreenLight.gameObject.SetActive(true);
				}
			}
		}
		else								//на этом месте нет камня
		{
			rightBlue.gameObject.SetActive(false);
			rightGreen.gameObject.SetActive(false);
			
			rightBlueLight.gameObject.SetActive(false);
			rightGreenLight.gameObject.SetActive(false);
		}
		
		//--------------------------------------------
		
		if (sceneManager.isLeftKamenPresent)			//камень уже выложен на место
		{
			// A filled slot disables its drop target, so DragKamen can only be reached for an
			// empty slot.
			leftKamenDragHandler.SetActive(false);
		}
		else											//не выложен камень на место
		{
			leftKamenDragHandler.SetActive(true);
		}
		
		if (sceneManager.isRightKamenPresent)		//камень уже выложен на место
		{
			rightKamenDragHandler.SetActive(false);
		}
		else											//не выложен камень на место
		{
			rightKamenDragHandler.SetActive(true);
		}
		
		//----------------------------------------------
		
		if (sceneManager.isMagiaKuvshinDone)		// волшебство над крыльями с помощью кувшина уже сделано
		{
			krilya.gameObject.SetActive(false);
			krilyaDragHandler.SetActive(false);
		}
		else
		{
			//volshebstvo nad krylami eshe ne sdelano
			if ( sceneManager.isKriklyaPresent )		//предмет крылья уже выложен на место
			{
				krilya.gameObject.SetActive(true);
				krilyaDragHandler.SetActive(false);
			}
			else										//предмет крылья еще не выложен на место
			{
				krilya.gameObject.SetActive(false);
				krilyaDragHandler.SetActive(true);
			}
		}
		
		//----------------------------------------------
		
		if (sceneManager.isWingsPresent)
		{
			wings.gameObject.SetActive(true);
			wingsCollider.SetActive(true);
		}
		else
		{
			wings.gameObject.SetActive(false);
			wingsCollider.SetActive(false);
		}
		
		//----------------------------------------------
		
		if (!sceneManager.isMagiaKuvshinDone
		    && sceneManager.isLeftKamenPresent && sceneManager.isRightKamenPresent
		    && sceneManager.isKriklyaPresent)
		{
			kuvshinDragHandler.SetActive(true);
		}
		else
		{
			kuvshinDragHandler.SetActive(false);
		}

		//ограничители
		sceneManager.UpdateSceneObjectStates();
	}
	
	//-------------------------------------------------------------
		
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{		
		// The target is switched off only after a hide fade has finished, so it stays visible
		// while fading out.
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (!isFadeStartToEnd)		//если окно спрятали
		{
			target.gameObject.SetActive(false);
		}
	}
	
	//-------------------------------------------------------------
	
	public override bool DragPredmetAndRemove(string predmetName)
	{
		// Returns true only for the two known item names, each of which starts its animation; any
		// other name returns false and changes nothing.
		if (!sceneManager.IsAllowDragPredmet())
		{
			return false;
		}
		
		if (predmetName == "P_B38Krylya")
		{
			StartKrilyaAnim ();
			
			return true;
		}
		else if (predmetName == "P_B38ZvezdnayaPyl")
		{
			StartKuvshinMagiaAnim ();
			
			return true;
		}
		
		return false;
	}
	
	public bool DragKamen(int pos, int index)
	{
		print(pos+ "    "+index);
		
		// pos 0 is the left slot and pos 1 the right; any other pos returns false. index 0 means
		// blue and every other index green. Example: DragKamen(1, 2) on an empty right slot sets
		// isRightKamenPresent true and isRightKamenBlue false, then animates rightGreen.
		if (pos == 0)		//левое место
		{
			if (sceneManager.isLeftKamenPresent)
			{
				return false;
			}
			
			// The slot is marked filled before the animation, so a second drop on it is refused.
			// The colour must be set before StartLeftKamenAnim, which reads it to pick the object.
			sceneManager.isLeftKamenPresent = true;
			
			if (index == 0)		//голубой камень
			{
				sceneManager.isLeftKamenBlue = true;
			}
			else
			{
				sceneManager.isLeftKamenBlue = false;
			}
			
			StartLeftKamenAnim ();
			
			return true;
		}
		else if (pos == 1)	//правое место
		{
			if (sceneManager.isRightKamenPresent)
			{
				return false;
			}
			
			sceneManager.isRightKamenPresent = true;
			
			if (index == 0)		//голубой камень
			{
				sceneManager.isRightKamenBlue = true;
			}
			else
			{
				sceneManager.isRightKamenBlue = false;
			}
			
			StartRightKamenAnim ();
			
			return true;
		}
		
		return false;
	}
	
	//---------------------------------------
	
	private void StartLeftKamenAnim()
	{
		audio.PlayOneShot (vstavlyaem_kristall);
		
		RotateMoveStepByStep kamen;
		
		if (sceneManager.isLeftKamenBlue)
		{
			kamen = leftBlue;
		}
		else
		{
			kamen = leftGreen;
		}
		
		// The chosen stone starts fully transparent, is made active, then runs its step animation.
		// Completion calls AfterKamenAnim.
		SetValueRecursively.SetAlpha (kamen.transform, 0f, true);
		kamen.gameObject.SetActive(true);
		
		kamen.callBack = this.AfterKamenAnim;
		kamen.StartCalculate();
		
		// Stays true until AfterKamenAnim clears it.
		_otherProcesses = true;
	}
	
	/// <summary>
	/// Mirrors StartLeftKamenAnim for the right slot, sharing the same sound and completion
	/// callback.
	/// </summary>
	private void StartRightKamenAnim()
	{
		audio.PlayOneShot (vstavlyaem_kristall);
		
		RotateMoveStepByStep kamen;
		
		if (sceneManager.isRightKamenBlue)
		{
			kamen = rightBlue;
		}
		else
		{
			kamen = rightGreen;
		}
		
		SetValueRecursively.SetAlpha (kamen.transform, 0f, true);
		kamen.gameObject.SetActive(true);
		
		kamen.callBack = this.AfterKamenAnim;
		kamen.StartCalculate();
		
		_otherProcesses = true;
	}
	
	/// <summary>
	/// Shared by both slots; the redraw is what switches on the lights and the kuvshin drop target
	/// once the second stone lands.
	/// </summary>
	private void AfterKamenAnim()
	{
		_otherProcesses = false;
		
		DrawObjectByState();
	}
	
	//---------------------------------------
	
	private void StartKrilyaAnim()
	{
		// The manager records the placement through VstavilKrilya before the animation starts, so
		// a redraw during the animation already treats the item as placed.
		_otherProcesses = true;
		
		sceneManager.VstavilKrilya();
		
		audio.PlayOneShot (kladem_krylyshki);
		
		SetValueRecursively.SetAlpha (krilya.transform, 0f, true);
		krilya.gameObject.SetActive(true);
		
		krilya.callBack = this.AfterKrilyaAnim;
		krilya.StartCalculate();
	}
	
	private void AfterKrilyaAnim()
	{
		_otherProcesses = false;
		
		DrawObjectByState();
	}
	
	//---------------------------------------
	
	private void StartKuvshinMagiaAnim()
	{
		// MagiaSdelano is called before any animation, so the kuvshin drop target is already off
		// if anything redraws mid-sequence. Both particle systems start alongside the kuvshin
		// animation.
		audio.PlayOneShot (sypem_zvezdnuyu_pyl);
		
		_otherProcesses = true;
		
		sceneManager.MagiaSdelano();
		
		SetValueRecursively.SetAlpha (kuvshin.transform, 0f, true);
		kuvshin.gameObject.SetActive(true);
		
		kuvshin.callBack = this.AfterKuvshinAnim;
		kuvshin.StartCalculate();
		
		particles.gameObject.SetActive(true);
		particles.Play();
		
		wingsParticleSystem.gameObject.SetActive(true);
		wingsParticleSystem.Play();
	}
	
	/// <summary>
	/// The kuvshin object is hidden and rotates fades in with one pair of coloured parts per side.
	/// Example: a blue left and a green right enable leftBigBlue, leftSmallBlue, rightBigGreen and
	/// rightSmallGreen.
	/// </summary>
	private void AfterKuvshinAnim()
	{
		kuvshin.gameObject.SetActive(false);
		
		SetValueRecursively.SetAlpha (rotates.transform, 0f, true);
		rotates.gameObject.SetActive(true);
		
		if (sceneManager.isLeftKamenBlue)
		{
			leftBigBlue.SetActive(true);
			leftSmallBlue.SetActive(true);
		}
		else
		{
			leftBigGreen.SetActive(true);
			leftSmallGreen.SetActive(true);
		}
		
		if (sceneManager.isRightKamenBlue)
		{
			rightBigBlue.SetActive(true);
			rightSmallBlue.SetActive(true);
		}
		else
		{
			rightBigGreen.SetActive(true);
			rightSmallGreen.SetActive(true);
		}
		
		// The step-3 callback starts the krilyaIzcheznavenia and wings animations separately from
		// the completion callback, which alone clears _otherProcesses.
		rotates.SetStepCallBack(3, this.AfterRotatesStepAnim);
		rotates.callBack = this.AfterRotatesAnim;
		rotates.StartCalculate();
	}
	
	/// <summary>
	/// Starts krilyaIzcheznavenia as is and fades the wings in from alpha 0; neither animation is
	/// given a callback here.
	/// </summary>
	public void AfterRotatesStepAnim()
	{
		krilyaIzcheznavenia.gameObject.SetActive(true);
		krilyaIzcheznavenia.StartCalculate();
		
		SetValueRecursively.SetAlpha (wings.transform, 0f, true);
		wings.gameObject.SetActive(true);
		wings.StartCalculate();
	}
	
	private void AfterRotatesAnim()
	{
		// Closes the sequence begun in StartKuvshinMagiaAnim; _otherProcesses stays true from that
		// call until here.
		_otherProcesses = false;
		
		DrawObjectByState();
	}
	
	//------------------------------------------
	
	public void ClickWings()
	{
		// Sets a flag through GSManager, records the pickup with VziatVings, then redraws so the
		// wings objects follow the updated isWingsPresent.
		GSManager.Instance.SetScene36DemonVScene3_1();
		
		sceneManager.VziatVings();
		DrawObjectByState();
	}
}
