using UnityEngine;

/// <summary>
/// Coin window. Shows the coin until it is taken and accepts no dragged items.
/// </summary>
public class Scene45WindowMoneta : SceneWindow {
	public Scene45Manager sceneManager;
	public GameObject moneta;
	public GameObject monetaBlik;
	public GameObject monetaCollider;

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



	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// The collider follows the coin, so a taken coin cannot be clicked again.
		if(sceneManager.isMonetaPresent){
			moneta.SetActive(true);
			monetaBlik.SetActive(true);
			monetaCollider.SetActive(true);
		}
		else{
			moneta.SetActive(false);
			monetaBlik.SetActive(false);
			monetaCollider.SetActive(false);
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
 
	public override bool DragPredmetAndRemove(string predmetName)
	{//при драг дропе предмета после окончания события
		// Every item is refused; the check only keeps the base drag rule first.
		if (!sceneManager.IsAllowDragPredmet())
		{
			return false;
		}
		return false;
	}
	
	public void ClickMoneta()
	{
		// The flag is cleared and saved in the manager before the redraw reads it.
		sceneManager.VziatMoneta();// удаляет иконку монеты и запоминает значение что монета ушла
		DrawObjectByState();//обновляем состояние текущего окна, монеты уже нет
	}

}
