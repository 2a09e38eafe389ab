using UnityEngine;

/// <summary>
/// Coin window. Its coin visibility follows isMonetaPresent on the manager.
/// </summary>
public class Scene44WindowManeta : SceneWindow {
	// управление сценой
	public Scene44Manager sceneManager;
	// объекты сцены
	public GameObject moneta;
	public GameObject monetaCollider;
	public Bumaga bumaga;
	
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
		// отображаем объекты и узнаем, открыто или закрыто
		if (sceneManager.isMonetaPresent) {
			moneta.SetActive(true);
			monetaCollider.SetActive(true);
		} else {
			moneta.SetActive(false);
			monetaCollider.SetActive(false);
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
		// This window accepts no item. Both paths return false.
		return false;
	}
	
	/// <summary>
	/// This runs with no IsAllowOperation gate. The manager clears isMonetaPresent and saves, then
	/// the redraw hides the coin and its collider.
	/// </summary>
	public void ClickMoneta() {
		// обработка
		sceneManager.VziatMoneta();
		// обновление
		DrawObjectByState();
	}

	public void ClickListok() {
		// стартовая проверка
		if (!sceneManager.IsAllowOperation()) {
			return;
		}
		// запись в журнал
		sceneManager.hudManager.AddJournalPage(76, true);
		// открываем листок
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
	}
}
