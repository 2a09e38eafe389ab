/*
 * A scene 35 popup for the candles, stepping through placing the candles, lighting them, pouring
 * oil and taking the rune. Each step starts when a named item is dropped: it calls the matching
 * manager mutator and redraws. DrawObjectByState enables the drop target or collider for the next
 * step from the manager's flags. The oil step ends by closing the window and asking the manager to
 * play the video.
 */
using UnityEngine;

public class Scene35WindowSvechi : SceneWindow {
	#region "UnityEditor"
	
	public Scene35Manager sceneManager;

	public RotateMoveStepByStep nedostayshieSvech;
	public GameObject svechiDragHandler;
	public GameObject ogniSvech;
	public GameObject ogniDragHandler;
	public RotateMoveStepByStep butilka;
	public GameObject butilkaDragHandler;
	public RotateMoveStepByStep maslo;
	public GameObject runa;
	public GameObject runaCollider;

	public AudioClip vylivaem_rozovoe_maslo;
	public AudioClip stavim_svechi;
	#endregion
	
	#region "UnityMethods"
	
	// Use this for initialization
	protected override void Start() {
		base.Start();
		
	}
	
	protected override void Update() {
		base.Update();
	}
	
	#endregion
	
	#region "Base"
	
	public override bool ShowWindow() {
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow() {
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		base.HideWindow();
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		return true;
	}
	
	
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// Without placed candles, only the candle drop target is enabled. Unlit candles enable
		// only the matches target.
		if (sceneManager.isSvechiNameste) {
			nedostayshieSvech.gameObject.SetActive(true);
			svechiDragHandler.SetActive(false);
			if (sceneManager.isSvechiZajeni) {
				ogniSvech.gameObject.SetActive(true);
				ogniDragHandler.SetActive(false);
				if (sceneManager.isDemonPresent) {
					maslo.gameObject.SetActive(false);
					butilkaDragHandler.SetActive(true);
					runa.SetActive(false);
					runaCollider.SetActive(false);
				} else {
					maslo.gameObject.SetActive(true);
					butilkaDragHandler.SetActive(false);
					if (sceneManager.isRunaPresent) {
						runa.SetActive(true);
						runaCollider.SetActive(true);
					} else {
						runa.SetActive(false);
						runaCollider.SetActive(false);
					}
				}
			} else {
				ogniSvech.gameObject.SetActive(false);
				ogniDragHandler.SetActive(true);
			}
		} else {
			nedostayshieSvech.gameObject.SetActive(false);
			ogniSvech.gameObject.SetActive(false);
			ogniDragHandler.SetActive(false);
			svechiDragHandler.SetActive(true);
			maslo.gameObject.SetActive(false);
			runa.SetActive(false);
			runaCollider.SetActive(false);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive(false);
		}
	}
	
	#endregion
	
	#region "DragPredmet"
	
	public override bool DragPredmetAndRemove(string predmetName) {
		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		
		// Each accepted item name maps to one step. Any other name returns false.
		if (predmetName == "P_B35Svechi") {
			StartSvechiAnim();
			return true;
		} else if (predmetName == "P_B27Spichki") {
			StartOgniAnim();
			return false;
		} else if (predmetName == "P_B35Maslo") {
			StartMasloAnim();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The manager saves the placement before the animation, and _otherProcesses stays true until
	/// AFterNedostayshieSvechAnim.
	/// </summary>
	private void StartSvechiAnim() {
		_otherProcesses = true;
		sceneManager.VstavilSvech();
		nedostayshieSvech.transform.SetAlpha(0f,true);
		nedostayshieSvech.callBack = AFterNedostayshieSvechAnim;
		nedostayshieSvech.gameObject.SetActive(true);
		nedostayshieSvech.StartCalculate();
		audio.PlayOneShot(stavim_svechi);
	}
	
	private void AFterNedostayshieSvechAnim() {
		DrawObjectByState();
		_otherProcesses = false;
	}
	
	/// <summary>
	/// Lighting has no animation: the flag is saved and the window redraws straight away.
	/// </summary>
	private void StartOgniAnim() {
		sceneManager.VstavilSpichki();
		DrawObjectByState();
	}

	/// <summary>
	/// The bottle and the oil animate together, but only the bottle's callback ends the sequence.
	/// </summary>
	private void StartMasloAnim() {
		audio.PlayOneShot(vylivaem_rozovoe_maslo);
		sceneManager.VstavilMaslo();
		butilka.transform.SetAlpha(0f,true);
		butilka.gameObject.SetActive(true);
		butilka.callBack = AfterButilkaAnim;
		butilka.StartCalculate();
		maslo.gameObject.SetActive(true);
		maslo.StartCalculate();
		_otherProcesses = true;
	}

	/// <summary>
	/// Adds journal page 61, hides the bottle, starts closing the window, then calls ShowVideo. The
	/// isShowVideo flag it sets is consumed by the manager's AfterWindowFade when this window
	/// finishes fading out.
	/// </summary>
	private void AfterButilkaAnim() {
		_otherProcesses = false;
		sceneManager.hudManager.AddJournalPage(61, true);
		butilka.gameObject.SetActive(false);
		HideWindow();
		sceneManager.ShowVideo();
	}

	/// <summary>
	/// The redraw reads the manager's state after VziatRuna.
	/// </summary>
	public void ClickRuna() {
		sceneManager.VziatRuna();
		DrawObjectByState();
	}
	#endregion
}
