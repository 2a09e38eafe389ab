/*
 * Runs the pop-up window for the stick in scene 44, where the player drops a knife and then tape
 * onto the stick and finally takes it. Progress lives in the Scene44Manager flags isPalkaPresent,
 * isNojPresent and isSkochPresent. This window sets them through manager calls and reads them back
 * in DrawObjectByState to choose which objects and drag targets are active. Each drop sets its
 * flag and saves at once, plays a sound and runs a step animation. It keeps _otherProcesses true
 * until the animation callback clears it and redraws.
 */
using UnityEngine;

public class Scene44WindowNoj : SceneWindow {
	// управление сценой
	public Scene44Manager sceneManager;
	// состояния
	public RotateMoveStepByStep palka;
	public RotateMoveStepByStep noj;
	public GameObject nojDraghandler;
	public GameObject skochDragHandler;
	public GameObject palkaCollider;
	public AudioClip kladem_skalpel;
	public RotateMoveStepByStep palka_nojom;
	public AudioClip prikreplyaem_skalpel;
	public RotateMoveStepByStep noj_hide;
	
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
	
	/// <summary>
	/// Branch order matters: tape is checked before the knife, because the tape drag handler is
	/// enabled only in the knife stage, so both flags are true by then. For example, with stick,
	/// knife and tape all true the code lands in the second branch, which shows palka_nojom and
	/// enables palkaCollider so the stick can be taken. At most one drag handler is active per
	/// stage, which forces the order knife, then tape.
	/// </summary>
	public override void DrawObjectByState() {
		// окно открыто
		target.gameObject.SetActive(true);
		back.SetActive(true);
		// палка на месте
		if (!sceneManager.isPalkaPresent) {
			// палка отсутствует
			palka.gameObject.SetActive(false);
			noj.gameObject.SetActive(false);
			palka_nojom.gameObject.SetActive(false);
			skochDragHandler.SetActive(false);
			nojDraghandler.SetActive(false);
			palkaCollider.SetActive(false);
		} else if (sceneManager.isSkochPresent) {
			// палка с ножом и скотчем
			palka.gameObject.SetActive(true);
			noj.gameObject.SetActive(false);
			palka_nojom.gameObject.SetActive(true);
			skochDragHandler.SetActive(false);
			nojDraghandler.SetActive(false);
			palkaCollider.SetActive(true);
		} else if (sceneManager.isNojPresent) {
			// палка с ножом
			palka.gameObject.SetActive(true);
			noj.gameObject.SetActive(true);
			noj_hide.gameObject.SetActive(true);
			palka_nojom.gameObject.SetActive(false);
			skochDragHandler.SetActive(true);
			nojDraghandler.SetActive(false);
			palkaCollider.SetActive(false);
		} else {
			// палка обычная
			palka.gameObject.SetActive(true);
			noj.gameObject.SetActive(false);
			palka_nojom.gameObject.SetActive(false);
			skochDragHandler.SetActive(false);
			nojDraghandler.SetActive(true);
			palkaCollider.SetActive(false);
		}
		// теперь на сцене
		sceneManager.UpdateSceneObjectStates();
	}

	/// <summary>
	/// On the closing fade (false), target is deactivated only after the fade has finished, not
	/// when hiding starts.
	/// </summary>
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
		if (predmetName == "P_B44Noj") {
			StartNojAnim();
			return true;
		}
		if (predmetName == "P_B44Skotch") {
			StartSkochAnim();
			return true;
		}
		return false;
	}

	/// <summary>
	/// The flag is saved through NojVstavlen before the animation starts, so leaving the scene
	/// mid-animation still keeps the knife placed.
	/// </summary>
	private void StartNojAnim() {
		_otherProcesses = true;
		// звук
		audio.PlayOneShot(kladem_skalpel);
		// нож установлен
		sceneManager.NojVstavlen();
		// запуск анимации
		SetValueRecursively.SetAlpha(noj.transform, 0.0f, true);
		noj.gameObject.SetActive(true);
		noj.callBack = new RotateMoveStepByStep.CallBackMethod(AfterNojAnim);
		noj.StartCalculate();
	}

	private void AfterNojAnim() {
		_otherProcesses = false;
		DrawObjectByState();
	}

	private void StartSkochAnim() {
		_otherProcesses = true;
		// скотч установлен
		sceneManager.SkotchVstavlen();
		// звук
		audio.PlayOneShot(prikreplyaem_skalpel);
		// запуск анимации
		SetValueRecursively.SetAlpha(palka_nojom.transform, 0.0f, true);
		palka_nojom.gameObject.SetActive(true);
		palka_nojom.callBack = new RotateMoveStepByStep.CallBackMethod(AfterPalkaNojom);
		palka_nojom.StartCalculate();
		// прячем анимацию ножа
		noj_hide.gameObject.SetActive(true);
		noj_hide.StartCalculate();
	}

	private void AfterPalkaNojom() {
		_otherProcesses = false;
		DrawObjectByState();
	}
	
	/// <summary>
	/// VziatPalka clears isPalkaPresent, saves, and adds the item with HideNojWindow as its
	/// callback. The redraw here then falls into the first branch, which hides every stick object.
	/// </summary>
	public void ClickPalka() {
		// обработка
		sceneManager.VziatPalka();
		// обновление
		DrawObjectByState();
	}
}
