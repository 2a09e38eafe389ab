/*
 * Pages through a strategy guide. A menu of eight chapter buttons jumps to a start page, and the
 * arrow buttons step through pages 3 to 90, each page showing up to three images named in imgNames
 * and a localized text block. isMenuMode decides which set of controls Show activates after Hide
 * has switched everything off. Tapping a page image grows it toward imgBigRect over a dimmed
 * backdrop; the click handlers set a direction flag and restart the base class's progress counter,
 * and Update interpolates the rect each frame. IsBigShowing blocks navigation while an image is
 * enlarged or moving.
 */
using UnityEngine;

public class StrategyGuide : CalculatePercent
{
	//menu
	public GUITexture homeBtn;
	public GUITexture[] menu = new GUITexture[8];
	
	//read pages
	public GUIText currentPageIndex;
	public GUITexture leftBtn;
	public GUITexture rightBtn;
	public GUITexture pageIndexBack;
	
	public GUITexture[] imgs = new GUITexture[3];
	public GUIText textLine;
	
	public float lineSpacing_ru = 0.8f;
	public float lineSpacing_en = 0.8f;
	public float lineSpacing_ja = 0.8f;
	
	//internal
	bool isMenuMode = true;
	/// <summary>
	/// Index into imgNames; arrow navigation keeps it between 3 and 90, and the number shown to the
	/// reader is two less.
	/// </summary>
	int currentPageNumber = 1;
	
	//image animate resize
	private int activeImage = -1; //index of big image
	public Rect[] imgRects = new Rect[3]; //from picture place
	public Rect imgBigRect; //to big rect
	
	public float fadeTime = 2f;
	private bool isImageAnimateToBig = false; //if false -- animate to small image
	private bool isImageAnimateToSmall = false;
	
	public GUITexture black;
	
	/// <summary>
	/// This stays true after the grow has finished, because the backdrop remains active until the
	/// shrink ends; Extras uses it to block closing and switching.
	/// </summary>
	public bool IsBigShowing
	{
		get
		{
			return isImageAnimateToSmall || isImageAnimateToBig || black.gameObject.activeSelf;
		}
	}
	
	/// <summary>
	/// The rects are converted through Globals.ResizeUI once here, and UpdateContent and Update use
	/// these converted values.
	/// </summary>
	void Start()
	{
		for(int i = 0, j = imgRects.Length; i < j; ++i)
		{
			imgRects[i] = Globals.ResizeUI(imgRects[i]);
		}
		imgBigRect = Globals.ResizeUI(imgBigRect);
		
		//line spacing
		switch(LocalizationManager.Instance.Lang)
		{
			case "ru":
				textLine.lineSpacing = lineSpacing_ru;
				break;
			case "en":
				textLine.lineSpacing = lineSpacing_en;
				break;
			case "ja":
				textLine.lineSpacing = lineSpacing_ja;
				break;
		}
	}
	
	public void Show()
	{
		//all hide
		Hide();
		
		//show
		if(isMenuMode) //menu show
		{
			for(int i = 0, j = menu.Length; i < j; ++i)
			{
				menu[i].gameObject.SetActive(true);
			}
		}
		else //page show
		{
			currentPageIndex.gameObject.SetActive(true);
			homeBtn.gameObject.SetActive(true);
			for(int i = 0; i < 3; ++i)
			{
				imgs[i].gameObject.SetActive(true);
			}
			leftBtn.gameObject.SetActive(true);
			rightBtn.gameObject.SetActive(true);
			pageIndexBack.gameObject.SetActive(true);
			textLine.gameObject.SetActive(true);
			
			UpdateContent();
		}
	}
	
	public void Hide()
	{
		currentPageIndex.gameObject.SetActive(false);
		homeBtn.gameObject.SetActive(false);
		for(int i = 0; i < 3; ++i)
		{
			imgs[i].gameObject.SetActive(false);
		}
		leftBtn.gameObject.SetActive(false);
		rightBtn.gameObject.SetActive(false);
		pageIndexBack.gameObject.SetActive(false);
		textLine.gameObject.SetActive(false);
		
		for(int i = 0, j = menu.Length; i < j; ++i)
		{
			menu[i].gameObject.SetActive(false);
		}
		black.gameObject.SetActive(false);
		
		// Page textures are cleared here without being unloaded; the unloading of page images
		// happens in UpdateContent and UnloadAssets.
		for(int i = 0; i < 3; ++i)
		{
			imgs[i].texture = null;
		}
	}
	
