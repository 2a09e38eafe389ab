/*
 * Runs a pause menu that fades its buttons in. A click records which button was pressed and fades
 * the menu out; after the fade finishes, the window destroys itself and calls the matching
 * hudManager callback. The strategy guide button is removed in Start, and every later access
 * checks isStrategyGuidePresent first.
 */
using UnityEngine;

public class PauseWindow : UIBaseElement
{
	[HideInInspector]
	public HUDManager hudManager;

	public GUITexture back;
	public GUITexture resumeBtn;
	public GUITexture optionsBtn;
	public GUITexture strategyGuideBtn;
	public GUITexture saveAndExitBtn;
	[HideInInspector]
	public bool isStrategyGuidePresent = true;//Must update here and in project settings build settings at same time

	protected override void Start()
	{
        base.Start();
        	
		// Forced off regardless of the inspector value. The button is destroyed and nulled, so
		// only the flag guards keep later code from touching it.
		isStrategyGuidePresent = false;//no strategyGuide
		
		if (!isStrategyGuidePresent)
		{
			Destroy(strategyGuideBtn.gameObject);
			strategyGuideBtn = null;
		}
	}
	
	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(resumeBtn, alpha);
		SetGUITextureAlpha(optionsBtn, alpha);
		if (isStrategyGuidePresent)
			SetGUITextureAlpha(strategyGuideBtn, alpha);
		SetGUITextureAlpha(saveAndExitBtn, alpha);
	}
	
	public void ClickCloseBtn()
	{
		// Leaves pressedButtonIndex at -1, so the fade-out closes the menu without calling any
		// callback.
		HideFade();
	}
	
	public override bool Hide()
	{
		back.gameObject.SetActive(false);
		resumeBtn.gameObject.SetActive(false);
		optionsBtn.gameObject.SetActive(false);
		if (isStrategyGuidePresent)
			strategyGuideBtn.gameObject.SetActive(false);
		saveAndExitBtn.gameObject.SetActive(false);
		return true;
	}
	
	public override bool ShowFade()
	{
		if (!base.ShowFade())
			return false;
		
		SetGUITextureAlpha(back, 0);
		back.gameObject.SetActive(true);
		SetGUITextureAlpha(resumeBtn, 0);
		resumeBtn.gameObject.SetActive(true);
		SetGUITextureAlpha(optionsBtn, 0);
		optionsBtn.gameObject.SetActive(true);
		if (isStrategyGuidePresent)
		{
			SetGUITextureAlpha(strategyGuideBtn, 0);
			strategyGuideBtn.gameObject.SetActive(true);
		}
		SetGUITextureAlpha(saveAndExitBtn, 0);
		saveAndExitBtn.gameObject.SetActive(true);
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
	
	/// <summary>
	/// -1 means no callback; 1 to 4 select resume, options, guide or save-and-exit once the
	/// fade-out ends.
	/// </summary>
	private int pressedButtonIndex = -1;
	
	public void ClickResumeBtn()
	{
		pressedButtonIndex = 1;
		HideFade();
	}
	
	public void ClickOptionsBtn()
	{
		pressedButtonIndex = 2;
		HideFade();
	}
	
	public void ClickStrategyGuideBtn()
	{
		pressedButtonIndex = 3;
		HideFade();
	}
	
	public void ClickSaveAndExitBtn()
	{
		pressedButtonIndex = 4;
		HideFade();
	}
	
	/// <summary>
	/// Runs only after the fade-out completes. Destroy takes effect at the end of the frame, so the
	/// callback still runs from this object.
	/// </summary>
	protected override void AfterFadeAnimateToHide()
	{
		base.AfterFadeAnimateToHide();
		
		Destroy(gameObject);
		switch (pressedButtonIndex)
		{
			case 1:
				hudManager.PauseWindawCallBackResume();
				break;
				
			case 2:
				hudManager.PauseWindawCallBackOptions();
				break;
				
			case 3:
				hudManager.PauseWindawCallBackStrategyGuide();
				break;
				
			case 4:
				hudManager.PauseWindawCallBackSaveAndExit();
				break;
		}
	}
}
