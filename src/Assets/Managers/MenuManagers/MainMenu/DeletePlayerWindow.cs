/*
 * Asks the user to confirm deleting one player, whose name and id are passed in through
 * SetStatuses before OK is clicked. OK deletes that user and refreshes the menu's player state.
 * Whichever button closes the window, the fade-out ends by opening the change-player window again.
 * Hide only deactivates the elements and keeps the object.
 */
using UnityEngine;

public class DeletePlayerWindow : UIBaseElement {
	public MainMenuManager mainMenuManager;
	
	public GUITexture back;
	public GUITexture okBtn;
	public GUITexture cancelBtn;
	
	public GUIText userName;
	
	private int userId = -1;

	protected override void SetUIAlpha(float alpha) {
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(okBtn, alpha);
		SetGUITextureAlpha(cancelBtn, alpha);
		SetGUITextAlpha(userName, alpha);
	}
	
	public override bool ShowFade () {
		if (!base.ShowFade()) {
			return false;
		}
		
		SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		SetGUITextureAlpha(okBtn, 0f);
		okBtn.gameObject.SetActive(true);
		SetGUITextureAlpha(cancelBtn, 0f);
		cancelBtn.gameObject.SetActive(true);
		SetGUITextAlpha(userName, 0f);
		userName.gameObject.SetActive(true);
		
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
		cancelBtn.gameObject.SetActive(false);
		userName.gameObject.SetActive(false);
		
		IsShow = false;
		return true;
	}
	
	public void ClickOkBtn() {
		// Uses the id stored by SetStatuses, which is -1 if that method was never called.
		GSManager.Instance.DeleteUser (userId);
		mainMenuManager.InitPlayerStates();
		
		HideFade();
	}
	
	public void ClickCancelBtn() {
		HideFade();
	}
	
	protected override void AfterFadeAnimateToHide () {
		base.AfterFadeAnimateToHide ();
		mainMenuManager.ClickChangePlayer ();
	}
	
	public void SetStatuses(string name, int deletingUserId) {
		userName.text = name;
		userId = deletingUserId;
	}
}
