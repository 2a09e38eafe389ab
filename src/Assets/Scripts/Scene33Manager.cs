/*
 * Runs one room and keeps its progress in GSManager under the scene id. The room has a door opened
 * by dragging in the sword item, three items behind that door, a box with its own contents and a
 * lamp hook that lights the room. LoadSceneStates fills the flags from saved data or from
 * defaults, and UpdateSceneObjectStates turns those flags into active or inactive GameObjects.
 * Each change to a flag is saved at once, and the flags are saved again in OnDestroy.
 * Scene33WindowYadro and Scene33WindowYashik read the public flags and call the Vziat methods when
 * items are taken.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class Scene33Manager : BaseSceneManager {
	
	//state
	bool isDverOpen = false;
	[HideInInspector]
	public bool isRuna1Present = true;
	[HideInInspector]
	public bool isRuna2Present = true;
	[HideInInspector]
	public bool isYeadroPresent = true;
	/// <summary>
	/// Read by the box window; together with isPoroxPresent it decides when that window closes
	/// itself.
	/// </summary>
	public bool isKubokPresent = true;
	[HideInInspector]
	public bool isPoroxPresent = true;
	
	/// <summary>
	/// Faded in from alpha 0 and played after the lock animation, while dverZakritoAnimated plays
	/// at the same time; both are then replaced by the static dverOpen.
	/// </summary>
	public RotateMoveStepByStep dverOpenAnimated;
	public RotateMoveStepByStep dverZakritoAnimated;
	public GameObject mechDragHandler;
	public GameObject dverOpen;
	
	public GameObject runa1;
	public GameObject runa2;
	public GameObject yadro;
	
	public AudioClip vstavlyaem_mech;
	/// <summary>
	/// The sword, lock, glow and gear objects below form the door-opening chain that starts in
	/// StartMechAnim.
	/// </summary>
	public RotateMoveStepByStep mechAnimating;
	public RotateMoveStepByStep zamok;
	public RotateMoveStepByStep zamokSvechenie;
	public RotateMoveStepByStep mechSvechenie;
	public SvetSvech obshiZamokSvechei;
	public RotateMeAlways shesterenkaUp;
	public RotateMeAlways shesterenkaDown;
	
	public GameObject hOGCollider;
	public GameObject hogParticles;
	/// <summary>
	/// Not part of the saved list; it is read again from GSManager HOG case 12 on every load.
	/// </summary>
	bool isHogActive = false;
	
	// state
	bool isLampaPresent = false;
	
	public GameObject lampa_back;
	public GameObject lampa;
	public GameObject lampaDragHandler;
	public GameObject svetLampi1;
	public GameObject svetLampi2;
	public GameObject svetLampi3;
	public GameObject tma;
	public AudioClip veshaem_fonar_na_kryuk;
	
	public Scene33WindowYadro windowYadro;
	public GameObject dverCollider;
	public Scene33WindowYashik windowYashik;
	
	// state
	bool isYashikOtkrit = false;
	/// <summary>
	/// Decides whether plastinka is shown while the box is still closed.
	/// </summary>
	bool isPlastinkaPresent = false;
	
	public GameObject plastinka;
	
	public RotateMoveStepByStep yashik_open_animated;
	public GameObject yashik_open;
	public GameObject porox;
	

	// Загрузка сохраненного состояния сцены
	protected override void LoadSceneStates(){
		// A null result means nothing was saved for this scene yet, so the defaults below are
		// used.
		StateList p_states = GSManager.Instance.GetSceneState(id);
		
		// Receives the same list, including null, and restores the isMorfTaken and isMorfVisible
		// values that SaveSceneStates writes.
		LoadSceneStatesForMorf(p_states);
		
		if (p_states == null) {
			isDverOpen = false;
			isRuna1Present = true;
			isRuna2Present = true;
			isYeadroPresent = true;
			isYashikOtkrit = false;
			isPlastinkaPresent = false;
			isPoroxPresent = true;
			isKubokPresent = true;
			isLampaPresent = false;
			
		}else{
			
			// Each missing key falls back to the same default as the null branch and logs its
			// name.
			if(!p_states.TryGetBoolValue("isDverOpen", out isDverOpen)) {
				isDverOpen = false;
				print("isDverOpen state missing");
			}
			
			if(!p_states.TryGetBoolValue("isRuna1Present", out isRuna1Present)) {
				isRuna1Present = true;
				print("isRuna1Present state missing");
			}
			
			if(!p_states.TryGetBoolValue("isRuna2Present", out isRuna2Present)) {
				isRuna2Present = true;
				print("isRuna2Present state missing");
			}
			
			if(!p_states.TryGetBoolValue("isYeadroPresent", out isYeadroPresent)) {
				isYeadroPresent = true;
				print("isYeadroPresent state missing");
			}
			
			if(!p_states.TryGetBoolValue("isYashikOtkrit", out isYashikOtkrit)) {
				isYashikOtkrit = false;
				print("isYashikOtkrit state missing");
			}
			
			if(!p_states.TryGetBoolValue("isPlastinkaPresent", out isPlastinkaPresent)) {
				isPlastinkaPresent = false;
				print("isPlastinkaPresent state missing");
			}
			
			if(!p_states.TryGetBoolValue("isPoroxPresent", out isPoroxPresent)) {
				isPoroxPresent = true;
				print("isPoroxPresent state missing");
			}
			
			if(!p_states.TryGetBoolValue("isKubokPresent", out isKubokPresent)) {
				isKubokPresent = true;
				print("isKubokPresent state missing");
			}
			
			if(!p_states.TryGetBoolValue("isLampaPresent", out isLampaPresent)) {
				isLampaPresent = false;
				print("isLampaPresent state missing");
			}
			
		}
		// пластинка есть (в момент когда комната открывается плстинки может не быть, ее нужно досталать)
		if(!isPlastinkaPresent){
			// если ящик уже открыт, то это значит что пластинку уже забрали
			if(isYashikOtkrit){
				isPlastinkaPresent = true;
			}else
			if(!isPlastinkaPresent){
				isPlastinkaPresent = GSManager.Instance.GetMG9DiskPresent();
			}
		}
		// если игра уже пройдена, то ящик открывается
		if(!isYashikOtkrit){
			if(GSManager.Instance.GetMG9Done()){
				isYashikOtkrit = true;
				SaveSceneStates();
			}
		}
		isHogActive = GSManager.Instance.GetHOGHaseActiveCase(12);
	}
	
	
	// устанавливаем нужное положение объектов сцены
	public override void UpdateSceneObjectStates(){
		base.UpdateSceneObjectStates();
		
		// An open door shows the static mesh and disables the sword drop target, so the sword
		// can't start the animation a second time.
		if(isDverOpen){
			// hide animated
			dverZakritoAnimated.gameObject.SetActive(false);
			mechDragHandler.SetActive(false);
			
			dverOpen.SetActive(true);
			
			// if there is something inside
			if(!isRuna1Present && !isRuna2Present && !isYeadroPresent){
				// collider
				dverCollider.SetActive(false);
			}else{
				// collider
				dverCollider.SetActive(true);
			}
			
			
			// yadro
			if(isYeadroPresent){
				yadro.SetActive(true);
			}else{
				yadro.SetActive(false);
			}
			
			// runa 1
			if(isRuna1Present){
				runa1.SetActive(true);
			}else{
				runa1.SetActive(false);
			}
			
			// runa 2
			if(isRuna2Present){
				runa2.SetActive(true);
			}else{
				runa2.SetActive(false);
			}
			
		}else{
			
			
			// While the door is closed, the open animation stays hidden until StartMechAnim
			// enables it.
			mechDragHandler.SetActive(true);
			dverOpenAnimated.gameObject.SetActive(false);
			dverCollider.SetActive(false);
		}
		
		
		// An open box hides plastinka and shows the static open mesh with the powder bag, if it is
		// still there. A closed box hides the opening animation and shows plastinka by its flag.
		if(isYashikOtkrit){
			// hide cur object
			plastinka.SetActive(false);
			
			yashik_open.SetActive(true);
			
			if(isPoroxPresent){
				porox.SetActive(true);
			}else{
				porox.SetActive(false);
			}
		}else{
			// hide animated mesh
			yashik_open_animated.gameObject.SetActive(false);
			
			if(isPlastinkaPresent){
				plastinka.SetActive(true);
			}else{
				plastinka.SetActive(false);
			}
		}
		
		
		
		// With the lamp hung, the drag target is removed and the lights replace the dark overlay;
		// without it, the reverse happens.
		if(isLampaPresent){
			lampa_back.SetActive(true);
			lampa.SetActive(true);
			lampaDragHandler.SetActive(false);
			
			// lights
			svetLampi1.SetActive(true);
			svetLampi2.SetActive(true);
			svetLampi3.SetActive(true);
			
			// remove dark
			tma.SetActive(false);
		}else{
			lampa_back.SetActive(false);
			lampa.SetActive(false);
			lampaDragHandler.SetActive(true);
			
			// lights
			svetLampi1.SetActive(false);
			svetLampi2.SetActive(false);
			svetLampi3.SetActive(false);
			
			// show dark
			tma.SetActive(true);
		}
		
		
		// The HOG collider and its particles are shown together only while case 12 is active.
		if(isHogActive){
			hOGCollider.SetActive(true);
			hogParticles.SetActive(true);
		}else{
			hOGCollider.SetActive(false);
			hogParticles.SetActive(false);
		}
	}
	
	

	protected override void Start () {
		base.Start();
		
		// Objects are placed by their state before SceneHideBlack runs.
		UpdateSceneObjectStates();
		
		SceneHideBlack();
	}
	
	// Сохранение состояния сцены
	protected override void SaveSceneStates(){
		// A new list is built on every save, and the keys must match the names read in
		// LoadSceneStates and LoadSceneStatesForMorf.
		StateList state = new StateList();
		state.Add("isMorfTaken", isMorfTaken);
		state.Add("isMorfVisible", isMorfVisible);
		state.Add("isDverOpen", isDverOpen);
		state.Add("isRuna1Present", isRuna1Present);
		state.Add("isRuna2Present", isRuna2Present);
		state.Add("isYeadroPresent", isYeadroPresent);
		state.Add("isYashikOtkrit", isYashikOtkrit);
		state.Add("isPlastinkaPresent", isPlastinkaPresent);
		state.Add("isPoroxPresent", isPoroxPresent);
		state.Add("isKubokPresent", isKubokPresent);
		state.Add("isLampaPresent", isLampaPresent);
		GSManager.Instance.SetSceneState(id, state);
	}
	
	protected override void OnDestroy(){
		base.OnDestroy();
		// Saves the flags when the scene object is destroyed, so they are kept after leaving the
		// room.
		SaveSceneStates();
	}
	
	// разрешено ли выполнять действие
	public override bool IsAllowOperation(){
		if(!base.IsAllowOperation()){
			return false;
		}
		
		// if window open
		if(windowYadro.isInProcess){
			return false;
		}
		
		if(windowYashik.isInProcess){
			return false;
		}
		
		return true;
	}
	
	// существует ли открытое окно
	protected override bool IsThereOpenedWindows(){
		
		if(windowYadro.isShow){
			return true;
		}
		
		if(windowYashik.isShow){
			return true;
		}
		
		return false;
	}
	
	//закрытие всех открытых окон сцены
	public override bool CloseOpenedWindows(){
		
		if(windowYadro.isShow){
			HideYadroWindow();
			return true;
		}
		
		if(windowYashik.isShow){
			HideYashikWindow();
			return true;
		}
		return false;
	}
	
	// при нажатии кнопки назад
	public override void ClickBackButton(){
		if(!IsAllowOperation()){
			return;
		}
		
		SwitchToScene("ww32");
	}
	
	public override void ClickBackground(){
		base.ClickBackground();
		
	}
	
	// драг предмета, по имени, когда тащят его на экран
	public override bool DragPredmetAndRemove(string name){
		if(!IsAllowDragPredmet()){
			return false;
		}
		
		if(name == "P_B33Mech"){
			StartMechAnim();
			return true;
		}
		
		if(name == "P_B33Fonar"){
			StartLampaAnim();
			return true;
		}
		
		
		return base.DragPredmetAndRemove(name);
	}
	
	void StartMechAnim(){
		// isCustomOperation stays true for the whole callback chain, until AfterDverAnimatedOpen
		// clears it.
		isCustomOperation = true;
		isDverOpen = true;
		SaveSceneStates();
		
		
		mechAnimating.gameObject.SetActive(true);
		// The callback is set before StartCalculate, so the chain continues when the sword
		// animation ends.
		mechAnimating.callBack = AfterMechAnimating;
		mechAnimating.StartCalculate();
		audio.PlayOneShot(vstavlyaem_mech);
	}
	
	/// <summary>
	/// Starts the lock, fades in the lock and sword glows from alpha 0 and shows the gears. Only
	/// the lock glow has a callback that moves the chain forward.
	/// </summary>
	void AfterMechAnimating(){
		zamok.StartCalculate();
	
		// замок
		SetValueRecursively.SetAlpha(zamokSvechenie.transform, 0.0f, true);
		zamokSvechenie.gameObject.SetActive(true);
		zamokSvechenie.callBack = AfterZamokAnimate;
		zamokSvechenie.StartCalculate();
		
		
		// свечение меча
		SetValueRecursively.SetAlpha(mechSvechenie.transform, 0.0f, true);
		mechSvechenie.gameObject.SetActive(true);
		mechSvechenie.StartCalculate();
		
		// шестеренки
		obshiZamokSvechei.gameObject.SetActive(true);
		shesterenkaUp.gameObject.SetActive(true);
		shesterenkaDown.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Fades in the opening door while the closed door animates. Disabling the glow and gear
	/// scripts stops their continuous effects.
	/// </summary>
	void AfterZamokAnimate(){
		// дверь
		SetValueRecursively.SetAlpha(dverOpenAnimated.transform, 0.0f, true);
		dverOpenAnimated.gameObject.SetActive(true);
		dverOpenAnimated.callBack = AfterDverAnimatedOpen;
		dverOpenAnimated.StartCalculate();
		dverZakritoAnimated.StartCalculate();
		
		
		// stop alfa
		obshiZamokSvechei.enabled = false;
		shesterenkaUp.enabled = false;
		shesterenkaDown.enabled = false;
	}
	
	/// <summary>
	/// Ends the chain and replaces the animated door with the static open state.
	/// </summary>
	void AfterDverAnimatedOpen(){
		isCustomOperation = false;
		
		UpdateSceneObjectStates();
	}
	
	
	public void ClickHOG(){
		if(!IsAllowOperation()){
			return;
		}
		
		SwitchToScene("HOG12");
	}
	
	/// <summary>
	/// Hangs the lamp at once, with no animation. It saves, plays the hook sound, sets HOG case 12
	/// to value 2 and mirrors that in isHogActive, so the refresh shows the HOG collider right
	/// away.
	/// </summary>
	void StartLampaAnim(){
		isLampaPresent = true;
		SaveSceneStates();
		
		
		// play audio
		audio.PlayOneShot(veshaem_fonar_na_kryuk);
		
		
		GSManager.Instance.SetHOGCaseActive(12, 2);
		isHogActive = true;
		
		UpdateSceneObjectStates();
	}
	
	
	
	///////////////////////////////////////////////////
	// окно ядра
	///////////////////////////////////////////////////
	
	public void ClickYadroWindow(){
		if(!IsAllowOperation()){
			return;
		}
		
		if(CloseOpenedWindows()){
			return;
		}
		
		windowYadro.ShowWindow();
	}
	
	void HideYadroWindow(){
		if(!IsAllowOperation()){
			return;
		}
		windowYadro.HideWindow();
	}
	
	/// <summary>
	/// Each Vziat method clears and saves its flag before it gives the item to the HUD.
	/// AfterVziatPredmet runs as the HUD callback.
	/// </summary>
	public void VziatRuna1(){
		isRuna1Present = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B6Runa12", "obj33_runa1", AfterVziatPredmet);
	}
	
	public void VziatRuna2(){
		isRuna2Present = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B6Runa11", "obj33_runa2", AfterVziatPredmet);
	}
	
	public void VziatYadro(){
		isYeadroPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B3Yadro", "obj33_yadro", AfterVziatPredmet);
	}
	
	/// <summary>
	/// After the last of the three items is taken, the window closes; on the next refresh
	/// dverCollider is turned off.
	/// </summary>
	void AfterVziatPredmet(){
		// если ничего не осталось
		if(!isRuna1Present && !isRuna2Present && !isYeadroPresent){
			// закрыть окно
			HideYadroWindow();
		}
	}
	
	///////////////////////////////////////////////////
	
	///////////////////////////////////////////////////
	// ящик
	///////////////////////////////////////////////////
	
	public void ClickYashikWindow(){
		if(!IsAllowOperation()){
			return;
		}
		
		if(CloseOpenedWindows()){
			return;
		}
		
		// форс переход в мг
		if(isYashikOtkrit){
			windowYashik.ShowWindow();
		}else{
			SwitchToScene("MG9");
		}
	}
	
	void HideYashikWindow(){
		if(!IsAllowOperation()){
			return;
		}
		windowYashik.HideWindow();
	}
	
	public void VziatKubok(){
		isKubokPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B37Kubok", "obj33_kubok", AfterTakePredmet);
	}
	
	public void VziatMeshokSPoroxom(){
		isPoroxPresent = false;
		SaveSceneStates();
		hudManager.AddPredmet("P_B3MeshochekSporohom", "obj33_porox", AfterTakePredmet);
	}
	
	/// <summary>
	/// The box window closes once both the cup and the powder bag are gone.
	/// </summary>
	void AfterTakePredmet(){
		// если ничего не осталось
		if(!isPoroxPresent && !isKubokPresent){
			// закрыть ящик
			HideYashikWindow();
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Fades in the box-opening animation from alpha 0 under isCustomOperation; AfterYashinOpenAnim
	/// clears the flag and refreshes the scene.
	/// </summary>
	void StartYashinOpen(){
		print ("ddafdfasdf sdf sdf");
		isCustomOperation = true;
		
		
		SetValueRecursively.SetAlpha(yashik_open_animated.transform, 0.0f, true);
		// просчет анимации
		yashik_open_animated.gameObject.SetActive(true);
		yashik_open_animated.callBack = AfterYashinOpenAnim;
		yashik_open_animated.StartCalculate();
	}
	
	void AfterYashinOpenAnim(){
		isCustomOperation = false;
		UpdateSceneObjectStates();
	}
}
