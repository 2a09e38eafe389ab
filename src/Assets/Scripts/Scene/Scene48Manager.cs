/*
 * Runs scene 48. It keeps a set of boolean puzzle flags, restores them from GSManager on load,
 * shows or hides scene objects to match them, and writes them back whenever one changes and on
 * destroy. Window scripts such as Scene48WindowMoneta hold a reference back to this manager. They
 * read its flags to draw themselves and call its public methods (VziatMoneta, RogatkaVstavlen,
 * ZamokOtkrit and others) to change state. The click handlers share one pattern: do nothing while
 * any window is animating, close an already open window instead of opening another, and otherwise
 * show the requested window. The ragatka window's closing fade can start a chain of animations
 * that moves the katushka from the top to the bottom and then resyncs the scene.
 */
using UnityEngine;

/// <summary>
/// An AudioSource is needed because StartOpenDoorAnim plays the door clip through
/// audio.PlayOneShot.
/// </summary>
[RequireComponent (typeof(AudioSource))] 
public class Scene48Manager : BaseSceneManager
{
	public Scene48WindowKartina windowKartina;

	/// <summary>
	/// Public so the windows can read it, and hidden in the Inspector because LoadSceneStates
	/// overwrites it. It is set in AfterRagatkaWindowFade and cleared by VziatKatushka; the kartina
	/// window shows its katushka only while it is true.
	/// </summary>
	[HideInInspector]
	public bool isKatushkaVnizu;

    public RotateMoveStepByStep katushkaVnizu;
    public Scene48WindowMoneta windowMoneta;

	[HideInInspector]
	public bool isMonetaPresent = true;

	/// <summary>
	/// Cleared only in AfterRagatkaWindowFade; it drives both katushkaNaverxu and
	/// pautinaWindowCollider in UpdateSceneObjectStates.
	/// </summary>
	private bool isKatushkaNaverxu = true;

    public Scene48WindowPautina windowPautina;
    public GameObject katushkaNaverxu;
    /// <summary>
    /// Switched on and off together with katushkaNaverxu, so it disappears once the katushka has
    /// fallen.
    /// </summary>
    public GameObject pautinaWindowCollider;




    public Scene48WindowRagatka windowRagatka;

	[HideInInspector]
	public bool isRagatkaPresent;

	[HideInInspector]
	public bool isJgutPresent;

	[HideInInspector]
	public bool isKamenPresent = true;

	public GameObject jgut;

	public GameObject ragatka;

	/// <summary>
	/// Played once from AfterRagatkaWindowFade; its callback AfterRogatkaAnim continues the
	/// katushka chain.
	/// </summary>
	public FrameAnimate rogatkaAnim;

    public Scene48WindowSapog windowSapog;

	[HideInInspector]
	public bool isKatushkaNaUdochke;

	[HideInInspector]
	public bool isGlazPresent = true;

	[HideInInspector]
	public bool isNitPorvan;

	[HideInInspector]
	public bool isSpichkiPresent = true;

	public GameObject sapog;


	
	public Scene48WindowZamok windowZamok;

	[HideInInspector]
	public bool isDverOtkrit;

	[HideInInspector]
	public bool isZamokOtkrit;

	/// <summary>
	/// Only chooses whether zamok_zamarojen is shown while the lock and door are still closed.
	/// </summary>
	[HideInInspector]
	public bool isZamokZamarojen;

    /// <summary>
    /// Animated by StartOpenDoorAnim, with AfterDverOpenAnim as its callback.
    /// </summary>
    public RotateMoveStepByStep dverOpen;

	public GameObject zamok;
	public GameObject zamok_zamarojen;
	public AudioClip otkryvaem_dver_5;


