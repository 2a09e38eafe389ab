/*
 * A window with a background, a close button and a buy button. ShowFade switches them on at alpha
 * 0 and starts the fade. HideFade starts the fade the other way, and Hide switches them all off.
 * Buying logs an event, starts the purchase, and fades the window out.
 */
using UnityEngine;

/// <summary>
/// Unlock now window of the main menu: offers to buy the full game through OpenIAB billing.
/// </summary>
public class UnlockNowWinodw : UIBaseElement
{
	public GUITexture back;
	public GUITexture closeBtn;
	public GUITexture buyBtn;
	public OpenIABBilling openiabbilling;
	[HideInInspector]
	public MeshRenderer backCover;

	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(closeBtn, alpha);
		SetGUITextureAlpha(buyBtn, alpha);
	}

	public override bool ShowFade()
	{
		// If the base refuses, for example because the window is already shown, nothing here is
		// changed.
		if (!base.ShowFade())
			return false;

		// Alpha is set to 0 before each picture is switched on, so none appears at full alpha for
		// a frame before the fade begins.
		SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		SetGUITextureAlpha(closeBtn, 0f);
		closeBtn.gameObject.SetActive(true);
		SetGUITextureAlpha(buyBtn, 0f);
		buyBtn.gameObject.SetActive(true);
		backCover.enabled = true;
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

	public override bool Hide()
	{
		back.gameObject.SetActive(false);
		closeBtn.gameObject.SetActive(false);
		buyBtn.gameObject.SetActive(false);
		backCover.enabled = false;
		IsShow = false;
		return true;
	}

	public void ClickBuyBtn()
	{
		FlurryAgent.Instance.logEvent("ButtonBuy");
		openiabbilling.Purchase();
		// The window fades out right after Purchase is called; it does not wait for the purchase
		// to end.
		HideFade();
	}

	public void ClickCloseBtn()
	{
		HideFade();
	}
}
