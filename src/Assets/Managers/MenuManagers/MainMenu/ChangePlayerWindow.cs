/*
 * Shows a scrollable list of saved player names, lets the user pick the active one and confirm it,
 * or go on to create or delete a player. ShowFade loads the names and the active index from
 * GSManager. ConstructListElements then fills up to listCount visible rows, starting at
 * firstShowIndex. The list scrolls either by dragging the slider thumb in Update or with the
 * up/down buttons, and both map between the thumb's y position and firstShowIndex. Create and
 * delete clicks only set a flag and fade out, and AfterFadeAnimateToHide acts on that flag once
 * the fade has ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangePlayerWindow : UIBaseElement {
	public MainMenuManager mainMenuManager;
	
	public GUITexture back;
	public GUITexture createBtn;
	public GUITexture deleteBtn;
	
	public GUITexture okBtn;
	public GUITexture cancelBtn;
	
	public GUITexture sliderUpBtn;
	public GUITexture sliderDownBtn;
	public GUITexture sliderMask;
	public Texture mask;
	public Texture maskActive;
	
	/// <summary>
	/// Row backgrounds, paired by index with userNames. Only the first listCount entries are used;
	/// SetUIAlpha deactivates the rest.
	/// </summary>
	public GUITexture[] currentUserLines;
	public int listCount = 10;
	public GUIText[] userNames;
	
	/// <summary>
	/// Lowest and highest pixelInset.y of the slider thumb. maxValue is the top position and maps
	/// to the start of the list, and Awake scales both values by the vertical UI factor when
	/// resizing is on.
	/// </summary>
	public float minValue = 365f;
	public float maxValue = 640f;

	private bool isCallCreateWindowAfterFadeOut;
	private bool isCallDeleteActiveUser;
	
	private bool isSliderActive = false;
	/// <summary>
	/// Scroll fraction from 0 to 1. Only the arrow buttons set it; dragging moves the thumb
	/// directly without updating it.
	/// </summary>
	private float sliderCurrentPercentState = 0f;
	
	private List<string> userNamesList;
	/// <summary>
	/// Index in userNamesList of the name shown on the first visible row.
	/// </summary>
	private int firstShowIndex = 0;
	
	/// <summary>
	/// Index in userNamesList of the selected user, whose row is highlighted with
	/// currentUserLineTexutre.
	/// </summary>
	private int activeUserId = 0;
	
	public Texture2D currentUserLineTexutre;
	
	protected override void SetUIAlpha(float alpha) {
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(createBtn, alpha);
		SetGUITextureAlpha(deleteBtn, alpha);
		SetGUITextureAlpha(okBtn, alpha);
		SetGUITextureAlpha(cancelBtn, alpha);
		
		SetGUITextureAlpha(sliderUpBtn, alpha);
		SetGUITextureAlpha(sliderDownBtn, alpha);
		SetGUITextureAlpha(sliderMask, alpha);
		
		for (int i = 0; i < listCount; i++) {
			SetGUITextureAlpha(currentUserLines[i], alpha);
			SetGUITextAlpha(userNames[i], alpha);
		}
		
		// Rows beyond listCount are hidden again every time alpha changes, so a longer array never
		// shows extra rows.
		for (int i = listCount; i < userNames.Length; i++) {
			userNames[i].gameObject.SetActive(false);
		}
		for (int i = listCount; i < currentUserLines.Length; i++) {
			currentUserLines[i].gameObject.SetActive(false);
		}
	}
	
	public override bool ShowFade () {
		if (!base.ShowFade()) {
			return false;
		}
		
		SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		SetGUITextureAlpha(createBtn, 0f);
		createBtn.gameObject.SetActive(true);
		SetGUITextureAlpha(deleteBtn, 0f);
		deleteBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(okBtn, 0f);
		okBtn.gameObject.SetActive(true);
		SetGUITextureAlpha(cancelBtn, 0f);
		cancelBtn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(sliderUpBtn, 0f);
		sliderUpBtn.gameObject.SetActive(true);
		SetGUITextureAlpha(sliderDownBtn, 0f);
		sliderDownBtn.gameObject.SetActive(true);
		SetGUITextureAlpha(sliderMask, 0f);
		sliderMask.gameObject.SetActive(true);
		
		for (int i = 0; i < listCount; i++) {
			SetGUITextureAlpha(currentUserLines[i], 0f);
			currentUserLines[i].gameObject.SetActive(true);
			SetGUITextAlpha(userNames[i], 0f);
			userNames[i].gameObject.SetActive(true);
		}
		
		// The list and the active index are reloaded on each show, so changes made by the create
		// or delete windows appear when this window opens again.
		Pair<List<string>, int> data = GSManager.Instance.GetUserNamesList();	
		
		userNamesList = data.First;
		activeUserId = data.Second;
		
		// The thumb is placed from the stored fraction first; then the rows are filled and the
		// name labels are aligned to their rows.
		SetSliderCorrectStateFromPercent();
		ConstructListElements();
		ConstructPositions();
		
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
		createBtn.gameObject.SetActive(false);
		deleteBtn.gameObject.SetActive(false);
		
		okBtn.gameObject.SetActive(false);
		cancelBtn.gameObject.SetActive(false);
		
		sliderUpBtn.gameObject.SetActive(false);
		sliderDownBtn.gameObject.SetActive(false);
		sliderMask.gameObject.SetActive(false);
		
		for (int i = 0; i < listCount; i++) {
			currentUserLines[i].gameObject.SetActive(false);
			userNames[i].gameObject.SetActive(false);
		}
		IsShow = false;
		
		// The whole window object is destroyed after hiding, so this component does not outlive a
		// hide.
		Destroy(gameObject);
		return true;
	}
	
	protected override void Awake () {
		base.Awake();
		if (Globals.IsResize) {
			minValue *= Globals.ResizeUIFactorVert;
			maxValue *= Globals.ResizeUIFactorVert;
		}
	}
	
	protected override void Update () {
		base.Update();
		
		// While the thumb is held it follows the mouse each frame, until the left button is
		// released.
		if (isSliderActive) {
			if (Input.GetMouseButtonUp (0)) {
				isSliderActive = false;
				sliderMask.texture = mask;
			} else {
				Vector2 mousePos = Input.mousePosition;
				
				Rect rect = sliderMask.pixelInset;
				// Centers the thumb on the cursor, kept within minValue and maxValue.
				rect.y = Mathf.Clamp (mousePos.y - rect.height / 2, minValue, maxValue);
				sliderMask.pixelInset = rect;
				
				int userNamesListCount = userNamesList.Count;
				if (userNamesListCount > listCount) {
					// The top of the track gives 0 and the bottom gives 1. With 15 names and
					// listCount 10 there are 5 steps of 0.2; at rect.y 500 on the unscaled range
					// 365 to 640, percent is 140/275 ≈ 0.51, so firstShowIndex becomes 2.
					float percent = (maxValue - rect.y) / (maxValue - minValue);
					int differenceValue = userNamesListCount - listCount;
					float percentStep = 1f / differenceValue;
					int selectUserIndex = Mathf.FloorToInt (percent / percentStep);
					
					selectUserIndex = Mathf.Clamp (selectUserIndex, 0, differenceValue);
						
					// Rows are rebuilt only when the first visible index actually changes.
					if (selectUserIndex != firstShowIndex) {
						firstShowIndex = selectUserIndex;
						ConstructListElements ();
					}
				}
			}
		}
	}
	
	public void ClickCreateBtn() {
		if (isRunning) {
			return;
		}
		
		isCallCreateWindowAfterFadeOut = true;
		HideFade();
	}
	
	/// <summary>
	/// Runs once the fade-out ends. A pending create or delete request is served here, and then an
	/// empty list starts the first-player flow.
	/// </summary>
	protected override void AfterFadeAnimateToHide () {
		base.AfterFadeAnimateToHide ();
		
		if (isCallCreateWindowAfterFadeOut) {
			isCallCreateWindowAfterFadeOut = false;
			mainMenuManager.OpenCreatePlayerWindow();
		}
		
		if (isCallDeleteActiveUser) {
			isCallDeleteActiveUser = false;
			// Passes the selected name and its index; userNamesList itself is not changed here and
			// is reloaded on the next ShowFade.
			mainMenuManager.DeletaUser(userNamesList[activeUserId], activeUserId);
		}
		
		if (userNamesList.Count == 0) {
			mainMenuManager.CreateFirstPlayer ();
		}
	}
	
	public void ClickDeleteBtn() {
		if (isRunning) {
			return;
		}
		
		isCallDeleteActiveUser = true;
		HideFade();
	}
	
	public void ClickOkBtn() {
		if (isRunning) {
			return;
		}
		
		// Saves the list with the selected index and makes that name current before the menu
		// refreshes its player state.
		GSManager.Instance.SetUserNamesList (userNamesList, activeUserId);
		GSManager.Instance.ChangeCurrentPlayerName (userNamesList[activeUserId]);
		mainMenuManager.InitPlayerStates ();
		HideFade ();
	}
	
	public void ClickCancelBtn() {
		if (isRunning) {
			return;
		}
		
		HideFade();
	}
	
	/// <summary>
	/// Each click moves one row, clamps the index to 0 through count minus listCount, and puts the
	/// thumb at the matching fraction; for example, index 3 of 5 steps gives 0.6. With listCount
	/// names or fewer the button does nothing.
	/// </summary>
	public void ClickSliderUpBtn() {
		int userNamesListCount = userNamesList.Count;
		if (userNamesListCount > listCount) {
			int differenceValue = userNamesListCount - listCount;
			float percentStep = 1f / differenceValue;
			int correctIndex = firstShowIndex - 1;
			
			correctIndex = Mathf.Clamp (correctIndex, 0, differenceValue);
			
			firstShowIndex = correctIndex;
			ConstructListElements();
			
			sliderCurrentPercentState = percentStep * correctIndex;
			SetSliderCorrectStateFromPercent();
		}
	}
	
	/// <summary>
	/// Same as ClickSliderUpBtn, but one row toward the end of the list.
	/// </summary>
	public void ClickSliderDownBtn() {
		int userNamesListCount = userNamesList.Count;
		if (userNamesListCount > listCount) {
			int differenceValue = userNamesListCount - listCount;
			float percentStep = 1f / differenceValue;
			int correctIndex = firstShowIndex + 1;
			
			correctIndex = Mathf.Clamp (correctIndex, 0, differenceValue);
			
			firstShowIndex = correctIndex;
			ConstructListElements();
			
			sliderCurrentPercentState = percentStep * correctIndex;
			SetSliderCorrectStateFromPercent();
		}
	}
	
	public void ClickSliderMask() {
		isSliderActive = true;
		sliderMask.texture = maskActive;
	}
	
	/// <summary>
	/// Reverse of the drag mapping: fraction 0 puts the thumb at maxValue (the top) and fraction 1
	/// puts it at minValue.
	/// </summary>
	private void SetSliderCorrectStateFromPercent() {
		Rect rect = sliderMask.pixelInset;
		rect.y = Mathf.Clamp (maxValue - (maxValue - minValue) *
			sliderCurrentPercentState, minValue, maxValue);
		sliderMask.pixelInset = rect;
	}
	
	/// <summary>
	/// lineNumber is the visible row, and adding firstShowIndex gives the list index; for example,
	/// row 2 with firstShowIndex 3 selects user 5. Clicking the user who is already active does
	/// nothing.
	/// </summary>
	public void ClickUserLine(int lineNumber) {
		int correctIndex = firstShowIndex + lineNumber;
		
		if (correctIndex == activeUserId) {
			return;
		}
		
		activeUserId = correctIndex;
		ConstructListElements();
	}
	
	/// <summary>
	/// Hides every row, then shows as many as can be filled from firstShowIndex: all names when
	/// they fit, otherwise listCount. If firstShowIndex + listCount runs past the end, no rows are
	/// shown.
	/// </summary>
	private void ConstructListElements() {
		int userNamesListCount = userNamesList.Count;
		int usersCountForShow = 0;
		
		if (userNamesListCount <= listCount) {
			usersCountForShow = userNamesListCount;
		} else if (firstShowIndex + listCount <= userNamesListCount) {
			usersCountForShow = listCount;
		}
		
		for (int i = 0; i < listCount; i++) {
			currentUserLines[i].gameObject.SetActive(false);
			userNames[i].gameObject.SetActive(false);
		}
		
		for (int j = 0; j < usersCountForShow; j++) {
			currentUserLines[j].gameObject.SetActive(true);
			if (activeUserId == firstShowIndex + j) {
				currentUserLines[j].texture = currentUserLineTexutre;
			} else {
				// Rows that are not active get no texture, so only the selected user's row is
				// highlighted.
				currentUserLines[j].texture = null;	
			}
			
			userNames[j].gameObject.SetActive(true);
			userNames[j].text = userNamesList[firstShowIndex + j];
		}
	}
	
	/// <summary>
	/// Centers each name label vertically on its row and keeps its x offset; for example, a row at
	/// y 400 with height 30 puts the label offset at 415.
	/// </summary>
	private void ConstructPositions() {
		for (int i = 0; i < listCount; i++) {
			float bottom = currentUserLines[i].pixelInset.y;
			float height = currentUserLines[i].pixelInset.height;
			
			float minPosition = bottom + height / 2;
			
			float pixelOffsetX = userNames[i].pixelOffset.x;
			userNames[i].pixelOffset = new Vector2 (pixelOffsetX, minPosition);
		}
	}
}
