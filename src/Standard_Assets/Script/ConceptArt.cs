/*
 * Shows a grid of concept-art thumbnails. A tap grows a full-size picture out of the tapped
 * thumbnail's rect over a dimmed backdrop, and closing shrinks it back. The click handlers only
 * set the direction flag, swap textures and restart the base class's progress counter. Update then
 * reads the clamped progress each frame to interpolate the big picture's rect and both alphas.
 * activeImageIndex ties them together: -1 means no picture is open, and it returns to -1 only when
 * the shrink finishes.
 */
using UnityEngine;

public class ConceptArt : CalculatePercent
{
	private bool isImageAnimateToBig = false; //if false -- animate to small image
	
	public GUITexture[] imgs = new GUITexture[13]; //active images
	private int activeImageIndex = -1; //index of big image
	public Rect[] imgRects = new Rect[13]; //from picture place
	public Rect imgBigRect; //to big rect
	
	public float fadeTime = 0.3f;
	
	public GUITexture black;
	public GUITexture big;
	public GUITexture bigCloseBtn;
	
	/// <summary>
	/// Resource names under ConceptArt/, indexed like imgs and imgRects; ClickImg and ClickBig load
	/// from it by activeImageIndex.
	/// </summary>
	public string[] imagesBigNames;
	
	/// <summary>
	/// ClickImg turns the backdrop on, and the end of the shrink (or Hide) turns it off, so this
	/// stays true for the whole time a picture is open; Extras checks it before closing or
	/// switching sections.
	/// </summary>
	public bool IsBigShowing
	{
		get
		{
			return black.gameObject.activeSelf;
		}
	}
	
	/// <summary>
	/// The thumbnail and target rects are converted through Globals.ResizeUI once here, and Update
	/// interpolates between these converted values.
	/// </summary>
	void Start()
	{
		for(int i = 0, j = imgRects.Length; i < j; ++i)
		{
			imgRects[i] = Globals.ResizeUI(imgRects[i]);
		}
		imgBigRect = Globals.ResizeUI(imgBigRect);
	}
	
	public void Show()
	{
		for(int i = 0; i < 13; ++i)
		{
			imgs[i].gameObject.SetActive(true);
		}
	}
	
