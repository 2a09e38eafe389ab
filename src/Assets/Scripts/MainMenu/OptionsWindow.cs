/*
 * Options panel with two draggable volume sliders plus support and tell-a-friend buttons. Start
 * reads the stored sound and music volumes, clamps them to 0..1 and places each slider knob along
 * minValue..maxValue. Pressing a knob sets its active flag. Update then follows the mouse until
 * the button is released, turns the knob position back into a volume and pushes it to Globals and
 * to tagged audio objects through UpdateSounds or UpdateMusic.
 */
using UnityEngine;

public class OptionsWindow : UIBaseElement {
	
	public GUITexture back;
	public GUITexture closeBtn;
	public GUITexture slider1Btn;
	public GUITexture slider2Btn;
	public GUITexture supportBtn;
	public GUITexture tellAFriendBtn;
	
	
	/// <summary>
	/// Pixel x-range for a slider knob's left edge: volume 0 maps to minValue and volume 1 to
	/// maxValue. Start scales both by the horizontal UI factor when resizing is on.
	/// </summary>
	public float minValue = 365;
	public float maxValue = 640;
	
	float soundVolume = 0;
	float musicVolume = 0;
	
	/// <summary>
	/// Set by the knob click handlers and cleared on mouse-up; while a flag is set, Update drags
	/// the matching knob. Slider 1 is checked first, so it wins if both flags are set.
	/// </summary>
	bool isSlider1Active = false;
	bool isSlider2Active = false;
	
