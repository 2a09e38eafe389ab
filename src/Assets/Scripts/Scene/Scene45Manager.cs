/*
 * Runs one puzzle room: it restores progress flags from the per-scene StateList held by GSManager,
 * redraws the room's objects and click colliders from those flags, and writes all 18 saved flags
 * back whenever one changes and again on destroy. The room's seven pop-up windows call public
 * methods here that flip a flag, save, and sometimes add an inventory item through hudManager; the
 * windows then call UpdateSceneObjectStates so the room behind them matches. Click handlers return
 * early while any window reports isInProcess, and a click made while a window is showing closes
 * that window instead of acting. The cover pull and the light animation set isCustomOperation and
 * redraw the room in their completion callbacks.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class Scene45Manager : BaseSceneManager {

	public RotateMoveStepByStep pakrival;
	public RotateMoveStepByStep pakrivalNaPaly; 
	public GameObject pakrivalCollider;
	public AudioClip staskivaem_pokryvalo; 
	public Scene45WindowElement windowElement;
	public GameObject elementWindowCollider;
	public Scene45WindowMoneta windowMoneta;
	public Scene45WindowPredaxranitel windowPredaxranitel;
	public GameObject skotch;
	[HideInInspector]
	public bool isRichagSvetPresent;
	public GameObject richagUp;
	public GameObject richagDown;
	[HideInInspector]
	public bool isKarotkiPresent;
	public GameObject karotki;
	public GameObject krishkaPredoxranitel;
	[HideInInspector]
	public bool isKrishkaOpen;
	[HideInInspector]
	public bool isMG17PredoxranitelProiden;
	[HideInInspector]
	public bool isSvetVkluchion;
	public RotateMoveStepByStep back_cherni;
	public GameObject back_svetli;
	public GameObject lampa;
	public GameObject tooDarkHint;
	/// <summary>
	/// Not among the saved flags, so it reads false again after the scene is reloaded;
	/// AfterFadePredaxranitelWindow reads it and clears it.
	/// </summary>
	[HideInInspector]
	public bool isSvetUjeVkluchon;
	public Scene45WindowProbnik windowProbnik;
	public GameObject probnikWindowCollider;
	[HideInInspector]
	public bool isGlazPrezent;
	public GameObject chelust;
	public GameObject glaz;
	public Scene45WindowRengen windowRengen;
	public GameObject rengenWindowCollider;
	[HideInInspector]
	public bool isRengenPresent;
	public GameObject rengen;
	public Scene45WindowShpric windowShpric;
	public GameObject shpricWindowCollider;
	public GameObject jgut;
	public GameObject shpric;
	public Scene45WindowTainik windowTainik;
	[HideInInspector]
	public bool isBattereyaNezariajenVstavlen;
	[HideInInspector]
	public bool isBattareyaNezariajenPresent;
	[HideInInspector]
	public bool isBatteryZaryajenVstavlen;
	[HideInInspector]
	public bool isTainikOtkrit;
	public GameObject tainikDverOpen;
	public GameObject tainikDverClose;

	/// <summary>
	/// Cleared only by ClickPakrival; while true, the items under the cover stay hidden and only
	/// the cover's collider is clickable.
	/// </summary>
	private bool isPakrivalPresent = true;
	[HideInInspector]	
	public bool isElektrashokIspolzovat = true;
	[HideInInspector]	
	public bool isMonetaPresent = true;
	[HideInInspector]
	public bool isSkotchPresent = true;
	[HideInInspector]
	public bool isProbnikPresent = true;
	[HideInInspector]
	public bool isJgutPresent = true;
	[HideInInspector]
	public bool isShpricPresent = true;

	/// <summary>
	/// With no stored list at all, every flag gets its fresh-room default; with a list, each key is
	/// read on its own and a missing key falls back to that same default and prints a message. A
	/// new flag needs its default in both branches and a matching Add in SaveSceneStates, or it
	/// will be lost between visits.
	/// </summary>
	protected override void LoadSceneStates()
	{
		StateList _states = GSManager.Instance.GetSceneState(id);
		if (_states == null)
		{
			isSkotchPresent = true;
			isSvetVkluchion = false;
			isRichagSvetPresent = false;
			isKarotkiPresent = false;
			isKrishkaOpen = false;
			isMG17PredoxranitelProiden = false;
			isPakrivalPresent = true;
			isRengenPresent = false;			
			isJgutPresent = true;
			isShpricPresent = true;
			isGlazPrezent = false;
			isProbnikPresent = true;
			isBattereyaNezariajenVstavlen = false;
			isBattareyaNezariajenPresent = false;
			isBatteryZaryajenVstavlen = false;
			isTainikOtkrit = false;
			isMonetaPresent = true;
			isElektrashokIspolzovat = true;
		}
		else
		{

			if (!_states.TryGetBoolValue("isSkotchPresent", out isSkotchPresent)) 
			{
				isSkotchPresent = true;
				print("isSkotchPresent state missing");
			}

			if (!_states.TryGetBoolValue("isSvetVkluchion", out isSvetVkluchion)) 
			{
				isSvetVkluchion = false;
				print("isSvetVkluchion state missing");
			}
			if (!_states.TryGetBoolValue("isRichagSvetPresent", out isRichagSvetPresent)) 
			{
				isRichagSvetPresent = false;
				print("isRichagSvetPresent state missing");
			}
			if (!_states.TryGetBoolValue("isKarotkiPresent", out isKarotkiPresent)) 
			{
				isKarotkiPresent = false;
				print("isKarotkiPresent state missing");
			}
			if (!_states.TryGetBoolValue("isKrishkaOpen", out isKrishkaOpen)) 
			{
				isKrishkaOpen = false;
				print("isKrishkaOpen state missing");
			}
			if (!_states.TryGetBoolValue("isMG17PredoxranitelProiden", out isMG17PredoxranitelProiden)) 
			{
				isMG17PredoxranitelProiden = false;
				print("isMG17PredoxranitelProiden state missing");
			}
			if (!_states.TryGetBoolValue("isPakrivalPresent", out isPakrivalPresent)) 
			{
				isPakrivalPresent = true;
				print("isPakrivalPresent state missing");
			}
			if (!_states.TryGetBoolValue("isRengenPresent", out isRengenPresent)) 
			{
				isRengenPresent = false;
				print("isRengenPresent state missing");
			}
			if (!_states.TryGetBoolValue("isJgutPresent", out isJgutPresent)) 
			{
				isJgutPresent = true;
				print("isJgutPresent state missing");
			}
			if (!_states.TryGetBoolValue("isShpricPresent", out isShpricPresent)) 
			{
				isShpricPresent = true;
				print("isShpricPresent state missing");
			}
			if (!_states.TryGetBoolValue("isGlazPrezent", out isGlazPrezent)) 
			{
				isGlazPrezent = false;
				print("isGlazPrezent state missing");
			}
			if (!_states.TryGetBoolValue("isProbnikPresent", out isProbnikPresent)) 
			{
				isProbnikPresent = true;
				print("isProbnikPresent state missing");
			}
			if (!_states.TryGetBoolValue("isBattereyaNezariajenVstavlen", out isBattereyaNezariajenVstavlen)) 
			{
				isBattereyaNezariajenVstavlen = false;
				print("isBattereyaNezariajenVstavlen state missing");
			}
			if (!_states.TryGetBoolValue("isBattareyaNezariajenPresent", out isBattareyaNezariajenPresent)) 
			{
				isBattareyaNezariajenPresent = false;
				print("isBattareyaNezariajenPresent state missing");
			}
			if (!_states.TryGetBoolValue("isBatteryZaryajenVstavlen", out isBatteryZaryajenVstavlen)) 
			{
				isBatteryZaryajenVstavlen = false;
				print("isBatteryZaryajenVstavlen state missing");
			}
			if (!_states.TryGetBoolValue("isTainikOtkrit", out isTainikOtkrit)) 
			{
				isTainikOtkrit = false;
				print("isTainikOtkrit state missing");
			}
			if (!_states.TryGetBoolValue("isMonetaPresent", out isMonetaPresent)) 
			{
				isMonetaPresent = true;
				print("isMonetaPresent state missing");
			}
			if (!_states.TryGetBoolValue("isElektrashokIspolzovat", out isElektrashokIspolzovat)) 
			{
				isElektrashokIspolzovat = true;
				print("isElektrashokIspolzovat state missing");
			}
		}
		
		//проверка состояния, если мг17 мини игра уже пройдена
		if(!isMG17PredoxranitelProiden){
			// MG17 completion is recorded globally rather than in this scene's list, so it is
			// copied into the local flag here and saved at once; later loads then read it from the
			// list directly.
			bool _isMG17Done = GSManager.Instance.GetMG17Done();
			if(_isMG17Done){
				isMG17PredoxranitelProiden = true;
				SaveSceneStates();
			}
		}
	}

	/// <summary>
	/// Objects are set from the loaded flags before SceneHideBlack is called.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		UpdateSceneObjectStates();
		SceneHideBlack();
	}

	protected override void AfterSceneFadeBlack()
	{
		base.AfterSceneFadeBlack();
		hudManager.AddJournalPage( 78, true );
	}

	/// <summary>
	/// Builds a fresh list of all 18 flags on each call and hands it to GSManager under this
	/// scene's id. The key strings must match those read in LoadSceneStates exactly, or the value
	/// will read back as missing and revert to its default.
	/// </summary>
	protected override void SaveSceneStates()
	{
		StateList _states = new StateList();
		_states.Add("isSkotchPresent", isSkotchPresent);
		_states.Add("isSvetVkluchion", isSvetVkluchion);
		_states.Add("isRichagSvetPresent", isRichagSvetPresent);
		_states.Add("isKarotkiPresent", isKarotkiPresent);
		_states.Add("isKrishkaOpen", isKrishkaOpen);
		_states.Add("isMG17PredoxranitelProiden", isMG17PredoxranitelProiden);
		_states.Add("isPakrivalPresent",isPakrivalPresent);
		_states.Add("isRengenPresent",isRengenPresent);	
		_states.Add("isJgutPresent", isJgutPresent);
		_states.Add("isShpricPresent",isShpricPresent);
		_states.Add("isGlazPrezent",isGlazPrezent);
		_states.Add("isProbnikPresent",isProbnikPresent);
		_states.Add("isBattereyaNezariajenVstavlen",isBattereyaNezariajenVstavlen);
		_states.Add("isBattareyaNezariajenPresent",isBattareyaNezariajenPresent);
		_states.Add("isBatteryZaryajenVstavlen",isBatteryZaryajenVstavlen);
		_states.Add("isTainikOtkrit",isTainikOtkrit);
		_states.Add("isMonetaPresent",isMonetaPresent);
		_states.Add("isElektrashokIspolzovat",isElektrashokIspolzovat);
		GSManager.Instance.SetSceneState(id, _states);
	}

	/// <summary>
	/// Derives every object's visibility from the flags alone, so it can be called repeatedly: from
	/// Start, after each animation, and from each window's DrawObjectByState.
	/// </summary>
	public override void UpdateSceneObjectStates()
	{
		if (isSkotchPresent){
			skotch.SetActive(true);
		}
		else{
			skotch.SetActive(false);
		}
	
		// In the dark, every item on the table and every window collider except the cache's is
		// switched off, and the cover is drawn as lying on the floor whether or not it has really
		// been pulled.
		if (!isSvetVkluchion)
		{
			back_svetli.SetActive(false);
			back_cherni.gameObject.SetActive(true);
			lampa.SetActive(false);
			tooDarkHint.SetActive(true);

			shpric.SetActive(false);
			jgut.SetActive(false);

			rengen.SetActive(false);
			chelust.SetActive(false);
			glaz.SetActive(false);

			pakrival.gameObject.SetActive(false);
			pakrivalNaPaly.gameObject.SetActive(true);
			probnikWindowCollider.SetActive(false);

			rengenWindowCollider.SetActive(false);
			shpricWindowCollider.SetActive(false);
			elementWindowCollider.SetActive(false);
			pakrivalCollider.SetActive(false);

		}
		else
		{ //свет включен
			back_svetli.SetActive(true);
			back_cherni.gameObject.SetActive(false);
			SetValueRecursively.SetAlpha(lampa.transform, 0f); //меняем прозрачность лампы
			lampa.SetActive(true);
			tooDarkHint.SetActive(false);

			rengenWindowCollider.SetActive(true);
			elementWindowCollider.SetActive(true);

			// Example: cover pulled and isGlazPrezent true gives glaz on and chelust off; with
			// isGlazPrezent false it is the other way round, so exactly one of the two is shown.
			if (isPakrivalPresent)
			{
				pakrivalCollider.SetActive(true);
				probnikWindowCollider.SetActive(false);
				shpricWindowCollider.SetActive(false);
				pakrival.gameObject.SetActive(true);
				pakrivalNaPaly.gameObject.SetActive(false);
				
				jgut.SetActive(false);
				shpric.SetActive(false);
				chelust.SetActive(false);
				glaz.SetActive(false);
		
			}
			else
			{
				pakrivalCollider.SetActive(false);
				probnikWindowCollider.SetActive(true);
				shpricWindowCollider.SetActive(true);
				pakrival.gameObject.SetActive(false);
				pakrivalNaPaly.gameObject.SetActive(true);
				shpric.SetActive(isShpricPresent);
				jgut.SetActive(isJgutPresent);
				glaz.SetActive(isGlazPrezent);
				chelust.SetActive(!isGlazPrezent);
			}
		}
		
		// Lever inserted and light on: lever down with karotki and the cover plate shown. Lever
		// inserted, light off, karotki present, plate opened and MG17 not finished: both karotki
		// and the plate are hidden. With no lever, karotki is hidden and the plate stays visible.
		if (isRichagSvetPresent)
		{
			if (isSvetVkluchion)
			{
				richagUp.SetActive(false);
				richagDown.SetActive(true);
				karotki.SetActive(true);
				krishkaPredoxranitel.SetActive(true);
			}
			else
			{
				richagUp.SetActive(true);
				richagDown.SetActive(false);				
				if (isKarotkiPresent)
				{
					karotki.SetActive(true);
					if (isKrishkaOpen && !isMG17PredoxranitelProiden)
					{
						karotki.SetActive(false);
						krishkaPredoxranitel.SetActive(false);
					}
					else{
						karotki.SetActive(true);
						krishkaPredoxranitel.SetActive(true);
					}
				}
				else{
					karotki.SetActive(false);
				}
			}
		}
		else
		{
			richagUp.SetActive(false);
			richagDown.SetActive(false);
			karotki.SetActive(false);
			krishkaPredoxranitel.SetActive(true);
		}

		// Runs after the light block, so this choice overrides the hiding of rengen done in the
		// dark branch.
		if (isRengenPresent)
		{
			rengen.SetActive(true);
		}
		else
		{
			rengen.SetActive(false);
		}

		if (isTainikOtkrit)
		{
			tainikDverOpen.SetActive(true);
			tainikDverClose.SetActive(false);
		}
		else
		{
			tainikDverOpen.SetActive(false);
			tainikDverClose.SetActive(true);
		}
	}

	/// <summary>
	/// Saves once more when the scene object is destroyed, in addition to the saves after each
	/// change.
	/// </summary>
	protected override void OnDestroy(){
		base.OnDestroy();
		SaveSceneStates();
	}

	/// <summary>
	/// Returns false when the base class refuses or when any of the seven windows reports
	/// isInProcess; every click handler and every Hide method checks it first.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if (!base.IsAllowOperation())
			return false;
 
		if (windowElement.isInProcess)
			return false;

		if (windowMoneta.isInProcess)
			return false;

		if (windowPredaxranitel.isInProcess)
			return false;

		if (windowProbnik.isInProcess)
			return false;

		if (windowRengen.isInProcess)
			return false;

		if (windowShpric.isInProcess)
			return false;

		if (windowTainik.isInProcess)
			return false;

		return true;
	}

	/// <summary>
	/// True as soon as any one of the seven windows is showing.
	/// </summary>
	protected override bool IsThereOpenedWindows()
	{
		if (windowElement.isShow)
			return true;

		if (windowMoneta.isShow)
			return true;

		if (windowPredaxranitel.isShow)
			return true;

		if (windowProbnik.isShow)
			return true;

		if (windowRengen.isShow)
			return true;

		if (windowShpric.isShow)
			return true;

		if (windowTainik.isShow)
			return true;
		return false;
	}

	/// <summary>
	/// Hides only the first showing window, in the fixed order below, and returns true so the
	/// caller stops there; returns false when nothing is showing. Each Click...Window method relies
	/// on this so a click while a window is open closes it rather than opening a second one.
	/// </summary>
	public override bool CloseOpenedWindows()
	{
		if (windowElement.isShow)
		{
			HideElementWindow();
			return true;
		}

		if (windowMoneta.isShow)
		{
			HideMonetaWindow();
			return true;
		}

		if (windowPredaxranitel.isShow)
		{
			HidePredaxranitelWindow();
			return true;
		}

		if (windowProbnik.isShow)
		{
			HideProbnikWindow();
			return true;
		}

		if (windowRengen.isShow)
		{
			HideRengenWindow();
			return true;
		}

		if (windowShpric.isShow)
		{
			HideShpricWindow();
			return true;
		}

		if (windowTainik.isShow)
		{
			HideTainikWindow();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Goes back to scene "ww44" unless an operation is blocked.
	/// </summary>
	public override void ClickBackButton()
	{
		if (!IsAllowOperation())
			return;

		SwitchToScene("ww44");
	}

	public override void ClickBackground()
	{
		base.ClickBackground();
	}

	public override void ClickMorf()
	{
		if (!IsAllowOperation())
			return;
	}

	/// <summary>
	/// Has no IsAllowOperation check. The flag is saved before the animation starts, so leaving
	/// mid-animation still keeps the cover removed. All four items are switched on at once,
	/// including both glaz and chelust, and AfterPakrivalAnim redraws from the flags to settle
	/// which of those two remains.
	/// </summary>
	public void ClickPakrival()
	{
		isCustomOperation = true;
		audio.PlayOneShot(staskivaem_pokryvalo);
		isPakrivalPresent = false;
		SaveSceneStates();

		jgut.SetActive(true);
		shpric.SetActive(true);
		chelust.SetActive(true);
		glaz.SetActive(true);
		
		// The callback is assigned before StartCalculate so the completion of the cover animation
		// reaches AfterPakrivalAnim.
		pakrival.callBack = AfterPakrivalAnim;
		pakrival.StartCalculate();

		// The floor cover is set to alpha 0 before it is activated and animated.
		SetValueRecursively.SetAlpha(pakrivalNaPaly.transform, 0f);
		pakrivalNaPaly.gameObject.SetActive(true);
		pakrivalNaPaly.StartCalculate();
	}

	/// <summary>
	/// Clears the block set in ClickPakrival and redraws the room from the flags.
	/// </summary>
	private void AfterPakrivalAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
		
	}

	public void ClickElementWindow()
	{
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;
		windowElement.ShowWindow();
	}

	private void HideElementWindow()
	{
		if (!IsAllowOperation())
			return;
		windowElement.HideWindow();
	}

	public void BatareiaVstavlenVElektrashok()
	{
		isElektrashokIspolzovat = false;//удаляем иконку со збором в окне элетктрошока
		SaveSceneStates();
		
	}

	//метод вызывается из окна элетктрошока после анимации
	public void VziatBatareiaZariajen()
	{
		hudManager.AddPredmet("P_B45BatareykaZaryad","obj45_batareyafull");
	}

	public void ClickMonetaWindow()
	{
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;
		windowMoneta.ShowWindow();
	}

	private void HideMonetaWindow()
	{
		if (!IsAllowOperation())
			return;
		windowMoneta.HideWindow();
	}

	/// <summary>
	/// The flag is cleared and saved before the item is added, so the coin window hides the coin on
	/// its next draw.
	/// </summary>
	public void VziatMoneta()
	{
		isMonetaPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B46Moneta4","obj45_moneta");
	}

	public void ClickPredaxranitelWindow()
	{
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;
		// The fade callback is assigned on every open, just before ShowWindow, so
		// AfterFadePredaxranitelWindow runs when this window's fade ends.
		windowPredaxranitel.callBackAfterFadeAnimated = AfterFadePredaxranitelWindow;
		windowPredaxranitel.ShowWindow();
	}

	private void HidePredaxranitelWindow()
	{
		if (!IsAllowOperation())
			return;
		windowPredaxranitel.HideWindow();
	}

	public void VziatSkotch()
	{
		isSkotchPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B44Skotch","obj45_skotch");
	}

	/// <summary>
	/// This and the next three methods each set one flag to true and save; none of them redraws the
	/// room.
	/// </summary>
	public void VstavlenRichag()
	{
		isRichagSvetPresent = true;
		SaveSceneStates();
	}

	public void ClickShitKarotki()
	{
		isKarotkiPresent = true;
		SaveSceneStates();
	}

	public void ClickKrishkaOpen()
	{
		isKrishkaOpen = true;
		SaveSceneStates();
	}

	public void SvetVkluchen()
	{
		isSvetVkluchion = true;
		SaveSceneStates();
	}

	/// <summary>
	/// Acts only when isSvetUjeVkluchon is set, and clears it first so the animation runs once.
	/// back_cherni is reset to alpha 0, activated over back_svetli and animated, with
	/// isCustomOperation holding other input until AfterSvetVkluchonAnim clears it and redraws. The
	/// bool argument is not used.
	/// </summary>
	private void AfterFadePredaxranitelWindow(bool a)
	{	//запускаю анимацию тут если свет уже включен
		if (isSvetUjeVkluchon)
		{
			isCustomOperation = true;
			isSvetUjeVkluchon = false;
			back_svetli.SetActive(true);
			pakrival.gameObject.SetActive(true);

			SetValueRecursively.SetAlpha(back_cherni.transform, 0f);
			back_cherni.gameObject.SetActive(true);

			back_cherni.callBack = AfterSvetVkluchonAnim;
			back_cherni.StartCalculate();
		}
	}

	private void AfterSvetVkluchonAnim()
	{
		isCustomOperation = false;
		UpdateSceneObjectStates();
		
	}

	/// <summary>
	/// Has no IsAllowOperation check; completion of MG17 comes back through GetMG17Done in
	/// LoadSceneStates.
	/// </summary>
	public void GoToMG17()
	{
		SwitchToScene("MG17");
	}

	public void ClickProbnikWindow()
	{
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;
		windowProbnik.ShowWindow();
	}

	private void HideProbnikWindow()
	{
		if (!IsAllowOperation())
			return;
		windowProbnik.HideWindow();
	}

	/// <summary>
	/// Sets the flag and saves; UpdateSceneObjectStates then shows glaz in place of chelust.
	/// </summary>
	public void GlazVstavlen()
	{
		isGlazPrezent = true;
		SaveSceneStates();
	}
	
	public void VziatProbnik()
	{
		isProbnikPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B43ProbirkaReagent","obj45_probnik");
	}


	public void ClickRengenWindow()
	{
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;
		windowRengen.ShowWindow();
	}

	private void HideRengenWindow()
	{
		if (!IsAllowOperation())
			return;
		windowRengen.HideWindow();
	}
	
	/// <summary>
	/// Sets the flag and saves; UpdateSceneObjectStates then shows rengen.
	/// </summary>
	public void RengenNameste()
	{
		isRengenPresent = true;
		SaveSceneStates();
	}

	public void ClickShpricWindow()
	{
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;
		windowShpric.ShowWindow();
	}

	private void HideShpricWindow()
	{
		if (!IsAllowOperation())
			return;
		windowShpric.HideWindow();
	}

	public void VziatShpric()
	{
		isShpricPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B43Shpric","obj45_shpric");
	}

	public void VziatJgut()
	{
		isJgutPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B48Jgyt","obj45_jgut");
	}

	/// <summary>
	/// Once the cache is open, a click opens the coin window instead of the cache window.
	/// ClickMonetaWindow repeats both checks, and CloseOpenedWindows returns false there because
	/// nothing was showing.
	/// </summary>
	public void ClickTainikWindow()
	{
		if (!IsAllowOperation())
			return;
		if (CloseOpenedWindows())
			return;

		if(isTainikOtkrit){
			ClickMonetaWindow();
		}
		else{
			windowTainik.ShowWindow();
		}		
	}

	private void HideTainikWindow()
	{
		if (!IsAllowOperation())
			return;
		windowTainik.HideWindow();
	}

	/// <summary>
	/// Swaps the door objects without touching isTainikOtkrit; it is TainikOtkrit that stores the
	/// opened state.
	/// </summary>
	public void UpdateTainikKrishka()
	{
		tainikDverOpen.SetActive(true);
		tainikDverClose.SetActive(false);
	}

	/// <summary>
	/// Marks the drained battery as both inserted and present.
	/// </summary>
	public void VstavitBatareiaPoluzariajen()
	{
		isBattereyaNezariajenVstavlen = true;
		isBattareyaNezariajenPresent = true;
		SaveSceneStates();
	}


	/// <summary>
	/// Clears the present flag and saves before adding the drained-battery item to the inventory;
	/// the inserted flag stays true.
	/// </summary>
	public void VziatBattareyaNezariajen()
	{
		isBattareyaNezariajenPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B45BatareykaRazryajena","obj45_deadbatary");
	}

	/// <summary>
	/// Sets the charged-battery flag and saves; the room's drawing does not read it.
	/// </summary>
	public void VstavilZariajenBatareika()
	{
		isBatteryZaryajenVstavlen = true;
		SaveSceneStates();
	}

	public void TainikOtkrit()
	{
		isTainikOtkrit = true;
		SaveSceneStates();
	}
}