	public void Hide()
	{
		for(int i = 0; i < 13; ++i)
		{
			imgs[i].gameObject.SetActive(false);
		}
		big.gameObject.SetActive(false);
		black.gameObject.SetActive(false);
		bigCloseBtn.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The last big picture came from Resources.Load, so it is unloaded before this object is
	/// destroyed.
	/// </summary>
	public void HideDestroy()
	{
		Hide();
		
		if(big.texture != null)
			Resources.UnloadAsset(big.texture);
		
		Destroy(gameObject);
	}
	
	public void SetUIAlpha(float alpha)
	{
		for(int i = 0; i < 13; ++i)
		{
			SetGUITextureAlpha(imgs[i], alpha);
		}
	}
	
	public void ClickImg(int index)
	{
		// Taps are ignored while a picture is open or still animating, because activeImageIndex is
		// reset to -1 only at the end of the shrink.
		if(activeImageIndex != -1)
			return;
		
		activeImageIndex = index;
		
		isImageAnimateToBig = true;
		
		SetGUITextureAlpha(black, 0f);
		black.gameObject.SetActive(true);
		
		// The previous picture is released first so it is not kept loaded alongside the new one.
		if(big.texture != null)
			Resources.UnloadAsset(big.texture);
		big.texture = Resources.Load("ConceptArt/" + imagesBigNames[activeImageIndex]) as Texture;
		// The picture starts fully transparent, and Update fades it in as it grows.
		SetGUITextureAlpha(big, 0f);
		big.gameObject.SetActive(true);
		
		time = fadeTime;
		StartCalculate();
	}
	
	public void ClickClose()
	{
		isImageAnimateToBig = false;
		
		bigCloseBtn.gameObject.SetActive(false);
		
		time = fadeTime;
		StartCalculate();
	}
	
	public void ClickBlack()
	{
		// A tap inside the big picture does nothing; only a tap on the dim backdrop around it
		// starts the shrink.
		Vector2 worldPos = Input.touches[0].position;
		if(big.pixelInset.Contains(worldPos))
			return;
		
		isImageAnimateToBig = false;
		
		bigCloseBtn.gameObject.SetActive(false);
		
		time = fadeTime;
		StartCalculate();
	}
	
	public void ClickBig()
	{
		// Taps on the close button are left alone here; any other tap on the picture swaps to the
		// next one without animating. With 13 images, index 12 becomes 13, which is not below
		// imgs.Length, so it wraps to 0.
		Vector2 worldPos = Input.touches[0].position;
		Rect btn = bigCloseBtn.pixelInset;
		if(btn.Contains(worldPos))
			return;
		
		//next image
		activeImageIndex++;
		if(activeImageIndex >= imgs.Length)
			activeImageIndex = 0;
		
		if(big.texture != null)
			Resources.UnloadAsset(big.texture);
		big.texture = Resources.Load("ConceptArt/" + imagesBigNames[activeImageIndex]) as Texture;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if(!isRunning)
			return;
		
		if(isImageAnimateToBig)
		{
			// Clamp01 holds an overshooting progress at 1, so the rect lands exactly on imgBigRect
			// and the stop check below fires.
			float percent = Mathf.Clamp01(currentPercent);
			//update image pos and size
			Rect newRect = new Rect();
			newRect.x = StrategyGuide.LerpValue(imgRects[activeImageIndex].x, imgBigRect.x, percent);
			newRect.y = StrategyGuide.LerpValue(imgRects[activeImageIndex].y, imgBigRect.y, percent);
			newRect.width = StrategyGuide.LerpValue(imgRects[activeImageIndex].width, imgBigRect.width, percent);
			newRect.height = StrategyGuide.LerpValue(imgRects[activeImageIndex].height, imgBigRect.height, percent);
			big.pixelInset = newRect;
			
			// The backdrop only reaches half opacity: at percent 0.6 the black alpha is 0.3 while
			// the picture's alpha is 0.6.
			SetGUITextureAlpha(black, percent*0.5f);
			SetGUITextureAlpha(big, percent);
			
			if(percent >= 1f)
			{
				// The close button appears only once the picture has reached full size.
				bigCloseBtn.gameObject.SetActive(true);
				StopCalculate();
			}
		}
		else
		{
			// Inverting the progress runs the same interpolation backwards: progress 0.25 gives
			// percent 0.75, three quarters of the way toward imgBigRect.
			float percent = Mathf.Clamp01(1f - currentPercent);
			//update image pos and size
			Rect newRect = new Rect();
			newRect.x = StrategyGuide.LerpValue(imgRects[activeImageIndex].x, imgBigRect.x, percent);
			newRect.y = StrategyGuide.LerpValue(imgRects[activeImageIndex].y, imgBigRect.y, percent);
			newRect.width = StrategyGuide.LerpValue(imgRects[activeImageIndex].width, imgBigRect.width, percent);
			newRect.height = StrategyGuide.LerpValue(imgRects[activeImageIndex].height, imgBigRect.height, percent);
			big.pixelInset = newRect;
			
			SetGUITextureAlpha(black, percent*0.5f);
			SetGUITextureAlpha(big, percent);
			
			// At the end, the backdrop goes off, which makes IsBigShowing false. activeImageIndex
			// returns to -1 so ClickImg accepts taps again, and the big texture is released and
			// cleared.
			if(percent <= 0f)
			{
				StopCalculate();
				black.gameObject.SetActive(false);
				activeImageIndex = -1; //reset active
				
				Resources.UnloadAsset(big.texture);
				big.gameObject.SetActive(false);
				big.texture = null;
			}
		}
	}
}
