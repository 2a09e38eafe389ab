/*
 * Moves one pipe between a lower and an upper marker using the timer inherited from
 * CalculatePercent, and reverses mid-way when the opposite direction is requested. MG13Manager
 * calls UpAnim or DownAnim after each tile move, and a pipe that reaches the top asks the manager
 * to check whether every pipe is up.
 */
using UnityEngine;

public class MG13Truba : CalculatePercent 
{
	public MG13Manager mgManager;
	public Transform truba;
	
	public Transform downPos;
	public Transform upPos;
	
	private bool isUpState;
	private bool isUpAnim;
	private bool isDownAnim;
	public AudioClip lica_voshli_v_soedinenie;//+
	public AudioClip lica_vyshli_iz_soedineniya;//+ лица вышли из соединения
	
	public float animTime=1.0f;
	
	/// <summary>
	/// Copies the inspector duration into the inherited timer before any animation can start.
	/// </summary>
	void Awake()
	{
		time=animTime;
	}
	
	
	void Start () 
	{
	
	}
	
	protected override void Update ()
	{
		base.Update();
		if(isRunning)
		{
			if(isUpAnim)
			{
				truba.position=Vector3.Lerp(downPos.position, upPos.position, currentPercent);
				if(currentPercent>=1)
				{
					truba.position=upPos.position;
					StopCalculate();
					isUpState=true;
					isUpAnim=false;
					
					mgManager.CheckForFinish();
				}
			}
			else
			{
				truba.position=Vector3.Lerp(upPos.position, downPos.position, currentPercent);
				if(currentPercent>=1)
				{
					truba.position=downPos.position;
					StopCalculate();
					isUpState=false;
					isDownAnim=false;
				}
			}
		}
	}
	public void UpAnim()
	{
		float tempTime=0;
		if(isUpAnim)//Уже идет анимация
			return;
		
		if(isDownAnim)//Трубу хотят остановить
		{
			// Reversing a running descent restarts the timer at the mirrored point, so with time 1
			// and currentTime 0.3 the rise resumes at 0.7 instead of jumping back to the bottom.
			tempTime=time-currentTime;
		}
		else
		if(isUpState)//Уже
			return;

		StopCalculate();		
		isDownAnim=false;
		isUpAnim=true;
		isUpState=false;		
		StartCalculate();
		currentTime=tempTime;
		audio.PlayOneShot(lica_voshli_v_soedinenie);
	}
	
	public void DownAnim()
	{
		float tempTime=0;
		if(isDownAnim)//Уже идет анимация
			return;
		
		if(isUpAnim)//Трубу хотят остановить
		{
			tempTime=time-currentTime;
		}
		else
		if(!isUpState)//Уже
		{
			return;
		}
		
		StopCalculate();
		isDownAnim=true;
		isUpAnim=false;
		isUpState=true;
		StartCalculate();
		currentTime=tempTime;
		audio.PlayOneShot(lica_vyshli_iz_soedineniya);
	}
	
	/// <summary>
	/// True only when the pipe rests at the top with no animation running; the flag alone is not
	/// enough because DownAnim leaves isUpState true while descending.
	/// </summary>
	public bool IsNameste()
	{
		if(isUpState && !isDownAnim && !isUpAnim)
			return true;
		else return false;
	}

}
