/*
 * Runs a cooking mini-game in which the player fills a pot with liquid, pepper, cinnamon, garlic,
 * nuts, wormwood and a snake head, stirs it, and draws the result off with a syringe to finish.
 * Progress is kept only in private bool flags: LoadSceneStates reads them from GSManager under
 * this game's id, SaveSceneStates writes them back, and UpdateSceneObjectStates turns them into
 * which objects, shadows, drag handlers and colliders are active. Player input arrives either as
 * DragPredmetAndRemove with a name, or through the public Click methods. Each Start method sets
 * flags, saves, raises isCustomOperation, plays a sound and starts animations whose callbacks
 * chain until the last one clears isCustomOperation and refreshes the scene. The bowl (piala)
 * carries one ingredient at a time into the pot, so every path that fills it refuses with the
 * mg7_emptybowl hint while any bowl flag is set.
 */
using UnityEngine;

public class MG7Manager : BaseMGManager
{
	/// <summary>
	/// True until the jug has been poured into the pot. It defaults to true, unlike every other
	/// flag, so a fresh or incomplete save still shows the jug.
	/// </summary>
	bool isKuvshinPresent=true;
	/// <summary>
	/// Set once the corkscrew has pulled the cork. Until then the jug is visible but its collider
	/// stays off, so it cannot be dragged while corked.
	/// </summary>
	bool isKuvshinProbkaNaStole=false;
	public GameObject kuvshin;
	public GameObject kuvchinTen;
	public RotateMoveStepByStep kuvshinProbka;
	public RotateMoveStepByStep kuvshinProbkaShtoporNaStole;
	public FrameAnimate kuvshinShtoporAnim;
	public GameObject kuvshinShtoporAnimLastFrame;
	public GameObject shtoporDragHandler;
	public GameObject kuvshinCollider;
	public AudioClip shtoporom_otkryvaem_probku;	
	public RotateMoveStepByStep kuvshinNalivatAnim;
	public AudioClip nalivaem_zelenuyu_jidkost;
	
	public GameObject orexDragHandler;
	public GameObject orexCollider;
	public RotateMoveStepByStep orexVortu;
	public RotateMoveStepByStep orexVortuHide;
	/// <summary>
	/// Nut states run in order: not inserted, inserted into the mouth (clickable), then broken.
	/// UpdateSceneObjectStates checks isOrexRazbit first, so it wins even if both flags are true.
	/// </summary>
	bool isOrexVstavlenVortu=false;	
	bool isOrexRazbit=false;
	public AudioClip vstavlyaem_orehi_v_rot;
	public AudioClip kolim_orehi;
	public RotateMoveStepByStep[] orexMustorAnims;
	public RotateMoveStepByStep[] orexiPodautIsOrta;
	public RotateMoveStepByStep orexRemen;
	public RotateMoveStepByStep orexHor;
	public RotateMoveStepByStep orexVert;
	
	/// <summary>
	/// The five bowl flags mark which ingredient currently sits in the bowl. Each is set by its
	/// preparation step and cleared when the bowl is poured into the pot.
	/// </summary>
	bool isChesnokVPiale=false;
	bool isKoricVPiale=false;
	bool isOrexVPiale=false;
	bool isPerecVPiale=false;
	bool isPolinVPiale=false;	
	
	public GameObject pialaContainer;	
	public RotateMoveStepByStep pialaNaStole;
	public GameObject pialaNaStoleTen;
	public GameObject pialaCollider;
	public RotateMoveStepByStep chesnokVPiale;
	public RotateMoveStepByStep koricVPiale;
	public GameObject orexVPiale;
	public RotateMoveStepByStep perecVPiale;
	public RotateMoveStepByStep polinVPiale;
	public AudioClip tarelka_upala_na_stol;
	
	public RotateMoveStepByStep pialaZalivateSupeContainer;
	public RotateMoveStepByStep pialaZalivateSupe;
	public AudioClip vysypaem_chto_to_iz_tarelki;
	
	public RotateMoveStepByStep chesnokInPialaFadeOut;
	public GameObject chasnokKusokAnim;
	
	public RotateMoveStepByStep polinInPialaFadeOut;
	public GameObject polinKusokAnim;
	
	public GameObject orexoiKusokVkastruliyAnim;
	public RotateMoveStepByStep perecLemKastruliuAnim;
	
	public RotateMoveStepByStep koricaLemKastruliuAnim;
	
	/// <summary>
	/// Cinnamon goes from absent, to lying in the wooden tray (pestle usable), to crushed, which
	/// puts it in the bowl.
	/// </summary>
	bool isKoricaVTarelke=false;
	bool isKoricaRazrushen=false;
	
	public FrameAnimate koricaLeftAnim;
	public GameObject koricaLeft;
	
	public FrameAnimate koricaRightAnim;
	public GameObject koricaRight;
	
	public RotateMoveStepByStep koricaMelki;
	
	public RotateMoveStepByStep koricaPoyavlenie;
	
	public RotateMoveStepByStep pestikNaStole;
	public GameObject pestiCollider;
	
	public GameObject koricaDragHandler;
	public GameObject pestiDragHandler;
	public AudioClip kladem_koricu_v_derevyannuyu_tarelku;	
	public AudioClip stupka_upala_na_stol;
	public AudioClip stupkoi_peretiraem_koricu;
	public RotateMoveStepByStep pestikAnim;
	
	public RotateMoveStepByStep chesnokCelaya;	
	
	public RotateMoveStepByStep chesnokHide;
	public RotateMoveStepByStep chesnokRezanaya;
	/// <summary>
	/// The board holds one item: DragPredmetAndRemove refuses garlic or wormwood while either is
	/// already on it. Cutting clears the NaDoske flag and sets both Rezan and VPiale.
	/// </summary>
	bool isChesnokNaDoske=false;
	bool isChesnokRezan=false;
	public AudioClip kladem_chesnok_na_dosku;
	
	public RotateMoveStepByStep polinCelaya;	
	
	public RotateMoveStepByStep polinHide;
	public RotateMoveStepByStep polinRezanaya;
	bool isPolinNaDoske=false;
	bool isPolinRezan=false;
	public AudioClip polyn_kladem_na_dosku;
	
	public GameObject nojCollider;
	public RotateMoveStepByStep nojNaStole;
	public AudioClip noj_upal_na_stol;
	public RotateMoveStepByStep nojRejit;
	public RotateMoveStepByStep nojRejitTen;
	public AudioClip nojom_narezaem;
	
	/// <summary>
	/// Pepper goes from absent, to in the grinder (grinder clickable), to ground, which also puts
	/// it in the bowl.
	/// </summary>
	bool isPerecVKofemolke=false;
	bool isPerecSdelanMelkim=false;
	public GameObject perecDragHandler;
	public GameObject kofemolkaCollider;	
	public GameObject mebelPerec;
	public RotateMoveStepByStep[] perecAnims;
	public AudioClip zasypaem_nemolotyi_perec;
	
