/*
 * Runs a staged puzzle driven by the flags isDoskaChistaya, isShkatulkaOtkrita and
 * isMedalionPresent. First the item P_B2-2Mochalka must be dropped on the doska; this runs the
 * gubka and griaz animations and saves isDoskaChistaya. Next, seven fishki are carried from the
 * table into seven slots. fishkiCurrentPos records each one's slot, and a fishka in its own slot
 * starts its effect. When each fishka sits in its own slot, CeckForFinish saves the shkatulka as
 * open and runs an effect sweep and the segment animations; the medalion can then be taken to
 * finish. UpdateSceneObjectStates rebuilds object visibility from these flags after each change.
 */
using System;
using System.Collections;
using UnityEngine;

public class MG1Manager : BaseMGManager {

	public GameObject statuetka;
	public GameObject statuetkaBlik;
	public GameObject statuetkaCollider;
	private bool isStatuetkaPresent;
	private bool isDoskaChistaya;
	public GameObject doskaCollider;

	public RotateMoveStepByStep gubka;
	public RotateMoveStepByStep griaz;
	public AudioClip mochalkoi_vytiraem_gryaz;

	public AudioClip fishka_padaet;
	public AudioClip vstavlyaem_fishku;
	public AudioClip mercaet_svechenie;
	public AudioClip vytyagivaem_fishku;
	public AudioClip otkryvaetsya_shkatulka;

	/// <summary>
	/// Fishki lying on the table, indexed by fishka. One is shown only while its slot is -1.
	/// </summary>
	public GameObject[] fishkiNaStole = new GameObject[7];
	public GameObject[] fishkiNaStoleCollider = new GameObject[7];

	/// <summary>
	/// Sprites of fishka 0 in each of the seven slots; fishka1 to fishka6 do the same for the
	/// others. Only the entry for the current slot is shown, except for its own slot, where
	/// fishkiNaMeste is used.
	/// </summary>
	public GameObject[] fishka0 = new GameObject[7];
	public GameObject[] fishka1 = new GameObject[7];
	public GameObject[] fishka2 = new GameObject[7];
	public GameObject[] fishka3 = new GameObject[7];
	public GameObject[] fishka4 = new GameObject[7];
	public GameObject[] fishka5 = new GameObject[7];
	public GameObject[] fishka6 = new GameObject[7];
	/// <summary>
	/// Each fishka as shown in its own slot; the index is both the fishka and the slot.
	/// </summary>
	public GameObject[] fishkiNaMeste = new GameObject[7];

	/// <summary>
	/// Slot of each fishka, or -1 while it is on the table or being carried. These values are not
	/// part of SaveSceneStates.
	/// </summary>
	public int[] fishkiCurrentPos = {-1,-1,-1,-1,-1,-1,-1};
	/// <summary>
	/// Fishka currently following the pointer, or -1 when none is carried.
	/// </summary>
	private int movingFishkaIndex = -1;
	public Transform[] movingFishka = new Transform[7];

	private bool isShkatulkaOtkrita = false;
	public RotateMoveStepByStep shkatulkaOtkritaya;
	public GameObject shkatulkaOverlay;
	/// <summary>
	/// Set when the shkatulka starts opening; from then on, fishka clicks are ignored.
	/// </summary>
	private bool isShkatulkaAnimating;
	public GameObject fishkiCollidersOnShkatulka;
	public FishkaEffectsType[] fishkaEffects;
	public RotateMoveStepByStep[] shkatulkaSegmentiAnims;
	public GameObject zakritayaPozicia;

	public GameObject medalion;
	public GameObject medalionBlik;
	public GameObject medalionCollider;
	private bool isMedalionPresent;

