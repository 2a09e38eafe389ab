/*
 * Runs the fireplace puzzle. Wood is placed, matches light it, a pot is set down, acid is poured
 * in, and statuettes turn into a silver dish. DrawObjectByState works out from the manager's flags
 * which drop targets are live. DragPredmetAndRemove re-checks the same preconditions before
 * accepting an item. While the fire is lit, showing the window starts the fire particles and the
 * AudioSource's own clip, and hiding it pauses the particles and stops the audio. The acid and
 * statuette steps run animations with _otherProcesses set until their callbacks finish.
 */
using UnityEngine;

public class Scene19WindowKamin : SceneWindow 
{
	public Scene19Manager sceneManager;
	public GameObject drava;
	public GameObject dravaGarushie;
	public GameObject dravaDragHandler;
	public GameObject spichkiDraghandler;
	public AudioClip kladem_drova;
	public ParticleSystem fire;
	public AudioClip berem_spichku;
	public GameObject kateol;
	public GameObject kateolDragHandler;
	public AudioClip stavim_kazanok;
	public RotateMoveStepByStep kolba;
	public GameObject kolbaDragHandler;
	public AudioClip nalivaem_kislotu;
	public RotateMoveStepByStep statuetka;
	public AudioClip serebryanye_figurki;
	public RotateMoveStepByStep serebro;
	public GameObject statuetkaDraghandler;
	public GameObject needLight;
	// Use this for initialization