	/// <summary>
	/// Restores every flag from the list saved under this scene's id. With no saved list, all flags
	/// take their defaults. With a list, each key is read on its own, and a missing key falls back
	/// to the same default and logs its name, so a partial list still loads. The key strings must
	/// match those written in SaveSceneStates exactly, or the values silently reset to defaults.
	/// </summary>
	protected override void LoadSceneStates () 
	{
		StateList states = GSManager.Instance.GetSceneState(id);
		if (states == null) {
			isZamokZamarojen = false;
			isMonetaPresent = true;
			isKatushkaNaUdochke = false;
			isGlazPresent = true;
			isNitPorvan = false;
			isSpichkiPresent = true;
			isRagatkaPresent = false;
			isJgutPresent = false;
			isKamenPresent = true;
			isKatushkaNaverxu = true;
			isKatushkaVnizu = false;
			isDverOtkrit = false;
			isZamokOtkrit = false;
			// nastrajki pro scenu po umolchaniu
		}
		else 
		{
			if (!states.TryGetBoolValue("isMonetaPresent", out isMonetaPresent)){
				isMonetaPresent = true;
				print("isMonetaPresent state missing");
			}

			if (!states.TryGetBoolValue("isKatushkaNaUdochke", out isKatushkaNaUdochke)){
				isKatushkaNaUdochke = false;
				print("isKatushkaNaUdochke state missing");
			}

			if (!states.TryGetBoolValue("isGlazPresent", out isGlazPresent)){
				isGlazPresent = true;
				print("isGlazPresent state missing");
			}
			
			if (!states.TryGetBoolValue("isNitPorvan", out isNitPorvan)){
				isNitPorvan = false;
				print("isNitPorvan state missing");
			}
			
			if (!states.TryGetBoolValue("isSpichkiPresent", out isSpichkiPresent)){
				isSpichkiPresent = true;
				print("isSpichkiPresent state missing");
			}
			
			if (!states.TryGetBoolValue("isRagatkaPresent", out isRagatkaPresent)){
				isRagatkaPresent = false;
				print("isRagatkaPresent state missing");
			}
			
			if (!states.TryGetBoolValue("isJgutPresent", out isJgutPresent)){
				isJgutPresent = false;
				print("isJgutPresent state missing");
			}
			
			if (!states.TryGetBoolValue("isKamenPresent", out isKamenPresent)){
				isKamenPresent = true;
				print("isKamenPresent state missing");
			}
			
			if (!states.TryGetBoolValue("isKatushkaNaverxu", out isKatushkaNaverxu)){
				isKatushkaNaverxu = true;
				print("isKatushkaNaverxu state missing");
			}
			
			if (!states.TryGetBoolValue("isKatushkaVnizu", out isKatushkaVnizu)){
				isKatushkaVnizu = false;
				print("isKatushkaVnizu state missing");
			}
			
			if (!states.TryGetBoolValue("isDverOtkrit", out isDverOtkrit)){
				isDverOtkrit = false;
				print("isDverOtkrit state missing");
			}

            if (!states.TryGetBoolValue("isZamokOtkrit", out isZamokOtkrit)) {
				isZamokOtkrit = false;
				print("isZamokOtkrit state missing");
			}

			if (!states.TryGetBoolValue("isZamokZamarojen", out isZamokZamarojen)){
				isZamokZamarojen = false;
				print("isZamokZamarojen state missing");
			}
		}
    }





	protected override void Start()
	{
		// UpdateSceneObjectStates runs only after the base start, and before SceneHideBlack, so
		// objects already match the flags when the scene is revealed.
		base.Start();		

		// nastraivaem predmety na scene soglasno setam
		UpdateSceneObjectStates();

		// poka pokazivaem nichego ne provorachivaya
		SceneHideBlack();
		}

	protected override void AfterSceneFadeBlack ()
	{
		base.AfterSceneFadeBlack ();
		// Adds journal page 81 every time the base fade handling finishes.
		hudManager.AddJournalPage(81, true);
        }




	/// <summary>
	/// Builds a fresh list holding all 13 flags and stores it under id, replacing the previous
	/// entry. It is called right after each flag change and again from OnDestroy.
	/// </summary>
	protected override void SaveSceneStates() 
	{
		StateList states = new StateList();
		states.Add("isMonetaPresent", isMonetaPresent);
		states.Add("isKatushkaNaUdochke", isKatushkaNaUdochke);
		states.Add("isGlazPresent", isGlazPresent);
		states.Add("isNitPorvan", isNitPorvan);
		states.Add("isSpichkiPresent", isSpichkiPresent);
		states.Add("isRagatkaPresent", isRagatkaPresent);
		states.Add("isJgutPresent", isJgutPresent);
		states.Add("isKamenPresent", isKamenPresent);
		states.Add("isKatushkaNaverxu", isKatushkaNaverxu);
		states.Add("isKatushkaVnizu", isKatushkaVnizu);
		states.Add("isDverOtkrit", isDverOtkrit);
		states.Add("isZamokOtkrit", isZamokOtkrit);
        states.Add("isZamokZamarojen", isZamokZamarojen);

		GSManager.Instance.SetSceneState (id, states);
    }