    /// <summary>
    /// With no saved state, the scene starts with statuetka and medalion present, the doska not
    /// clean and the shkatulka closed. Each missing key falls back to that same default on its own.
    /// </summary>
    protected override void LoadSceneStates()
    {
        StateList state = GSManager.Instance.GetMGState(this.id);
        if (state == null)
        {
            isStatuetkaPresent = true;
            isDoskaChistaya = false;
			isShkatulkaOtkrita = false;
			isMedalionPresent = true;
			return;
        }

		if(!state.TryGetBoolValue("isStatuetkaPresent", out isStatuetkaPresent)) {
            isStatuetkaPresent = true;
            Debug.Log("isStatuetkaPresent is not present saves");
        }
        if (!state.TryGetBoolValue("isDoskaChistaya", out isDoskaChistaya))
        {
            isDoskaChistaya = false;
            Debug.Log("isDoskaChistaya is not present saves");
        }
		if (!state.TryGetBoolValue("isShkatulkaOtkrita", out isShkatulkaOtkrita))
		{
			isShkatulkaOtkrita = false;
			Debug.Log("isShkatulkaOtkrita is not present saves");
		}
		if (!state.TryGetBoolValue("isMedalionPresent", out isMedalionPresent))
		{
			isMedalionPresent = true;
			Debug.Log("isMedalionPresent is not present saves");
		}
	}

    protected override void Start()
    {
        base.Start();
        // Skip is offered only after the doska is clean, that is, once the fishka stage has
        // started.
        if (isDoskaChistaya) hudManager.SetVisibleSkip();
        UpdateSceneObjectStates();

		for(int i=0; i<7; i++) {
			fishkaEffects[i].fishkaEffect.gameObject.SetActive(false);
		}

		SceneHideBlack();
	}

	protected override void AfterSceneFadeBlack()
    {
		base.AfterSceneFadeBlack();
		// The MG panel with skip is used only during the fishka stage. Before cleaning and after
		// the shkatulka opens, the HUD goes up with the hint button.
		if (isDoskaChistaya)
		{
			if (isShkatulkaOtkrita)
			{
				hudManager.AnimateToUp();
				hudManager.SetVisibleHint();
			}
			else
			{
				hudManager.SwitchToModeMG(GetPanelStrings());
				hudManager.SetVisibleSkip();
			}
		}
		else
        {
			hudManager.AnimateToUp();
			hudManager.SetVisibleHint();
			
        }
	}

    protected override void SaveSceneStates()
    {
        StateList state = new StateList();
        state.Add("isStatuetkaPresent", isStatuetkaPresent);
        state.Add("isDoskaChistaya", isDoskaChistaya);
        state.Add("isShkatulkaOtkrita", isShkatulkaOtkrita);
		state.Add("isMedalionPresent", isMedalionPresent);
		GSManager.Instance.SetMGState(id, state);
    }

    public override void ClickBackButton() {
        if (!IsAllowOperation()) return;
        SwitchToScene("ww2");
	}

	public override void ClickBackground() {
	}

    public void ClickStatuetka() {
        // The flag stops a second click from giving a second item. The state is saved before the
        // item is added.
        if (!isStatuetkaPresent) return;
        isStatuetkaPresent = false;
        SaveSceneStates();
        UpdateSceneObjectStates();
        hudManager.AddPredmet("P_B2Statija___", "objmg1_figura");
    }

    public override bool DragPredmetAndRemove(string name) {
        // Only P_B2-2Mochalka is accepted, and only when IsAllowDragPredmet allows it. Returning
        // true reports the item as used.
        if (!IsAllowDragPredmet()) return false;
        if (name == "P_B2-2Mochalka")
        {
            StartGubkaAnima();
            return true;
        } 
        return false;
    }