	public RotateMoveStepByStep kofemolkaKrishkaOpen;
	public RotateMoveStepByStep kofemolkaKrishkaClose;	
	public FrameAnimate kofemolkaRuchkaAnim;
	public GameObject kofemolkaRuchka;
	public AudioClip klikaem_po_kofemolke;
	public RotateMoveStepByStep kofemolkaPolkaOpen;
	public RotateMoveStepByStep kofemolkaPolkaClose;
	
	public RotateMoveStepByStep zmeia;
	public AudioClip brosaem_golovu_zmei_v_kastryulyu;
	
	/// <summary>
	/// The seven VSupe flags record what has reached the pot. Only when all seven are true and
	/// isSupGotov is still false does the spoon become draggable. Stirring sets isSupGotov, which
	/// is the only condition for accepting the syringe.
	/// </summary>
	bool isJitkostVSupe=false;
	bool isPerecVSupe=false;
	bool isKoricaVSupe=false;
	bool isChesnokVSupe=false;
	bool isOrexVSupe=false;
	bool isPolinVSupe=false;
	bool isZmeiaVSupe=false;
	bool isSupGotov=false;
	public GameObject lojkaCollider;
	public RotateMoveStepByStep lojkaNaStole;
	public AudioClip lojka_upala_na_stol;
	public RotateMoveStepByStep lojkaAnim;
	public AudioClip pomeshivaem_vodu;
	public AudioClip shpricom_nabiraem_jidkost;
	
	public RotateMoveStepByStep shpric;
	public RotateMoveStepByStep nojka;
	public RotateMoveStepByStep jitkost;
	
	public MG7WindowRecept windowRecept;	
	
	/// <summary>
	/// Z value handed to DragGOFinger.transformZValue for the jug, bowl and spoon drags. The pestle
	/// and knife drags do not set it and keep the component's own value.
	/// </summary>
	public float pizalaDragZValue=10f;
	
    /// <summary>
    /// Restores every flag from the saved StateList. A null list is treated as a first visit and
    /// resets all flags to their defaults.
    /// </summary>
    protected override void LoadSceneStates() {
		StateList states=GSManager.Instance.GetMGState(id);
		if (states==null) {
			isKuvshinPresent=true;
			isKuvshinProbkaNaStole=false;
			isZmeiaVSupe=false;
			isOrexVstavlenVortu=false;
			isOrexRazbit=false;
			isOrexVPiale=false;
			
			isChesnokVPiale=false;
			isPolinVPiale=false;
			isKoricVPiale=false;
			isPerecVPiale=false;
			
			isKoricaVTarelke=false;
			isKoricaRazrushen=false;
			isChesnokNaDoske=false;
			isChesnokRezan=false;
			isPolinNaDoske=false;
			isPolinRezan=false;
			
			isPerecVKofemolke=false;
			isPerecSdelanMelkim=false;
			
			isJitkostVSupe=false;
			isPerecVSupe=false;
			isKoricaVSupe=false;
			isChesnokVSupe=false;
			isOrexVSupe=false;
			isPolinVSupe=false;
			isSupGotov=false;
		} else {
			// TryGetBoolValue returns its result through an out parameter, which the callee must
			// assign even when the key is absent. The explicit default is therefore needed:
			// without it the flag would hold whatever value the callee wrote. The print only
			// reports the missing key.
			if (!states.TryGetBoolValue("isKuvshinPresent",out isKuvshinPresent)) {
				isKuvshinPresent=true;
				print("isKuvshinPresent state missing");
			}
			if (!states.TryGetBoolValue("isKuvshinProbkaNaStole",out isKuvshinProbkaNaStole)) {
				isKuvshinProbkaNaStole=false;
				print("isKuvshinProbkaNaStole state missing");
			}
			if (!states.TryGetBoolValue("isZmeiaVSupe",out isZmeiaVSupe)) {
				isZmeiaVSupe=false;
				print("isZmeiaVSupe state missing");
			}
			if (!states.TryGetBoolValue("isOrexVstavlenVortu",out isOrexVstavlenVortu)) {
				isOrexVstavlenVortu=false;
				print("isOrexVstavlenVortu state missing");
			}
			if (!states.TryGetBoolValue("isOrexRazbit",out isOrexRazbit)) {
				isOrexRazbit=false;
				print("isOrexRazbit state missing");
			}
			if (!states.TryGetBoolValue("isOrexVPiale",out isOrexVPiale)) {
				isOrexVPiale=false;
				print("isOrexVPiale state missing");
			}
			if (!states.TryGetBoolValue("isChesnokVPiale",out isChesnokVPiale)) {
				isChesnokVPiale=false;
				print("isChesnokVPiale state missing");
			}
			
			if (!states.TryGetBoolValue("isPolinVPiale",out isPolinVPiale)) {
				isPolinVPiale=false;
				print("isPolinVPiale state missing");
			}
			if (!states.TryGetBoolValue("isKoricVPiale",out isKoricVPiale)) {
				isKoricVPiale=false;
				print("isKoricVPiale state missing");
			}
			if (!states.TryGetBoolValue("isPerecVPiale",out isPerecVPiale)) {
				isPerecVPiale=false;
				print("isPerecVPiale state missing");
			}
			
			if (!states.TryGetBoolValue("isKoricaVTarelke",out isKoricaVTarelke)) {
				isKoricaVTarelke=false;
				print("isKoricaVTarelke state missing");
			}
			if (!states.TryGetBoolValue("isKoricaRazrushen",out isKoricaRazrushen)) {
				isKoricaRazrushen=false;
				print("isKoricaRazrushen state missing");
			}
			
			if (!states.TryGetBoolValue("isChesnokNaDoske",out isChesnokNaDoske)) {
				isChesnokNaDoske=false;
				print("isChesnokNaDoske state missing");
			}
			if (!states.TryGetBoolValue("isChesnokRezan",out isChesnokRezan)) {
				isChesnokRezan=false;
				print("isChesnokRezan state missing");
			}
			if (!states.TryGetBoolValue("isPolinNaDoske",out isPolinNaDoske)) {
				isPolinNaDoske=false;
				print("isPolinNaDoske state missing");
			}
			if (!states.TryGetBoolValue("isPolinRezan",out isPolinRezan)) {
				isPolinRezan=false;
				print("isPolinRezan state missing");
			}
			
			if (!states.TryGetBoolValue("isPerecVKofemolke",out isPerecVKofemolke)) {
				isPerecVKofemolke=false;
				print("isPerecVKofemolke state missing");
			}
			if (!states.TryGetBoolValue("isPerecSdelanMelkim",out isPerecSdelanMelkim)) {
				isPerecSdelanMelkim=false;
				print("isPerecSdelanMelkim state missing");
			}
			
			if (!states.TryGetBoolValue("isJitkostVSupe",out isJitkostVSupe)) {
				isJitkostVSupe=false;
				print("isJitkostVSupe state missing");
			}
			if (!states.TryGetBoolValue("isPerecVSupe",out isPerecVSupe)) {
				isPerecVSupe=false;
				print("isPerecVSupe state missing");
			}
			if (!states.TryGetBoolValue("isKoricaVSupe",out isKoricaVSupe)) {
				isKoricaVSupe=false;
				print("isKoricaVSupe state missing");
			}
			if (!states.TryGetBoolValue("isChesnokVSupe",out isChesnokVSupe)) {
				isChesnokVSupe=false;
				print("isChesnokVSupe state missing");
			}
			if (!states.TryGetBoolValue("isOrexVSupe",out isOrexVSupe)) {
				isOrexVSupe=false;
				print("isOrexVSupe state missing");
			}
			if (!states.TryGetBoolValue("isPolinVSupe",out isPolinVSupe)) {
				isPolinVSupe=false;
				print("isPolinVSupe state missing");
			}
			
			
			if (!states.TryGetBoolValue("isSupGotov",out isSupGotov)) {
				isSupGotov=false;
				print("isSupGotov state missing");
			}
		}
	}
		