	/// <summary>
	/// Maps the flags onto active objects; the windows' DrawObjectByState and
	/// AfterKatushkaVinzuAnim call it too. jgut can only be visible while ragatka is. Example:
	/// isDverOtkrit false, isZamokOtkrit false, isZamokZamarojen true gives dverOpen off, with
	/// zamok and zamok_zamarojen both on.
	/// </summary>
	public override void UpdateSceneObjectStates()
	{
		// sapog appears only after KatushkaNaUdochke has set its flag.
		if (isKatushkaNaUdochke){
			sapog.SetActive(true);
		} else{
			sapog.SetActive(false);
		}


		if (isRagatkaPresent){
			ragatka.SetActive(true);
			
			if (isJgutPresent){
				jgut.SetActive(true);
			} else{
				jgut.SetActive(false);
			}
			
		} else{			
			ragatka.SetActive(false);
			jgut.SetActive(false);
		}
		
		if (isKatushkaNaverxu) {
			katushkaNaverxu.SetActive(true);		
			pautinaWindowCollider.SetActive(true);
		} else {
			katushkaNaverxu.SetActive(false);
			pautinaWindowCollider.SetActive(false);
	}  

		if (isKatushkaVnizu) {
			katushkaVnizu.gameObject.SetActive(true);
		} else {
			katushkaVnizu.gameObject.SetActive(false);		
		}


			// The door state takes priority: an open door hides both lock sprites whatever the
			// lock flags say, and an open lock hides them too.
			if (isDverOtkrit) {
				dverOpen.gameObject.SetActive(true);
				zamok_zamarojen.SetActive(false);						
				zamok.SetActive(false);

		} else { 
			dverOpen.gameObject.SetActive (false);
				if (isZamokOtkrit) {
					zamok_zamarojen.SetActive(false);						
					zamok.SetActive(false);
			} else {
				if (isZamokZamarojen) {
					zamok_zamarojen.SetActive(true);						
					zamok.SetActive(true);
				} else {
					zamok_zamarojen.SetActive(false);						
					zamok.SetActive(true);			
					}
				}
		}
    }
	




		
	protected override void OnDestroy () 
	{
		base.OnDestroy();	

		// Saving on destroy also stores flags changed without their own save, such as
		// isKamenPresent set by the ragatka window.
		SaveSceneStates();
	}





