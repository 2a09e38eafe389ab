/*
 * A two-page credits panel that fades in and out like the other UIBaseElement windows. The isFirst
 * flag selects which background, back or back2, is visible and faded. The back and next buttons
 * both call Switch, which flips the flag and swaps the backgrounds at full alpha without a fade.
 * Hide deactivates the textures and destroys the GameObject.
 */
using UnityEngine;

public class CreditsWindow : UIBaseElement {
	
	public GUITexture back;
	public GUITexture back2;
	public GUITexture okBtn;
	public GUITexture backBtn;
	public GUITexture nextBtn;
	
	/// <summary>
	/// True while the first background (back) is shown; SetUIAlpha and ShowFade read it so only the
	/// visible background is faded.
	/// </summary>
	bool isFirst = true;
	
	protected override void SetUIAlpha(float alpha)
	{
		if(isFirst)
		{
			SetGUITextureAlpha(back, alpha);
		}
		else
		{
			SetGUITextureAlpha(back2, alpha);
		}
		
		
		SetGUITextureAlpha(okBtn, alpha);
		
		SetGUITextureAlpha(backBtn, alpha);
		
		SetGUITextureAlpha(nextBtn, alpha);
	}
	
	public override bool ShowFade()
	{
		if(!base.ShowFade())
		{
			return false;
		}
		
		if(isFirst)
		{
			SetGUITextureAlpha(back, 0f);
			back.gameObject.SetActive(true);
			back2.gameObject.SetActive(false);
		}
		else
		{
			SetGUITextureAlpha(back2, 0f);
			back2.gameObject.SetActive(true);
			back.gameObject.SetActive(false);
		}
		
		
		SetGUITextureAlpha(okBtn, 0f);
		okBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(backBtn, 0f);
		backBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(nextBtn, 0f);
		nextBtn.gameObject.SetActive(true);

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
		okBtn.gameObject.SetActive(false);
		
		backBtn.gameObject.SetActive(false);
		nextBtn.gameObject.SetActive(false);
		
		IsShow = false;
		Destroy(gameObject);
		return true;
	}
	
	public void ClickOkBtn()
	{
		HideFade();
	}


	public void ClicBack()
	{
		Switch();
	}
	
	public void ClickNext()
	{
		Switch();
	}
	
	/// <summary>
	/// With only two pages, toggling the flag works in either direction, so back and next behave
	/// the same. The hidden background is set to alpha zero as well as being deactivated.
	/// </summary>
	void Switch()
	{
		isFirst = !isFirst;
		if(isFirst)
		{
			SetGUITextureAlpha(back, 1f);
			back.gameObject.SetActive(true);
			
			SetGUITextureAlpha(back2, 0f);
			back2.gameObject.SetActive(false);
		}
		else
		{
			SetGUITextureAlpha(back, 0f);
			back.gameObject.SetActive(false);
			
			SetGUITextureAlpha(back2, 1f);
			back2.gameObject.SetActive(true);
		}
	}
}
