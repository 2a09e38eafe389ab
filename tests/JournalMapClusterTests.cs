using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The journal and the map behind the HUD's book button, and the clusters' level.</summary>
public class JournalMapClusterTests : GameTest
{
	/// <summary>A new player presses Play on the main menu and comes to ww0, which earns journal page 1 and opens ww0 on the map.</summary>
	void PlayFirstGame()
	{
		Start();
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1", "press MainMenuManager ClickPlay", "wait 3");
	}

	[Fact]
	public void TheBookShowsTheEarnedPagesTurnsThemAndCloses()
	{
		PlayFirstGame();
		Find<HUDManager>("HUDManager").AddJournalPage(new[] { 2, 5 }, false);
		Run("click hudBook", "wait 2");
		Journal journal = Find<Journal>("Journal");
		// The spreads number the earned pages 1, 2, 3, not their page ids.
		Assert.Equal("1", journal.leftPageNumber.text);
		Assert.Equal("2", journal.rightPageNumber.text);

		Run("press Journal ClickRightPage");
		// The second spread holds the third earned page, p005; an odd count leaves its right side
		// empty.
		Assert.Equal("3", journal.leftPageNumber.text);
		Assert.Equal("p005", journal.leftPage.texture.name);
		Assert.False(journal.rightPage.gameObject.activeSelf);

		Run("press Journal ClickClose", "wait 2");
		// Closed: no Journal is found and the book flag is cleared.
		Assert.Null(Find<Journal>("Journal"));
		Assert.False(Find<HUDBook>("hudBook").isBookOpened);
	}

	[Fact]
	public void TheMapShowsTheOpenedRoomsAndOnlyAnOpenedOneCanBeChosen()
	{
		PlayFirstGame();
		Run("click hudBook", "wait 2", "press Journal clickNavigate", "wait 2");
		MapBase map = Find<MapBase>("Map");
		// Rooms are matched by their target's name, the scene number.
		MapBase.RoomStateType room0 = map.roomStates.First(r => r.target.name == "0");
		Assert.True(room0.isActive && room0.isCurrent);
		Assert.False(map.roomStates.First(r => r.target.name == "1").isActive);

		// An open room shows its name; a click on a closed one hides it.
		Run("click 0");
		Assert.True(map.locationName.gameObject.activeSelf);
		Assert.Equal("0", map.locationName.texture.name);
		Run("click 1");
		Assert.False(map.locationName.gameObject.activeSelf);

		Run("press Map ClickNavigate", "wait 2");
		Assert.Null(Find<MapBase>("Map"));
		// Leaving the map goes back to the journal.
		Assert.NotNull(Find<Journal>("Journal"));
	}

	/// <summary>From ww0 a scene asks for ww10, a level of the second cluster, which is locked in an unpaid game.</summary>
	void ReachTheLockedCluster()
	{
		PlayFirstGame();
		// ww10 lies in the second cluster, so an unpaid player gets the Cluster level instead.
		Run("press Scene0Manager SwitchToScene ww10", "wait 3");
		Assert.Equal("Cluster", Application.loadedLevelName);
	}

	/// <summary>ww0 asks for the level and the level itself is loaded (or refused while it is not in the build), not Cluster.</summary>
	void AssertTheSceneGoesTo(string level)
	{
		// Only log lines written after this point are searched.
		int before = log.Length;
		Run("press Scene0Manager SwitchToScene " + level, "wait 3");
		Assert.NotEqual("Cluster", Application.loadedLevelName);
		// Contains rather than a level check: the level may be refused while it is not in the
		// build.
		Assert.Contains(level, log.ToString(before, log.Length - before));
	}

	[Fact]
	public void ALockedClusterStaysLockedWhenBuyingIsRefusedAndBackGoesToTheMainMenu()
	{
		ReachTheLockedCluster();
		// Billing always fails here and the offer wall grants nothing.
		Run("press ClusterManager ClickUnlock", "press ClusterManager ClickEarn", "wait 3");
		Assert.Equal("Cluster", Application.loadedLevelName);
		Assert.False(Globals.IsPurchased() || ClusterController.Instance.IsClusterOpened(2));

		Run("press ClusterManager ClickBack", "wait 3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Play still brings the player to Cluster, not into ww10.
		Run("press MainMenuManager ClickPlay", "wait 3");
		Assert.Equal("Cluster", Application.loadedLevelName);
	}

	[Fact]
	public void APurchaseOnTheClusterLevelReturnsToTheLevelItCameFromAndOpensTheCluster()
	{
		ReachTheLockedCluster();
		// Only a direct call raises this handler; billing here never does.
		OpenIABBilling.handlersPurchaseSuccessed("test purchase");
		Run("wait 3");
		// Back to ww0, where the locked level was asked for.
		Assert.Equal("ww0", Application.loadedLevelName);
		AssertTheSceneGoesTo("ww10");
	}

	[Fact]
	public void AnEarnedClusterIsReachedWithoutAPurchase()
	{
		ReachTheLockedCluster();
		// the offer wall's call back, which its stand-in never makes and press refuses
		Run("press ClusterManager EarchSuccessed");
		Assert.Equal("Cluster", Application.loadedLevelName);
		// Called directly, as the offer wall would.
		Find<ClusterManager>("ClusterManager").EarchSuccessed();
		Run("wait 3");
		Assert.Equal("ww0", Application.loadedLevelName);
		// Earned, not bought: the purchase flag stays false, yet ww15 is reached.
		Assert.False(Globals.IsPurchased());
		AssertTheSceneGoesTo("ww15");
	}
}