	/// <summary>
	/// The guard that every click handler and every window Show/Hide checks. It returns false when
	/// the base disallows the operation or while any of the six windows reports isInProcess.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if (!base.IsAllowOperation()){
				return false;
		}
		
			
		if (windowKartina.isInProcess){
				return false;
		}
		
		if (windowMoneta.isInProcess){
				return false;
		}
		
		if (windowPautina.isInProcess){
				return false;
		}
		
		if (windowRagatka.isInProcess){
				return false;
		}
		
		if (windowSapog.isInProcess){
				return false;
		}
		
		if (windowZamok.isInProcess){
				return false;
		}


		

		return true;
	}




	/// <summary>
	/// True as soon as any of the six windows reports isShow.
	/// </summary>
	protected override bool IsThereOpenedWindows ()
	{
		if (windowKartina.isShow) {
			return true;
		}

		if (windowMoneta.isShow) {
			return true;
		}

		if (windowPautina.isShow) {
			return true;
		}

		if (windowRagatka.isShow) {
			return true;
		}

		if (windowSapog.isShow) {
			return true;
		}
		
		if (windowZamok.isShow) {
			return true;
		}
	


		return false;
	}
	



	/// <summary>
	/// Hides only the first open window, in the order kartina, moneta, pautina, ragatka, sapog,
	/// zamok, and returns true. It returns true even if that Hide method was refused by its
	/// IsAllowOperation guard.
	/// </summary>
	public override bool CloseOpenedWindows ()
	{
		if (windowKartina.isShow) {
			HideKartinaWindow();
			return true;
		}

		if (windowMoneta.isShow) {
			HideMonetaWindow();
			return true;
		}

		if (windowPautina.isShow) {
			HidePautinaWindow();
			return true;
		}

		if (windowRagatka.isShow) {
			HideRagatkaWindow();
			return true;
		}



		if (windowSapog.isShow) {
			HideSapogWindow();
			return true;
		}
		
	
		if (windowZamok.isShow) {
			HideZamokWindow();
			return true;
		}
	



		return false;
	}




	public override void ClickBackButton ()
	{
		if (!IsAllowOperation()) {
				return;
			}

		// Leaves for scene ww47 once no operation is blocking.
		SwitchToScene("ww47");
	}



	public override void ClickBackground ()
	{
		base.ClickBackground();
	}
	
	
	
	public override void ClickMorf()
	{			
		// Only the guard runs; no other action follows it.
		if (!IsAllowOperation()){
			return;
		}

	}
	








	
	// ***************** kartina *******************
	public void ClickKartinaWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}


		// A click while another window is open only closes that window; a second click is needed
		// to open this one.
		if (CloseOpenedWindows()) {
			return;
		}

	
		windowKartina.ShowWindow();
	}



	private void HideKartinaWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}

		windowKartina.HideWindow();
	}


	
	/// <summary>
	/// Clears the flag and saves before handing the item to hudManager.AddPredmet. The kartina
	/// window calls it, then redraws so its katushka disappears.
	/// </summary>
	public void VziatKatushka()
	{
		isKatushkaVnizu = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B48Katushka", "obj48_katushka");
	}
	// ***************** kartina end*******************
	
	
	
	
	
	// ***************** moneta *******************
	public void ClickMonetaWindow() {
		if (!IsAllowOperation()){
			return;
		}

		
		if (CloseOpenedWindows()) {
				return;
			}
			
	
		windowMoneta.ShowWindow();				
		// Journal page 82 is added on every opening of the moneta window, not just the first.
		hudManager.AddJournalPage(82, true);
	}
	
	
	
	private void HideMonetaWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}


		windowMoneta.HideWindow();
	}
	
	
	
	public void VziatMoneta()
	{
		// Cleared and saved before the item is added, so the moneta window's redraw right after
		// this hides the coin.
		isMonetaPresent = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B46Moneta12", "obj48_moneta");
	}
	// ***************** moneta end*******************

	
	
	
	
	
	// ***************** pautina *******************
	public void ClickPautinaWindow() {
		if (!IsAllowOperation()){
				return;
			}

			
			if (CloseOpenedWindows()) {
				return;
			}
						

			windowPautina.ShowWindow();
	}
	
	

	private void HidePautinaWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}

		windowPautina.HideWindow();
	}

	// ***************** pautina end*******************








	// ***************** ragatka *******************
	public void ClickRagatkaWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}


		
		if (CloseOpenedWindows()) {
			return;
		}
		
		
		// Reassigned before every opening so the window's fade ends reach AfterRagatkaWindowFade.
		windowRagatka.callBackAfterFadeAnimated = AfterRagatkaWindowFade;		
		windowRagatka.ShowWindow();
	}
	
	
	
	private void HideRagatkaWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}

		
		windowRagatka.HideWindow();
	}
	
	
	
	/// <summary>
	/// Called by the ragatka window when the P_B48Rogatka item is dropped; it only records and
	/// saves the flag.
	/// </summary>
	public void RogatkaVstavlen()
	{
		isRagatkaPresent = true;
		SaveSceneStates();
	}
	
	
	
	public void JgutVstavlen()
	{
		isJgutPresent = true;
		SaveSceneStates();
	}
	
	
	
	/// <summary>
	/// Acts only on the closing fade (fadeStartToEnd false), and only while the katushka is still
	/// at the top and the kamen has been used. Trace: dropping the kamen sets isKamenPresent false,
	/// the window then hides itself, its closing fade ends here, and the animation starts. The
	/// flags are flipped and saved before the animation, so leaving mid-animation still keeps the
	/// moved katushka. isCustomOperation stays raised until AfterKatushkaVinzuAnim.
	/// </summary>
	private void AfterRagatkaWindowFade (bool fadeStartToEnd)
	{
		if (!fadeStartToEnd) {
			if ((isKatushkaNaverxu)&&(!isKamenPresent)){
				isCustomOperation = true;
				
				rogatkaAnim.gameObject.SetActive(true);
				
				isKatushkaNaverxu = false;
				isKatushkaVnizu = true;
				
				SaveSceneStates();
				
				rogatkaAnim.callBack = AfterRogatkaAnim;						
				rogatkaAnim.StartAnimate();
			}			
		}
	}
	
	
	
	
	/// <summary>
	/// Shows the bottom katushka and starts its movement, with AfterKatushkaVinzuAnim as the
	/// callback. The top object is hidden directly because its flag is already false.
	/// </summary>
	private void AfterRogatkaAnim ()
	{
		katushkaVnizu.gameObject.SetActive(true);
		
		katushkaVnizu.callBack = AfterKatushkaVinzuAnim;
		katushkaVnizu.StartCalculate();
		
		katushkaNaverxu.gameObject.SetActive(false);
	}
	
	
	
	private void AfterKatushkaVinzuAnim ()
	{
		isCustomOperation = false;
		// The resync also hides pautinaWindowCollider, since isKatushkaNaverxu is now false.
		UpdateSceneObjectStates();
	}
	
	// ***************** ragatka end*******************            
	
	
	
	
	
	// ***************** sapog *******************
	public void ClickSapogWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}


			
		if (CloseOpenedWindows()) {
			return;
		}
		
		
		
		windowSapog.ShowWindow();
	}
	
	
	
	private void HideSapogWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}

		windowSapog.HideWindow();
	}
	
	
	/// <summary>
	/// Like the other sapog-section methods, this only records and saves a flag; isNitPorvan,
	/// isSpichkiPresent and isGlazPresent are not used in UpdateSceneObjectStates.
	/// </summary>
	public void NitPorvan()
	{
		isNitPorvan = true;
		SaveSceneStates();
	}
	
	
	public void VziatSpichki()
	{
		isSpichkiPresent = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B43Spichki", "obj48_spichki");
	}
	
	
	public void KatushkaNaUdochke()
	{
		isKatushkaNaUdochke = true;
		SaveSceneStates();
	}
	
	
	public void VziatGlaz()
	{
		isGlazPresent = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B45Glaz", "obj48_glaz");
	}
	// ***************** sapog end*******************           
	
	
	
	
	
	
	// ***************** zamok *******************
	public void ClickZamokWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}


			
		if (CloseOpenedWindows()) {
			return;
		}
		
		
		// Once the lock is open, clicks stop opening the window: the first click plays the door
		// animation, and any later click moves to ww49.
		if (isZamokOtkrit){			
			if (isDverOtkrit) {
				SwitchToScene("ww49");
			} else {
				StartOpenDoorAnim();			
			}

		} else {
			windowZamok.ShowWindow();
		}
	}
	
	
	
	private void HideZamokWindow() 
	{
		if (!IsAllowOperation()){
			return;
		}

		windowZamok.HideWindow();
	}
	
	
	
	/// <summary>
	/// Only sets and saves the flag; the frozen sprite changes at the next UpdateSceneObjectStates.
	/// </summary>
	public void ZamokZamarojet()
	{
		isZamokZamarojen = true;
		SaveSceneStates();
	}
	

	
	public void ZamokOtkrit()
	{
		isZamokOtkrit = true;
		SaveSceneStates();
	}
	
	
	
	/// <summary>
	/// Unlocks ww49 on the map, calls GSManager.Instance.SetHOGCaseActive(49, 1), then sets and
	/// saves isDverOtkrit before the animation, so the door counts as open even if the animation is
	/// interrupted.
	/// </summary>
	private void StartOpenDoorAnim()
	{
		isCustomOperation = false;
		hudManager.OpenMapLevel("ww49");
        GSManager.Instance.SetHOGCaseActive(49, 1);

		isDverOtkrit = true;
		SaveSceneStates();
		//play sound				
		audio.PlayOneShot(otkryvaem_dver_5);

		// The door starts fully transparent before it is activated and animated.
		SetValueRecursively.SetAlpha (dverOpen.transform, 0f, true);			
		dverOpen.gameObject.SetActive(true);
		dverOpen.callBack = AfterDverOpenAnim;
		dverOpen.StartCalculate();
	}
	
	
	
	private void AfterDverOpenAnim()
	{
		// Runs when the dverOpen animation reports completion through its callback.
		isCustomOperation = false;
    }
	// ***************** zamok end*******************
}
