/*
 * Opens each of the main menu's side windows (options, credits, about, rating, unlock, more games
 * and the extras) after a player is created, and presses their buttons. Each test then checks that
 * the window has closed, what the platform calls wrote to the log, and the saved settings. Tests
 * that call Start a second time check that the volumes, the hidden rate button and the unpaid
 * state persist.
 */
using UnityEngine;
using Xunit;

public class MainMenuWindowsTests : GameTest
{
	/// <summary>
	/// Creates the player Bob, so the menu opens without the create-player window in the way.
	/// </summary>
	void StartWithPlayer()
	{
		Start();
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1");
	}

	[Fact]
	public void OptionsSlidersSetTheVolumesThatStayAfterARestart()
	{
		StartWithPlayer();
		// Each slider button is dragged onto another button of the window, and the point where it
		// is dropped sets the volume.
		Run("press MainMenuManager ClickOptions", "wait 1",
			"press OptionsWindow ClickSlider1", "drag slider1Btn supportBtn",
			"press OptionsWindow ClickSlider2", "drag slider2Btn tellAFriendBtn",
			"press OptionsWindow ClickSupport", "press OptionsWindow ClickTellAFriend",
			"press OptionsWindow ClickCloseBtn", "wait 1");
		Assert.Null(Player.Find("OptionsWindow"));
		// the slider's middle follows the finger: (400 - 20 - 365) / 275 and (624 - 20 - 365) / 275
		Assert.Equal(15f / 275, Globals.GetSoundVolume(), 4);
		Assert.Equal(239f / 275, Globals.GetMusicVolume(), 4);
		// The support and tell-a-friend buttons are seen only through the lines their platform
		// calls write to the log.
		Assert.Contains("OpenURL: http://www.dalvetra.example/feedback.php", log.ToString());
		Assert.Contains("ShowMailDialog(Sacra Terra: Angelic Night, Android., Come and play", log.ToString());

		Start();
		Run("press MainMenuManager ClickOptions", "wait 1");
		// The saved sound volume puts the button back at 365 + 275 × 15/275 = 380, the inset the
		// drag left it at.
		Assert.Equal(380f, Find<OptionsWindow>("OptionsWindow").slider1Btn.pixelInset.x, 3);
		Assert.Equal(239f / 275, Globals.GetMusicVolume(), 4);
	}

	[Fact]
	public void CreditsTurnPagesAndAboutOpensTermsAndPrivacy()
	{
		StartWithPlayer();
		Run("press MainMenuManager ClickCredits", "wait 1", "press CreditsWindow ClickNext");
		CreditsWindow credits = Find<CreditsWindow>("CreditsWindow");
		// Next shows the second page's background and hides the first; ClicBack swaps them back.
		Assert.True(credits.back2.gameObject.activeSelf && !credits.back.gameObject.activeSelf);
		Run("press CreditsWindow ClicBack");
		Assert.True(credits.back.gameObject.activeSelf && !credits.back2.gameObject.activeSelf);
		Run("press CreditsWindow ClickOkBtn", "wait 1");
		Assert.Null(Player.Find("CreditsWindow"));

		Run("press MainMenuManager ClickAbout", "wait 1", "press AboutWindow ClickTerms", "press AboutWindow ClickPrivacy",
			"press AboutWindow ClickOkBtn", "wait 1");
		// Terms and privacy are checked only by their names appearing in the log.
		Assert.Contains("ClickTerms", log.ToString());
		Assert.Contains("ClickPrivacy", log.ToString());
		Assert.Null(Player.Find("AboutWindow"));
	}

	[Fact]
	public void RatingHidesTheRateButtonForGood()
	{
		StartWithPlayer();
		// Rate now opens the store page and hides the rate button; the restart below shows that it
		// stays hidden.
		Run("press MainMenuManager ClickRate", "wait 1", "press RateNow ClickRateNowBtn", "wait 1");
		Assert.Contains("OpenURL: market://details?id=com.dalvetra.sacraterra", log.ToString());
		Assert.False(MainMenuManager.Instance.rateGO.activeSelf);
		Assert.Null(Player.Find("RateNow"));

		Start();
		Assert.False(MainMenuManager.Instance.rateGO.activeSelf);
	}

	[Fact]
	public void RateControllerBlocksTheMenuWhileItAsks()
	{
		StartWithPlayer();
		// After a wait of 901 seconds, RateController is showing its request, and while it shows,
		// the Options press opens nothing.
		Run("wait 901");
		Assert.True(RateController.Instance.isShowing);
		Run("press MainMenuManager ClickOptions", "wait 1");
		Assert.Null(Player.Find("OptionsWindow"));

		// Once HideFade dismisses the request, Options opens again.
		Run("press RateNow HideFade", "wait 1", "press MainMenuManager ClickOptions", "wait 1");
		Assert.NotNull(Player.Find("OptionsWindow"));
	}

