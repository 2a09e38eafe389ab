using UnityEngine;

/// <summary>
/// Kaleidoscope window. Dropping the pipe breaks the kaleidoscope and then closes the window.
/// </summary>
public class Scene44WindowKalesa : SceneWindow {
	// управление сценой
	public Scene44Manager sceneManager;
	// объекты сцены
	public GameObject kaleosaAnim;
	public GameObject trubaDragHandler;
	public RotateMoveStepByStep truba;
	public AudioClip brosaem_kusok_truby;
	public RotateMoveStepByStep kaleosaRazbita;
	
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
		// калеоскоп целый
		if (sceneManager.isKaleosaCelaya) {
			kaleosaAnim.SetActive(true);
			trubaDragHandler.SetActive(true);
		} else {
			// калеоскоп разбит
			kaleosaAnim.SetActive(false);
			trubaDragHandler.SetActive(false);
		}
		// теперь на сцене
		sceneManager.UpdateSceneObjectStates();
	}

	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		// переопределяем базовый класс
		base.AfterFadeWindow(isFadeStartToEnd);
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
		if (predmetName == "P_B44Truba") {
			StartTrubaAnim();
			return true;
		}
		return false;
	}

	private void StartTrubaAnim() {
		// This stays true through both chained animations and is cleared only in AftreTrubaAnim.
		_otherProcesses = true;
		// отображаем запись на карте
		sceneManager.hudManager.OpenMapLevel(new string[] {"ww47", "MG18"});
		// звук
		audio.PlayOneShot(brosaem_kusok_truby);
		// разбит калеоскоп
		sceneManager.KalesoRazbit();
		// больше нельзя перетаскивать
		trubaDragHandler.SetActive(false);
		// запуск анимации
		SetValueRecursively.SetAlpha(truba.transform, 0.0f, true);
		truba.gameObject.SetActive(true);
		// конец анимации
		truba.callBack = new RotateMoveStepByStep.CallBackMethod(AfterTrubaAnim);
		truba.StartCalculate();
	}

	// анимация броска трубы закончилась
	private void AfterTrubaAnim() {
		// скрываем целый калеоскоп
		kaleosaAnim.SetActive(false);
		// анимация калеоскоп разбит
		kaleosaRazbita.gameObject.SetActive(true);
		// Chain order is pipe animation, then break animation, then AftreTrubaAnim.
		kaleosaRazbita.callBack = new RotateMoveStepByStep.CallBackMethod(AftreTrubaAnim);
		kaleosaRazbita.StartCalculate();
	}

	// конец анимации разбития
	private void AftreTrubaAnim() {
		// The flag is cleared before HideWindow. HideWindow returns without hiding when
		// sceneManager.IsAllowOperation is false.
		_otherProcesses = false;
		DrawObjectByState();
		HideWindow();
	}
}
