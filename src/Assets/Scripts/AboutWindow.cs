/*
 * A modal about panel. ShowFade makes the background and three buttons visible at alpha zero and
 * starts the base-class fade. SetUIAlpha then applies the current fade alpha to all four textures
 * together, and Hide tears the panel down. The OK button starts the fade-out, while the terms and
 * privacy buttons only print to the log.
 */
using UnityEngine;

public class AboutWindow : UIBaseElement {
	
	public GUITexture back;
	public GUITexture okBtn;
	public GUITexture termsBtn;
	public GUITexture privacyBtn;
	
	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(okBtn, alpha);
		SetGUITextureAlpha(termsBtn, alpha);
		SetGUITextureAlpha(privacyBtn, alpha);
	}

	public override bool ShowFade()
	{
		if(!base.ShowFade())
		{
			return false;
		}
		
		SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		
		SetGUITextureAlpha(okBtn, 0f);
		okBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(termsBtn, 0f);
		termsBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(privacyBtn, 0f);
		privacyBtn.gameObject.SetActive(true);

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
	
	/// <summary>
	/// Deactivates every texture and destroys this GameObject, so a closed panel cannot be shown
	/// again; a new instance is needed.
	/// </summary>
	public override bool Hide()
	{
		
		back.gameObject.SetActive(false);
		okBtn.gameObject.SetActive(false);
		termsBtn.gameObject.SetActive(false);
		privacyBtn.gameObject.SetActive(false);
		
		IsShow = false;
		Destroy(gameObject);
		return true;
	}
	
	public void ClickOkBtn()
	{
		HideFade();
	}
	
	public void ClickTerms()
	{
		print("ClickTerms");
	}
	
	public void ClickPrivacy()
	{	
		print("ClickPrivacy");
	}
}
