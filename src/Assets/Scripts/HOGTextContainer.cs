/*
 * Manages eight GUIText slots that list the objects still to find, with hogManager.panelStates as
 * the slot-to-object map and -1 marking an empty slot. ReconstructView fills empty slots with the
 * lowest-numbered object that hogManager reports true and that no slot holds. It also picks a red
 * or orange material per font case and updates the left-to-find counter. RemoveAnimatedObj empties
 * a slot and spawns a CharactersAnimateToTarget that flies the slot's text away. Each finished
 * animation calls back, and hogManager.CheckForFinish runs only when the last running one ends.
 */
using UnityEngine;

public class HOGTextContainer : MonoBehaviour {

    public BaseHOGManager hogManager;
    public Camera HUGCamera;

    public GUIText[] textObjects = new GUIText[8];

    public Material iPhoneRetinaTextMaterialOrange;

    public Material iPhoneRetinaTextMaterialRed;

    public Material iPadTextMaterialOrange;

    public Material iPadTextMaterialRed;

    public Material iPadRetinaTextMaterialOrange;

    public Material iPadRetinaTextMaterialRed;

    public Material androidJapaneseTextMaterialOrange;

    public Material androidJapaneseTextMaterialRed;

    public Material androidRussianTextMaterialOrange;

    public Material androidRussianTextMaterialRed;
	
	public GameObject findLeftBorder;
	public GUIText findLeftText;
	
	public GameObject textAnimatorPref;

    /// <summary>
    /// Number of character animations still running; RemoveAnimatedObj increments it and each
    /// callback decrements it.
    /// </summary>
    private int animationsCount;

	/// <summary>
	/// Localized label, looked up on first use and then cached.
	/// </summary>
	private string leftFoFind;

