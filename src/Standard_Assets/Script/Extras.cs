/*
 * Hosts the extras screen: a localized border, a close button and, when isExtraFull is set, three
 * buttons that switch between concept art, the strategy guide and wallpapers. The strategy guide
 * is a fixed reference that is only hidden and shown. The concept-art and wallpaper sections are
 * instantiated from Resources prefabs on first visit and destroyed when another section is chosen.
 * currentSectionIndex decides which section receives Show, SetUIAlpha and the border texture.
 * ShowFade and HideFade start the base class's calculation, and AfterFadeAnimateToHide unloads
 * textures and destroys the whole screen.
 */
using UnityEngine;

public class Extras : UIBaseElement
{
	public GUITexture border;
	public GUITexture closeBtn;
	
	//first
	public GUITexture conceptArtBtn;
	public GUITexture strategyGuideBtn;
	public GUITexture wallpapersBtn;
	
	public bool isExtraFull = true; //true - concept art + strategy guide + wallpapers
	
	//sections
	public GameObject conceptArtPref;
	private ConceptArt conceptArt;
	
	public StrategyGuide strategyGuide;
	
	public GameObject wallpapersPref;
	private Wallpapers wallpapers;
	
	//internal
	int currentSectionIndex; //0 - concept art, 1 - strategy guide, 2 - wallpapers
	
	protected override void Awake()
	{
		base.Awake();
		
		// The strategy guide is the opening section, so SetUIAlpha and ShowFade reach it before
		// either of the other two section objects exists.
		currentSectionIndex = 1;
		
		if(isExtraFull)
		{
			conceptArt = null;
			wallpapers = null;
		}
		else
		{
			// Without the full extras the section buttons are destroyed outright; every later
			// access to them in this class is guarded by isExtraFull.
			Destroy(conceptArtBtn.gameObject);
			Destroy(strategyGuideBtn.gameObject);
			Destroy(wallpapersBtn.gameObject);
		}
	}
	
	protected override void Start()
	{
		base.Start();
	
		if(isExtraFull == false)
		{
			// This runs in Start, after Awake has already settled on the guide-only layout, and
			// moves the guide's controls to fit it.
			strategyGuide.AdaptUIForOnlyStrategyGuide();
		}
		
		LoadBorder();
	}
	
	private void LoadBorder()
	{
		// The texture name is the section's prefix plus the current LanguageId, so each language
		// has its own border; an index outside 0 to 2 leaves the border unchanged.
		switch(currentSectionIndex)
		{
			case 0:
				border.texture = Resources.Load("Extras/conceptArt_back" + LocalizationManager.Instance.LanguageId) as Texture;
				break;
			case 1:
				border.texture = Resources.Load("Extras/strategyGuide_back" + LocalizationManager.Instance.LanguageId) as Texture;
				break;
			case 2:
				border.texture = Resources.Load("Extras/wallpapers_back" + LocalizationManager.Instance.LanguageId) as Texture;
				break;
		}
	}
	
	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(border, alpha);
		SetGUITextureAlpha(closeBtn, alpha);
		
		if(isExtraFull)
		{
			SetGUITextureAlpha(conceptArtBtn, alpha);
			SetGUITextureAlpha(strategyGuideBtn, alpha);
			SetGUITextureAlpha(wallpapersBtn, alpha);
		}
		
