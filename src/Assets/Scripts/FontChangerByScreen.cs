/*
 * Chooses one font and material pair from the language and screen height, caching the choice in a
 * static shared by every instance and by GetFontCase. Awake applies the pair to the attached
 * GUIText, if there is one, and then removes this component.
 */
using UnityEngine;

public class FontChangerByScreen : MonoBehaviour {

	public enum FontCases
	{
		Unknown			= 0,
		iPhone			= 1,
		iPhoneRetina	= 2,
		iPad			= 3,
		iPadRetina		= 4,
		AndroidJapane	= 5,
		AndroidRussian	= 6
	}

	private static FontCases caseId = FontCases.Unknown;

	//AssetsForLowRes

	public Font iPhone;
	public Material iPhoneMaterial;

	//AssetsForMediumRes

	public Font iPhoneRetina;
	public Material iPhoneRetinaMaterial;

	//AssetsForHighRes

	public Font iPad;
	public Material iPadMaterial;

	//AssetsForHugeRes

	public Font iPadRetina;
	public Material iPadRetinaMaterial;

	public Font androidJapanese;
	public Material androidJapaneseMaterial;
	
	public Font androidRussian;
	public Material androidRussianMaterial;

	void Awake () {
		if(caseId == FontCases.Unknown) {
			DetectCase();
		}
		if(guiText) { ChangeForGUIText(); }
		// Removes only this script; the GUIText and its game object stay.
		Destroy(this);
	}

	void ChangeForGUIText () {
		Font tempFont = GetFont();
		Material tempMaterial = GetMaterial();
		guiText.font = tempFont;
		guiText.material = tempMaterial;
	}

	Font GetFont() {
		if(caseId == FontCases.iPhone) { return iPhone; }
		if(caseId == FontCases.iPhoneRetina) { return iPhoneRetina; }
		if(caseId == FontCases.iPad) { return iPad; }
		if(caseId == FontCases.iPadRetina) { return iPadRetina; }
		if(caseId == FontCases.AndroidJapane) { return androidJapanese; }
		if(caseId == FontCases.AndroidRussian) { return androidRussian; }
		// Unknown cannot reach here after DetectCase, which sets a known case on every branch.
		return null;
	}

	Material GetMaterial() {
		if(caseId == FontCases.iPhone) { return iPhoneMaterial; }
		if(caseId == FontCases.iPhoneRetina) { return iPhoneRetinaMaterial; }
		if(caseId == FontCases.iPad) { return iPadMaterial; }
		if(caseId == FontCases.iPadRetina) { return iPadRetinaMaterial; }
		if(caseId == FontCases.AndroidJapane) { return androidJapaneseMaterial; }
		if(caseId == FontCases.AndroidRussian) { return androidRussianMaterial; }
		return null;
	}

	static void DetectCase() {
		// Language takes precedence over screen size: "ja" and "ru" choose their fonts at any
		// height. Otherwise the height thresholds decide, so a 600-pixel screen falls into the
		// ≤640 case and a 1024-pixel screen into the last one.
		if(LocalizationManager.Instance.Lang == "ja") { caseId = FontCases.AndroidJapane; }
		else if(LocalizationManager.Instance.Lang == "ru") { caseId = FontCases.AndroidRussian; }
		else if(Screen.height <= 320) { caseId = FontCases.iPhone; }
		else if(Screen.height <= 640) { caseId = FontCases.iPhoneRetina; }
		else if(Screen.height <= 768) { caseId = FontCases.iPad; }
		else { caseId = FontCases.iPadRetina; }
	}

	public static FontCases GetFontCase() {
		if(caseId == FontCases.Unknown) {
			DetectCase();
		}
		return caseId;
	}
}