	public void SetUIAlpha(float alpha)
	{
		if(isMenuMode) //menu show
		{
			for(int i = 0, j = menu.Length; i < j; ++i)
			{
				SetGUITextureAlpha(menu[i], alpha);
			}
		}
		else //page show
		{
			SetGUITextAlpha(currentPageIndex, alpha);
			SetGUITextureAlpha(homeBtn, alpha);
			for(int i = 0; i < 3; ++i)
			{
				SetGUITextureAlpha(imgs[i], alpha);
			}
			SetGUITextureAlpha(leftBtn, alpha);
			SetGUITextureAlpha(rightBtn, alpha);
			SetGUITextureAlpha(pageIndexBack, alpha);
			SetGUITextAlpha(textLine, alpha);
		}
	}
	
	//event handlers
	public void ClickHomeBtn()
	{
		if(IsBigShowing)
			return;
		
		isMenuMode = true;
		
		Show();
	}
	
	public void ClickLeftBtn()
	{
		if(IsBigShowing)
			return;
		
		// This wraps backward past the first page: from page 3 the number drops to 2, which is
		// below 3, so it jumps to 90.
		currentPageNumber--;
		if(currentPageNumber < 3)
			currentPageNumber = 90;
		
		UpdateContent();
	}
	
	public void ClickRightBtn()
	{
		if(IsBigShowing)
			return;
		
		currentPageNumber++;
		// This wraps forward the same way: 90 becomes 91 and jumps to 3.
		if(currentPageNumber > 90)
			currentPageNumber = 3;
		
		UpdateContent();
	}
	
	/// <summary>
	/// Rebuilds the page for currentPageNumber: the shown number, up to three images, and the text
	/// under key strategyguidepage plus the number. For example, page 15 reads key
	/// strategyguidepage15 and is displayed as 13.
	/// </summary>
	void UpdateContent()
	{
		currentPageIndex.text = (currentPageNumber - 2).ToString(); //first 2 pages are menu images
		
		for(int i = 0; i < 3; ++i)
		{
			// An empty name hides that slot, so a page can have fewer than three images.
			if(imgNames[currentPageNumber].imgs[i] == string.Empty)
			{
				imgs[i].gameObject.SetActive(false);
				imgs[i].texture = null;
			}
			else
			{
				imgs[i].gameObject.SetActive(true);
				if(imgs[i].texture != null)
				{
					// The previous page's texture is unloaded first, so textures from earlier
					// pages are not left loaded.
					Resources.UnloadAsset(imgs[i].texture);
					imgs[i].texture = null;
				}
				imgs[i].texture = Resources.Load("StrategyGuidePages/" + imgNames[currentPageNumber].imgs[i]) as Texture;
				// Resetting the inset to the small rect also undoes any enlarged rect that Update
				// left on this slot.
				imgs[i].pixelInset = imgRects[i];
			}
		}
		
		textLine.text = LocalizationManager.Instance.GetKeyText("strategyguidepage"+currentPageNumber.ToString());
		textLine.gameObject.SetActive(true);
	}
	
	[System.Serializable]
	public class StrategyGuideImages
	{
		public string[] imgs = new string[3]; //empty - no load
	};
	
	/// <summary>
	/// The array is sized 91 so that currentPageNumber indexes it directly up to 90.
	/// </summary>
	public StrategyGuideImages[] imgNames = new StrategyGuideImages[91]; //with empty pages
	
	public void ClickMenuChapter(int index)
	{
		// Chapter buttons 1 to 8 map to their first page; any other index keeps the current page
		// but still switches to page mode.
		switch(index)
		{
			case 1:
				currentPageNumber = 1;
				break;
			case 2:
				currentPageNumber = 3;
				break;
			case 3:
				currentPageNumber = 4;
				break;
			case 4:
				currentPageNumber = 15;
				break;
			case 5:
				currentPageNumber = 29;
				break;
			case 6:
				currentPageNumber = 47;
				break;
			case 7:
				currentPageNumber = 67;
				break;
			case 8:
				currentPageNumber = 77;
				break;
		}
		
		isMenuMode = false;
		
		Show();
	}
	
	public void ClickImage(int index)
	{
		//check active image
		if(IsBigShowing)
			return;
		
		if(activeImage != -1)
		{
			ClickBlack();
			return;
		}
		
		activeImage = index;
		
		isImageAnimateToBig = true; //big!!!
		
		// The chosen image moves from local z 21 to 25 while enlarged; the end of the shrink in
		// Update puts it back at 21.
		imgs[activeImage].gameObject.transform.localPosition = new Vector3(0f, 0f, 25f);
		
		SetGUITextureAlpha(black, 0f);
		black.gameObject.SetActive(true);
		
		time = fadeTime;
		StartCalculate();
	}
	