    /// <summary>
    /// base.Start runs first, then the scene is rebuilt from the flags before the hint is shown and
    /// the black cover is hidden, so the player never sees the scene's default layout.
    /// </summary>
    protected override void Start() {
        base.Start();		
		UpdateSceneObjectStates();
		hudManager.SetVisibleHint();
		SceneHideBlack();
    }
	
    /// <summary>
    /// Builds a fresh StateList holding every flag and replaces the stored state for this id. The
    /// key strings must match those in LoadSceneStates exactly; a key renamed in only one place
    /// silently loads as its default and prints a "missing" message.
    /// </summary>
    protected override void SaveSceneStates() {
		StateList states=new StateList();
		states.Add("isKuvshinPresent",isKuvshinPresent);
		states.Add("isKuvshinProbkaNaStole",isKuvshinProbkaNaStole);
		states.Add("isZmeiaVSupe",isZmeiaVSupe);
		states.Add("isOrexVstavlenVortu",isOrexVstavlenVortu);
		states.Add("isOrexRazbit",isOrexRazbit);
		states.Add("isOrexVPiale",isOrexVPiale);
		states.Add("isChesnokVPiale",isChesnokVPiale);
		states.Add("isPolinVPiale",isPolinVPiale);
		states.Add("isKoricVPiale",isKoricVPiale);
		states.Add("isPerecVPiale",isPerecVPiale);
		states.Add("isKoricaVTarelke",isKoricaVTarelke);
		states.Add("isKoricaRazrushen",isKoricaRazrushen);
		states.Add("isChesnokNaDoske",isChesnokNaDoske);
		states.Add("isChesnokRezan",isChesnokRezan);
		states.Add("isPolinNaDoske",isPolinNaDoske);
		states.Add("isPolinRezan",isPolinRezan);
		states.Add("isPerecVKofemolke",isPerecVKofemolke);
		states.Add("isPerecSdelanMelkim",isPerecSdelanMelkim);
		states.Add("isJitkostVSupe",isJitkostVSupe);
		states.Add("isPerecVSupe",isPerecVSupe);
		states.Add("isKoricaVSupe",isKoricaVSupe);
		states.Add("isChesnokVSupe",isChesnokVSupe);
		states.Add("isOrexVSupe",isOrexVSupe);
		states.Add("isPolinVSupe",isPolinVSupe);
		states.Add("isSupGotov",isSupGotov);
		GSManager.Instance.SetMGState(id,states);
	}
	
    /// <summary>
    /// The back button always leaves for scene "ww12", whatever the current progress.
    /// </summary>
    public override void ClickBackButton() {
        SwitchToScene("ww12");
    }
	
    public override void ClickBackground() {
        base.ClickBackground();
    }
	
	/// <summary>
	/// The recipe window counts as an open window in addition to whatever the base class tracks.
	/// </summary>
	protected override bool IsThereOpenedWindows() {
		if (windowRecept.isShow) return true;
		return base.IsThereOpenedWindows();
	}
	
	/// <summary>
	/// Returns true when it has just closed the recipe window. The Click methods return on true, so
	/// a click that closes the window does nothing else. HideReceptWindow may itself return without
	/// hiding when operations are not allowed, but true is still returned here.
	/// </summary>
	protected override bool CloseOpenedWindows() {
	    if (windowRecept.isShow) {
            HideReceptWindow();
            return true;
        }
		return false;
	}
	
	/// <summary>
	/// Returning true accepts the dropped item and starts its step, while false rejects it. Drops
	/// are ignored while dragging is not allowed or any window is open. The names "Kuvshin",
	/// "Piala", "Lojka", "Pestik" and "Noj" match the DragName values set by the Click methods
	/// below; the P_ names are handled by name alone.
	/// </summary>
	public override bool DragPredmetAndRemove(string name) {
		if (!IsAllowDragPredmet()) return false;
		if (IsThereOpenedWindows()) {
			return false;
		} else	if (name=="P_B12Orehi") {
			StartOrexVstavilVRazbilku();
			return true;
		} else if (name=="P_B12Peretc") {
			StartPerecVKofemolkuAnim();
			return true;
		} else	if (name=="P_B12Polyn") {
			// Either board item blocks both. Example: with garlic already on the board, dropping
			// wormwood returns false and nothing changes.
			if (isPolinNaDoske||isChesnokNaDoske) return false;
 			StartPolinVstavilNaDoske();
			return true;
		} else	if (name=="P_B12Chesnok"){
			if (isPolinNaDoske || isChesnokNaDoske) return false;
   			StartChesnokVstavilNaDoske();
			return true;
		} 
		else	if (name=="P_B12Korica") {
			StartKoricaVTartlke();
			return true;
		} else	if (name=="P_B12Shtopor") {
			StartShtoporAnim();
			return true;
		}	else	if (name=="P_B12GolovaZmei") {
			// The snake head is accepted only once; a second drop after isZmeiaVSupe is set is
			// rejected.
			if (isZmeiaVSupe) return false;
			StartZmeiaAnim();
			return true;
		} else	if (name=="Noj") {
			// The knife would put its cut ingredient into the bowl, so it is refused with a hint
			// while the bowl is still occupied.
			if (isChesnokVPiale || isKoricVPiale || isOrexVPiale || isPerecVPiale || isPolinVPiale) {
				ShowHint("mg7_emptybowl");
				return false;
			}
			StartRezatNojom();
			return true;
		} else	if (name=="Pestik") {
			if (isChesnokVPiale || isKoricVPiale || isOrexVPiale || isPerecVPiale || isPolinVPiale) {
				ShowHint("mg7_emptybowl");
				return false;
			}
			StartPestikKoricaAnim();
			return true;
		} else	if (name=="Kuvshin") {
			StartKuvChinNalivatesyaVKastruliuAnim();
			return true;
		} else	if (name=="Piala") {
			StartPialaVisipaemChtotoAnim();
			return true;
		} else	if (name=="Lojka") {
			StartLojkaAnim();
			return true;
		} else	if (name=="P_B01Shpric") {
			// The syringe is accepted only after stirring has set isSupGotov; before that the drop
			// is simply rejected.
			if (isSupGotov) {
				StartShpricAnim();
				return true;
			} else return false;
		}
		return false;
	}
	