	protected override void Start () 
	{
		base.Start();
	}
	    
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}
	
	public override bool ShowWindow()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		DrawObjectByState();
		// Fire and its sound are started on show only when the wood is burning.
		if (sceneManager.isDrovaGarit)
		{
			audio.Play();
			fire.gameObject.SetActive(true);
		}
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		base.HideWindow();
		if (sceneManager.isDrovaGarit)
		{
			// The fire is paused rather than deactivated, while the audio is stopped whatever the
			// fire state.
			fire.Pause();
		}
		audio.Stop();
		return true;
	}

	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		// Once the dish is made, only the burning wood stays visible and every drop target is off.
		if (sceneManager.isBlydaSdelano)
		{
			drava.SetActive(false);
			dravaGarushie.SetActive(true);
			dravaDragHandler.SetActive(false);
			spichkiDraghandler.SetActive(false);
			kateol.SetActive(false);
			kateolDragHandler.SetActive(false);
			kolbaDragHandler.SetActive(false);
			statuetkaDraghandler.SetActive(false);
			serebro.gameObject.SetActive(false);
		}
		else
		{
			// Wood has three stages. Absent shows the wood drop target. Placed but unlit shows the
			// match target. Burning shows the burning wood with no target.
			if (sceneManager.isDrovaPresent)
			{
				dravaDragHandler.SetActive(false);
				if (sceneManager.isDrovaGarit)
				{
					dravaGarushie.SetActive(true);
					drava.SetActive(false);
					spichkiDraghandler.SetActive(false);
				}
				else
				{
					dravaGarushie.SetActive(false);
					drava.SetActive(true);
					spichkiDraghandler.SetActive(true);
				}
			}
			else
			{
				dravaDragHandler.SetActive(true);
				spichkiDraghandler.SetActive(false);
				drava.SetActive(false);
				dravaGarushie.SetActive(false);
			}
			// The pot unlocks the acid target until acid is added. The statuette target needs both
			// the fire and the acid.
			if (sceneManager.isKastruliaPresent)
			{
				kateolDragHandler.SetActive(false);
				kateol.SetActive(true);
				if (sceneManager.isKislotaPresent)
				{
					kolbaDragHandler.SetActive(false);
				}
				else
				{
					kolbaDragHandler.SetActive(true);
				}
				if (sceneManager.isDrovaGarit && sceneManager.isKislotaPresent)
				{
					statuetkaDraghandler.SetActive(true);
				}
				else
				{
					statuetkaDraghandler.SetActive(false);
				}
			}
			else
			{
				kateolDragHandler.SetActive(true);
				kateol.SetActive(false);
				statuetkaDraghandler.SetActive(false);
			}
			
		}
		// The hint appears for wood placed, not lit, acid poured. For example, isDrovaPresent
		// true, isDrovaGarit false and isKislotaPresent true turn it on; lighting the fire turns
		// it off.
		if (sceneManager.isDrovaPresent && !sceneManager.isDrovaGarit && sceneManager.isKislotaPresent)
		{
			needLight.SetActive(true);
		}
		else
		{
			needLight.SetActive(false);
		}
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd)
		{
		}
		else
		{
			target.gameObject.SetActive(false);
		}		
	}
	
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet()) return false;
		// After the dish is made, no item is accepted.
		if (sceneManager.isBlydaSdelano) return false;
		switch (predmetName)
		{
		case "P_B19Drova": 
			if (sceneManager.isDrovaPresent) return false;
			VstavilDrova(); 
			return true;
		case "P_B27Spichki": 
			// Matches need wood already placed. This case returns false after lighting, unlike the
			// other accepted cases.
			if (!sceneManager.isDrovaPresent) return false;
			VstavilSpichki(); 
			return false;
		// The pot is accepted without checking other flags.
		case "P_B19Kotelok": VstavlenKateol(); return true;

		case "P_B19Kislota": 
			if (!sceneManager.isKastruliaPresent) return false;
			VstavlenKislota(); 
			return true;

		case "P_B19Statuetki": 
			if (!sceneManager.isKislotaPresent) return false;
			if (!sceneManager.isDrovaGarit) return false;
			VstavlenStatuetki();
			return true;
		}
		return false;
	}
	
	private void VstavilDrova()
	{
		sceneManager.VstavilDrova();
		DrawObjectByState();
		audio.PlayOneShot(kladem_drova);
	}
	
	private void VstavilSpichki()
	{
		audio.PlayOneShot(berem_spichku);
		sceneManager.VstavilSpichki();
		DrawObjectByState();
		audio.Play();
		fire.gameObject.SetActive(true);
	}
	
	private void VstavlenKateol()
	{
		sceneManager.VstavlenKateol();
		DrawObjectByState();
		audio.PlayOneShot(stavim_kazanok);
	}
	
	private void VstavlenKislota()
	{
		// The manager's acid flag is set at once, but the redraw waits for AfterKolbaAnim.
		_otherProcesses = true;
		sceneManager.VstavlenKislota();
		kolba.transform.SetAlpha(0);
		kolba.gameObject.SetActive(true);
		kolba.callBack = AfterKolbaAnim;
		kolba.StartCalculate();
		audio.PlayOneShot(nalivaem_kislotu);
	}
	
	private void AfterKolbaAnim()
	{
		_otherProcesses = false;
		kolba.gameObject.SetActive(false);
		DrawObjectByState();		
	}
	
	private void VstavlenStatuetki()
	{
		// _otherProcesses covers both the statuette and silver animations. The manager gets the
		// dish only after the silver animation ends.
		_otherProcesses = true;
		statuetka.transform.SetAlpha(0);
		statuetka.gameObject.SetActive(true);
		statuetka.callBack = AfterStatuetkaAnim;
		statuetka.StartCalculate();
		audio.PlayOneShot(serebryanye_figurki);
	}
	
	private void AfterStatuetkaAnim()
	{
		serebro.transform.SetAlpha(0);
		serebro.gameObject.SetActive(true);
		serebro.callBack = AfterSerebroAnim;
		serebro.StartCalculate();
	}
	
	private void AfterSerebroAnim()
	{
		// The dish flag is set before the redraw, so the redraw takes the "dish made" branch.
		statuetka.gameObject.SetActive(false);
		sceneManager.BludaSdelano();
		DrawObjectByState();
		_otherProcesses = false;
	}
}