	public void ClickBlack()
	{
		// Starts the shrink of activeImage; the flag is cleared, and activeImage reset to -1, only
		// when Update reaches percent 0.
		isImageAnimateToSmall = true; //small!!!
		
		time = fadeTime;
		StartCalculate();
	}
	
	protected override void Update()
	{
		base.Update();
		
		if(!isRunning)
			return;
		
		if(isImageAnimateToBig)
		{
			float percent = Mathf.Clamp01(currentPercent);
			//update image pos and size
			Rect newRect = new Rect();
			newRect.x = LerpValue(imgRects[activeImage].x, imgBigRect.x, percent);
			newRect.y = LerpValue(imgRects[activeImage].y, imgBigRect.y, percent);
			newRect.width = LerpValue(imgRects[activeImage].width, imgBigRect.width, percent);
			newRect.height = LerpValue(imgRects[activeImage].height, imgBigRect.height, percent);
			imgs[activeImage].pixelInset = newRect;
			
			// Only the backdrop fades, reaching half opacity at full size; the image itself keeps
			// its alpha, unlike ConceptArt's big picture.
			SetGUITextureAlpha(black, percent*0.5f);
			
			// Clearing isImageAnimateToBig does not end IsBigShowing, since the backdrop stays on
			// until the shrink finishes.
			if(percent >= 1f)
			{
				StopCalculate();
				isImageAnimateToBig = false;
			}
		}
		else if(isImageAnimateToSmall)
		{
			// Inverting the progress runs the same interpolation backwards: progress 0.25 gives
			// percent 0.75.
			float percent = Mathf.Clamp01(1f - currentPercent);
			//update image pos and size
			Rect newRect = new Rect();
			newRect.x = LerpValue(imgRects[activeImage].x, imgBigRect.x, percent);
			newRect.y = LerpValue(imgRects[activeImage].y, imgBigRect.y, percent);
			newRect.width = LerpValue(imgRects[activeImage].width, imgBigRect.width, percent);
			newRect.height = LerpValue(imgRects[activeImage].height, imgBigRect.height, percent);
			imgs[activeImage].pixelInset = newRect;
			
			SetGUITextureAlpha(black, percent*0.5f);
			
			if(percent <= 0f)
			{
				StopCalculate();
				black.gameObject.SetActive(false);
				imgs[activeImage].gameObject.transform.localPosition = new Vector3(0f, 0f, 21f);
				activeImage = -1; //reset active
				isImageAnimateToSmall = false;
			}
		}
	}
	
	/// <summary>
	/// This is linear interpolation without clamping: start 100, end 300 and percent 0.25 give 100
	/// + 200 * 0.25 = 150. Callers here and in ConceptArt pass Clamp01 results.
	/// </summary>
	public static float LerpValue(float start, float end, float percent)
	{
		return (start + (end - start) * percent);
	}
	
	public void AdaptUIForOnlyStrategyGuide()
	{
		// Lowers the y of the page-number text and of the home, arrow and page-number-back
		// controls by 70, so an inset y of 100 becomes 30; the images and the text block keep
		// their positions.
		float moveOffset = -70f; //inset
		
		currentPageIndex.pixelOffset += new Vector2(0f, moveOffset);
		
		homeBtn.pixelInset = new Rect(homeBtn.pixelInset.x, homeBtn.pixelInset.y + moveOffset, homeBtn.pixelInset.width, homeBtn.pixelInset.height);
		leftBtn.pixelInset = new Rect(leftBtn.pixelInset.x, leftBtn.pixelInset.y + moveOffset, leftBtn.pixelInset.width, leftBtn.pixelInset.height);
		rightBtn.pixelInset = new Rect(rightBtn.pixelInset.x, rightBtn.pixelInset.y + moveOffset, rightBtn.pixelInset.width, rightBtn.pixelInset.height);
		pageIndexBack.pixelInset = new Rect(pageIndexBack.pixelInset.x, pageIndexBack.pixelInset.y + moveOffset, pageIndexBack.pixelInset.width, pageIndexBack.pixelInset.height);
	}
	
	public void UnloadAssets()
	{
		// Home and menu textures are unloaded unconditionally; a page image is unloaded only when
		// its slot holds one, since empty slots have a null texture.
		Resources.UnloadAsset(homeBtn.texture);
		homeBtn.texture = null;
		for(int i = 0; i < menu.Length; ++i)
		{
			Resources.UnloadAsset(menu[i].texture);
			menu[i].texture = null;
		}
		for(int i = 0; i < imgs.Length; ++i)
		{
			if(imgs[i].texture != null)
			{
				Resources.UnloadAsset(imgs[i].texture);
				imgs[i].texture = null;
			}
		}
	}
}
