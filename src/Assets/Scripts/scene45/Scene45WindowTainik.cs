/*
 * Runs a compartment window with battery slots and a four-digit combination lock. Battery handling
 * goes in steps read from sceneManager flags: insert the half-charged battery, take the dead one
 * out, then insert the charged one. Only after that do the up and down buttons change digits. The
 * digits live in cifriValue and are reset to zero whenever the window fades out. ShowCifri checks
 * the code after each change and, on a match, starts the lamp animation that ends by closing the
 * window.
 */
using UnityEngine;

public class Scene45WindowTainik : SceneWindow
{

	public Scene45Manager sceneManager;
	/// <summary>
	/// One value per displayed digit, kept in 0..9 by the button handlers and used as an index into
	/// cifri0..cifri3.
	/// </summary>
	private int[] cifriValue = new int[4];
	public GameObject batareia; // Батарейка.
	public GameObject batareiaPoluzariajenDragHandler; // Обработчик вставки полуразряженной батареи в тайник.
	public GameObject batareiaDeadCollider; // Коллайдер для батарейки, чтобы ее забрать.
	public GameObject batareiaFullDragHandler; // Обработчик вставки заряженной батареи в тайник.

	public AudioClip vstavlyaem_batareiku_0; // Аудио 0.
	public RotateMoveStepByStep vstavilBatareia; // Нарисованый объект.

	public AudioClip vstavlyaem_batareiku_1; // Аудио 1.

	public AudioClip najatie_na_knopku;

	// Цифры.
	public GameObject[] cifri0;
	public GameObject[] cifri1;
	public GameObject[] cifri2;
	public GameObject[] cifri3;
	public AudioClip kod_nabran_verno;

	// Лампочки зеленые.
	public RotateMoveStepByStep lampaZelen_0;
	public RotateMoveStepByStep lampaZelen_1;
	public RotateMoveStepByStep lampaZelen_2;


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

		// Держители для батарейки.
		batareiaPoluzariajenDragHandler.SetActive(false);
		batareiaDeadCollider.SetActive(false);
		batareiaFullDragHandler.SetActive(false);

		// Включение нужного обработчика.
		if (!sceneManager.isBattereyaNezariajenVstavlen) {
			batareiaPoluzariajenDragHandler.SetActive(true);
		} else if (sceneManager.isBattareyaNezariajenPresent) {
			batareiaDeadCollider.SetActive(true);
		} else if (!sceneManager.isBatteryZaryajenVstavlen) {
			batareiaFullDragHandler.SetActive(true);
		}

		// Показ батарей.
		if (sceneManager.isBattareyaNezariajenPresent || sceneManager.isBatteryZaryajenVstavlen) {
			batareia.SetActive(true);
		} else {
			batareia.SetActive(false);
		}

