using UnityEngine;

[RequireComponent(typeof(AudioSource))]			// обязатльино должен быть звуковой источник
public class Scene44Manager : BaseSceneManager {
	/// <summary>
	/// This flag is not shown in the inspector. It is saved and loaded under the same key as the
	/// public flags.
	/// </summary>
	private	bool	isKabelRazrezan = false;

	// палка
	public GameObject palkaDragHandler;
	public RotateMoveStepByStep palkaAnim;
	public AudioClip pererezaem_provod;
	public RotateMoveStepByStep provodCeli;
	public GameObject tokKabel;
	public RotateMoveStepByStep provodRazrezen;
	// калеоскоп
	public GameObject kaleosaAnim;
	public GameObject kaleosaRazbita;
	// окна
	public Scene44WindowKalesa windowKalesa;
	public Scene44WindowManeta windowManeta;
	public Scene44WindowNoj windowNoj;

	// объекты сцены
	public GameObject palkaWindowCollider;													// коллайдер для окна с палкой
	[HideInInspector]
	public bool isKaleosaCelaya = true;														// калеоскоп не разбит
	[HideInInspector]
	public bool isMonetaPresent = true;														// есть монета
	[HideInInspector]
	public bool isPalkaPresent = true;														// есть палка
	[HideInInspector]
	public bool isNojPresent = false;														// установлен нож
	[HideInInspector]
	public bool isSkochPresent = false;														// малый скотч установлен
	public GameObject palka;
	
	// Загружаем состояния сцены
	protected override void LoadSceneStates() {
		// проверяем состояния сцены
		StateList currentSceneState = GSManager.Instance.GetSceneState(id);
		// A null state means the scene was never saved for this id. These first-visit values must
		// match the per-key fallbacks below.
		if (currentSceneState == null) {
			// состояния сцены не сохранены, значит мы попали в первый раз
			isMonetaPresent =	true;
			isPalkaPresent =	true;
			isNojPresent =		false;
			isSkochPresent =	false;
			isKabelRazrezan =	false;
			isKaleosaCelaya =	true;
		} else {
			// состояния сцены есть, мы перезашли, загружаем данные
			if (!currentSceneState.TryGetBoolValue("isMonetaPresent", out isMonetaPresent)) {
				// нет состояния
				isMonetaPresent = true;
				print("isMonetaPresent state missing");
			}
			if (!currentSceneState.TryGetBoolValue("isPalkaPresent", out isPalkaPresent)) {
				// нет состояния
				isPalkaPresent = true;
				print("isPalkaPresent state missing");
			}
			if (!currentSceneState.TryGetBoolValue("isNojPresent", out isNojPresent)) {
				// нет состояния
				isNojPresent = false;
				print("isNojPresent state missing");
			}
			if (!currentSceneState.TryGetBoolValue("isSkochPresent", out isSkochPresent)) {
				// нет состояния
				isSkochPresent = false;
				print("isSkojPresent state missing");
			}
			if (!currentSceneState.TryGetBoolValue("isKabelRazrezan", out isKabelRazrezan)) {
				// нет состояния
				isKabelRazrezan = false;
				print("isKabelRazrezan state missing");
			}
			if (!currentSceneState.TryGetBoolValue("isKaleosaCelaya", out isKaleosaCelaya)) {
				// нет состояния
				isKaleosaCelaya = true;
				print("isKaleosaCelaya state missing");
			}
		}
	}

	// Use this for initialization
	protected override void Start() {
		// базовое событие
		base.Start();
		// обновляем сцену
		UpdateSceneObjectStates();
		// сцена появилась с затемнения
		SceneHideBlack();
	}

	// после того, как сцена проявилась с затемнения
	protected override void AfterSceneFadeBlack() {
		// базовое событие
		base.AfterSceneFadeBlack();
		// отображаем запись в журнале
		hudManager.AddJournalPage(75, true);
	}

	// Сохраняем состояния сцены
	protected override void SaveSceneStates() {
		// A fresh list is built on every save and replaces what is stored for id. Any new flag
		// must be added here and read back in LoadSceneStates under the same key.
		StateList currentSceneState = new StateList();
		// записываем состояния сцены
		currentSceneState.Add("isMonetaPresent", isMonetaPresent);
		currentSceneState.Add("isPalkaPresent", isPalkaPresent);
		currentSceneState.Add("isNojPresent", isNojPresent);
		currentSceneState.Add("isSkochPresent", isSkochPresent);
		currentSceneState.Add("isKabelRazrezan", isKabelRazrezan);
		currentSceneState.Add("isKaleosaCelaya", isKaleosaCelaya);
		// записываем состояние сцены в глобальный слоаврь
		GSManager.Instance.SetSceneState(id, currentSceneState);
	}

