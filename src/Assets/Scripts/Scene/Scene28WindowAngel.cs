using UnityEngine;

/// <summary>
/// Angel popup: taking the harp plays light and door animations, then the candles can be picked up.
/// </summary>
public class Scene28WindowAngel : SceneWindow {
	public Scene28Manager sceneManager;

	public GameObject svechiCollider;
	public GameObject svechi ;
	
	public GameObject arfaDragHandler;
	public RotateMoveStepByStep arfa;

	public RotateMoveStepByStep otkritiDver;
	public RotateMoveStepByStep zakritiDver;

	public RotateMoveStepByStep svetAngela;

	public AudioClip otdaem_arfu_angelochku;

	
	protected override void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}
	
	public override bool ShowWindow()
	{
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
		
		// The closing sound plays only if a clip is assigned.
		if(zakrytieOknaAudio != null)
			audio.PlayOneShot(zakrytieOknaAudio);
		
		return true;
	}

	//метод изменяет параметры объектов попапа ангела в зависимсоти от состояний - есть ли арфа, свеча, тд
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		
		if(sceneManager.isArfaPresent) 
		{
			arfa.gameObject.SetActive(true);
			arfaDragHandler.SetActive(false);
			
			zakritiDver.gameObject.SetActive(false);
			otkritiDver.gameObject.SetActive(true);
			
			if(sceneManager.isSvechiPresent)
			{
				svechi.SetActive(true);
				svechiCollider.SetActive(true);
			}
			else 
			{
				svechi.SetActive(false);
				svechiCollider.SetActive(false);
			}  
		}
		else
		{
			arfa.gameObject.SetActive(false);
			arfaDragHandler.SetActive(true);
			
			zakritiDver.gameObject.SetActive(true);
			otkritiDver.gameObject.SetActive(false);
			
			// Without the harp the candles stay hidden even while isSvechiPresent is true.
			svechi.SetActive(false);
			svechiCollider.SetActive(false);
		}

		
		sceneManager.UpdateSceneObjectStates(); //объекты из попапа ангела влияют на состояния сцены - например, на то, есть ли арфа и свеча
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) 
		{
			// do nothing
		}
		else 
		{
			target.gameObject.SetActive(false); //после того, как окошко целиком закроется, объект setActive(false) - выкл
		}
	}

	//метод драгает арфу
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet()) 
		{
			return false;
		}
		if(predmetName == "P_B28Arfa") 
		{
			VstavilArfa();
			return true;
		}
		return false;
	}

	public void VstavilArfa()
	{
		// This stays true until the door-close callback clears it.
		_otherProcesses = true; //пока проиг. анимало вставки арфы больше попапов не открывается
		
		// Saved before any animation, so leaving mid-animation still keeps the harp.
		sceneManager.VstavilArfa(); //то, что арфа вставлена записывается в состояние сцены
		
		//сначала появялется свеча
		svechi.SetActive(true);
		
		//потом на арфу ставится альфа 0, лиюо же она оттуда появится как бы из воздуха
		SetValueRecursively.SetAlpha(arfa.transform, 0, true);
		arfa.gameObject.SetActive(true);
		arfa.StartCalculate();
		
		//анимация свечения появляется
		SetValueRecursively.SetAlpha(svetAngela.transform, 0, true);
		svetAngela.gameObject.SetActive(true);
		svetAngela.SetStepCallBack(2, AfterSvetGorit); //на втором шагу анимации света открывается дверь
		svetAngela.StartCalculate();
		
		audio.PlayOneShot(otdaem_arfu_angelochku); //звук
	}
	
	public void AfterSvetGorit()
	{ 
		//сразу после этого (в анимации вставки арфы) открытие двери появляется с альфа 0 - оттуда появ
		SetValueRecursively.SetAlpha(otkritiDver.transform, 0, true);
		otkritiDver.gameObject.SetActive(true);
		
		otkritiDver.StartCalculate(); //двери открываются и через некоторое время закрываются - в анимации сделано
		
		// The callback is set before starting so the end of the animation is not missed.
		zakritiDver.callBack = AfterZakritiDverAnim;
		zakritiDver.StartCalculate();
	}
	private void AfterZakritiDverAnim()
	{ //после закрытия двери процесс заканчивается и окошко перерисовывается
		_otherProcesses = false;
		// Redrawing after clearing the flag shows the final harp-and-candles look.
		DrawObjectByState();
	}
	
	//щелчок по свече
	public void ClickSvecha()
	{
		// The flag clears first so the redraw hides the candles.
		sceneManager.VziataSvecha();	
		DrawObjectByState();		
	}
}
