/*
 * Drives a close-up window whose contents are rebuilt from flags held by sceneManager. Each click
 * or drag handler first calls a Scene45Manager method that changes those flags, then calls
 * DrawObjectByState to redraw objects and colliders. DrawObjectByState enables at most one
 * interaction collider, the first unfinished step in the order lever, cards, lid, MG17, light, so
 * the player reaches them in that order. The cards and light actions run chains of
 * RotateMoveStepByStep animations linked through callBack, setting _otherProcesses at the start
 * and clearing it in the last callback.
 */
using UnityEngine;

public class Scene45WindowPredaxranitel : SceneWindow
{

	public Scene45Manager sceneManager;

	// Предмет показан на сцене.
	public GameObject skotch;	// Скотч.
	public GameObject skotchCollider; // Коллайдер для скотча, чтобы снимать.

	public GameObject richagDragHandler; // Обработчик для рычага.

	// Объекты нарисованные.
	public RotateMoveStepByStep richag_up_fadein; // Рычаг вставлен.
	public RotateMoveStepByStep richag_up_fadeout; // Рычаг вставлен, но фейдин еще не закончен и нужен фейдаут.
	public RotateMoveStepByStep richag_down_fadein; // Рычаг свет.
	public RotateMoveStepByStep richag_down_fadeout; // Рычаг свет, но фейдин еще не закончен и нужен фейдаут.
	public AudioClip odevaem_rychag;

	public RotateMoveStepByStep karotki; // Карточки.
	public GameObject karotkiClick; // Обработчик нажатия на карточки.
	public AudioClip najimaem_na_rychag_0;	// Нажимаем на рычаг.

	public RotateMoveStepByStep krishkaClose; // Крышка закрыта.
	public RotateMoveStepByStep krishkaOpen;  // Крышка открыта.
	public GameObject krishkaCollider;  // Обработчик нажатия на крышку.
	public AudioClip otkryvaem_kryshku;

	public GameObject mg17Collider; // Обработчик нажатия на МГ-17.

	public GameObject svetVkluchitCollider; // Обработчик нажатия на рычаг включения света.
	public AudioClip najimaem_na_rychag_1;	// Нажимаем на рычаг.

	protected override void Start ()
	{
		base.Start ();
	}

	protected override void Update ()
	{
		base.Update ();
	}

