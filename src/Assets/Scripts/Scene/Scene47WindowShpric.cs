/*
 * A popup window in scene 47 where acid from a syringe dissolves a stone and reveals a coin.
 * Dropping the "P_B43KislotaShpric" item marks the stone broken in the manager at once. It then
 * plays a sound and runs the stone and syringe animations side by side. At step 2 of the syringe
 * animation, the liquid and green effects start from zero alpha. When the stone animation ends,
 * the busy flag is cleared, the manager's isUjeKamenZorvon is set and the window hides itself.
 */
using UnityEngine;

public class Scene47WindowShpric : SceneWindow {

	public Scene47Manager sceneManager;

	public RotateMoveStepByStep kamen;
	public GameObject kamenRazbit;
	public GameObject shpricDragHandler;
	public AudioClip vylivaem_kislotu;
	public RotateMoveStepByStep shpric;
	public RotateMoveStepByStep shpricJitkost;
	public RotateMoveStepByStep mm;
	public RotateMoveStepByStep jitkostVShprice;
	public RotateMoveStepByStep zeleni;

	//кусок золота
	public GameObject moneta;
	public GameObject monetaBlik;
	public GameObject monetaCollider;// дополнительный объект для того, чтобы кликать и брать монету


	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}

	public override bool ShowWindow() {
		if(!sceneManager.IsAllowOperation()) {return false;}

		DrawObjectByState();

		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if(!sceneManager.IsAllowOperation()) {return false;}

		base.HideWindow();
		
		if (zakrytieOknaAudio){
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}

	/// <summary>
	/// While the stone is intact, the syringe drop target is active and all coin parts stay hidden.
	/// Once the stone is broken, the drop target goes away and the coin, its glint and its collider
	/// follow isMonetaPresent.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);

		if(sceneManager.isKamenRazbit) {
			kamenRazbit.SetActive(true);
			kamen.gameObject.SetActive(false);
			shpricDragHandler.SetActive(false);

			if (sceneManager.isMonetaPresent) {
				moneta.SetActive(true);
				monetaBlik.SetActive(true);
				monetaCollider.SetActive(true);
			} else {
				moneta.SetActive(false);
				monetaBlik.SetActive(false);
				monetaCollider.SetActive(false);
			}
		} else {
			kamenRazbit.SetActive(false);
			kamen.gameObject.SetActive(true);
			shpricDragHandler.SetActive(true);
			moneta.SetActive(false);//пока каменя нет то и монеты быть не может
			monetaBlik.SetActive(false);//пока каменя нет то и монеты быть не может
			monetaCollider.SetActive(false);//пока каменя нет то и монеты быть не может
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd){
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			//show
			
		} else {
			//hide
			target.gameObject.SetActive(false);	
		}
	}

	//returns true if the drop is not default
	public override bool DragPredmetAndRemove(string predmetName){
		
		if(!sceneManager.IsAllowDragPredmet()) { return false; }


		// Only this item starts the animation. It returns true so the caller treats the drop as
		// consumed.
		if (predmetName == "P_B43KislotaShpric") {
			StartShpricAnim();
			return true;
		}

		return false;
	}

	private void StartShpricAnim() {
		// The window stays busy from here until AfterKamenAnim.
		_otherProcesses = true;
		
		// The broken stone is saved before any animation runs.
		sceneManager.KamenRazbit();
		audio.PlayOneShot(vylivaem_kislotu);

		kamen.callBack = AfterKamenAnim;
		kamen.StartCalculate();


		// The syringe is shown while its liquid stays hidden until step 2.
		shpric.gameObject.SetActive(true);
		shpricJitkost.gameObject.SetActive(false);

		// Callbacks are attached before StartCalculate, so both the step and the end of the
		// animation are caught.
		shpric.SetStepCallBack(2, AfterShpricStep1);
		shpric.callBack = AfterShpricAnim;
		shpric.StartCalculate();
	}

	private void AfterShpricStep1() {
		//делаем нулевую прозрачность
		SetValueRecursively.SetAlpha(shpricJitkost.transform, 0, true);
		shpricJitkost.gameObject.SetActive(true);
		shpricJitkost.StartCalculate();
		
		mm.StartCalculate();
		jitkostVShprice.StartCalculate();

		SetValueRecursively.SetAlpha(zeleni.transform, 0, true);
		zeleni.gameObject.SetActive(true);
		zeleni.StartCalculate();
	}

	private void AfterShpricAnim() {
		shpric.gameObject.SetActive(false);
	}

	/// <summary>
	/// The stone animation's end closes the sequence, while the syringe animation only hides itself
	/// in AfterShpricAnim.
	/// </summary>
	private void AfterKamenAnim() {
		zeleni.gameObject.SetActive(false);
		
		// _otherProcesses is cleared before HideWindow, which returns early while the manager
		// disallows operations.
		_otherProcesses = false;
		sceneManager.isUjeKamenZorvon = true;
		HideWindow();
	}

	/// <summary>
	/// VziatMoneta clears isMonetaPresent and saves, so the redraw hides the coin, its glint and
	/// its collider.
	/// </summary>
	public void ClickMoneta() {
		sceneManager.VziatMoneta();
		DrawObjectByState();
	}
}
