/*
 * Rate prompt with a dark backdrop plus close and rate buttons, faded like the other UIBaseElement
 * windows. Showing the prompt and starting its fade-out each log a BFG event.
 */
using UnityEngine;

public class RateNow : UIBaseElement {
	
	public GUITexture back;
	public GUITexture black;
	public GUITexture closeBtn;
	public GUITexture rateNowBtn;
	public MainMenuManager maianMenuManager;
	
	
	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(black, alpha);
		SetGUITextureAlpha(closeBtn, alpha);
		SetGUITextureAlpha(rateNowBtn, alpha);
	}

	public override bool ShowFade()
	{
		if(!base.ShowFade())
		{
			return false;
		}
		
		SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		
		SetGUITextureAlpha(black, 0f);
		black.gameObject.SetActive(true);
		
		SetGUITextureAlpha(closeBtn, 0f);
		closeBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(rateNowBtn, 0f);
		rateNowBtn.gameObject.SetActive(true);
		BFG.logMainMenuRateMenu();
		
		StartCalculate();
		return true;
	}
	
	public override bool HideFade()
	{
		if(!base.HideFade())
		{
			return false;
		}
		BFG.logRateMainMenuCanceled();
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
		black.gameObject.SetActive(false);
		closeBtn.gameObject.SetActive(false);
		rateNowBtn.gameObject.SetActive(false);
		
		IsShow = false;
		Destroy(gameObject);
		return true;
	}
	
	public void ClickRateNowBtn()
	{
		string url = string.Format("market://details?id={0}", Globals.android_sku);
		
		// The rated flags are set before the store page opens. HideFade then closes the prompt,
		// which also logs the cancel event.
		PlayerPrefs.SetInt("dontRate", 1);
		RateToMainMenu();
		FlurryAgent.Instance.logEvent("RateMenuRateIt");
		Application.OpenURL(url);
		HideFade();
	}
	
	/// <summary>
	/// Finds the main menu manager by GameObject name and only logs a message if it is missing.
	/// </summary>
	void RateToMainMenu()
	{
		RateController.Instance.SetRatedState();
		
		GameObject go = GameObject.Find("MainMenuManager");
		
        if(go != null)
        {
            MainMenuManager tmp = go.GetComponent<MainMenuManager>();
            tmp.Rated();
		
		}
		
        else
        {
            Debug.Log("MainmenuManager not found");
        }
		
	}
}