    /// <summary>
    /// Maps the flags onto the scene and is called at the end of each animation chain and after
    /// each cancelled drag. It must stay consistent with every Start method: any object a chain
    /// leaves active must either be reset here or be meant to stay visible.
    /// </summary>
    protected override void UpdateSceneObjectStates() {
		// After the cork is out, the jug remains only until it is poured. Before that, the
		// corkscrew handler is offered and the jug collider stays off.
		if (isKuvshinProbkaNaStole) {
			kuvshinProbka.gameObject.SetActive(false);
			kuvshinProbkaShtoporNaStole.gameObject.SetActive(true);
			shtoporDragHandler.SetActive(false);
			if (isKuvshinPresent) {
				kuvshin.SetActive(true);
				kuvchinTen.SetActive(true);
				kuvshinCollider.SetActive(true);
			} else {
				kuvshin.SetActive(false);
				kuvchinTen.SetActive(false);
				kuvshinCollider.SetActive(false);
			}
		} else {
			kuvshinProbka.gameObject.SetActive(true);
			kuvshinProbkaShtoporNaStole.gameObject.SetActive(false);
			shtoporDragHandler.SetActive(true);
			kuvshin.SetActive(true);
			kuvchinTen.SetActive(true);
			kuvshinCollider.SetActive(false);
		}
		
		if (isOrexRazbit) {
			orexVortu.gameObject.SetActive(false);
			orexDragHandler.SetActive(false);
			orexCollider.SetActive(false);
		} else if (isOrexVstavlenVortu) {
			orexVortu.gameObject.SetActive(true);
			orexDragHandler.SetActive(false);
			orexCollider.SetActive(true);
		} else {
			orexVortu.gameObject.SetActive(false);
			orexDragHandler.SetActive(true);
			orexCollider.SetActive(false);
		}
		// The bowl collider starts off and is switched on by any filled-bowl flag below, so an
		// empty bowl can never be picked up and poured.
		pialaContainer.SetActive(true);
		pialaNaStole.gameObject.SetActive(true);
		pialaNaStoleTen.gameObject.SetActive(true);
		pialaCollider.SetActive(false);
		
		if (isChesnokVPiale) {
			chesnokVPiale.gameObject.SetActive(true);
			pialaCollider.SetActive(true);
		} else {
			chesnokVPiale.gameObject.SetActive(false);
		}
		
		if (isKoricVPiale) {
			koricVPiale.gameObject.SetActive(true);
			pialaCollider.SetActive(true);
		} else {
			koricVPiale.gameObject.SetActive(false);
		}
		
		if (isOrexVPiale) {
			orexVPiale.gameObject.SetActive(true);
			pialaCollider.SetActive(true);
			// The nut pieces that fall from the mouth are shown when nuts sit in the bowl. This
			// block only activates them; nothing here deactivates them.
			foreach (RotateMoveStepByStep step in orexiPodautIsOrta) {
				step.gameObject.SetActive(true);
			}
		} else {
			orexVPiale.gameObject.SetActive(false);
		}
		
		if (isPerecVPiale) {
			perecVPiale.gameObject.SetActive(true);
			pialaCollider.SetActive(true);
		} else {
			perecVPiale.gameObject.SetActive(false);
		}
		
		if (isPolinVPiale) {
			polinVPiale.gameObject.SetActive(true);
			pialaCollider.SetActive(true);
		} else {
			polinVPiale.gameObject.SetActive(false);
		}
		
		
		// The crushing animation objects and the pestle drag handler are reset first. Each
		// cinnamon branch then decides whether the pestle can be used: only while cinnamon lies in
		// the tray and has not yet been crushed.
		koricaMelki.gameObject.SetActive(false);
		pestikAnim.gameObject.SetActive(false);
		pestikNaStole.gameObject.SetActive(true);
		pestiDragHandler.SetActive(false);
		if (isKoricaRazrushen) {
			koricaLeftAnim.gameObject.SetActive(false);
			koricaRightAnim.gameObject.SetActive(false);
			koricaDragHandler.SetActive(false);
			pestiDragHandler.SetActive(false);
			pestiCollider.SetActive(false);
		} else if (isKoricaVTarelke) {
			koricaLeftAnim.gameObject.SetActive(false);
			koricaLeft.SetActive(true);
			koricaRightAnim.gameObject.SetActive(false);
			koricaRight.SetActive(true);
			koricaDragHandler.SetActive(false);
			pestiCollider.SetActive(true);
			pestiDragHandler.SetActive(true);
		} else {
			koricaLeftAnim.gameObject.SetActive(false);
			koricaRightAnim.gameObject.SetActive(false);
			koricaDragHandler.SetActive(true);
			pestiCollider.SetActive(false);
			pestiDragHandler.SetActive(false);
		}
		
		// The knife collider is enabled only while something lies on the board. With neither flag
		// set the knife cannot be picked up.
		nojCollider.SetActive(false);
		if (isChesnokNaDoske) {
			chesnokCelaya.gameObject.SetActive(true);
			nojCollider.SetActive(true);
		} else {
			chesnokCelaya.gameObject.SetActive(false);
		}
		if (isPolinNaDoske) {
			polinCelaya.gameObject.SetActive(true);
			nojCollider.SetActive(true);
		} else {
			polinCelaya.gameObject.SetActive(false);
		}
		
		kofemolkaRuchka.SetActive(true);		
		// Once the pepper is ground, the grinder collider stays off for good, so the grinding
		// click can happen only once. While the pepper waits inside, the lid is shown closed and
		// the grinder can be clicked.
		if (isPerecSdelanMelkim) {
			perecDragHandler.SetActive(false);
			kofemolkaCollider.SetActive(false);
			kofemolkaKrishkaOpen.gameObject.SetActive(false);
			kofemolkaKrishkaClose.gameObject.SetActive(true);
		} else if (isPerecVKofemolke) {
			perecDragHandler.SetActive(false);
			kofemolkaCollider.SetActive(true);
			kofemolkaKrishkaOpen.gameObject.SetActive(false);
			kofemolkaKrishkaClose.gameObject.SetActive(true);
		} else {
			perecDragHandler.SetActive(true);
			kofemolkaCollider.SetActive(false);
			kofemolkaKrishkaOpen.gameObject.SetActive(true);
			kofemolkaKrishkaClose.gameObject.SetActive(false);
		}
		
		lojkaNaStole.gameObject.SetActive(true);
		// The spoon is draggable only with all seven pot ingredients in and the soup not yet
		// stirred. Example: everything but the snake head in, so isZmeiaVSupe is false and the
		// collider stays off.
		if (!isSupGotov && isJitkostVSupe && isPerecVSupe && isKoricaVSupe && isChesnokVSupe && isOrexVSupe && isPolinVSupe && isZmeiaVSupe) {
			lojkaCollider.SetActive(true);	
		} else {
			lojkaCollider.SetActive(false);
		}
	}
		
