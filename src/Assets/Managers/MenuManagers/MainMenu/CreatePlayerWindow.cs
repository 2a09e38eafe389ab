/*
 * Lets the player type a new name on the touch-screen keyboard and adds it as a user. After the
 * fade-in the keyboard opens. Each frame, Update copies the keyboard text, trims it to 20
 * characters, drops characters in invalidChars, cuts one more character if the label is too wide,
 * and writes the result back to the keyboard. OK passes the name to GSManager, and the result
 * decides whether the menu shows the new player or the duplicate-name window. RateController stays
 * paused for as long as this object exists.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Text;

public class CreatePlayerWindow : UIBaseElement {
	public MainMenuManager mainMenuManager;
	
	public GUITexture back;
	public GUITexture okBtn;
	public GUITexture cancelBtn;
	
	public GUITexture textBack;
	public GUIText playerName;
	
	public int maxLength = 25;
	
	[HideInInspector]
	public bool dontCloseIfEmpty;
	
	public Rect editTextRect = new Rect(10, 10, 200, 30);
	public GUIStyle style;
	
	private string	inputText = string.Empty;
	private TouchScreenKeyboard keyboard;
	/// <summary>
	/// Characters removed from the input by RemoeSpecialChars, including the space.
	/// </summary>
	private HashSet<char> invalidChars = new HashSet<char>() {
		'@', '!', '#', '$', '%', '^', '&', '*', '(', ')', '_', '-', '=', '+', '[', ']', '{', '}',
			'\'', '\\',	'\"', '|', ';', ':', ',', '.', '/', '<', '>', '?', '№', '~', '`', ' ' };
	
	protected override void SetUIAlpha(float alpha) {
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(okBtn, alpha);
		SetGUITextureAlpha(cancelBtn, alpha);
		SetGUITextAlpha(playerName, alpha);
		SetGUITextureAlpha(textBack, alpha);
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
		SetGUITextAlpha(playerName, 0f);
		playerName.gameObject.SetActive(true);
		SetGUITextureAlpha(textBack, 0f);
		textBack.gameObject.SetActive(true);
		
		inputText = string.Empty;
		if (keyboard != null) {
			keyboard.text = inputText;
		}
		playerName.text = inputText;
		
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
		playerName.gameObject.SetActive(false);
		textBack.gameObject.SetActive(false);
		
		IsShow = false;
		
		// Destroying the object also runs OnDestroy, which unpauses RateController.
		Destroy(gameObject);
		return true;
	}
	
	protected override void Start () {
		base.Start();
		RateController.Instance.Pause = true;
	}
	
	protected void OnDestroy() {
		RateController.Instance.Pause = false;
	}
	
	public void ClickOkBtn() {
		// An empty name leaves the window open.
		if (inputText == string.Empty) {
			return;
		}
		
		Debug.Log ("ok pushed");
		// A false result switches the menu's flags from the create window to the duplicate-player
		// window instead of selecting the name.
		bool isCreate = GSManager.Instance.AddNewUserAndSetCurrent (inputText);
		if (isCreate) {
			GSManager.Instance.ChangeCurrentPlayerName (inputText);
			mainMenuManager.InitPlayerStates ();
		} else {
			mainMenuManager.isOpenCreatePlayerWindow = false;
			mainMenuManager.isOpenDublicatePlayerWindow = true;
		}
		
		if (TouchScreenKeyboard.visible) {
			keyboard.active = false;
		} 
		
		HideFade();
	}
	
	public void ClickCancelBtn() {
		if (dontCloseIfEmpty) {
			return;
		}
		
		if (keyboard != null) {
			keyboard.active = false;
		} 
		HideFade();
	}
	
	protected override void AfterFadeAnimateToHide () {
		base.AfterFadeAnimateToHide ();
		
		// The menu is told after every fade-out, whether OK or Cancel closed the window.
		mainMenuManager.AfterHideCreatePlayerWindow ();
	}
	
	protected override void Update () {
		base.Update();
		
		if (keyboard != null) {
			inputText = keyboard.text;
			
			if (inputText.Length > 20) {
				inputText = inputText.Substring(0, 20);
			}
									
			inputText = RemoeSpecialChars(inputText);
			
			playerName.text = inputText;
			// The label text is set first so that its screen width reflects the new input. At most
			// one character is removed per frame when the label is too wide.
			if (!CheckForSize()) {
				inputText = inputText.Substring(0, inputText.Length - 1);
				keyboard.text = inputText;
			} 
			keyboard.text = inputText;
		
			// When the user finishes, the keyboard reference is dropped, and the input stays fixed
			// until ClickTextBack opens a new keyboard.
			if (keyboard.done) {
				keyboard = null;
				print ("done");
			}
		}
		
		playerName.text = inputText;
	}
	
	private bool CheckForSize() {
		// Too wide means at least 80% of the text background's width, for example 240 pixels on a
		// 300-pixel background.
		if (playerName.GetScreenRect().width >= textBack.pixelInset.width * 0.8f) {
			return false;
		}
		return true;
	}
	
	protected override void AfterFadeAnimateToShow () {
		base.AfterFadeAnimateToShow();
		
		inputText = string.Empty;
		
		TouchScreenKeyboard.hideInput = false;
		keyboard = TouchScreenKeyboard.Open (inputText, TouchScreenKeyboardType.NamePhonePad);
	}
	
	public void ClickTextBack() {
		if (keyboard == null) {
			keyboard = TouchScreenKeyboard.Open (inputText, TouchScreenKeyboardType.NamePhonePad);
		}
	}
	
	private string RemoeSpecialChars(string str) {
		StringBuilder stringBuilder = new StringBuilder ();
		
		for (int i = 0; i < str.Length; i++) {
			if (!invalidChars.Contains (str[i])) {
				stringBuilder.Append (str[i]);	
			}
		}

		return stringBuilder.ToString ();
	}
}