	// Обновляем сцену
	public override void UpdateSceneObjectStates() {
		// палка
		if (isPalkaPresent) {
			// есть палка
			palka.SetActive(true);
			palkaWindowCollider.SetActive(true);
		} else {
			// нет палка
			palka.SetActive(false);
			palkaWindowCollider.SetActive(false);
		}
		// провода
		if (isKabelRazrezan) {
			// разрезан
			palkaDragHandler.SetActive(false);
			provodCeli.gameObject.SetActive(false);
			provodRazrezen.gameObject.SetActive(true);
		} else {
			// не разрезан
			palkaDragHandler.SetActive(true);
			provodCeli.gameObject.SetActive(true);
			// tokKabel is switched on only in this branch. The cut branch leaves it as it is.
			tokKabel.SetActive(true);
			provodRazrezen.gameObject.SetActive(false);
		}
		// калеоскоп
		if (isKaleosaCelaya) {
			// не разбит
			kaleosaAnim.SetActive(true);
			kaleosaRazbita.SetActive(false);
		} else {
			// разбит
			kaleosaAnim.SetActive(false);
			kaleosaRazbita.SetActive(true);
		}
	}

	// событие вызывается при уничтожении объекта
	protected override void OnDestroy() {
		// Saving on destroy keeps the flags when the scene is left. The action methods also save
		// right away.
		base.OnDestroy();
		// сохранить состояния сцены
		SaveSceneStates();
	}

	/// <summary>
	/// While any of the three windows reports isInProcess, every manager operation is refused,
	/// including showing and hiding windows.
	/// </summary>
	public override bool IsAllowOperation() {
		// проверка - если сцена занята другими операциями
		if (!base.IsAllowOperation()) {
			return false;
		}
		// если какое-то окно в процессе работы
		if (windowKalesa.isInProcess) {
			return false;
		}
		if (windowManeta.isInProcess) {
			return false;
		}
		if (windowNoj.isInProcess) {
			return false;
		}
		// в целом, можно работать
		return true;
	}

	protected override bool IsThereOpenedWindows() {
		// проверяем окна
		if (windowKalesa.isShow) {
			return true;
		}
		if (windowManeta.isShow) {
			return true;
		}
		if (windowNoj.isShow) {
			return true;
		}
		// все закрыто
		return false;
	}
	
	/// <summary>
	/// This closes at most one window per call. Callers treat true as "click used", so the user
	/// must click again to act.
	/// </summary>
	public override bool CloseOpenedWindows() {
		// проверяем окна
		if (windowKalesa.isShow) {
			HideKalesaWindow();
			return true;
		}
		if (windowManeta.isShow) {
			HideManetaWindow();
			return true;
		}
		if (windowNoj.isShow) {
			HideNojWindow();
			return true;
		}
		// все закрыто
		return false;
	}

	public override void ClickBackButton () {
		// проверяем можем ли выполнять операции
		if (!IsAllowOperation()) {
			return;
		}
		// переключаемся на сцену WholeWorld
		SwitchToScene("ww43");
	}

	public override void ClickBackground() {
		// базовые действия
		base.ClickBackground();
	}

	public override void ClickMorf() {
		// проверяем можем ли выполнять операции
		if (!IsAllowOperation()) {
			return;
		}
	}

	public override bool DragPredmetAndRemove(string name) {
		// стартовые проверки
		if (!IsAllowDragPredmet()) {
			return false;
		}
		// The stick item is handled here. Every other item goes on to the base handler.
		if (name == "P_B44Shtik") {
			StartKabelAnim();
			return true;
		}
		// переходим к базовому обработчику драг энд дроп
		return base.DragPredmetAndRemove(name);
	}
	
	public void ClickGoTo45() {
		// проверяем можем ли выполнять операции
		if (!IsAllowOperation()) {
			return;
		}
		// если имеются окна, закрываем их
		if (CloseOpenedWindows() == true) {
			return;
		}
		// переключаемся на сцену 45
		SwitchToScene("ww45", 100, new Vector2(100, 0));
	}

	public void ClickGoTo46() {
		// проверяем можем ли выполнять операции
		if (!IsAllowOperation()) {
			return;
		}
		// если имеются окна, закрываем их
		if (CloseOpenedWindows() == true) {
			return;
		}
		// переключаемся на сцену 46
		SwitchToScene("ww46", 100, new Vector2(-100, 0));
	}

