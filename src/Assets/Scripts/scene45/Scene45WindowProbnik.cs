/*
 * Shows a window where dropping the item P_B45Glaz starts the chelust animation, after which
 * probnik can be taken with a click. State lives in sceneManager flags: each action changes them
 * through the manager and then redraws with DrawObjectByState. The drop animation holds
 * _otherProcesses until its callback redraws.
 */
using UnityEngine;

public class Scene45WindowProbnik : SceneWindow
{

	public Scene45Manager sceneManager;

	// Объекты

	public GameObject glaz; // Глаз на стене
	public GameObject probnik; // Пробник на стене.
	public RotateMoveStepByStep chelust;
	public Transform chelustClosePos;
	public Transform chelustObj;

	public GameObject glazDragHandler; // Обработчик глаза, чтобы тот вставлялся в возможность начать анимацию.
	public GameObject probnikCollider; // Обработчик пробника, чтобы тот снимался.

	public AudioClip vstavlyaem_glaz;	// Вставлем глаз в прибор.

	protected override void Start ()
	{
		base.Start ();
	}

	protected override void Update ()
	{
		base.Update ();
	}

	public override bool ShowWindow ()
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
		if (zakrytieOknaAudio)
			audio.PlayOneShot(zakrytieOknaAudio);
		return true;
	}

	public override void DrawObjectByState ()
	{
		// Активизируем сами
		target.gameObject.SetActive(true);
		back.SetActive(true);

		// Глаз
		if (sceneManager.isGlazPrezent) {
			glaz.SetActive(true);
			chelust.gameObject.SetActive(true);
			if (sceneManager.isProbnikPresent) {
				probnik.SetActive(true);
				probnikCollider.SetActive(true);
			} else {
				probnik.SetActive(false);
				probnikCollider.SetActive(false);
			}
		} else {
			glaz.SetActive(false);
			chelust.gameObject.SetActive(true);
			chelustObj.position = chelustClosePos.position;
			glazDragHandler.SetActive(true);
			probnik.SetActive(false);
			probnikCollider.SetActive(false);
		}

		// Обновление статуса сцены.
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
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		if (predmetName == "P_B45Glaz") {
			StartGlazAnim();
			return true;
		}

		return false;
	}
	//=====================================================================

	private void StartGlazAnim() {
		_otherProcesses = true;
		audio.PlayOneShot(vstavlyaem_glaz);
		sceneManager.GlazVstavlen();
		probnik.SetActive(true);
		glaz.SetActive(true);
		chelust.callBack = AfterChelustAnim;
		chelust.StartCalculate();
	}

	private void AfterChelustAnim () 
	{
		_otherProcesses = false;
		DrawObjectByState();
	}

	// Пробник
	public void ClickProbnik() {
		sceneManager.VziatProbnik();
		DrawObjectByState();
	}

}