    /// <summary>
    /// With showInFade, only empty slots are touched: filled slots are skipped, newly filled slots
    /// fade in, and the first empty slot with no candidate ends the method, skipping the later
    /// slots and the counter layout at the end.
    /// </summary>
    public void ReconstructView(bool showInFade) {
		CalculateLeftFindCount();
        for(int i=0; i<8; i++) {
            if(hogManager.panelStates[i]==-1) {
                int showedIndex = GetObjectIdForAddPanel();
                if(showedIndex==-1) {
                    // No unlisted object remains, so the slot is hidden.
                    textObjects[i].enabled = false;            
					if(showInFade) {
						return;
					}
                    continue;
                }
                else {
                    textObjects[i].text = hogManager.GetObjectName(showedIndex);
                    textObjects[i].enabled = true;
                    hogManager.panelStates[i] = showedIndex;
                    // The action object shows in red until its action becomes active, and
                    // ActionActivated later switches it to orange. A font case with no matching
                    // branch leaves the current material in place.
                    if(showedIndex==hogManager.GetActionIndex() && !hogManager.GetIsActionActive()) {
                        switch (FontChangerByScreen.GetFontCase()) {
                            case FontChangerByScreen.FontCases.iPhoneRetina :
                                textObjects[i].material = iPhoneRetinaTextMaterialRed;
                                break;
                            case FontChangerByScreen.FontCases.iPad :
                                textObjects[i].material = iPadTextMaterialRed;
                                break;
                            case FontChangerByScreen.FontCases.iPadRetina :
                                textObjects[i].material = iPadRetinaTextMaterialRed;
                                break;
                            case FontChangerByScreen.FontCases.AndroidJapane :
                                textObjects[i].material = androidJapaneseTextMaterialRed;
                                break;
                            case FontChangerByScreen.FontCases.AndroidRussian :
                                textObjects[i].material = androidRussianTextMaterialRed;
                                break;
                        }
                    }
                    else {
                        switch (FontChangerByScreen.GetFontCase()) {
                            case FontChangerByScreen.FontCases.iPhoneRetina :
                                textObjects[i].material = iPhoneRetinaTextMaterialOrange;
                                break;
                            case FontChangerByScreen.FontCases.iPad :
                                textObjects[i].material = iPadTextMaterialOrange;
                                break;
                            case FontChangerByScreen.FontCases.iPadRetina :
                                textObjects[i].material = iPadRetinaTextMaterialOrange;
                                break;
                            case FontChangerByScreen.FontCases.AndroidJapane :
                                textObjects[i].material = androidJapaneseTextMaterialOrange;
                                break;
                            case FontChangerByScreen.FontCases.AndroidRussian :
                                textObjects[i].material = androidRussianTextMaterialOrange;
                                break;
                        }
                    }
					// Each call adds a fresh fade script, and FadeShowPanelText removes itself
					// when it finishes.
					if(showInFade) {
					FadeShowPanelText tempScript = textObjects[i].gameObject.AddComponent<FadeShowPanelText>();
					tempScript.StartFadeShow();
					}
                }
            }
            else {
                if(showInFade) {
                    continue;
                }
                // A full rebuild reapplies text and material to already filled slots; writing
                // panelStates back leaves the map unchanged.
                int showedIndex = hogManager.panelStates[i];
                textObjects[i].text = hogManager.GetObjectName(showedIndex);
                textObjects[i].enabled = true;
                hogManager.panelStates[i] = showedIndex;
                if(showedIndex==hogManager.GetActionIndex() && !hogManager.GetIsActionActive()) {
                    switch (FontChangerByScreen.GetFontCase()) {
                        case FontChangerByScreen.FontCases.iPhoneRetina :
                            textObjects[i].material = iPhoneRetinaTextMaterialRed;
                            break;
                        case FontChangerByScreen.FontCases.iPad :
                            textObjects[i].material = iPadTextMaterialRed;
                            break;
                        case FontChangerByScreen.FontCases.iPadRetina :
                            textObjects[i].material = iPadRetinaTextMaterialRed;
                            break;
                        case FontChangerByScreen.FontCases.AndroidJapane :
                            textObjects[i].material = androidJapaneseTextMaterialRed;
                            break;
                        case FontChangerByScreen.FontCases.AndroidRussian :
                            textObjects[i].material = androidRussianTextMaterialRed;
                            break;
                    }
                }
                else {
                    switch (FontChangerByScreen.GetFontCase()) {
                        case FontChangerByScreen.FontCases.iPhoneRetina :
                            textObjects[i].material = iPhoneRetinaTextMaterialOrange;
                            break;
                        case FontChangerByScreen.FontCases.iPad :
                            textObjects[i].material = iPadTextMaterialOrange;
                            break;
                        case FontChangerByScreen.FontCases.iPadRetina :
                            textObjects[i].material = iPadRetinaTextMaterialOrange;
                            break;
                        case FontChangerByScreen.FontCases.AndroidJapane :
                            textObjects[i].material = androidJapaneseTextMaterialOrange;
                            break;
                        case FontChangerByScreen.FontCases.AndroidRussian :
                            textObjects[i].material = androidRussianTextMaterialOrange;
                            break;
                    }
                }
            }
        }
		
		GUITexture border = findLeftBorder.GetComponent<GUITexture>();
		float tempHeight = border.pixelInset.height;
		float tempWidth = border.pixelInset.width;
		findLeftText.anchor = TextAnchor.MiddleCenter;
		// Centers the counter horizontally on the border, at 70% of the border's half height.
		findLeftText.pixelOffset = new Vector2(border.pixelInset.x + tempWidth / 2, (tempHeight / 2) * 0.7f);
    }

	private void CalculateLeftFindCount() {
		int findLeftCount = 0;
		// Counts object ids 0 through 14 that hogManager reports true.
		for(int i=0; i<15; i++) {
			if(hogManager.GetObjectState(i)) {
		        findLeftCount++;
			}
		}
		if(leftFoFind==null) {
			leftFoFind = LocalizationManager.Instance.GetKeyText("lefttofind");
		}
		// The number is appended directly to the label, with no separator added here.
		findLeftText.text = leftFoFind + findLeftCount;
	}