	// запуск анимации разрезания кабеля
	private void StartKabelAnim() {
		// isCustomOperation stays true until AfterRazrezenAnim. The cut flag is saved before the
		// animation, so leaving mid-animation still keeps the cable cut.
		isCustomOperation = true;
		isKabelRazrezan = true;
		SaveSceneStates();
		// звук
		audio.PlayOneShot(pererezaem_provod);
		// запуск анимации
		SetValueRecursively.SetAlpha(palkaAnim.transform, 0.0f, true);
		palkaAnim.gameObject.SetActive(true);
		// Step 3 of the stick animation hands over to the cable animations.
		palkaAnim.SetStepCallBack(3, new RotateMoveStepByStep.CallBackMethod(AfterPalkaStep3Anim));
		palkaAnim.StartCalculate();
	}

	private void AfterPalkaStep3Anim() {
		// The whole cable and the cut cable animate at the same time. Only the cut cable's end
		// callback finishes the operation.
		provodCeli.StartCalculate();
		SetValueRecursively.SetAlpha(provodRazrezen.transform, 0.0f, true);
		provodRazrezen.gameObject.SetActive(true);
		// конец анимации
		provodRazrezen.callBack = new RotateMoveStepByStep.CallBackMethod(AfterRazrezenAnim);
		provodRazrezen.StartCalculate();
	}

	// анимация - кабель разрезан
	private void AfterRazrezenAnim() {
		isCustomOperation = false;
		// The redraw hides the drag handler and the whole cable, and leaves the cut cable visible.
		UpdateSceneObjectStates();
	}

	// нажатие на окно калеоскоп
	public void ClickKalesaWindow() {
		// стартовая проверка
		if (!IsAllowOperation()) {
			return;
		}
		// если имеются окна, закрываем их
		if (CloseOpenedWindows() == true) {
			return;
		}
		// обработка
		if (!isKabelRazrezan) {
			ShowHintCloseWindow("scene44_baraban", null);
			return;
		}
		else if (!isKaleosaCelaya) {
			// калеоскоп разбился, переход на сцену 47
			SwitchToScene("ww47", 150, new Vector2(-50, 0));
		} else {
			// калеоскоп целый, показываем окно
			windowKalesa.ShowWindow();
		}
	}

	// скрываем окно калеоскоп
	private void HideKalesaWindow() {
		// стартовая проверка
		if (!IsAllowOperation()) {
			return;
		}
		// закрываем окно
		windowKalesa.HideWindow();
	}

	// калеоскоп разбит
	public void KalesoRazbit() {
		// запись о состоянии
		isKaleosaCelaya = false;
		// сохранение состояний сцены
		SaveSceneStates();
	}

	// нажатие на окно монета
	public void ClickManetaWindow() {
		// стартовая проверка
		if (!IsAllowOperation()) {
			return;
		}
		// если имеются окна, закрываем их
		if (CloseOpenedWindows() == true) {
			return;
		}
		// открываем окно
		windowManeta.ShowWindow();
	}

	// скрываем окно монета
	private void HideManetaWindow() {
		// стартовая проверка
		if (!IsAllowOperation()) {
			return;
		}
		// закрываем окно
		windowManeta.HideWindow();
	}

	// нажатие на монету
	public void VziatMoneta() {
		// ставим состояния
		isMonetaPresent = false;
		// сохраяем состояния
		SaveSceneStates();
		// добавляем в инвентарь
		hudManager.AddPredmet("P_B46Moneta7", "obj44_moneta");
	}

	// нажатие на окно нож
	public void ClickNojWindow() {
		// стартовая проверка
		if (!IsAllowOperation()) {
			return;
		}
		// если имеются окна, закрываем их
		if (CloseOpenedWindows() == true) {
			return;
		}
		// открываем окно
		windowNoj.ShowWindow();
	}

	// скрываем окно нож
	private void HideNojWindow() {
		// стартовая проверка
		if (!IsAllowOperation()) {
			return;
		}
		// закрываем окно
		windowNoj.HideWindow();
	}

	public void NojVstavlen() {
		// ставим состояния
		isNojPresent = true;
		// сохраэем состояния
		SaveSceneStates();
	}

	public void SkotchVstavlen() {
		// ставим состояния
		isSkochPresent = true;
		// сохраэем состояния
		SaveSceneStates();
	}

	public void VziatPalka() {
		// ставим состояния
		isPalkaPresent = false;
		// сохраняем состояния
		SaveSceneStates();
		// + В инвентарь - Палка-шпатель
		hudManager.AddPredmet("P_B44Shtik", "obj44_shtik", new PredmetAdder.CallBackMethod(HideNojWindow));
	}
}
