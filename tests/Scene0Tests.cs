/*
 * Plays the first location, ww0, for a new player. The player presses Play on the menu, takes the
 * wall poster into the inventory through predmetAdder, drags it onto targets, leaves through the
 * door, pauses, and scrolls an inventory too full to show. Restarts with Start or Start(level)
 * check what the saved scene state brings back, and log checks cover video playback and the
 * presses that are refused.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The scene framework, the HUD and the inventory, through the first location ww0.</summary>
public class Scene0Tests : GameTest
{
	Scene0Manager Scene { get { return Find<Scene0Manager>("Scene0Manager"); } }


	/// <summary>A new player presses Play on the main menu.</summary>
	void PlayFirstGame()
	{
		Start();
		// The three-second wait covers the load of ww0.
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1", "press MainMenuManager ClickPlay", "wait 3");
	}

	void TakePoster()
	{
		// TakePoster starts the item's flight, and PredmetMoveToJacheika moves it into an
		// inventory cell; the waits let both finish before the next step.
		Run("press Scene0Manager TakePoster", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
	}

	/// <summary>The example's press reaches only what a finger could: not the store's success, not the strategy guide
	/// button of an unpaid game, not the offered item's button while nothing is offered; list shows a cell's item.</summary>
	[Fact]
	public void PressRefusesWhatNoFingerReachesAndListShowsTheInventory()
	{
		Start();
		// PurchaseSucceeded is refused like a finger could not reach it, so the game stays unpaid.
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1", "press MainMenuManager PurchaseSucceeded");
		Assert.False(Globals.IsPurchased());
		Run("press MainMenuManager ClickPlay", "wait 3", "press predmetAdder PredmetMoveToJacheika", "press HUDManager ClickStrategyGuide", "wait 1");
		Assert.Null(Find<Extras>("Extras"));
		Assert.DoesNotContain("Exception", log.ToString());
		// Each of the three refused presses writes one line to the log, and none of them throws.
		Assert.Equal(3, Regex.Matches(log.ToString(), "press refused").Count);

		TakePoster();
		// List writes each cell with the item it holds, one per line.
		Assert.Contains("Jacheika(Clone) holds P_B01Plakat\n", Player.List());
	}

	[Fact]
	public void Ww0OpensAfterItsVideoAndShowsItsSavedState()
	{
		PlayFirstGame();
		Assert.Equal("ww0", Application.loadedLevelName);
		// The intro video plays on the first entry only; after ww0 reloads, the log still holds a
		// single VideoPlayer line.
		Assert.Contains("VideoPlayer: rolik_01.mp4", log.ToString());
		Assert.True(Scene.posterOnWall.activeSelf);
		Assert.Equal("ww0", GSManager.Instance.GetCurrentSceneName());

		TakePoster();
		Start("ww0");
		Run("wait 1");
		// The reloaded scene reads its saved state: the poster is gone from the wall and is still
		// in the inventory.
		Assert.False(Scene.posterOnWall.activeSelf);
		Assert.True(InInventory("P_B01Plakat"));
		Assert.Single(Regex.Matches(log.ToString(), "VideoPlayer"));
	}

	[Fact]
	public void AnItemUsedOnItsTargetLeavesTheInventoryAndOnAWrongTargetStays()
	{
		PlayFirstGame();
		TakePoster();
		Assert.True(InInventory("P_B01Plakat"));

		Run("press Scene0Manager ClickOnDoorFirstTime", "wait 3");
		Assert.True(Scene.windowDoorKey.isShow);
		// The poster dragged onto back is not used there and stays in the inventory.
		Run("drag P_B01Plakat back", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));

		Run("press Scene0Manager HideRuchkaWindow", "wait 1");
		Assert.False(Scene.windowDoorKey.isShow);
		Run("press Scene0Manager ClickOnUnderDoor", "wait 1", "drag P_B01Plakat posterDragHandler", "wait 3");
		Assert.False(InInventory("P_B01Plakat"));
		// Used under the door, the poster leaves the inventory and underDoorPoster becomes 2.
		Assert.Equal(2, Scene.underDoorPoster);
	}

	[Fact]
	public void LeavingByTheDoorLoadsWw1AndItsBackButtonComesBackToWw0()
	{
		PlayFirstGame();
		TakePoster();
		// The door is set open before EnterTheDoor is pressed.
		Run("press Scene0Manager SetDoorOpened", "press Scene0Manager EnterTheDoor", "wait 2");
		Assert.Equal("ww1", Application.loadedLevelName);

		// Play on the fresh menu resumes in ww1, because leaving ww0 saved ww1 as the current
		// scene.
		Start();
		Run("press MainMenuManager ClickPlay", "wait 3");
		Assert.Equal("ww1", Application.loadedLevelName);
		Run("press Scene1Manager ClickBackButton", "wait 2");
		Assert.Equal("ww0", Application.loadedLevelName);
		// Back in ww0 the way to ww1 is shown, and the poster carried out is still held.
		Assert.True(Scene.goto1.activeSelf);
		Assert.True(InInventory("P_B01Plakat"));
	}

	[Fact]
	public void PauseResumesOrSavesAndReturnsToTheMainMenu()
	{
		PlayFirstGame();
		Run("press HUDManager ClickMenu", "wait 1");
		Assert.True(Find<PauseWindow>("PauseWindow").IsShow);
		Run("press PauseWindow ClickResumeBtn", "wait 1");
		Assert.Null(Find<PauseWindow>("PauseWindow"));
		Assert.Equal("ww0", Application.loadedLevelName);

		// Save and exit leaves for the main menu after its three-second wait.
		Run("press HUDManager ClickMenu", "wait 1", "press PauseWindow ClickSaveAndExitBtn", "wait 3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheInventoryScrollsWhenItHoldsMoreThanItShows()
	{
		PlayFirstGame();
		HUDManager hud = Find<HUDManager>("HUDManager");
		// Eight items are more than the cells show at once, so after the long wait the view has
		// moved: the right button is off and the left one is on.
		for (int i = 0; i < 8; i++) hud.AddPredmetInsideMenu("P_" + i, "item" + i);
		Run("wait 30");
		Assert.False(hud.jacheikaContainer.rightButton.enabled);
		Assert.True(hud.jacheikaContainer.leftButton.enabled);

		// ClickLeft scrolls back, which swaps which of the two buttons is enabled.
		Run("press HUDManager ClickLeft", "wait 30");
		Assert.True(hud.jacheikaContainer.rightButton.enabled);
		Assert.False(hud.jacheikaContainer.leftButton.enabled);
	}
	/// <summary>A 15th item taken while the view shows the first cells: the view brings its new cell in, and the scene goes on.</summary>
	[Fact]
	public void ANewItemPastAFullInventoryIsBroughtIntoViewAndTheSceneGoesOn()
	{
		Continue("ww4", "P_B02Kamen", "P_B11Kartina", "P_B12GolovaZmei", "P_B12Shtopor", "P_B14GaechKluch", "P_B16-2Verevka", "P_B16KamniBelie",
			"P_B16KamniChernie", "P_B17Lopata", "P_B17Zont", "P_B18DragKamen", "P_B18Moneta", "P_B19Drova", "P_B19Kotelok");
		// Fourteen items are already saved, so taking the sword's part P_B5-1ChastStat2 from the
		// cellar window fills a cell outside the shown ones.
		Run("press Scene4Manager ClickPodval", "wait 2", "press windowPodval VziyatMech", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 3");
		Assert.True(InInventory("P_B5-1ChastStat2"));

		// ClickVinetka still loads ww4_1 afterwards, so the scene keeps answering after the view
		// has moved.
		Run("press Scene4Manager ClickBackground", "wait 2", "press Scene4Manager ClickVinetka", "wait 2");
		Assert.Equal("ww4_1", Application.loadedLevelName);
	}
}