	[Fact]
	public void UnlockNowPurchaseFailsAndTheGameStaysUnpaid()
	{
		StartWithPlayer();
		// The buy press ends in a purchase-failed notification: the window closes, the game stays
		// unpaid and the purchase button stays shown, also after the restart.
		Run("press MainMenuManager ClickUnlockNow", "wait 1", "press UnlockNowWinodw ClickBuyBtn", "wait 1");
		Assert.Contains("androidNotificationPurchaseFailed", log.ToString());
		Assert.False(Find<UnlockNowWinodw>("UnlockNowWinodw").IsShow);
		Assert.False(Globals.IsPurchased());
		Assert.True(MainMenuManager.Instance.purchaseGO.activeSelf);

		Start();
		Assert.True(MainMenuManager.Instance.purchaseGO.activeSelf);
	}

	[Fact]
	public void MoreGamesAndNewslettersGoThroughTheirPlugin()
	{
		StartWithPlayer();
		// Both buttons are checked only by the plugin lines they write to the log.
		Run("press MainMenuManager ClickFreeGames", "press MainMenuManager ClickNewsLettersAndroid");
		Assert.Contains("DalvetraPlagins: more games", log.ToString());
		Assert.Contains("DalvetraPlagins: newsletters", log.ToString());
	}

	/// <summary>Opens Extras as the HUD's strategy guide button does (HUDManager.ClickStrategyGuide).</summary>
	static void OpenExtras()
	{
		// The prefab is made directly, then ShowFade is pressed and a second is waited, so the
		// window is up before anything in it is pressed.
		Object.Instantiate(Resources.Load("Prefabs/Extras"), Vector3.zero, Quaternion.identity);
		Run("press Extras ShowFade", "wait 1");
	}

	[Fact]
	public void StrategyGuideTurnsPagesByChapterArrowsAndPicture()
	{
		StartWithPlayer();
		OpenExtras();
		StrategyGuide guide = Find<StrategyGuide>("strategyGuide");
		// After chapter 2 and one left turn, the counter reads 88 and page90 is in the first
		// image; two right turns then bring page4 there.
		Run("press strategyGuide ClickMenuChapter 2", "press strategyGuide ClickLeftBtn");
		Assert.Equal("88", guide.currentPageIndex.text);
		Assert.Equal("page90", guide.imgs[0].texture.name);
		Run("press strategyGuide ClickRightBtn", "press strategyGuide ClickRightBtn");
		Assert.Equal("page4", guide.imgs[0].texture.name);

		// Clicking the first image opens it big, and while it is big a right press leaves the page
		// as it is.
		Run("press strategyGuide ClickImage 0", "wait 2.5", "press strategyGuide ClickRightBtn");
		Assert.True(guide.IsBigShowing);
		Assert.Equal("page4", guide.imgs[0].texture.name);
		// ClickBlack closes the big picture, and Home brings back the chapter menu.
		Run("press strategyGuide ClickBlack", "wait 2.5", "press strategyGuide ClickHomeBtn");
		Assert.True(guide.menu[0].gameObject.activeSelf);

		Run("press Extras ClickCloseBtn", "wait 1");
		Assert.Null(Player.Find("Extras"));
	}

	[Fact]
	public void WallpapersAndConceptArtShowTheirPicturesOneAfterAnother()
	{
		StartWithPlayer();
		OpenExtras();
		// One click on the big picture moves it on, so opening image 2 and clicking once ends on
		// wallpaper4; concept art image 8 ends on conceptArt10 in the same way.
		Run("press Extras ClickWallpapersBtn", "press 1_Wallpapers ClickImg 2", "wait 1", "click big");
		Wallpapers wallpapers = Find<Wallpapers>("1_Wallpapers");
		Assert.Equal("wallpaper4", wallpapers.big.texture.name);
		// Extras' close is pressed while the wallpapers are open, yet Extras stays, since its
		// concept art button is pressed next; the wallpaper window closes with its own button.
		Run("press Extras ClickCloseBtn", "press 1_Wallpapers ClickClose", "wait 1");
		Assert.False(wallpapers.big.gameObject.activeSelf);

		Run("press Extras ClickConceptArtBtn", "press 1_ConceptArt ClickImg 8", "wait 1", "click big");
		// Opening concept art leaves no wallpaper window behind.
		Assert.Null(Player.Find("1_Wallpapers"));
		Assert.Equal("conceptArt10", Find<ConceptArt>("1_ConceptArt").big.texture.name);
		Run("press 1_ConceptArt ClickClose", "wait 1", "press Extras ClickCloseBtn", "wait 1");
		Assert.Null(Player.Find("Extras"));
	}
}