	/// <summary>
	/// The flag is saved before the animation runs, so the stored state already counts the cork as
	/// pulled even if the scene is left mid-animation.
	/// </summary>
	void StartShtoporAnim() {
		isCustomOperation=true;
		isKuvshinProbkaNaStole=true;
		SaveSceneStates();
		shtoporDragHandler.SetActive(false);
		audio.PlayOneShot(shtoporom_otkryvaem_probku);
		kuvshinShtoporAnim.gameObject.SetActive(true);
		kuvshinShtoporAnim.callBack=AfterKuvshinShtoporAnim;
		kuvshinShtoporAnim.StartAnimate();
	}
	
	/// <summary>
	/// Shows the final corkscrew frame and moves the cork away. The cork-on-table object starts at
	/// alpha 0 before its step animation begins, and its callback ends the operation.
	/// </summary>
	void AfterKuvshinShtoporAnim(){
		kuvshinShtoporAnimLastFrame.SetActive(true);		
		kuvshinProbka.StartCalculate();
		SetValueRecursively.SetAlpha(kuvshinProbkaShtoporNaStole.transform,0,true);
		kuvshinProbkaShtoporNaStole.gameObject.SetActive(true);
		kuvshinProbkaShtoporNaStole.callBack=AfterKuvshinProbkaNaStoleAnim;
		kuvshinProbkaShtoporNaStole.StartCalculate();
	}
	
	void AfterKuvshinProbkaNaStoleAnim() {		
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// A new DragGOFinger is added to the jug on each click. The shadow and collider are turned off
	/// for the drag and come back through UpdateSceneObjectStates.
	/// </summary>
	public void ClickKuvshin() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		kuvchinTen.gameObject.SetActive(false);
		DragGOFinger drag=kuvshin.gameObject.AddComponent<DragGOFinger>();
		drag.go=kuvshin.transform;		
		drag.DragName="Kuvshin";
		drag.callBack=AfterKuvshinDragGOFinger;
		// jumpFactor and transformZValue are set before StartTransforming; the jug uses 0.11 and
		// the bowl 0.17.
		drag.jumpFactor=0.11f;
		drag.transformZValue=pizalaDragZValue;
		drag.StartTransforming();
		kuvshinCollider.SetActive(false);
	}
	
	/// <summary>
	/// The jug always snaps back to basePos. The scene is refreshed here only when no drag
	/// happened, which restores the shadow and collider. A successful drop relies on the pour
	/// chain's final refresh instead.
	/// </summary>
	void AfterKuvshinDragGOFinger(DragGOFinger me,bool isDragHappend) {
		kuvshin.transform.position=me.basePos;
		if (!isDragHappend) {
			UpdateSceneObjectStates();
		}
	}
	
	/// <summary>
	/// Pouring hides the jug for good (isKuvshinPresent false) and marks the liquid as in the pot.
	/// A separate pour animation object fades in from alpha 0 in its place.
	/// </summary>
	void StartKuvChinNalivatesyaVKastruliuAnim() {
		isCustomOperation=true;
		isKuvshinPresent=false;
		isJitkostVSupe=true;
		SaveSceneStates();
		audio.PlayOneShot(nalivaem_zelenuyu_jidkost);
		kuvshin.SetActive(false);
		SetValueRecursively.SetAlpha(kuvshinNalivatAnim.transform,0,true);
		kuvshinNalivatAnim.gameObject.SetActive(true);
		kuvshinNalivatAnim.callBack=AfterKuvshinNalivatAnim;
		kuvshinNalivatAnim.StartCalculate();
	}
	
