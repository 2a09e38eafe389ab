using UnityEngine;

/// <summary>
/// Popup window for scene 43. Which objects it shows comes only from the flags on sceneManager, so
/// every action changes the manager first and then redraws.
/// </summary>
public class Scene43WindowElement : SceneWindow {
	// управление сценой
	public 	Scene43Manager sceneManager;
	// объекты
	public GameObject moneta;
	public GameObject monetaBlesk;
	public GameObject monetaCollider;
	public GameObject nojDragHandler;
	// состояние 1
	public 	RotateMoveStepByStep 	nojAnim;
	public 	AudioClip				otkovyrivaem_kryshku;
	// состояние 2
	public	RotateMoveStepByStep krishkaOpen;
	public	RotateMoveStepByStep krishkaClose;
	public 	GameObject element;
	public GameObject elementCollider;
	
	// Use this for initialization
	protected override void Start() {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update() {
		// обновляем базовый класс
		base.Update();
	}

	public override bool ShowWindow() {
		// стартовая проверка
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		// Objects are set to the current state before the base class shows the window, so the
		// window opens already in that state.
		DrawObjectByState();		
		base.ShowWindow();
		return true;
	}

	public override bool HideWindow() {
		// стартовая проверка
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		// скрываем окно
		base.HideWindow();
		// закрытие окна
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		return true;
	}
	
	public override void DrawObjectByState() {
		// окно открыто
		target.gameObject.SetActive(true);
		back.SetActive(true);
		// отображаем объекты и узнаем, открыто или закрыто
		if (sceneManager.isMonetaPresent) {
			moneta.SetActive(true);
			monetaBlesk.SetActive(true);
			monetaCollider.SetActive(true);
		} else {
			moneta.SetActive(false);
			monetaBlesk.SetActive(false);
			monetaCollider.SetActive(false);
		}
		if (sceneManager.isKrishkaOpen) {
			// открыто
			krishkaOpen.gameObject.SetActive(true);
			krishkaClose.gameObject.SetActive(false);
			nojDragHandler.SetActive(false);
			if (sceneManager.isElementPresent) {
				element.SetActive(true);
				elementCollider.SetActive(true);
			} else {
				element.SetActive(false);
				elementCollider.SetActive(false);
			}			
		} else {
			// закрыто
			krishkaOpen.gameObject.SetActive(false);
			krishkaClose.gameObject.SetActive(true);
			nojDragHandler.SetActive(true);
			element.SetActive(false);
			elementCollider.SetActive(false);
		}
		// теперь на сцене
		sceneManager.UpdateSceneObjectStates();
	}

	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		// переопределяем базовый класс
		base.AfterFadeWindow(isFadeStartToEnd);
		// Only the closing fade deactivates target. The opening branch is empty because target was
		// already activated in DrawObjectByState.
		if (isFadeStartToEnd) {
		} else {
			// окно закрылось, надо скрыть
			target.gameObject.SetActive(false);
		}
	}

	public override bool DragPredmetAndRemove(string predmetName) {
		// стартовая проверка
		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		// Only the knife item is accepted. Any other item is refused with false, so the caller
		// does not remove it.
		if (predmetName == "P_B43Noj") {
			StartNojAnim();
			return true;
		}
		return false;
	}

	public void ClickMoneta() {
		// стартовая проверка
		if (!sceneManager.IsAllowOperation()) {
			return;
		}
		// обработка
		sceneManager.VziatMoneta();
		// обновление
		DrawObjectByState();
	}

	private void StartNojAnim() {
		// This stays true until AfterNojAnim clears it at the end of the knife animation.
		_otherProcesses = true;
		// ножом открываем крышку
		sceneManager.KrishkaOtkrit();
		// The element is shown now rather than waiting for the redraw, so it is visible while the
		// lid lifts.
		element.SetActive(true);
		// звук
		audio.PlayOneShot(otkovyrivaem_kryshku);
		// запуск анимации
		SetValueRecursively.SetAlpha(nojAnim.transform, 0.0f, true);
		nojAnim.gameObject.SetActive(true);
		nojAnim.callBack = new RotateMoveStepByStep.CallBackMethod(AfterNojAnim);
		// At step 4 of the knife animation the lid animations start, while the knife animation
		// keeps running to its end callback.
		nojAnim.SetStepCallBack(4, new RotateMoveStepByStep.CallBackMethod(AfterNojOpenStep));
		nojAnim.StartCalculate();
	}

	// анимация ножа закончилась
	private void AfterNojAnim() {
		// удаляем объекты
		nojAnim.gameObject.SetActive(false);
		// состояние игрового режима
		_otherProcesses = false;
		// обновляем сцену
		DrawObjectByState();
	}

	// анимация начала поднятия крышки после открытия
	private void AfterNojOpenStep() {
		// запуск анимации
		SetValueRecursively.SetAlpha(krishkaOpen.transform, 0.0f, true);
		krishkaOpen.gameObject.SetActive(true);
		krishkaOpen.StartCalculate();
		// заменяем закрытый вариант анимации
		krishkaClose.StartCalculate();
	}

	public void ClickElement() {
		// стартовая проверка
		if (!sceneManager.IsAllowOperation()) {
			return;
		}
		// обработка
		sceneManager.VziatElement();
		// обновление
		DrawObjectByState();
	}
}