    int GetObjectIdForAddPanel() {
        // Scans the lowest id first, so slots fill in object-id order.
        for(int i=0; i<15; i++) {
            if(hogManager.GetObjectState(i) && !IsObjectIdPresentInPanelStates(i)) {
                return i;
            }
        }
        return -1;
    }

    bool IsObjectIdPresentInPanelStates(int index) {
        for(int i=0; i<8; i++) {
            if(hogManager.panelStates[i]==index) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the object is currently listed in one of the eight slots.
    /// </summary>
    public bool TryClickObject(int index) {
        int temp = GetObjectIndexInPanel(index);
        if(temp==-1)
            return false;
        else
            return true;
    }

    int GetObjectIndexInPanel(int index) {
        for(int i=0; i<8; i++) {
            if(hogManager.panelStates[i]==index)
                return i;
        }
        return -1;
    }

    public void ActionActivated() {
        int ac = hogManager.GetActionIndex();
        // Expects the action object to occupy a slot, because its slot index is used directly to
        // index textObjects.
        int ca = GetObjectIndexInPanel(ac);
        switch (FontChangerByScreen.GetFontCase()) {
            case FontChangerByScreen.FontCases.iPhoneRetina :
                textObjects[ca].material = iPhoneRetinaTextMaterialOrange;
                break;
            case FontChangerByScreen.FontCases.iPad :
                textObjects[ca].material = iPadTextMaterialOrange;
                break;
            case FontChangerByScreen.FontCases.iPadRetina :
                textObjects[ca].material = iPadRetinaTextMaterialOrange;
                break;
            case FontChangerByScreen.FontCases.AndroidJapane :
                textObjects[ca].material = androidJapaneseTextMaterialOrange;
                break;
            case FontChangerByScreen.FontCases.AndroidRussian :
                textObjects[ca].material = androidRussianTextMaterialOrange;
                break;
        }
    }
	
	/// <summary>
	/// Returns false when the object is not listed. Otherwise it replaces the slot's text with a
	/// flying animation built from the given texture, text and texture rect, frees the slot, and
	/// hides its GUIText.
	/// </summary>
	public bool RemoveAnimatedObj(Texture2D texture, string text, Rect rect, int index) {
        int realIndex = GetObjectIndexInPanel(index);
		if(realIndex==-1) {
			return false;
		}
		
		FadeShowPanelText tempScript = 
			textObjects[realIndex].GetComponent<FadeShowPanelText>();
		// A slot still fading in is set to full opacity and its fade script removed before the
		// slot is hidden.
		if(tempScript!=null) {
			tempScript.FinishFadeShow();
		}
		
		GameObject tempGO = Instantiate(textAnimatorPref) as GameObject;
		CharactersAnimateToTarget script = tempGO.GetComponent<CharactersAnimateToTarget>();
		tempGO.transform.parent = transform;
		script.texture = texture;
		// Every animation uses slot 0's font, set on the textStyle of the new instance's
		// component.
		script.textStyle.font = textObjects[0].font;
		script.rectTexture = rect;
		Rect correctedTextRect = textObjects[realIndex].GetScreenRect(HUGCamera);
		// GetScreenRect uses Unity screen coordinates with a bottom-left origin, while GUI drawing
		// uses a top-left origin, so y is flipped. Example: with Screen.height 768 and a text rect
		// yMax of 700, the GUI y is 68.
		script.rectText = new Rect(correctedTextRect.x, Screen.height - correctedTextRect.yMax, correctedTextRect.width,correctedTextRect.height);
		script.text = text;
		script.callBack = CallBackAfterCharsAnimateFinish;
		script.StartAnimate();
		
        animationsCount++;
		
		// The slot is freed at once, so a later ReconstructView can refill it while the animation
		// is still running.
		hogManager.panelStates[realIndex] = -1;
		
		textObjects[realIndex].enabled = false;
		
		return true;
	}
	
	public void CallBackAfterCharsAnimateFinish() {
		// Only the last running animation reaches CheckForFinish, so overlapping removals trigger
		// a single check.
		animationsCount--;
		if(animationsCount>0)
			return;
		
		hogManager.CheckForFinish();
	}

}