	GameObject[] soundObejcts = null;
	GameObject[] musicObejcts = null;
	GameObject soundManager = null;
	
	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(closeBtn, alpha);
		SetGUITextureAlpha(slider1Btn, alpha);
		SetGUITextureAlpha(slider2Btn, alpha);
		SetGUITextureAlpha(supportBtn, alpha);
		SetGUITextureAlpha(tellAFriendBtn, alpha);
	}

	public override bool ShowFade()
	{
		if(!base.ShowFade())
		{
			return false;
		}
		
		SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		
		SetGUITextureAlpha(closeBtn, 0f);
		closeBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(slider1Btn, 0f);
		slider1Btn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(slider2Btn, 0f);
		slider2Btn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(supportBtn, 0f);
		supportBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(tellAFriendBtn, 0f);
		tellAFriendBtn.gameObject.SetActive(true);

		StartCalculate();
		return true;
	}
	
	public override bool HideFade()
	{
		if(!base.HideFade())
		{
			return false;
		}
		StartCalculate();
		return true;
	}
	
	public override bool Show()
	{
		return true;
	}

	public override bool Hide()
	{
		
		back.gameObject.SetActive(false);
		closeBtn.gameObject.SetActive(false);
		slider1Btn.gameObject.SetActive(false);
		slider2Btn.gameObject.SetActive(false);
		supportBtn.gameObject.SetActive(false);
		tellAFriendBtn.gameObject.SetActive(false);
		
		IsShow = false;
		Destroy(gameObject);
		return true;
	}
	
	
	AndroidJavaClass cls_Dialog = new AndroidJavaClass("com.mrde.Dialog.MailDialog");
	
	protected override void Start ()
	{
		base.Start();
	
		if(Globals.IsResize)
		{
			minValue *= Globals.ResizeUIFactorHor;
			maxValue *= Globals.ResizeUIFactorHor;
		}
		
		float tempSoundVolume = Globals.GetSoundVolume();
		tempSoundVolume = Mathf.Clamp01(tempSoundVolume);
		soundVolume = tempSoundVolume;
		
		// Knob x = minValue + range * volume. With the defaults and volume 0.5, x = 365 + 275 *
		// 0.5 = 502.5.
		Rect sliderPosition = slider1Btn.pixelInset;
		sliderPosition.x = minValue + (maxValue - minValue) * tempSoundVolume;
		slider1Btn.pixelInset = sliderPosition;
		
		float tempMusicVolume = Globals.GetMusicVolume();
		tempMusicVolume = Mathf.Clamp01(tempMusicVolume);
		musicVolume = tempMusicVolume;
		
		sliderPosition = slider2Btn.pixelInset;
		sliderPosition.x = minValue + (maxValue - minValue) * tempMusicVolume;
		slider2Btn.pixelInset = sliderPosition;
		
		BFG.logOptionsShown();
	}
	
	
	public void ClickCloseBtn()
	{
		HideFade();
	}
	
	public void ClickSupport()
	{
		print("support");
		Application.OpenURL("http://www.dalvetra.example/feedback.php");
	}
	
	public void ClickTellAFriend()
	{
		print("tell a friend");
		FlurryAgent.Instance.logEvent("ButtonInviteFriend");
		
		string  emailTopic = "Sacra Terra: Angelic Night, Android.";
		string emailBody = LocalizationManager.Instance.GetKeyText("mailtext");
		
		string emailURL;
		// Skus containing the marker string get a fixed app-store link; all others get a market
		// link built from the sku.
		if(Globals.android_sku.Contains("amazon"))
			emailURL = "amzn://apps/android?p=com.dalvetra.sacraterra.amazon";
		else
			emailURL = "http://market.android.com/details?id=" + Globals.android_sku;
		
		using(AndroidJavaClass cls_Dialog = new AndroidJavaClass("com.mrde.Dialog.MailDialog"))
		{
			cls_Dialog.CallStatic("ShowMailDialog", emailTopic, emailBody, emailURL);
		}
	}
	
	
	public void ClickSlider1()
	{
		isSlider1Active = true;
	}
	
	public void ClickSlider2()
	{
		isSlider2Active = true;
	}
	
	protected override void Update ()
	{
		base.Update();
		
		if(isSlider1Active)
		{
			if(Input.GetMouseButtonUp(0))
			{
				isSlider1Active = false;
			}
			else
			{
				Vector2 mousePos = Input.mousePosition;
				
				Rect sliderPosition = slider1Btn.pixelInset;
				
				// Centres the knob under the pointer and clamps it to the range. For example,
				// mouse x 520 and knob width 30 give 505, and volume = (505 - 365) / 275 ≈ 0.51.
				sliderPosition.x = Mathf.Clamp(mousePos.x - sliderPosition.width / 2, minValue, maxValue);
				
				soundVolume = (sliderPosition.x - minValue) / (maxValue - minValue);
				
				slider1Btn.pixelInset = sliderPosition;
			}
			
			// Runs on the release frame as well, so the final knob position is stored and applied.
			UpdateSounds();
		}
		else if(isSlider2Active)
		{
			if(Input.GetMouseButtonUp(0))
			{
				isSlider2Active = false;
			}
			else
			{
				Vector2 mousePos = Input.mousePosition;
				
				Rect sliderPosition = slider2Btn.pixelInset;
				
				sliderPosition.x = Mathf.Clamp(mousePos.x - sliderPosition.width / 2, minValue, maxValue);
				
				musicVolume = (sliderPosition.x - minValue) / (maxValue - minValue);
				
				slider2Btn.pixelInset = sliderPosition;
			}
			
			UpdateMusic();
		}
	}
	
	/// <summary>
	/// Stores the sound volume, then sets it on each object tagged SoundObject. The tag search runs
	/// only on the first call per window, so objects created later keep their old volume.
	/// </summary>
	void UpdateSounds()
	{
		Globals.SetSoundVolume(soundVolume);
		
		if(soundObejcts == null)
		{
			soundObejcts = GameObject.FindGameObjectsWithTag("SoundObject");
		}
		
		foreach(GameObject o in soundObejcts)
		{
			o.audio.volume = soundVolume;
		}
	}
	
	
	/// <summary>
	/// Works like UpdateSounds for music. It also sets the volume on the SoundManager-tagged object
	/// if the first lookup found one.
	/// </summary>
	void UpdateMusic()
	{	
		Globals.SetMusicVolume(musicVolume);
		
		if(musicObejcts == null)
		{
			musicObejcts = GameObject.FindGameObjectsWithTag("MusicObject");
			soundManager = GameObject.FindGameObjectWithTag("SoundManager");
		}
		
		foreach(GameObject o in musicObejcts)
		{
			o.audio.volume = musicVolume;
		}
		
		if(soundManager != null)
		{
			soundManager.audio.volume = musicVolume;
		}
	}
}
