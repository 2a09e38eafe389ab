/*
 * Runs a three-drum combination lock that becomes usable once a stethoscope item is dropped on it.
 * Each click queues one digit step on a drum, and Update turns that drum smoothly toward the step.
 * When a drum settles on its target digit, a wave animation plays. After each wave, AfterVolnaAnim
 * checks all three drums for 9, 2 and 4; on a match it saves the solved state, turns the handle
 * and returns to scene ww8. The stethoscope and solved flags are saved per minigame id and
 * restored in LoadSceneStates.
 */
using UnityEngine;

public class MG14Manager : BaseMGManager 
{
	private bool isMGDone=false;
	private bool isStatoskopNameste=false;
	public GameObject statoskop;
	public GameObject statoskopDragHandler;
	
	public Transform[] baraban;
	
	public float rotateSpeed=1.0f;
	public float rotationStep=10.0f;
	
	public GameObject[] cifri0;
	public GameObject[] cifri1;
	public GameObject[] cifri2;
	
	public GameObject[] barabanColliders;
	/// <summary>
	/// currentState is the digit a drum is heading to, and barabanLastState is how far its
	/// animation has got; the two differ only while that drum is turning.
	/// </summary>
	private int[] currentState=new int[3];//0-9 controll state
	private float[] barabanLastState=new float[3];//0-10 visual state. Looks like a loop but it's not
	
	public AudioClip prislonyaem_stetoskop;//+
	public AudioClip prokruchivaem_disk;//+
	public AudioClip gromkii_schelchok;//+
	public AudioClip otkryvaetsya_seif_2;
	
	public RotateMoveStepByStep volna;
	public RotateMoveStepByStep ruchkaRotate;
	