	void AfterKuvshinNalivatAnim() {		
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Called when the nuts are dropped: they appear in the mouth, the drag handler goes away, and
	/// the refresh at the end enables the mouth collider used by ClickOrex.
	/// </summary>
	void StartOrexVstavilVRazbilku() {
		isCustomOperation=true;
		isOrexVstavlenVortu=true;
		SaveSceneStates();
		audio.PlayOneShot(vstavlyaem_orehi_v_rot);
		orexDragHandler.SetActive(false);
		SetValueRecursively.SetAlpha(orexVortu.transform,0,true);
		orexVortu.gameObject.SetActive(true);
		orexVortu.callBack=AfterOrexVstavlenVStatuiAnim;
		orexVortu.StartCalculate();
	}
	
	void AfterOrexVstavlenVStatuiAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Breaking the nuts fills the bowl, so it is refused with a hint while the bowl already holds
	/// something.
	/// </summary>
	public void ClickOrex() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		
		if (isChesnokVPiale || isKoricVPiale || isOrexVPiale || isPerecVPiale || isPolinVPiale) {
			ShowHint("mg7_emptybowl");
			return;
		}
		
		// Both flags are saved at once: the nuts count as broken and as lying in the bowl before
		// any animation plays.
		isCustomOperation=true;
		isOrexRazbit=true;
		isOrexVPiale=true;
		SaveSceneStates();
		audio.PlayOneShot(kolim_orehi);
		orexCollider.SetActive(false);
		orexVortuHide.gameObject.SetActive(true);
		orexVortuHide.callBack=AfterOrexHideAnim;
		orexVortuHide.StartCalculate();
		
		orexVPiale.SetActive(true);
		// Every crumb and falling-piece step starts together from alpha 0. None of them has a
		// callback; only the chain started from orexVortuHide ends the operation.
		foreach (RotateMoveStepByStep step in orexMustorAnims) {
			SetValueRecursively.SetAlpha(step.transform,0,true);
			step.gameObject.SetActive(true);
			step.StartCalculate();
		}
		
		foreach (RotateMoveStepByStep step in orexiPodautIsOrta) {
			SetValueRecursively.SetAlpha(step.transform,0,true);
			step.StartCalculate();
			step.gameObject.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// orexRemen and orexHor run alongside orexVert, but only orexVert carries the callback, so its
	/// length decides when the operation ends.
	/// </summary>
	void AfterOrexHideAnim() {
		orexRemen.StartCalculate();
		orexHor.StartCalculate();
		orexVert.gameObject.SetActive(true);
		orexVert.callBack=AfterOrexRukiAnim;
		orexVert.StartCalculate();		
	}
	
	void AfterOrexRukiAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	
	/// <summary>
	/// Same drag pattern as the jug. The whole bowl container is dragged, and a drag that did not
	/// happen plays the bowl-on-table sound before the refresh.
	/// </summary>
	public void ClickPiala() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		pialaNaStoleTen.gameObject.SetActive(false);
		DragGOFinger drag=pialaContainer.gameObject.AddComponent<DragGOFinger>();
		drag.go=pialaContainer.transform;		
		drag.DragName="Piala";
		drag.callBack=AfterPialaDragGOFinger;
		drag.jumpFactor=0.17f;
		drag.transformZValue=pizalaDragZValue;
		drag.StartTransforming();
		pialaCollider.SetActive(false);
	}	
	
	void AfterPialaDragGOFinger(DragGOFinger me,bool isDragHappend) {
		pialaContainer.transform.position=me.basePos;
		if (!isDragHappend) {
			audio.PlayOneShot(tarelka_upala_na_stol);
			UpdateSceneObjectStates();
		}
	}
	
	/// <summary>
	/// Only the first set flag in the order pepper, cinnamon, garlic, nuts, wormwood is moved from
	/// the bowl to the pot, then saved. Because filling is refused while the bowl is occupied,
	/// normally exactly one flag is set.
	/// </summary>
	void StartPialaVisipaemChtotoAnim() {
		if (isPerecVPiale) {
			isPerecVPiale=false;
			isPerecVSupe=true;
			StartAnimPerecVPiale();
		} else if (isKoricVPiale) {
			isKoricVPiale=false;
			isKoricaVSupe=true;
			StartAnimKoricaVPiale();
		} else if (isChesnokVPiale) {
			StartAnimChesnokVPiale();
			isChesnokVPiale=false;
			isChesnokVSupe=true;
		} else if (isOrexVPiale) {
			isOrexVPiale=false;
			isOrexVSupe=true;
			StartAnimOrexVPiale();
		} else if (isPolinVPiale) {
			isPolinVPiale=false;
			isPolinVSupe=true;
			StartAnimPolinVPiale();
		}
		
		SaveSceneStates();
		
		// The bowl on the table is hidden and the pouring container and its inner step run
		// together. Only pialaZalivateSupe has the callback that continues the chain.
		pialaContainer.SetActive(false);
		SetValueRecursively.SetAlpha(pialaZalivateSupeContainer.transform,0,true);
		pialaZalivateSupeContainer.gameObject.SetActive(true);
		pialaZalivateSupe.gameObject.SetActive(true);
		pialaZalivateSupe.callBack=AfterPialaZalivatemVSupeAnim;
		
		pialaZalivateSupeContainer.StartCalculate();
		pialaZalivateSupe.StartCalculate();
		
		audio.PlayOneShot(vysypaem_chto_to_iz_tarelki);
	}
	
	/// <summary>
	/// All five content objects are hidden regardless of which one was poured, so the bowl
	/// reappears empty. It fades back in from alpha 0, and its callback ends the operation.
	/// </summary>
	void AfterPialaZalivatemVSupeAnim() {
		pialaContainer.SetActive(true);
		chesnokVPiale.gameObject.SetActive(false);
		koricVPiale.gameObject.SetActive(false);
		orexVPiale.gameObject.SetActive(false);
		perecVPiale.gameObject.SetActive(false);
		polinVPiale.gameObject.SetActive(false);
		
		SetValueRecursively.SetAlpha(pialaNaStole.transform,0,true);
		pialaNaStole.gameObject.SetActive(true);
		pialaNaStole.callBack=AfterPialaNaStoleShowAnim;
		pialaNaStole.StartCalculate();
	}
	
	void AfterPialaNaStoleShowAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Fades the garlic out of the bowl and turns on the piece falling into the pot. The other
	/// ingredient helpers below do the same for their own objects.
	/// </summary>
	void StartAnimChesnokVPiale() {
		chesnokInPialaFadeOut.gameObject.SetActive(true);
		SetValueRecursively.SetAlpha(chesnokInPialaFadeOut.transform,0,true);
		
		chesnokInPialaFadeOut.StartCalculate();
		chasnokKusokAnim.SetActive(true);
	}
	
	void StartAnimPolinVPiale() {
		polinInPialaFadeOut.gameObject.SetActive(true);
		SetValueRecursively.SetAlpha(polinInPialaFadeOut.transform,0,true);		
		polinInPialaFadeOut.StartCalculate();
		polinKusokAnim.SetActive(true);	
	}
	
	/// <summary>
	/// This object is a plain GameObject, so it is only made active at alpha 0, with no step
	/// animation started here.
	/// </summary>
	void StartAnimOrexVPiale() {
		SetValueRecursively.SetAlpha(orexoiKusokVkastruliyAnim.transform,0,true);
		orexoiKusokVkastruliyAnim.SetActive(true);
	}
	void StartAnimPerecVPiale() {
		SetValueRecursively.SetAlpha(perecLemKastruliuAnim.transform,0,true);
		perecLemKastruliuAnim.gameObject.SetActive(true);
		perecLemKastruliuAnim.StartCalculate();
	}
	void StartAnimKoricaVPiale() {
		SetValueRecursively.SetAlpha(koricaLemKastruliuAnim.transform,0,true);
		koricaLemKastruliuAnim.gameObject.SetActive(true);
		koricaLemKastruliuAnim.StartCalculate();
	}
	
	/// <summary>
	/// Shows both cinnamon halves in the tray and fades in the arrival animation. The refresh in
	/// the callback enables the pestle because isKoricaVTarelke is now set.
	/// </summary>
	void StartKoricaVTartlke() {
		isKoricaVTarelke=true;
		isCustomOperation=true;
		audio.PlayOneShot(kladem_koricu_v_derevyannuyu_tarelku);
		SetValueRecursively.SetAlpha(koricaPoyavlenie.transform,0,true);
		koricaLeft.gameObject.SetActive(true);
		koricaRight.gameObject.SetActive(true);
		koricaPoyavlenie.gameObject.SetActive(true);
		koricaPoyavlenie.callBack=AfterKoricaPayavlenieAnim;
		koricaPoyavlenie.StartCalculate();
	}
	
	void AfterKoricaPayavlenieAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Pestle drag. It sets no jumpFactor or Z value, so DragGOFinger's defaults apply; the cancel
	/// path plays the mortar-on-table sound.
	/// </summary>
	public void ClickPesti() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		DragGOFinger drag=pestikNaStole.gameObject.AddComponent<DragGOFinger>();
		drag.go=pestikNaStole.transform;		
		drag.DragName="Pestik";
		drag.callBack=AfterPestikDragGOFinger;
		drag.StartTransforming();
		pestiCollider.SetActive(false);
	}	
	
	void AfterPestikDragGOFinger(DragGOFinger me,bool isDragHappend) {
		pestikNaStole.transform.position=me.basePos;
		if (!isDragHappend) {
			audio.PlayOneShot(stupka_upala_na_stol);
			UpdateSceneObjectStates();
		}
	}
	