	/// <summary>
	/// Refuses to open while the manager disallows operations; the state is drawn before
	/// base.ShowWindow so the window is already populated when the base class shows it.
	/// </summary>
	public override bool ShowWindow ()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}

	/// <summary>
	/// Returns false without hiding when operations are disallowed; the closing sound plays only if
	/// a clip is assigned.
	/// </summary>
	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		base.HideWindow();
		if (zakrytieOknaAudio)
			audio.PlayOneShot(zakrytieOknaAudio);
		return true;
	}

	/// <summary>
	/// Rebuilds the whole window from sceneManager flags, so it can be called after any state
	/// change; it ends by asking the manager to refresh its own scene objects.
	/// </summary>
	public override void DrawObjectByState ()
	{
		// Активизируем сами
		target.gameObject.SetActive(true);
		back.SetActive(true);

		// Показ скотча.
		if (sceneManager.isSkotchPresent) {
			skotch.SetActive(true);
			skotchCollider.SetActive(true);
		} else {
			skotch.SetActive(false);
			skotchCollider.SetActive(false);
		}

		// Переключение крышки и карточек.
		if (sceneManager.isKrishkaOpen && !sceneManager.isMG17PredoxranitelProiden) {
			karotki.gameObject.SetActive(false);
			krishkaOpen.gameObject.SetActive(true);
			krishkaClose.gameObject.SetActive(false);
		} else {
			krishkaOpen.gameObject.SetActive(false);
			krishkaClose.gameObject.SetActive(true);
			if (sceneManager.isKarotkiPresent) {
				karotki.gameObject.SetActive(true);
			} else {
				karotki.gameObject.SetActive(false);
			}		
		}

		// Активизируем рычаги первоначально
		if (sceneManager.isRichagSvetPresent) {
			// Рычаг "Свет" включен
			if (sceneManager.isSvetVkluchion) { 
				richag_up_fadein.gameObject.SetActive(false);
				richag_down_fadein.gameObject.SetActive(true);
			} else { // Рычаг "Вставлен"
				Helper.SetActiveRecursively(richag_up_fadein.gameObject, true);
				richag_down_fadein.gameObject.SetActive(false);
			}
		} else {
			// Рычаг выключен полностью.
			richag_up_fadein.gameObject.SetActive(false);
			richag_up_fadeout.gameObject.SetActive(false);
		}

		// Включения коллайдеров в зависимости от ситуации.
		richagDragHandler.SetActive(false);
		karotkiClick.SetActive(false);
		krishkaCollider.SetActive(false);
		mg17Collider.SetActive(false);
		svetVkluchitCollider.SetActive(false);

		if (!sceneManager.isRichagSvetPresent) {
			richagDragHandler.SetActive(true);
		} else if (!sceneManager.isKarotkiPresent) {
			karotkiClick.SetActive(true);
		} else if (!sceneManager.isKrishkaOpen) {
			krishkaCollider.SetActive(true);		
		} else if (!sceneManager.isMG17PredoxranitelProiden) {
			mg17Collider.SetActive(true);
		} else if (!sceneManager.isSvetVkluchion) {
			svetVkluchitCollider.SetActive(true);
		}

		// Обновление статуса сцены.
		sceneManager.UpdateSceneObjectStates();
	}

	/// <summary>
	/// When the fade runs backwards the target is deactivated; the forward direction needs nothing
	/// extra.
	/// </summary>
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive(false);	
		}
	}

	/// <summary>
	/// Accepts only the item named P_B45RuchagChit; any other name, or a drag the manager
	/// disallows, returns false.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		if (predmetName == "P_B45RuchagChit") {
			StartRichagNamesteAnim();
			return true;
		}
		return false;
	}
	//=====================================================================
	// Все предметы при перетаскивании
	//=====================================================================

	// Скотч.
	public void ClickSkotch() {
		skotch.SetActive(false);
		skotchCollider.SetActive(false);
		sceneManager.VziatSkotch();
		DrawObjectByState();
	}

	// Рычаг
	private void StartRichagNamesteAnim() {
		audio.PlayOneShot(odevaem_rychag);
		sceneManager.VstavlenRichag();	
		DrawObjectByState();
	}

	// Карточки
	public void ClickKarotki() {
		_otherProcesses = true;
		sceneManager.ClickShitKarotki();
		audio.PlayOneShot(najimaem_na_rychag_0);
		richag_up_fadeout.callBack = AfterKarotkiUpFadeOutAnim;
		richag_up_fadeout.StartCalculate();
		// Alpha is zeroed before activation so the fade-in starts from transparent instead of
		// appearing at full opacity.
		SetValueRecursively.SetAlpha(richag_down_fadein.transform, 0.0f, true);
		richag_down_fadein.gameObject.SetActive(true);
		richag_down_fadein.StartCalculate();
	}

	private void AfterKarotkiUpFadeOutAnim() {
		// Открываем карточки.
		SetValueRecursively.SetAlpha(karotki.transform, 0.0f, true);
		karotki.gameObject.SetActive(true);
		karotki.callBack = AfterKarotkiAnim;
		karotki.StartCalculate();
	}

	private void AfterKarotkiAnim() {
		richag_down_fadeout.gameObject.SetActive(true);
		richag_down_fadeout.StartCalculate();

		richag_up_fadein.gameObject.SetActive(true);
		richag_up_fadein.callBack = AfterKarotkiRichagUpAnim;
		richag_up_fadein.StartCalculate();
	}

	/// <summary>
	/// Clears _otherProcesses and redraws, then drops both callbacks so a later run of these shared
	/// animators does not call back into the card sequence.
	/// </summary>
	private void AfterKarotkiRichagUpAnim() {
		_otherProcesses = false;
		DrawObjectByState();
		richag_up_fadein.callBack = null;
		richag_up_fadeout.callBack = null;
	}

	// Крышка
	public void ClickKrishka() {
		audio.PlayOneShot(otkryvaem_kryshku);
		sceneManager.ClickKrishkaOpen();
		DrawObjectByState();
	}

	// МГ-17
	public void ClickMG17() {
		sceneManager.GoToMG17();
	}

	// Включить свет в предохранителе.
	public void ClickSvetVkluchit() {
		_otherProcesses = true;
		audio.PlayOneShot(najimaem_na_rychag_1);
		sceneManager.SvetVkluchen(); 
		richag_up_fadeout.callBack = AfterSvetVkluchonAnim;
		richag_up_fadeout.StartCalculate();
		SetValueRecursively.SetAlpha(richag_down_fadein.transform, 0.0f, true);
		Helper.SetActiveRecursively(richag_down_fadein.gameObject, true);
		richag_down_fadein.StartCalculate();
	}

	// Аниамция после включения света.
	private void AfterSvetVkluchonAnim() { 
		_otherProcesses = false;
		sceneManager.isSvetUjeVkluchon = true;
		HideWindow();
	}

}