	protected override void LoadSceneStates ()
	{
		StateList state= GSManager.Instance.GetMGState(id);
		if(state==null)//первый заход
		{
			//По умолчанию
			isStatoskopNameste=false;
			
			isMGDone=false;
		}
		else
		{
			if(!state.TryGetBoolValue("isStatoskopNameste", out isStatoskopNameste))
			{
				isStatoskopNameste=false;
				print ("isStatoskopNameste state missing");
			}
			
			if(!state.TryGetBoolValue("isMGDone", out isMGDone))
			{
				isMGDone=false;
				print ("isMGDone state missing");
			}
			
		}
		
		// A solved lock is restored directly onto the target digits with both arrays equal, so
		// Update starts no spin.
		if(isMGDone)
		{
			barabanLastState[0]=currentState[0]=9;
			barabanLastState[1]=currentState[1]=2;
			barabanLastState[2]=currentState[2]=4;
		}

	}
	protected override void Start ()
	{
		base.Start ();
		
		if(isStatoskopNameste)
			hudManager.SetVisibleSkip();
		else
			hudManager.SetVisibleHint();

		
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	
	protected override void AfterSceneFadeBlack ()
	{
		base.AfterSceneFadeBlack ();
		
		if(isStatoskopNameste)
		{
			hudManager.SwitchToModeMG(GetPanelStrings());
			hudManager.SetVisibleSkip();
		}
		
		// Re-entering a solved scene reruns the final check, which finds 9, 2 and 4 and plays the
		// handle turn again before leaving.
		if(isMGDone)
			AfterVolnaAnim();
	}
	
	protected override void SaveSceneStates ()
	{
		StateList state= new StateList();
		state.Add("isStatoskopNameste", isStatoskopNameste); 
		state.Add("isMGDone", isMGDone);
		
		GSManager.Instance.SetMGState(id, state);
		
		
	}
	
	public override void ClickBackButton ()
	{
		SwitchToScene("ww8");
	}
	
	public override void ClickBackground ()
	{
		
	}
	
	public override bool DragPredmetAndRemove (string name)
	{
		if(!IsAllowDragPredmet())
			return false;
		
		if(name=="P_B08Statoskop")
		{
			StatoskopNameste();
			return true;
		}
		
		return false;
	}
	
	protected override void UpdateSceneObjectStates ()
	{
		if(isStatoskopNameste)
		{
			statoskop.SetActive(true);
			statoskopDragHandler.SetActive(false);
			for(int i=0;i<3; i++)
			{
				barabanColliders[i].SetActive(true);
			}
			
		}
		else
		{
			statoskop.SetActive(false);
			statoskopDragHandler.SetActive(true);
			
			for(int i=0;i<3; i++)
			{
				barabanColliders[i].SetActive(false);
			}
		}
		
		for(int i=0;i<10;i++)
		{
			cifri0[i].SetActive(false);
			cifri1[i].SetActive(false);
			cifri2[i].SetActive(false);
		}
		
		// Floor maps fractional progress such as 8.6 to digit 8; values stay below 10 because the
		// end of each spin wraps 10 back to 0.
		cifri0[(int)Mathf.Floor(barabanLastState[0])].SetActive(true);
		cifri1[(int)Mathf.Floor(barabanLastState[1])].SetActive(true);
		cifri2[(int)Mathf.Floor(barabanLastState[2])].SetActive(true);
	}
	public void StatoskopNameste()
	{
		isStatoskopNameste=true;
		SaveSceneStates();
		
		UpdateSceneObjectStates();
		
		audio.PlayOneShot(prislonyaem_stetoskop);
		
		hudManager.SwitchToModeMG(GetPanelStrings());
		hudManager.SetVisibleSkip();
	}
	
	public void ClickBaraban(int index)
	{
		if(isMGDone)
			return;
		
		// Clicks during a spin are ignored, so each drum is at most one step ahead of its
		// animation.
		if(barabanLastState[index]<currentState[index]) //Если анимация не закончилась, то ничего не делаем
			return;
		
		
		currentState[index]++;
		UpdateSceneObjectStates();
		audio.PlayOneShot(prokruchivaem_disk);
		
	}
	
	void Update()
	{
		//Anim for first baraban
		if(barabanLastState[0]<currentState[0])
		{
			// Progress advances rotateSpeed steps per second, and the drum turns rotationStep
			// degrees per step; with speed 1, step 10 and a 0.02 s frame, that is 0.02 of a step
			// and 0.2 degrees.
			float delta=rotateSpeed*Time.deltaTime;
			if((barabanLastState[0]+delta) < currentState[0])
			{
				baraban[0].Rotate(Vector3.forward, delta*rotationStep);
				barabanLastState[0]+=delta;
			}
			else 
			{//End
				// The last frame turns only the remainder, so one full step always adds exactly
				// rotationStep degrees; a move from 9 to 10 then wraps both values to 0.
				float rotateDelta=currentState[0]-barabanLastState[0];
				baraban[0].Rotate(Vector3.forward, rotateDelta*rotationStep);
				
				if(currentState[0]>=10)
				{
					currentState[0]-=10;
				}
				
				barabanLastState[0]=currentState[0];
				UpdateSceneObjectStates();
				
				//Check for correct value for baraban 0
				if(currentState[0]==9)
				{
					StatoskopVolnaAnim();
				}
				
			}
		}
		
		//Anim for second baraban
		if(barabanLastState[1]<currentState[1])
		{
			float delta=rotateSpeed*Time.deltaTime;
			if((barabanLastState[1]+delta) < currentState[1])
			{
				baraban[1].Rotate(Vector3.forward, delta*rotationStep);
				barabanLastState[1]+=delta;
			}
			else 
			{//End
				float rotateDelta=currentState[1]-barabanLastState[1];
				baraban[1].Rotate(Vector3.forward, rotateDelta*rotationStep);
				
				if(currentState[1]>=10)
				{
					currentState[1]-=10;
				}
				
				barabanLastState[1]=currentState[1];
				UpdateSceneObjectStates();
				
				//Check for correct value for baraban 1
				if(currentState[1]==2)
				{
					StatoskopVolnaAnim();
				}
				
			}
		}
		
		//Anim for third baraban
		if(barabanLastState[2]<currentState[2])
		{
			
			float delta=rotateSpeed*Time.deltaTime;
			if((barabanLastState[2]+delta) < currentState[2])
			{
				baraban[2].Rotate(Vector3.forward, delta*rotationStep);
				barabanLastState[2]+=delta;
			}
			else 
			{//End
				float rotateDelta=currentState[2]-barabanLastState[2];
				baraban[2].Rotate(Vector3.forward, rotateDelta*rotationStep);
				
				if(currentState[2]>=10)
				{
					currentState[2]-=10;
				}
				
				barabanLastState[2]=currentState[2];
				UpdateSceneObjectStates();
				
				//Check for correct value for baraban 2
				if(currentState[2]==4)
				{
					StatoskopVolnaAnim();
				}
				
			}
		}
	}
	
	/// <summary>
	/// The click and wave play whenever any single drum lands on its own digit, even if the others
	/// are wrong; the full combination is checked only when the wave ends.
	/// </summary>
	void StatoskopVolnaAnim()
	{
		audio.PlayOneShot(gromkii_schelchok);
		
		volna.gameObject.SetActive(true);
		volna.callBack=AfterVolnaAnim;
		volna.StartCalculate();
	}
	
	void AfterVolnaAnim()
	{
		volna.gameObject.SetActive(false);
		if(currentState[0]==9 && currentState[1]==2 && currentState[2]==4)
		{
			isMGDone=true;
			SaveSceneStates();
			
			SoundManager.Instance.PlayOneShot(otkryvaetsya_seif_2);
			
			ruchkaRotate.callBack=AfterRuchkaRotateAnim;
			ruchkaRotate.StartCalculate();
		}
	}
	
	void AfterRuchkaRotateAnim()
	{
		MiniGameFinished();
		SwitchToScene("ww8");
	}

	/// <summary>
	/// Skipping marks the lock solved and leaves for ww8 without the handle animation.
	/// </summary>
	public override void ClickSkip ()
	{
		base.ClickSkip ();
		isMGDone=true;
		SaveSceneStates();
		SwitchToScene("ww8");
	}
}