    protected override void UpdateSceneObjectStates()
    {
        if (isStatuetkaPresent)
        {
            statuetka.SetActive(true);
            statuetkaCollider.SetActive(true);
            statuetkaBlik.SetActive(true);
        }
        else
        {
            statuetka.SetActive(false);
            statuetkaCollider.SetActive(false);
            statuetkaBlik.SetActive(false);
        }
		// An open shkatulka takes precedence: all doska, griaz and fishka objects are hidden, and
		// only the medalion depends on isMedalionPresent.
		if (isShkatulkaOtkrita) {

			griaz.gameObject.SetActive(false);
			doskaCollider.SetActive(false);
			zakritayaPozicia.SetActive(false);

			for(int i=0; i<7; i++) {
				fishkiNaMeste[i].SetActive(false);
				fishkiNaStole[i].SetActive(false);
				fishkiNaStoleCollider[i].SetActive(false);
			}
			shkatulkaOtkritaya.gameObject.SetActive(true);
			shkatulkaOverlay.SetActive(false);
			fishkiCollidersOnShkatulka.SetActive(false);
			if(isMedalionPresent) {
				medalion.SetActive(true);
				medalionBlik.SetActive(true);
				medalionCollider.SetActive(true);
			}
			else {
				medalion.SetActive(false);
				medalionBlik.SetActive(false);
				medalionCollider.SetActive(false);
			}
		}
		else {
			medalion.SetActive(false);
			medalionBlik.SetActive(false);
			medalionCollider.SetActive(false);
			if (isDoskaChistaya)
			{
				griaz.gameObject.SetActive(false);
				doskaCollider.SetActive(false);
				for (int i = 0; i < 7; i++)
				{
					fishka0[i].SetActive(false);
					fishka1[i].SetActive(false);
					fishka2[i].SetActive(false);
					fishka3[i].SetActive(false);
					fishka4[i].SetActive(false);
					fishka5[i].SetActive(false);
					fishka6[i].SetActive(false);

					fishkiNaMeste[i].SetActive(false);
					movingFishka[i].gameObject.SetActive(false);
				}
				// Each fishka shows on the table when unplaced, as fishkiNaMeste in its own slot,
				// or as fishkaN[slot] otherwise. Example: fishkiCurrentPos[2]=5 shows fishka2[5].
				for(int i=0; i<7; i++) {
					if (fishkiCurrentPos[i] == -1)
					{
						fishkiNaStole[i].SetActive(true);
						fishkiNaStoleCollider[i].SetActive(true);
					}
					else
					{
						fishkiNaStole[i].SetActive(false);
						fishkiNaStoleCollider[i].SetActive(false);
						if (fishkiCurrentPos[i] == i)
						{
							fishkiNaMeste[i].SetActive(true);
						}
						else
						{
							switch (i)
							{
								case 0: fishka0[fishkiCurrentPos[i]].SetActive(true); break;
								case 1: fishka1[fishkiCurrentPos[i]].SetActive(true); break;
								case 2: fishka2[fishkiCurrentPos[i]].SetActive(true); break;
								case 3: fishka3[fishkiCurrentPos[i]].SetActive(true); break;
								case 4: fishka4[fishkiCurrentPos[i]].SetActive(true); break;
								case 5: fishka5[fishkiCurrentPos[i]].SetActive(true); break;
								case 6: fishka6[fishkiCurrentPos[i]].SetActive(true); break;
							}
						}
					}
				}
			}
			else {
				// Before cleaning, the table fishka colliders are turned off. ClickFishkaNaStole
				// also rejects clicks while isDoskaChistaya is false.
				griaz.gameObject.SetActive(true);
				doskaCollider.SetActive(true);
				for(int i=0; i<7; i++) {
					fishkiNaStoleCollider[i].SetActive(false);
				}
			}
		}
    }

    public void ClickDoskaCollider()
    {
		ShowHintCloseWindow("mg1_spung");
    }

    /// <summary>
    /// Marks the doska clean and saves before the animation runs, so the flag holds even if the
    /// scene is left mid-animation. The gubka callback refreshes the scene when its animation ends;
    /// griaz runs alongside it with no callback.
    /// </summary>
    private void StartGubkaAnima()
    {
		this.hint.HideAnimated();
		audio.PlayOneShot(mochalkoi_vytiraem_gryaz);
		isDoskaChistaya = true;
		SaveSceneStates();
        hudManager.SwitchToModeMG(GetPanelStrings());

        gubka.callBack = this.AfterStartGubkaAnim;
        gubka.StartCalculate();
        griaz.StartCalculate();
	}

