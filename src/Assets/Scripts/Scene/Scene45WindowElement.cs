/*
 * A window that takes the drained battery dropped onto it, plays a charging animation and then
 * gives the charged battery to the inventory through the scene manager. The manager's
 * isElektrashokIspolzovat flag, cleared as soon as the battery goes in, hides the battery drag
 * area on every later draw. Each redraw of the window also redraws the room behind it.
 */
using UnityEngine;

public class Scene45WindowElement : SceneWindow {
	public Scene45Manager sceneManager;
	public AudioClip batareika_zaryajaetsya;
	public GameObject batareiaDragHandler;
	public RotateMoveStepByStep rychkiSvabodni;
	public RotateMoveStepByStep rychkiZariadka;
	public GameObject molnia;

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();
	}

	public override bool ShowWindow()
	{
		if (!sceneManager.IsAllowOperation())
			return false;

		DrawObjectByState();
		base.ShowWindow();
		return true;
	}

	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		base.HideWindow();
		if(zakrytieOknaAudio != null)
			audio.PlayOneShot(zakrytieOknaAudio);
		return true;
	}



	/// <summary>
	/// Shows the drag area only while isElektrashokIspolzovat is still true, then redraws the room.
	/// </summary>
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if(sceneManager.isElektrashokIspolzovat){ //условие для видимости области взять батарейку
			batareiaDragHandler.SetActive(true);
		}
		else{
			batareiaDragHandler.SetActive(false);
		}
		
		sceneManager.UpdateSceneObjectStates();//вызывает рисовку сцены которая находится у нас
	}

	//окончания анимации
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

	/// <summary>
	/// Accepts only "P_B45BatareykaRazryajena"; any other item, or a drop while dragging is
	/// disallowed, returns false.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName)
	{//при драг дропе предмета после окончания события
		if (!sceneManager.IsAllowDragPredmet())
		{
			return false;
		}
		if (predmetName == "P_B45BatareykaRazryajena")
		{
			StartBatareiaAnim();

			return true;
		}
		return false;
	}

	/// <summary>
	/// The flag is saved before the animation, and _otherProcesses stays true until
	/// AfterBatareiaAnim runs.
	/// </summary>
	private void StartBatareiaAnim()
	{
		_otherProcesses = true;
		sceneManager.BatareiaVstavlenVElektrashok();// флажок для удаления иконки со збором из прозрачного бэка

		audio.PlayOneShot(batareika_zaryajaetsya);
		batareiaDragHandler.SetActive(false);
		rychkiSvabodni.callBack = AfterBatareiaAnim;
		rychkiSvabodni.StartCalculate();
	
		SetValueRecursively.SetAlpha(rychkiZariadka.transform, 0f);
		rychkiZariadka.gameObject.SetActive(true);
		
		molnia.SetActive(true);
		rychkiZariadka.StartCalculate();
		
	}

	/// <summary>
	/// Gives the charged battery, hides the charging arms and redraws, which keeps the drag area
	/// hidden.
	/// </summary>
	private void AfterBatareiaAnim()
	{
		_otherProcesses = false;
		sceneManager.VziatBatareiaZariajen();
		rychkiZariadka.gameObject.SetActive(false);
		DrawObjectByState();
	}
}