		// Цифры.
		ShowCifri();
		// Обновление статуса сцены.
		sceneManager.UpdateSceneObjectStates();
	}

	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			// Closing resets all four digits to 0, so the code has to be entered again each time
			// the window opens.
			target.gameObject.SetActive(false);
			if (cifriValue == null)
				cifriValue = new int[4];
			cifriValue[0] = 0;
			cifriValue[1] = 0;
			cifriValue[2] = 0;
			cifriValue[3] = 0;
		}
	}

	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		if (predmetName ==  "P_B45Batareyka") {
			StartBatareiaPoluzarijenAnim();
			return true;
		} else if (predmetName == "P_B45BatareykaZaryad") {
			StartBatareiaFullAnim();
			return true;
		}
		return false;
	}

	//=====================================================================
	private void StartBatareiaPoluzarijenAnim () {
		_otherProcesses = true;
		audio.PlayOneShot(vstavlyaem_batareiku_0);
		sceneManager.VstavitBatareiaPoluzariajen();
		batareia.SetActive(true);

		SetValueRecursively.SetAlpha(vstavilBatareia.transform, 0.0f, true);
		Helper.SetActiveRecursively(vstavilBatareia.gameObject, true);

		vstavilBatareia.callBack = AfterVstavilBatareiaAnim;
		vstavilBatareia.StartCalculate();
	}

	private void AfterVstavilBatareiaAnim () 
	{
		_otherProcesses = false;
		DrawObjectByState();
		SetValueRecursively.SetAlpha(vstavilBatareia.transform, 1.0f, true);
		sceneManager.ShowHintAlways("scene45_afterdeadbattary", null);
	}

	public void ClickBatareaDead() {
		sceneManager.VziatBattareyaNezariajen();
		DrawObjectByState();
	}

	// Зареяженная батарейка.
	private void StartBatareiaFullAnim () {
		audio.PlayOneShot(vstavlyaem_batareiku_1);
		sceneManager.VstavilZariajenBatareika();
		DrawObjectByState();
	}

	// Цифры.
	public void ClickButtonUp(int index) {
		audio.PlayOneShot(najatie_na_knopku);
		if (!sceneManager.isBatteryZaryajenVstavlen) {
			sceneManager.ShowHint("scene45_button", null);
			return;
		}
		if (_otherProcesses) 
			return;
		cifriValue[index]++;
		if (cifriValue[index] > 9) 
			cifriValue[index] = 0;
		ShowCifri();
	}
	/// <summary>
	/// Mirror of ClickButtonUp; 0 down wraps to 9.
	/// </summary>
	public void ClickButtonDown(int index) {
		audio.PlayOneShot(najatie_na_knopku);
		if (!sceneManager.isBatteryZaryajenVstavlen) {
			sceneManager.ShowHint("scene45_button", null);
			return;
		}
		if (_otherProcesses) 
			return;
		cifriValue[index]--;
		if (cifriValue[index] < 0)
			cifriValue[index] = 9;
		ShowCifri();
	}

	/// <summary>
	/// Hides all forty digit objects, then, only with the charged battery, shows the current digit
	/// in each column; without it the display stays blank.
	/// </summary>
	private void ShowCifri () {
		for(int i=0; i<10; i++) {
			cifri0[i].SetActive(false);
			cifri1[i].SetActive(false);
			cifri2[i].SetActive(false);
			cifri3[i].SetActive(false);
		}
		
		if (sceneManager.isBatteryZaryajenVstavlen) {
			cifri0[cifriValue[0]].SetActive(true);
			cifri1[cifriValue[1]].SetActive(true);
			cifri2[cifriValue[2]].SetActive(true);
			cifri3[cifriValue[3]].SetActive(true);
			
			// The check runs on each redraw as well as each button press, so the combination 5, 8,
			// 4, 7 triggers StartCifriPravelni from whichever call reaches it.
			if (cifriValue[0] == 5 && cifriValue[1] == 8 && cifriValue[2] == 4 && cifriValue[3] == 7) {
				StartCifriPravelni();
			}
		}
	}
	
	/// <summary>
	/// All three lamps fade in from alpha 0 together, but only lampaZelen_0 has the callback, so
	/// the sequence ends when that one finishes.
	/// </summary>
	private void StartCifriPravelni() {
		_otherProcesses = true;
		audio.PlayOneShot(kod_nabran_verno);
		sceneManager.TainikOtkrit();
		// Включаем лампочки.
		SetValueRecursively.SetAlpha(lampaZelen_0.transform, 0.0f, true);
		lampaZelen_0.gameObject.SetActive(true);
		SetValueRecursively.SetAlpha(lampaZelen_1.transform, 0.0f, true);
		lampaZelen_1.gameObject.SetActive(true);
		SetValueRecursively.SetAlpha(lampaZelen_2.transform, 0.0f, true);
		lampaZelen_2.gameObject.SetActive(true);
		lampaZelen_0.callBack = AfterLampaZelenAnim;
		lampaZelen_0.StartCalculate();
		lampaZelen_1.StartCalculate();
		lampaZelen_2.StartCalculate();
	}

	/// <summary>
	/// Releases _otherProcesses, lets the manager update the compartment lid, then asks to close;
	/// the fade-out resets the digits.
	/// </summary>
	private void AfterLampaZelenAnim() {
		_otherProcesses = false;
		sceneManager.UpdateTainikKrishka();
		HideWindow();
	}

}