    private void AfterStartGubkaAnim()
    {
        this.UpdateSceneObjectStates();
        ShowHintAlways("mg1_afterclear");
    }

	/// <summary>
	/// Only the table copy is swapped for the moving copy. The fishka's slot is already -1 while it
	/// lies on the table.
	/// </summary>
	public void ClickFishkaNaStole(int index) {
		if(!this.IsAllowOperation()) {
			return;
		}
		if(!isDoskaChistaya || isShkatulkaAnimating || isShkatulkaOtkrita) return;
		movingFishkaIndex = index;
		fishkiNaStole[movingFishkaIndex].SetActive(false);
		fishkiNaStoleCollider[movingFishkaIndex].SetActive(false);
		movingFishka[movingFishkaIndex].gameObject.SetActive(true);
	}

	/// <summary>
	/// index is a slot. The fishka in it, if any, is lifted: its slot resets to -1 and it becomes
	/// the carried one.
	/// </summary>
	public void ClickFishkaNaDoske(int index) {
		if(!this.IsAllowOperation()) {
			return;
		}
		if(!isDoskaChistaya || isShkatulkaAnimating || isShkatulkaOtkrita) return;

		int fishkaIndex = GetFishkaIndexOnBoard(index);
		if (fishkaIndex == -1) return;

        movingFishkaIndex = fishkaIndex;
		fishkiNaStole[movingFishkaIndex].SetActive(false);
		fishkiNaStoleCollider[movingFishkaIndex].SetActive(false);
		movingFishka[movingFishkaIndex].gameObject.SetActive(true);
		fishkiCurrentPos[fishkaIndex] = -1;

		audio.PlayOneShot(vytyagivaem_fishku);

		// Effects of all fishki stop, not just the lifted one, so those already in place lose
		// their effect too.
		for(int i=0; i<7; i++) {
			fishkaEffects[i].fishkaEffect.StopCalculate();
			fishkaEffects[i].fishkaEffect1.StopCalculate();
			fishkaEffects[i].fishkaEffect2.StopCalculate();
			fishkaEffects[i].fishkaEffect.gameObject.SetActive(false);
		}

		// A fishka in its own slot hides via fishkiNaMeste. Otherwise every slot sprite of that
		// fishka is hidden, since only one of them was shown.
		if (index == fishkaIndex)
		{
			fishkiNaMeste [index].SetActive(false);
		}
		else
		{
			switch (fishkaIndex)
			{
				case 0:
					for (int j = 0; j < 7; j++)
					{
						fishka0 [j].SetActive (false);
					}
					break;
				case 1:
					for (int j = 0; j < 7; j++)
					{
						fishka1 [j].SetActive (false);
					}
					break;
				case 2:
					for (int j = 0; j < 7; j++)
					{
						fishka2 [j].SetActive (false);
					}
					break;
				case 3:
					for (int j = 0; j < 7; j++)
					{
						fishka3 [j].SetActive (false);
					}
					break;
				case 4:
					for (int j = 0; j < 7; j++)
					{
						fishka4 [j].SetActive (false);
					}
					break;
				case 5:
					for (int j = 0; j < 7; j++)
					{
						fishka5 [j].SetActive (false);
					}
					break;
				case 6:
					for (int j = 0; j < 7; j++)
					{
						fishka6 [j].SetActive (false);
					}
					break;
			}
		}
	}

	/// <summary>
	/// Places each fishka in its own slot and moves each effect there, then CeckForFinish opens the
	/// shkatulka. movingFishkaIndex is reset first, so the effect sweep starts from fishka 6.
	/// </summary>
	public override void ClickSkip() {
		base.ClickSkip();
		movingFishkaIndex = -1;
		for(int i=0; i<7; i++) {
			fishkiCurrentPos[i] = i;
			fishkaEffects[i].fishkaEffect.transform.position = fishkiNaMeste[i].transform.position;
		}
		CeckForFinish();
	}

