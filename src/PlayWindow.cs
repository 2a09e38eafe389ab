/*
 * Runs a play menu that fades its background and buttons in. Main game loads scene "ww0" straight
 * away, cancel fades the menu out, and the bonus button has no action.
 */
using UnityEngine;

public class PlayWindow : UIBaseElement
{
	public GUITexture back;
	public GUITexture cancel_btn;
	public GUITexture mainGame_btn;
	public GUITexture bonusGame_btn;
	public GUIText mainGame_text;
	
	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(cancel_btn, alpha);
		SetGUITextureAlpha(mainGame_btn, alpha);
		SetGUITextureAlpha(bonusGame_btn, alpha);
	}
	
	public override bool ShowFade()
	{
		if (!base.ShowFade())
			return false;
		
		SetGUITextureAlpha(back, 0);
		back.gameObject.SetActive(true);
		SetGUITextureAlpha(cancel_btn, 0);
		cancel_btn.gameObject.SetActive(true);
		SetGUITextureAlpha(mainGame_btn, 0);
		mainGame_btn.gameObject.SetActive(true);
		SetGUITextureAlpha(bonusGame_btn, 0);
		bonusGame_btn.gameObject.SetActive(true);
		StartCalculate();
		return true;
	}
	
	public override bool HideFade()
	{
		if (!base.HideFade())
			return false;
		
		StartCalculate();
		return true;
	}
	
	public override bool Show()
	{
		// Does nothing; the menu appears only through ShowFade.
		return true;
	}
	
	/// <summary>
	/// Deactivates the parts and clears IsShow but keeps the object, so it can fade in again.
	/// </summary>
	public override bool Hide()
	{
		back.gameObject.SetActive(false);
		cancel_btn.gameObject.SetActive(false);
		mainGame_btn.gameObject.SetActive(false);
		bonusGame_btn.gameObject.SetActive(false);
		IsShow = false;
		return true;
	}
	
	public void ClickMainGame()
	{
		// Loads the scene directly, with no fade-out first.
		Application.LoadLevel("ww0");
	}
	
	public void ClickBonusGame()
	{
	}
	
	public void ClickBonusCancel()
	{
		HideFade();
	}
}
