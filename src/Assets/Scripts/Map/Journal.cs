/*
 * Journal window that shows unlocked pages as a two-page spread. ShowFade rebuilds the list of
 * page numbers from GSManager's saved journal pages. It then loads the texture for the current
 * left page and, when one exists, for the next page on the right, and starts the fade. The spread
 * index is kept on the HUDManager, so it survives this window being destroyed on Hide. Left and
 * right clicks step the index by two and reload the textures through SetPagesImages.
 */
using UnityEngine;
using System.Collections.Generic;

public class Journal : UIBaseElement {
	
	public GUITexture back;
	public GUITexture close_btn;
	public GUITexture navigateToMap;
	
	public GUIText leftPageNumber;
	public GUIText rightPageNumber;
	
	[HideInInspector]
	public HUDManager hudManager;
	
	/// <summary>
	/// Page numbers in save order, parsed from the values of the journal state list; the list is
	/// empty when no pages are saved.
	/// </summary>
	List<int> activePages;
	
	public GUITexture leftPage;
	public GUITexture rightPage;
	
	public AudioClip perelistyvanie_L;
	public AudioClip perelistyvanie_R;
	
	protected override void Update ()
	{
		base.Update();
	}
	
	protected override void SetUIAlpha(float alpha)
	{
		UIBaseElement.SetGUITextureAlpha(back, alpha);
		UIBaseElement.SetGUITextureAlpha(close_btn, alpha);
		UIBaseElement.SetGUITextureAlpha(navigateToMap, alpha);
		
		UIBaseElement.SetGUITextureAlpha(leftPage, alpha);
		UIBaseElement.SetGUITextAlpha(leftPageNumber, alpha);
		
		UIBaseElement.SetGUITextAlpha(rightPageNumber, alpha);
		if(rightPage.gameObject.activeSelf)
		{
			UIBaseElement.SetGUITextureAlpha(rightPage, alpha);
		}
	}
	
	public override bool ShowFade()
	{
		if(!base.ShowFade())
		{
			return false;
		}
		
		activePages = new List<int>();
		StateList pagesList = GSManager.Instance.GetJournalPages();
		if(pagesList != null)
		{
			foreach(KeyValuePair<string, string> pair in pagesList)
			{
				activePages.Add(int.Parse(pair.Value));
			}
		}
		
		UIBaseElement.SetGUITextureAlpha(back, 0f);
		back.gameObject.SetActive(true);
		UIBaseElement.SetGUITextureAlpha(close_btn, 0f);
		close_btn.gameObject.SetActive(true);
		UIBaseElement.SetGUITextureAlpha(navigateToMap, 0f);
		navigateToMap.gameObject.SetActive(true);
		UIBaseElement.SetGUITextAlpha(leftPageNumber, 0f);
		leftPageNumber.gameObject.SetActive(true);
		UIBaseElement.SetGUITextAlpha(rightPageNumber, 0f);
		rightPageNumber.gameObject.SetActive(true);

		
		UIBaseElement.SetGUITextureAlpha(leftPage, 0f);
			
		// Numbers below 10 get a leading zero before the "/p0" prefix, so page 7 loads folder +
		// "/p007" and page 12 loads folder + "/p012".
		string i = activePages[currentPageIndex].ToString();
		if(activePages[currentPageIndex] < 10)
		{
			i = "0" + i;
		}
		leftPage.texture = Resources.Load(LocalizationManager.Instance.GetJournalPagesFolderName() + "/p0" + i, typeof(Texture)) as Texture;
		leftPage.gameObject.SetActive(true);

		
		// The right page is loaded only when a page exists after the current index; otherwise its
		// active state is left as it was.
		if(currentPageIndex < activePages.Count - 1)
		{
			UIBaseElement.SetGUITextureAlpha(rightPage, 0f);
			
			i = activePages[currentPageIndex + 1].ToString();
			if(activePages[currentPageIndex + 1] < 10)
			{
				i = "0" + i;
			}
			rightPage.texture = Resources.Load(LocalizationManager.Instance.GetJournalPagesFolderName() + "/p0" + i, typeof(Texture)) as Texture;
			rightPage.gameObject.SetActive(true);
		}
		
		// The labels count spread positions, not stored page numbers: index 2 shows 3 and 4.
		leftPageNumber.text = (currentPageIndex + 1).ToString();
		rightPageNumber.text = (currentPageIndex + 2).ToString();
		StartCalculate();
		return true;
	}
	