	void Update() {
		// On release, a ray is cast at the carried fishka. A hit on a DragHandler whose object
		// name parses as a number places the fishka in that slot, if the slot is free. A hit on
		// anything else returns it to the table (-1).
		if(Input.GetMouseButtonUp(0) && movingFishkaIndex != -1) {
			// Projecting the fishka's world position back to screen space aims the ray at where
			// the fishka is drawn, not at the pointer, which is offset from it.
			Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(movingFishka[movingFishkaIndex].position));
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 2000)) {
				DragHandler dh = hit.transform.gameObject.GetComponent<DragHandler>();
				if(dh != null) {
					string name = dh.gameObject.name;
					int collIndex = -1;
					if(int.TryParse(name, out collIndex)) {
						// A slot is free when no fishka has it as its position. The carried fishka
						// was set to -1 when picked up, so it never blocks itself.
						if(GetFishkaIndexOnBoard(collIndex) == -1) {
							fishkiCurrentPos[movingFishkaIndex] = collIndex;
							// A fishka placed in its own slot gets its effect moved there and
							// restarted. If that fishka was the last one, CeckForFinish takes over
							// and the effect is not started here.
							if(movingFishkaIndex == collIndex) {
								fishkaEffects[collIndex].fishkaEffect.transform.position = fishkiNaMeste[movingFishkaIndex].transform.position;

								audio.PlayOneShot(mercaet_svechenie);

								fishkaEffects[collIndex].fishkaEffect.StopCalculate();
								fishkaEffects[collIndex].fishkaEffect1.StopCalculate();
								fishkaEffects[collIndex].fishkaEffect2.StopCalculate();

								if(CeckForFinish()) {
									movingFishkaIndex = -1;
									return;
								}
								SetValueRecursively.SetAlpha(fishkaEffects [collIndex].fishkaEffect.transform, 0f, true);

								fishkaEffects[collIndex].fishkaEffect.gameObject.SetActive(true);

								fishkaEffects[collIndex].fishkaEffect.StartCalculate();
								fishkaEffects[collIndex].fishkaEffect1.StartCalculate();
								fishkaEffects[collIndex].fishkaEffect2.StartCalculate();
							}
							else {
								audio.PlayOneShot(vstavlyaem_fishku);
							}
							movingFishkaIndex = -1;
						}
						else {
							print("section is busy");
							fishkiCurrentPos[movingFishkaIndex] = -1;
							movingFishkaIndex = -1;
						}
					}
					else {
						print("very bad");
						fishkiCurrentPos[movingFishkaIndex] = -1;
						movingFishkaIndex = -1;
					}
				}
				else {
					fishkiCurrentPos[movingFishkaIndex] = -1;
					movingFishkaIndex = -1;
				}
			}
			// Visibility is rebuilt after every release while carrying.
			UpdateSceneObjectStates();
		}
		
		// The carried fishka follows the pointer at an offset of (-80, 50) world units and keeps
		// its own z.
		if(movingFishkaIndex != -1) {
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition) + new Vector3(-80, 50);
			point.z = movingFishka[movingFishkaIndex].position.z;
			movingFishka[movingFishkaIndex].position = point;
		}
	}

	/// <summary>
	/// Returns the fishka occupying slot index, or -1 if none; the lowest fishka index wins.
	/// </summary>
	private int GetFishkaIndexOnBoard(int index) {
		int value = -1;
		for (int i = 0; i < 7; i++) {
			if (fishkiCurrentPos [i] == index) {
				value = i;
				break;
			}
		}
		return value;
	}

	/// <summary>
	/// Succeeds only when each fishka is in its own slot. It refreshes visibility while the
	/// shkatulka is still marked closed, so all fishki show in place, and only then saves
	/// isShkatulkaOtkrita. The sweep starts from the fishka just placed.
	/// </summary>
	private bool CeckForFinish() {
		bool success = true;
		for(int i=0; i<7; i++) {
			if(fishkiCurrentPos[i] != i) {
				success = false;
				break;
			}
		}
		if (success) {
			UpdateSceneObjectStates();

			isShkatulkaOtkrita = true;
			SaveSceneStates();
			hudManager.AnimateToUp();
			hudManager.SetVisibleHint();

			isShkatulkaAnimating = true;
			StartCoroutine(StartFishkiSvetAnim(movingFishkaIndex));
		}
		return success;
	}

	/// <summary>
	/// Runs EffectFor on each fishka in turn, stepping downward with wraparound, 0.3 s apart, until
	/// all seven are covered. Example: a start of 2 gives 2,1,0,6,5,4,3. A start of -1, as after
	/// skip, becomes 6. After two more seconds the shkatulka animations begin.
	/// </summary>
	private IEnumerator StartFishkiSvetAnim(int effectStartFishka) {
		if (effectStartFishka == -1) {
			effectStartFishka = 6;
		}
		yield return null;
		audio.PlayOneShot(otkryvaetsya_shkatulka);

		int index = effectStartFishka;
		int targetIndex = effectStartFishka;
		do
		{
			EffectFor(index);
			index--;
			if (index < 0) {
				index = 6;
			}
			yield return new WaitForSeconds (0.3f);
		} while(index != targetIndex);

		yield return new WaitForSeconds(2.0f);

		StartShkatulkaOtkrivaetsyaAnim();
	}

	/// <summary>
	/// Stops the three animations, resets the effect to zero alpha and starts them again, so
	/// repeated calls replay from the start.
	/// </summary>
	void EffectFor(int index) {
		fishkaEffects[index].fishkaEffect.StopCalculate();
		fishkaEffects[index].fishkaEffect1.StopCalculate();
		fishkaEffects[index].fishkaEffect2.StopCalculate();
		
		SetValueRecursively.SetAlpha(fishkaEffects [index].fishkaEffect.transform, 0f, true);
		fishkaEffects[index].fishkaEffect.gameObject.SetActive(true);
		
		fishkaEffects[index].fishkaEffect.StartCalculate();
		fishkaEffects[index].fishkaEffect1.StartCalculate();
		fishkaEffects[index].fishkaEffect2.StartCalculate();
	}

    /// <summary>
    /// Only segment 13 carries the callback, so the next step waits on that segment alone. The
    /// array needs at least 14 entries.
    /// </summary>
    private void StartShkatulkaOtkrivaetsyaAnim() {
		medalion.SetActive(true);
		shkatulkaSegmentiAnims[13].callBack = this.AfterShkatulkaOtkrivaetsiaAnim;
        foreach(RotateMoveStepByStep r in shkatulkaSegmentiAnims) {
            r.StartCalculate();
        }
    }

	/// <summary>
	/// Fades shkatulkaOtkritaya in from zero alpha. Its callback hides zakritayaPozicia and
	/// refreshes the scene.
	/// </summary>
	private void AfterShkatulkaOtkrivaetsiaAnim() {
		medalion.SetActive(true);
		medalionBlik.SetActive(true);
		SetValueRecursively.SetAlpha(shkatulkaOtkritaya.transform, 0f, true);
		shkatulkaOtkritaya.gameObject.SetActive(true);
		shkatulkaOtkritaya.callBack = this.AfterFadeInOtkritayaShkatulka;
		shkatulkaOtkritaya.StartCalculate();
	}

	private void AfterFadeInOtkritayaShkatulka() {
		zakritayaPozicia.SetActive(false);
		UpdateSceneObjectStates();
	}

	public void ClickMedalion() {
		// The flag stops a second click before the minigame is finished and the scene switches to
		// ww2.
		if(!isMedalionPresent) return;
		isMedalionPresent = false;
		MiniGameFinished();
		SwitchToScene("ww2");
	}

	[System.Serializable]
	public class FishkaEffectsType {
		public RotateMoveStepByStep fishkaEffect;
		public RotateMoveStepByStep fishkaEffect1;
		public RotateMoveStepByStep fishkaEffect2;
		public RotateMoveStepByStep krutilka;
	}
}