		// Only the visible section is faded along with the frame and buttons.
		switch(currentSectionIndex)
		{
			case 0:
				conceptArt.SetUIAlpha(alpha);
				break;
			case 1:
				strategyGuide.SetUIAlpha(alpha);
				break;
			case 2:
				wallpapers.SetUIAlpha(alpha);
				break;
		}
	}
	
	//event handlers
	public void ClickCloseBtn()
	{
		// Closing is refused while any section shows an enlarged image.
		if(strategyGuide != null && strategyGuide.IsBigShowing)
			return;
		if(wallpapers != null && wallpapers.IsBigShowing)
			return;
		if(conceptArt != null && conceptArt.IsBigShowing)
			return;
		
		HideFade();
	}
	
	/// <summary>
	/// The concept-art and wallpaper objects exist only in the full layout and only after their
	/// first visit, hence the null checks; the guide is always a scene reference.
	/// </summary>
	public override bool Hide()
	{
		border.gameObject.SetActive(false);
		closeBtn.gameObject.SetActive(false);
		if(isExtraFull)
		{
			conceptArtBtn.gameObject.SetActive(false);
			strategyGuideBtn.gameObject.SetActive(false);
			wallpapersBtn.gameObject.SetActive(false);
			
			//hide section elements
			if(conceptArt != null)
				conceptArt.Hide();
			if(wallpapers != null)
				wallpapers.Hide();
		}
		
		strategyGuide.Hide();
		
		return true;
	}
	
	public override bool ShowFade()
	{
		if(base.ShowFade() == false)
			return false;
		
		//fade
		SetGUITextureAlpha(border, 0f);
		border.gameObject.SetActive(true);
		SetGUITextureAlpha(closeBtn, 0f);
		closeBtn.gameObject.SetActive(true);
		if(isExtraFull)
		{
			SetGUITextureAlpha(conceptArtBtn, 0f);
			conceptArtBtn.gameObject.SetActive(true);
			SetGUITextureAlpha(strategyGuideBtn, 0f);
			strategyGuideBtn.gameObject.SetActive(true);
			SetGUITextureAlpha(wallpapersBtn, 0f);
			wallpapersBtn.gameObject.SetActive(true);
		}
		
		//show section elements
		switch(currentSectionIndex)
		{
			case 0:
				conceptArt.SetUIAlpha(0f);
				conceptArt.Show();
				break;
			case 1:
				strategyGuide.SetUIAlpha(0f);
				strategyGuide.Show();
				break;
			case 2:
				wallpapers.SetUIAlpha(0f);
				wallpapers.Show();
				break;
		}
		
		StartCalculate();
		return true;
	}
	
	public override bool HideFade()
	{
		if(base.HideFade() == false)
			return false;
			
		StartCalculate();
		return true;
	}
	
	protected override void AfterFadeAnimateToHide()
	{
		base.AfterFadeAnimateToHide();
		
		//unload
		Resources.UnloadAsset(border.texture);
		if(isExtraFull)
		{
			Resources.UnloadAsset(conceptArtBtn.texture);
			Resources.UnloadAsset(strategyGuideBtn.texture);
			Resources.UnloadAsset(wallpapersBtn.texture);
		}
		
		//unload section elements
		strategyGuide.UnloadAssets();
		// ConceptArt.HideDestroy unloads its last big picture before destroying its object.
		if(conceptArt != null)
			conceptArt.HideDestroy();
		if(wallpapers != null)
			wallpapers.HideDestroy();
		
		Destroy(gameObject);
	}
	
	public void ClickConceptArtBtn()
	{
		print("ClickConceptArtBtn");
		
		// Reselecting the current section does nothing, and switching is refused while the guide
		// or wallpapers show an enlarged image.
		if(currentSectionIndex == 0)
			return;
		
		//check
		if(strategyGuide != null && strategyGuide.IsBigShowing)
			return;
		if(wallpapers != null && wallpapers.IsBigShowing)
			return;
		
		//destroy elements
		if(strategyGuide != null)
			strategyGuide.Hide();
		// Wallpapers are destroyed rather than hidden; Unity's overloaded null check then reports
		// the destroyed component as null, so a later visit re-instantiates it.
		if(wallpapers != null)
			wallpapers.HideDestroy();
		
		//ready
		if(conceptArt == null)
		{
			// The prefab is created once and parented under this object so it is destroyed with
			// it; a failed load logs an error and leaves currentSectionIndex and the border
			// unchanged.
			GameObject go = Instantiate(Resources.Load("Prefabs/ConceptArt"), Vector3.zero, Quaternion.identity) as GameObject;
			if(go == null)
			{
				Debug.LogError("ConceptArt cannot create");
				return;
			}
			go.transform.parent = transform;
			go.name = "1_ConceptArt";
			conceptArt = go.GetComponent<ConceptArt>();
		}
		
		// Hide, then Show at alpha 1, brings the section up fully visible at once without a fade,
		// since the screen itself is already showing.
		conceptArt.Hide();
		conceptArt.SetUIAlpha(1f);
		conceptArt.Show();
		
		currentSectionIndex = 0;
		
		LoadBorder();
	}
	
	public void ClickStrategyGuideBtn()
	{
		print("ClickStrategyGuideBtn");
		
		if(currentSectionIndex == 1)
			return;
		
		//check
		if(conceptArt != null && conceptArt.IsBigShowing)
			return;
		if(wallpapers != null && wallpapers.IsBigShowing)
			return;
		
		//destroy elements
		if(conceptArt != null)
			conceptArt.HideDestroy();
		if(wallpapers != null)
			wallpapers.HideDestroy();
		
		//ready
		strategyGuide.SetUIAlpha(1f);
		strategyGuide.Show();
		
		currentSectionIndex = 1;
		
		LoadBorder();
	}
	
	public void ClickWallpapersBtn()
	{
		print("ClickWallpapersBtn");
		
		if(currentSectionIndex == 2)
			return;
		
		//check
		if(conceptArt != null && conceptArt.IsBigShowing)
			return;
		if(strategyGuide != null && strategyGuide.IsBigShowing)
			return;
		
		//destroy elements
		if(conceptArt != null)
			conceptArt.HideDestroy();
		// The guide is only hidden, never destroyed, because ClickStrategyGuideBtn shows it again
		// and AfterFadeAnimateToHide still calls UnloadAssets on it.
		strategyGuide.Hide();
		
		//ready
		if(wallpapers == null)
		{
			GameObject go = Instantiate(Resources.Load("Prefabs/WallPapers"), Vector3.zero, Quaternion.identity) as GameObject;
			if(go == null)
			{
				Debug.LogError("WallPapers cannot create");
				return;
			}
			go.transform.parent = transform;
			go.name = "1_Wallpapers";
			wallpapers = go.GetComponent<Wallpapers>();
		}
		
		wallpapers.Hide();
		wallpapers.SetUIAlpha(1f);
		wallpapers.Show();
		
		currentSectionIndex = 2;
		
		LoadBorder();
	}
}