	/// <summary>
	/// Crushing clears the tray state and fills the bowl at once. The pestle, both cinnamon halves,
	/// the crumbs and the table pestle all animate together, and only the cinnamon-in-bowl step has
	/// the callback that ends the operation.
	/// </summary>
	void StartPestikKoricaAnim() {
		isCustomOperation=true;
		isKoricaRazrushen=true;
		isKoricVPiale=true;
		SaveSceneStates();
		audio.PlayOneShot(stupkoi_peretiraem_koricu);
		pestikNaStole.gameObject.SetActive(false);
		SetValueRecursively.SetAlpha(pestikAnim.transform,0,true);
		pestikAnim.gameObject.SetActive(true);
		pestikAnim.StartCalculate();
		
		koricaLeftAnim.gameObject.SetActive(true);
		koricaLeftAnim.StartAnimate();
		koricaRightAnim.gameObject.SetActive(true);
		koricaRightAnim.StartAnimate();
		
		SetValueRecursively.SetAlpha(koricaMelki.transform,0,true);
		koricaMelki.gameObject.SetActive(true);
		koricaMelki.StartCalculate();
		
		// The table pestle is hidden earlier in this method and re-shown here at alpha 0 in the
		// same frame, so it fades back in while the crushing plays.
		SetValueRecursively.SetAlpha(pestikNaStole.transform,0,true);
		pestikNaStole.gameObject.SetActive(true);
		pestikNaStole.StartCalculate();
		
		
		SetValueRecursively.SetAlpha(koricVPiale.transform,0,true);
		koricVPiale.gameObject.SetActive(true);
		koricVPiale.callBack=AfterKoricaVPialeShowAnim;
		koricVPiale.StartCalculate();
	}
	
	void AfterKoricaVPialeShowAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Puts garlic on the board and saves. The callback's refresh enables the knife collider
	/// because isChesnokNaDoske is now true.
	/// </summary>
	void StartChesnokVstavilNaDoske() {
		isChesnokNaDoske=true;
		isCustomOperation=true;
		SaveSceneStates();
		audio.PlayOneShot(kladem_chesnok_na_dosku);
		SetValueRecursively.SetAlpha(chesnokCelaya.transform,0,true);
		chesnokCelaya.gameObject.SetActive(true);
		chesnokCelaya.callBack=AfterChesnokCelayaAnim;
		chesnokCelaya.StartCalculate();
	}
	