	public override bool HideFade()
	{
		if(!base.HideFade())
		{
			return false;
		}
		StartCalculate();
		return true;
	}
	
	public override bool Show()
	{
		return true;
	}
	
	public override bool Hide()
	{		
		back.gameObject.SetActive(false);
		
		close_btn.gameObject.SetActive(false);
		navigateToMap.gameObject.SetActive(false);

		leftPage.gameObject.SetActive(false);
		rightPage.gameObject.SetActive(false);
		
		leftPageNumber.gameObject.SetActive(false);
		rightPageNumber.gameObject.SetActive(false);
		
		IsShow = false;
		Destroy(gameObject);
		// Lets unreferenced page textures loaded from Resources be freed once the window is gone.
		Resources.UnloadUnusedAssets();
		return true;
	}
	
	
	public void ClickClose()
	{
		if(hudManager.hudBook.IsAllowOperation())
		{
			hudManager.hudBook.ClickCloseJournal();
		}
	}
	
	public void clickNavigate()
	{
		hudManager.SwitchToMap();
	}
	
	
	/// <summary>
	/// Stored on hudManager, which must be assigned before ShowFade runs, so reopening the journal
	/// returns to the same spread.
	/// </summary>
	int currentPageIndex
	{
		get
		{
			return hudManager.journalCurrentPageIndex;
		}
		set
		{
			hudManager.journalCurrentPageIndex = value;
		}
	}
	
	public void ClickLeftPage()
	{
		// Page turns are ignored during a fade and while the window is hidden.
		if(isAnimatingToHide || isAnimatingToShow || !IsShow) return;
		if(currentPageIndex - 2 >= 0)
		{
			currentPageIndex -= 2;
			SetPagesImages();
			audio.PlayOneShot(perelistyvanie_L);
		}
	}
	
	public void ClickRightPage()
	{
		if(isAnimatingToHide || isAnimatingToShow || !IsShow) return;
		int indexR = currentPageIndex + 2;
		// Moves forward only if the new left page exists. With 5 pages, index 2 goes to 4, and
		// index 4 stays where it is.
		if(indexR <= activePages.Count - 1)
		{
			currentPageIndex = indexR;
			SetPagesImages();
			audio.PlayOneShot(perelistyvanie_R);
		}
	}
	
	private void SetPagesImages()
	{
		string i = activePages[currentPageIndex].ToString();
		if(activePages[currentPageIndex] < 10)
		{
			i = "0" + i;
		}
		leftPage.texture = Resources.Load(LocalizationManager.Instance.GetJournalPagesFolderName() + "/p0" + i, typeof(Texture)) as Texture;

		
		if(currentPageIndex < activePages.Count - 1)
		{
			UIBaseElement.SetGUITextureAlpha(rightPage, 1f);
			
			i = activePages[currentPageIndex + 1].ToString();
			if(activePages[currentPageIndex + 1] < 10)
			{
				i = "0" + i;
			}
			rightPage.texture = Resources.Load(LocalizationManager.Instance.GetJournalPagesFolderName() + "/p0" + i, typeof(Texture)) as Texture;
			rightPage.gameObject.SetActive(true);
		}
		else
		{
			// At the end of an odd-length list, for example index 4 of 5 pages, the right page is
			// hidden.
			rightPage.gameObject.SetActive(false);
		}
		leftPageNumber.text = (currentPageIndex + 1).ToString();
		rightPageNumber.text = (currentPageIndex + 2).ToString();
	}
}
