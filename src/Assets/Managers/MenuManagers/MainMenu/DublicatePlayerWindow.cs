/*
 * Shows a notice with a single OK button that only fades the window out. Before the fade-in, every
 * element is made transparent and active, and Hide only deactivates the elements, leaving the
 * object in place.
 */
using UnityEngine;

public class DublicatePlayerWindow : UIBaseElement {
	public MainMenuManager mainMenuManager;
	
	public GUITexture back;
	public GUITexture okBtn;
	
	protected override void SetUIAlpha(float alpha) {
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(okBtn, alpha);
	}
	
	public override bool ShowFade () {
		if (!base.ShowFade()) {
			return false;
		}
		
		SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		SetGUITextureAlpha(okBtn, 0f);
		okBtn.gameObject.SetActive(true);
		
		StartCalculate();
		return true;
	}
	
	public override bool HideFade () {
		if (!base.HideFade()) {
			return false;			
		}
		
		StartCalculate();
		return true;
	}
	
	public override bool Show() {
		return true;
	}
	
	public override bool Hide() {
		back.gameObject.SetActive(false);
		okBtn.gameObject.SetActive(false);		
		
		IsShow = false;
		return true;
	}
	
	public void ClickOkBtn() {
		HideFade();
	}
}