	void AfterChesnokCelayaAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Same as the garlic step, for wormwood.
	/// </summary>
	void StartPolinVstavilNaDoske() {
		isPolinNaDoske=true;
		isCustomOperation=true;
		SaveSceneStates();
		audio.PlayOneShot(polyn_kladem_na_dosku);
		SetValueRecursively.SetAlpha(polinCelaya.transform,0,true);
		polinCelaya.gameObject.SetActive(true);
		polinCelaya.callBack=AfterPolinCeliAnim;
		polinCelaya.StartCalculate();
	}
	void AfterPolinCeliAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Knife drag with default DragGOFinger settings; the cancel path plays the knife-on-table
	/// sound.
	/// </summary>
	public void ClickNoj() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		DragGOFinger drag=nojNaStole.gameObject.AddComponent<DragGOFinger>();
		drag.go=nojNaStole.transform;		
		drag.DragName="Noj";
		drag.callBack=AfterNojDragGOFinger;
		drag.StartTransforming();
		nojCollider.SetActive(false);
	}	
	
	void AfterNojDragGOFinger(DragGOFinger me,bool isDragHappend) {
		nojNaStole.transform.position=me.basePos;
		if (!isDragHappend) {
			audio.PlayOneShot(noj_upal_na_stol);
			UpdateSceneObjectStates();
		}
	}
	
	/// <summary>
	/// Wormwood is checked before garlic, though the board normally holds only one. The cut item is
	/// hidden and its sliced version and bowl content fade in. The save comes after the branches,
	/// so the changed flags are the ones stored.
	/// </summary>
	void StartRezatNojom() {
		isCustomOperation=true;
		audio.PlayOneShot(nojom_narezaem);
		nojNaStole.gameObject.SetActive(false);
		SetValueRecursively.SetAlpha(nojRejit.transform,0,true);
		nojRejit.gameObject.SetActive(true);
		nojRejit.callBack=AfterNojRejinAnim;		
		nojRejit.StartCalculate();
		
		if (isPolinNaDoske) {
			polinHide.gameObject.SetActive(true);
			polinHide.StartCalculate();
			isPolinNaDoske=false;
			isPolinRezan=true;
			isPolinVPiale=true;
			SetValueRecursively.SetAlpha(polinVPiale.transform,0,true);
			polinVPiale.gameObject.SetActive(true);
			polinVPiale.StartCalculate();
			SetValueRecursively.SetAlpha(polinRezanaya.transform,0,true);
			polinRezanaya.gameObject.SetActive(true);
			polinRezanaya.StartCalculate();
		} else	if (isChesnokNaDoske) {
			chesnokHide.gameObject.SetActive(true);
			chesnokHide.StartCalculate();
			isChesnokNaDoske=false;
			isChesnokRezan=true;
			isChesnokVPiale=true;
			SetValueRecursively.SetAlpha(chesnokVPiale.transform,0,true);
			chesnokVPiale.gameObject.SetActive(true);
			chesnokVPiale.StartCalculate();
			SetValueRecursively.SetAlpha(chesnokRezanaya.transform,0,true);
			chesnokRezanaya.gameObject.SetActive(true);
			chesnokRezanaya.StartCalculate();
		}
		
		SaveSceneStates();
	}
	
	/// <summary>
	/// The cutting animation object is hidden, then the knife on the table fades back in from alpha
	/// 0, and that step's callback ends the operation.
	/// </summary>
	void AfterNojRejinAnim() {
		nojRejit.gameObject.SetActive(false);
		
		SetValueRecursively.SetAlpha(nojNaStole.transform,0,true);
		nojNaStole.gameObject.SetActive(true);
		nojNaStole.callBack=AfterNonNaStolePoyavlenieAnim;
		nojNaStole.StartCalculate();		
	}
	
	void AfterNonNaStolePoyavlenieAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// perecAnims must hold at least one step: only element 0 gets the callback, and all elements
	/// start together. If element 0 finishes before the others, AfterPerecVKofemokyAnim still hides
	/// them all.
	/// </summary>
	void StartPerecVKofemolkuAnim(){
		isCustomOperation=true;
		isPerecVKofemolke=true;
		SaveSceneStates();	
		audio.PlayOneShot(zasypaem_nemolotyi_perec);
		mebelPerec.SetActive(true);
		perecAnims[0].callBack=AfterPerecVKofemokyAnim;
		foreach (RotateMoveStepByStep step in perecAnims) {
			step.gameObject.SetActive(true);
			step.StartCalculate();
		}
	}
	
	/// <summary>
	/// Swaps the open lid for the closed one. The closed lid fades in from alpha 0, and its
	/// callback refreshes the scene, which enables the grinder collider.
	/// </summary>
	void AfterPerecVKofemokyAnim() {
		foreach (RotateMoveStepByStep step in perecAnims) {
			step.gameObject.SetActive(false);
		}
		kofemolkaKrishkaOpen.StartCalculate();
		SetValueRecursively.SetAlpha(kofemolkaKrishkaClose.transform,0,true);
		kofemolkaKrishkaClose.gameObject.SetActive(true);
		kofemolkaKrishkaClose.callBack=AfterKofemolkaKrishkaCloseAnim;
		kofemolkaKrishkaClose.StartCalculate();
	}
	
	void AfterKofemolkaKrishkaCloseAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Grinding fills the bowl, so it is refused while the bowl is occupied. ShowHintAlways is used
	/// here instead of ShowHint. Both pepper flags are saved before the handle animation starts.
	/// </summary>
	public void ClickKofemolka() {
		if (isChesnokVPiale || isKoricVPiale || isOrexVPiale || isPerecVPiale || isPolinVPiale) {
			ShowHintAlways("mg7_emptybowl");
			return;
		}
		isCustomOperation=true;
		isPerecVPiale=true;
		isPerecSdelanMelkim=true;
		SaveSceneStates();	
		audio.PlayOneShot(klikaem_po_kofemolke);
		kofemolkaRuchkaAnim.gameObject.SetActive(true);
		kofemolkaRuchkaAnim.callBack=AfterKofemolkaRuchkaAnim;
		kofemolkaRuchkaAnim.StartAnimate();
	}
	
	/// <summary>
	/// After the handle animation, the static handle is shown, the drawer open and close steps run
	/// together, and the pepper fades into the bowl. That last step's callback ends the operation.
	/// </summary>
	void AfterKofemolkaRuchkaAnim() {
		kofemolkaRuchka.gameObject.SetActive(true);
		SetValueRecursively.SetAlpha(kofemolkaPolkaOpen.transform,0,true);
		kofemolkaPolkaOpen.gameObject.SetActive(true);
		kofemolkaPolkaOpen.StartCalculate();
		kofemolkaPolkaClose.StartCalculate();
		SetValueRecursively.SetAlpha(perecVPiale.transform,0,true);
		perecVPiale.gameObject.SetActive(true);
		perecVPiale.callBack=AfterPerecVPialeShowAnim;
		perecVPiale.StartCalculate();
	}
	
	void AfterPerecVPialeShowAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	/// <summary>
	/// The snake head goes straight into the pot with no bowl step. It is refused on a second drop
	/// by the isZmeiaVSupe check in DragPredmetAndRemove.
	/// </summary>
	void StartZmeiaAnim() {
		isCustomOperation=true;
		isZmeiaVSupe=true;
		SaveSceneStates();	
		audio.PlayOneShot(brosaem_golovu_zmei_v_kastryulyu);
		SetValueRecursively.SetAlpha(zmeia.transform,0,true);
		zmeia.gameObject.SetActive(true);
		zmeia.callBack=AfterZmeiaAnim;
		zmeia.StartCalculate();
	}
	
	void AfterZmeiaAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	
	/// <summary>
	/// Spoon drag. This collider is only enabled once all seven ingredients are in the pot.
	/// </summary>
	public void ClickLojka() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		DragGOFinger drag=lojkaNaStole.gameObject.AddComponent<DragGOFinger>();
		drag.go=lojkaNaStole.transform;		
		drag.DragName="Lojka";
		drag.callBack=AfterLojkaDragGOFinger;
		drag.StartTransforming();
		drag.transformZValue=pizalaDragZValue;
		lojkaCollider.SetActive(false);
	}	
	
	void AfterLojkaDragGOFinger(DragGOFinger me,bool isDragHappend) {
		lojkaNaStole.transform.position=me.basePos;
		if (!isDragHappend) {
			audio.PlayOneShot(lojka_upala_na_stol);
			UpdateSceneObjectStates();
		}
	}
	
	/// <summary>
	/// Marks the soup ready and saves. On the callback's refresh the spoon collider stays off
	/// because isSupGotov is now true, and the syringe drop becomes acceptable.
	/// </summary>
	void StartLojkaAnim() {
		isCustomOperation=true;
		isSupGotov=true;
		SaveSceneStates();	
		audio.PlayOneShot(pomeshivaem_vodu);
		lojkaNaStole.gameObject.SetActive(false);
		SetValueRecursively.SetAlpha(lojkaAnim.transform,0,true);
		lojkaAnim.gameObject.SetActive(true);
		lojkaAnim.callBack=AfterLojkaAnim;
		lojkaAnim.StartCalculate();
	}
	
	/// <summary>
	/// The stirring spoon is replaced by the table spoon fading in from alpha 0, and its callback
	/// ends the operation.
	/// </summary>
	void AfterLojkaAnim() {
		SetValueRecursively.SetAlpha(lojkaNaStole.transform,0,true);
		lojkaNaStole.gameObject.SetActive(true);
		lojkaNaStole.callBack=AfterLojaNaStoleShowAnim;
		lojkaNaStole.StartCalculate();
	}
	
	void AfterLojaNaStoleShowAnim() {
		isCustomOperation=false;
		UpdateSceneObjectStates();
	}
	
	
	/// <summary>
	/// The syringe, the leg part and the liquid animate together; only the syringe step's callback
	/// finishes the game.
	/// </summary>
	void StartShpricAnim() {
		isCustomOperation=true;
		audio.PlayOneShot(shpricom_nabiraem_jidkost);
		SetValueRecursively.SetAlpha(shpric.transform,0,true);
		shpric.gameObject.SetActive(true);
		shpric.callBack=AfterShpricAnim;
		shpric.StartCalculate();
		
		nojka.StartCalculate();
		SetValueRecursively.SetAlpha(jitkost.transform,0,true);
		jitkost.gameObject.SetActive(true);
		jitkost.StartCalculate();
	}
	
	/// <summary>
	/// Hides the syringe and liquid and adds the filled syringe item to the HUD before reporting
	/// the mini-game finished. It does not refresh the scene afterwards.
	/// </summary>
	void AfterShpricAnim() {
		shpric.gameObject.SetActive(false);
		jitkost.gameObject.SetActive(false);
		isCustomOperation=false;
		hudManager.AddPredmet("P_B12ShpricZelye","objmg7_shpric");
		MiniGameFinished();
	}
	
	/// <summary>
	/// Opens the recipe window and schedules the recipe hint two seconds later. Invoke looks up the
	/// method by its name string, so renaming ShowHintReceptWindow breaks the call without any
	/// compile error.
	/// </summary>
	public void ClickReceptWindow() {
		if (!IsAllowOperation()) return;
		if (CloseOpenedWindows()) return;
		Invoke("ShowHintReceptWindow",2);
		windowRecept.ShowWindow();		
	}
	
	/// <summary>
	/// Ignored while operations are not allowed, in which case the window stays open.
	/// </summary>
	void HideReceptWindow() {
		if (!IsAllowOperation()) return;
		windowRecept.HideWindow();		
	}
	
	void ShowHintReceptWindow() {
		ShowHint("mg7_recept");
	}
}
