/*
 * Checks the exploration scenes ww1 to ww9 and their sub-scenes, one test per scene. Each test
 * first writes a saved game through GSManager, then opens the scene with Start. It drives the
 * scene with scripted press, drag and wait commands and checks the scene manager's fields, the
 * inventory, the video log and the loaded level. Most tests first drop a wrong item on a target
 * and check it stays in the inventory, then use the right items. They end by opening the same
 * scene again to check that what was done was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The exploration scenes ww1-ww9 (with ww3_1, ww4_1, ww5_1, ww5_2, ww6_1), each opened from a saved game.</summary>
public class ScenesWw1To9Tests : GameTest
{
	/// <summary>A player whose saved game says the scene's state (its scene id → key/value pairs).</summary>
	void SavedGame(string sceneId, StateList state)
	{
		// The name is set before and after EarnClusters, so the current player is named Bob when
		// the map levels and the scene state below are written.
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		EarnClusters();
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		// Only one open map level is saved: level0 → ww0.
		GSManager.Instance.SetOpenMapLevels(new StateList { { "level0", "ww0" } });
		// A null state writes nothing, so the scene opens without saved state. The scene id may
		// differ from the scene being tested: Ww5 saves isRuna3InPresent under "6_1" before
		// opening ww5.
		if (state != null) GSManager.Instance.SetSceneState(sceneId, state);
	}


	/// <summary>
	/// Puts an item straight into the HUD menu partway through a test, passing the item id as both
	/// arguments. The wait gives the HUD a moment before the next drag uses the item.
	/// </summary>
	static void Give(string item)
	{
		Find<HUDManager>("HUDManager").AddPredmetInsideMenu(item, item);
		Run("wait 1");
	}

	/// <summary>
	/// Each use follows a step that offers an item. The InInventory check comes after this command
	/// and its wait.
	/// </summary>
	const string TakeOffered = "press predmetAdder PredmetMoveToJacheika";

	// ww1
	[Fact]
	public void Ww1TheStoneBreaksTheGlassDoorAndItsStateComesBack()
	{
		// Scene id "1" gets no saved state, so ww1 opens as on a first visit.
		SavedGame("1", null);
		Start("ww1");
		Run("wait 1");
		// The feedback video must be logged on this first opening of ww1.
		Assert.Contains("VideoPlayer: feedback_01.mp4", log.ToString());
		Scene1Manager scene = Find<Scene1Manager>("Scene1Manager");
		// The item is taken after the scene's own waits, and only then is the HOG entry collider
		// expected to be active.
		Run("wait 5", "press Scene1Manager TakeOgnetushitel", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B13Ognetushitel"));
		Assert.True(scene.enterHOGCollider.activeSelf);

		Give("P_B02Kamen");
		// The extinguisher is dropped on the glass door first and must stay in the inventory,
		// because only P_B02Kamen is accepted.
		Run("press Scene1Manager ClickDverSteklom", "wait 2", "drag P_B13Ognetushitel back", "wait 1");
		Assert.True(InInventory("P_B13Ognetushitel"));
		// Dropping the stone uses it up, closes the window and opens the way through the door.
		Run("drag P_B02Kamen back", "wait 3");
		Assert.False(InInventory("P_B02Kamen"));
		Assert.True(scene.enterTheDoorCollicer.activeSelf);
		Assert.False(scene.windowDverSteklom.isShow);

		Run("press Scene1Manager ClickEnterTheDoor", "wait 2");
		Assert.Equal("ww2", Application.loadedLevelName);

		// The reopened scene has a new manager, so the reference is looked up again before its
		// saved state is checked.
		Start("ww1");
		Run("wait 2");
		scene = Find<Scene1Manager>("Scene1Manager");
		Assert.False(scene.ognetushitelGO.activeSelf);
		Assert.True(scene.razbitoeOkno.activeSelf);
		// After the glass is broken, the planets door asks for minigame level MG0.
		Run("press Scene1Manager ClickDoorWithPlanets", "wait 2");
		AssertLevelAsked("MG0");
	}

	// ww2
	[Fact]
	public void Ww2TheWingsAndTheStatueOpenTheDoorWithTheAngel()
	{
		SavedGame("2", null);
		Start("ww2");
		Scene2Manager scene = Find<Scene2Manager>("Scene2Manager");
		// The wings are reached through a nested window: the book in the scene, then ClickKrilja
		// in windowKniga.
		Run("wait 2", "press Scene2Manager ClickKniga", "wait 2", "press windowKniga ClickKrilja", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B2Wings___"));
		Run("press Scene2Manager ClickBackground", "wait 2", "press Scene2Manager ClickDver", "wait 2");
		Assert.True(scene.windowDver.isShow);

		Give("P_B2Statija___");
		// Wings first, then the statue. After that the door window closes and an Angel clone
		// appears, which must be gone three waits later.
		Run("drag P_B2Wings___ back", "wait 2", "drag P_B2Statija___ back", "wait 2");
		Assert.False(scene.windowDver.isShow);
		Assert.NotNull(Player.Find("Angel(Clone)"));
		Run("wait 3");
		Assert.Null(Player.Find("Angel(Clone)"));
		Assert.True(scene.bixodIzDveriCollider.activeSelf);

		Run("press Scene2Manager ClickEnterTheDoor", "wait 2");
		Assert.Equal("ww3", Application.loadedLevelName);
		// Reopening ww2 must keep the exit collider that the door opened.
		Start("ww2");
		Run("wait 2");
		Assert.True(Find<Scene2Manager>("Scene2Manager").bixodIzDveriCollider.activeSelf);
		Run("press Scene2Manager ClickMiniGame", "wait 2");
		AssertLevelAsked("MG1");
	}

	// ww3
	[Fact]
	public void Ww3TheCannonTakesPowderThenTheBallAndTheMatchBurnsTheStatue()
	{
		SavedGame("3", null);
		Start("ww3");
		Scene3Manager scene = Find<Scene3Manager>("Scene3Manager");
		// All three items are given before the cannon window opens, so any of them can be tried
		// there.
		Give("P_B3MeshochekSporohom");
		Give("P_B3Yadro");
		Give("P_B27Spichki");
		// Matches dropped on the powder target are refused and stay in the inventory.
		Run("wait 1", "press Scene3Manager ClickPushka", "wait 2", "drag P_B27Spichki poroxDragHandler", "wait 1");
		Assert.True(InInventory("P_B27Spichki"));
		// Powder goes on poroxDragHandler before the ball goes on yadroDragHandler. Then the
		// window closes and the match target appears.
		Run("drag P_B3MeshochekSporohom poroxDragHandler", "wait 2", "drag P_B3Yadro yadroDragHandler", "wait 3");
		Assert.False(scene.windowPushka.isShow);
		Assert.True(scene.spichkaDragHandler.activeSelf);

		// Lighting the match on the cannon plays the demon's death video and shows the destroyed
		// statue.
		Run("drag P_B27Spichki spichkaDragHandler", "wait 2");
		Assert.Contains("VideoPlayer: demon_gordinja_death.mp4", log.ToString());
		Assert.True(scene.statuyaRazrushena.activeSelf);
		Run("wait 1", "press Scene3Manager ClickPloshad", "wait 2");
		Assert.Equal("ww3_1", Application.loadedLevelName);

		// The destroyed statue is saved, and the cannon can no longer be clicked.
		Start("ww3");
		Run("wait 2");
		scene = Find<Scene3Manager>("Scene3Manager");
		Assert.True(scene.statuyaRazrushena.activeSelf);
		Assert.False(scene.pushkaCollider.activeSelf);
		Run("press Scene3Manager ClickBackButton", "wait 2");
		Assert.Equal("ww2", Application.loadedLevelName);
	}

	// ww3_1
	[Fact]
	public void Ww3_1TheSlingshotDownsTheCrowAndTheLivingWingsKillTheDemon()
	{
		SavedGame("3_1", null);
		Start("ww3_1");
		Scene3_1Manager scene = Find<Scene3_1Manager>("Scene3_1Manager");
		Give("P_B3-1Rogatka");
		Give("P_B01Plakat");
		// The poster is refused on the crow target. The slingshot is accepted, and the eight-wait
		// pause lets the crow's sequence end before the planet shows.
		Run("drag P_B01Plakat voronaKruchnieNaDereveCollider", "wait 1", "drag P_B3-1Rogatka voronaKruchnieNaDereveCollider", "wait 8");
		Assert.True(InInventory("P_B01Plakat"));
		Assert.False(scene.voronaKruchenie.activeSelf);
		Assert.True(scene.planeta.activeSelf);
		Run("press Scene3_1Manager ClickList", "wait 2", "press windowList ClickPlaneta", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B2Planeta"));
		Run("press Scene3_1Manager ClickBackground", "wait 2", "press Scene3_1Manager ClickGoToBuild", "wait 2");
		Assert.Equal("ww4", Application.loadedLevelName);

		// The demon flag for this scene is set in GSManager before reopening, so the demon part
		// can be reached without playing ww36.
		GSManager.Instance.SetScene36DemonVScene3_1();
		Start("ww3_1");
		Run("wait 2");
		scene = Find<Scene3_1Manager>("Scene3_1Manager");
		Assert.False(scene.voronaKruchenieNaDereve.activeSelf);
		Give("P_B3-1KrylyaJivie");
		// The living wings given to the demon start GH_rolik_02, hide the demon and offer
		// P_B6Runa13.
		Run("drag P_B3-1KrylyaJivie demonKrilyaDragHandler", "wait 2", TakeOffered, "wait 2");
		Assert.Contains("VideoPlayer: GH_rolik_02.mp4", log.ToString());
		Assert.False(scene.demon.activeSelf);
		Assert.True(InInventory("P_B6Runa13"));
	}

	// ww4
	[Fact]
	public void Ww4TheCrowbarFreesTheDoorAndTheSawOpensTheCellar()
	{
		SavedGame("4", null);
		Start("ww4");
		Scene4Manager scene = Find<Scene4Manager>("Scene4Manager");
		Give("P_B4Lom");
		// The twelve-wait pause covers the crowbar's work on the door boards before doska5 is
		// checked.
		Run("press Scene4Manager ClickDver", "wait 2", "drag P_B4Lom back", "wait 12");
		Assert.False(scene.windowDver.doska5.gameObject.activeSelf);
		Run("press windowDver ClickNajovka", "wait 1", TakeOffered, "wait 3");
		Assert.True(InInventory("P_B4Pila"));
		Assert.False(scene.windowDver.isShow);
		Assert.True(scene.vxodCherzDverCollider.activeSelf);

		// The saw opens the cellar grille. A second press on the cellar then loads ww9 instead of
		// the window.
		Run("press Scene4Manager ClickPodval", "wait 2", "drag P_B4Pila back", "wait 4");
		Assert.False(scene.windowPodval.isShow);
		Assert.True(scene.podvalReshetkaSpilenaya.activeSelf);
		Run("press Scene4Manager ClickPodval", "wait 2");
		Assert.Equal("ww9", Application.loadedLevelName);

		// On reopening, the sawn grille and the removed boards must be saved.
		Start("ww4");
		Run("wait 2");
		scene = Find<Scene4Manager>("Scene4Manager");
		Assert.True(scene.podvalReshetkaSpilenaya.activeSelf);
		Assert.False(scene.doski.activeSelf);
		Run("press Scene4Manager ClickVinetka", "wait 2");
		Assert.Equal("ww4_1", Application.loadedLevelName);
	}

	// ww4_1
	[Fact]
	public void Ww4_1TheOrbIsTakenOnceAndTheBackButtonLeadsToWw4()
	{
		// The orb scene is opened with scene id "4" saved and no state.
		SavedGame("4", null);
		Start("ww4_1");
		Run("wait 2", "press Scene4_1Manager ClickDerjava", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B5-1ChastStat3"));
		Assert.False(Find<Scene4_1Manager>("Scene4_1Manager").derjava.activeSelf);
		Run("press Scene4_1Manager ClickBackButton", "wait 2");
		Assert.Equal("ww4", Application.loadedLevelName);

		// The orb stays gone when ww4_1 is opened again.
		Start("ww4_1");
		Run("wait 2");
		Assert.False(Find<Scene4_1Manager>("Scene4_1Manager").derjava.activeSelf);
	}

	// ww5
	[Fact]
	public void Ww5TheNoteComesAfterItsVideoAndHoldsTheFishingRod()
	{
		// The flag is saved under scene id 6_1. With it, ww5 is expected to play feedback_04 and
		// show the note.
		SavedGame("6_1", new StateList { { "isRuna3InPresent", true } });
		Start("ww5");
		Run("wait 2");
		Assert.Contains("VideoPlayer: feedback_04.mp4", log.ToString());
		Scene5Manager scene = Find<Scene5Manager>("Scene5Manager");
		Assert.True(scene.zapiska.activeSelf);
		// The note window needs a second click on the note itself before the paper sheet shows.
		Run("press Scene5Manager ClickOnZapiska", "wait 2", "press windowZapiska ClickZapiska", "wait 2");
		Assert.True(scene.windowZapiska.bumaga.listok.activeSelf);
		Run("press windowZapiska ClickUdochka", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B7Udochka"));
		Run("press Scene5Manager ClickBackground", "wait 2");
		Assert.False(scene.windowZapiska.isShow);

		Run("press Scene5Manager ClickHOG", "wait 2");
		AssertLevelAsked("HOG5");
		// The second opening checks two things: the fishing rod is gone from the note, and the
		// feedback video appears only once in the log.
		Start("ww5");
		Run("wait 2", "press Scene5Manager ClickOnZapiska", "wait 2");
		Assert.False(Find<Scene5Manager>("Scene5Manager").windowZapiska.udochka.activeSelf);
		// Exactly one match of feedback_04 must be in the log at this point.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "feedback_04"));
	}

	// ww5_1
	[Fact]
	public void Ww5_1TheFourPartsOfTheStatueOpenTheGateToWw6()
	{
		SavedGame("5_1", null);
		Start("ww5_1");
		// Three statue parts and the poster are given. The fourth part is given later, after the
		// reopening.
		foreach (string part in new[] { "P_B5-1ChastStat1", "P_B5-1ChastStat2", "P_B5-1ChastStat3", "P_B01Plakat" }) Give(part);
		Run("wait 1", "drag P_B01Plakat karonaHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// Each part has its own target: part 1 on karonaHandler, part 2 on mechHandler, part 3 on
		// derjavaHandler.
		Run("drag P_B5-1ChastStat1 karonaHandler", "wait 1", "drag P_B5-1ChastStat2 mechHandler", "wait 1", "drag P_B5-1ChastStat3 derjavaHandler", "wait 1");
		Assert.False(InInventory("P_B5-1ChastStat3"));
		// After reopening, the placed orb part must show from saved state.
		Start("ww5_1");
		Run("wait 2");
		Assert.True(Find<Scene5_1Manager>("Scene5_1Manager").derjava.activeSelf);

		Give("P_B5-1ChastStat4");
		// The last part on the necklace target ends ww5_1. After eight waits the game is back in
		// ww5 with its door collider on.
		Run("drag P_B5-1ChastStat4 ojerelieHandler", "wait 8");
		Assert.Equal("ww5", Application.loadedLevelName);
		Assert.True(Find<Scene5Manager>("Scene5Manager").vxodCollider.activeSelf);
		Run("press Scene5Manager ClickVoitiCherezDver", "wait 2");
		Assert.Equal("ww6", Application.loadedLevelName);
	}

	// ww5_2
	[Fact]
	public void Ww5_2TheCrownIsTakenOnceAndTheBackButtonLeadsToWw5()
	{
		// Scene id "5" is saved with no state, and then the sub-scene ww5_2 is opened.
		SavedGame("5", null);
		Start("ww5_2");
		Run("wait 2", "press Scene5_2Manager ClickKarona", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B5-1ChastStat1"));
		Run("press Scene5_2Manager ClickBackButton", "wait 2");
		// Taking the crown in ww5_2 also hides the crown in ww5.
		Assert.Equal("ww5", Application.loadedLevelName);
		Assert.False(Find<Scene5Manager>("Scene5Manager").karona.activeSelf);

		Start("ww5_2");
		Run("wait 2");
		Assert.False(Find<Scene5_2Manager>("Scene5_2Manager").karona.activeSelf);
	}

	// ww6
	[Fact]
	public void Ww6LightsItsCandlesOnceAndGivesTheRuneOfTheBook()
	{
		SavedGame("6", null);
		Start("ww6");
		Run("wait 2");
		Scene6Manager scene = Find<Scene6Manager>("Scene6Manager");
		// On the first opening every candle in svechiAnimate must be lit. Assert.All fails if any
		// svecha is inactive.
		Assert.All(scene.svechiAnimate.svechi, candle => Assert.True(candle.svecha.activeSelf));
		Run("press Scene6Manager ClickKnigaWindow", "wait 2", "press windowKniga ClickRuna", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B6Runa1"));
		Run("press Scene6Manager ClickBackground", "wait 2");
		Assert.False(scene.windowKniga.isShow);

		// Reopening shows the rune is gone and the black-screen and candles intro is marked as
		// shown.
		Start("ww6");
		Run("wait 2");
		scene = Find<Scene6Manager>("Scene6Manager");
		Assert.False(scene.isRunaPresent);
		Assert.True(scene.isShowedBlackScreenAndSvechi);
		// The place for the rune leads to ww6_1.
		Run("press Scene6Manager ClickMestoDliyaRuna", "wait 2");
		Assert.Equal("ww6_1", Application.loadedLevelName);
	}

	// ww6_1
	[Fact]
	public void Ww6_1ARunePutInTheWallShowsItsThingInWw6AfterTheVideo()
	{
		// The intro flag is saved under "6", so returning to ww6 does not replay the candles
		// intro.
		SavedGame("6", new StateList { { "isShowedBlackScreenAndSvechi", true } });
		Start("ww6_1");
		Give("P_B6Runa1");
		Give("P_B01Plakat");
		Run("drag P_B01Plakat runaDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// P_B6Runa1 fills slot 3 of runaInNaMeste. The same index is checked in ww6's
		// objectsOnRunaIn below.
		Run("drag P_B6Runa1 runaDragHandler", "wait 3");
		Assert.True(Find<Scene6_1Manager>("Scene6_1Manager").runaInNaMeste[3].activeSelf);
		// Three more waits bring the game back to ww6 with feedback_03. Five more waits later the
		// rune's object shows.
		Run("wait 3");
		Assert.Equal("ww6", Application.loadedLevelName);
		Assert.Contains("VideoPlayer: feedback_03.mp4", log.ToString());
		Run("wait 5");
		Assert.True(Find<Scene6Manager>("Scene6Manager").objectsOnRunaIn[3].activeSelf);

		Start("ww6_1");
		Run("wait 2");
		Assert.True(Find<Scene6_1Manager>("Scene6_1Manager").runaInNaMeste[3].activeSelf);
	}

	// ww7
	[Fact]
	public void Ww7TheRodFishesTheSlingshotTheShieldTurnsTheBridgeAndTheNippersCutTheMedallion()
	{
		SavedGame("7", null);
		Start("ww7");
		Scene7Manager scene = Find<Scene7Manager>("Scene7Manager");
		// All four tools and the poster are given up front.
		foreach (string item in new[] { "P_B7Udochka", "P_B7Shit", "P_B7Kusachka", "P_B01Plakat" }) Give(item);
		Run("wait 1", "drag P_B01Plakat rogatkaNaMosteHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// The rod fishes up the slingshot from the bridge. A separate press on VziyatRogatkaIzPola
		// offers it.
		Run("drag P_B7Udochka rogatkaNaMosteHandler", "wait 3", "press Scene7Manager VziyatRogatkaIzPola", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B3-1Rogatka"));

		Run("drag P_B7Shit shitDragHandler", "wait 2");
		// Six shield presses, each followed by a wait. The check then reads most[6], the index
		// equal to the number of presses, and the goTo16_2 exit.
		for (int turn = 0; turn < 6; turn++) Run("press Scene7Manager ClickShit", "wait 2");
		Assert.True(scene.most[6].activeSelf);
		Assert.True(scene.goTo16_2.activeSelf);

		// The nippers on the pendant target offer the medallion, and the window closes after it is
		// taken.
		Run("press Scene7Manager ClickKulonWindow", "wait 2", "drag P_B7Kusachka kulonDragHandler", "wait 4", TakeOffered, "wait 3");
		Assert.True(InInventory("P_B13Medalyon"));
		Assert.False(scene.windowKulon.isShow);
		// The back button from ww7 loads ww4.
		Run("press Scene7Manager ClickBackButton", "wait 2");
		Assert.Equal("ww4", Application.loadedLevelName);

		Start("ww7");
		Run("wait 2");
		scene = Find<Scene7Manager>("Scene7Manager");
		// On reopening the pendant is gone and the goTo16_2 exit stays open.
		Assert.False(scene.kulon.activeSelf);
		Assert.True(scene.goTo16_2.activeSelf);
		Run("press Scene7Manager GoTo16_2", "wait 2");
		AssertLevelAsked("ww16_2");
	}

	// ww8
	[Fact]
	public void Ww8TheSafeIsAMiniGameUntilItIsSolvedThenItOpensOnTheRune()
	{
		SavedGame("8", null);
		Start("ww8");
		// The crowbar is taken straight from the scene. The flask needs its window and a second
		// click inside it.
		Run("wait 2", "press Scene8Manager ClickLom", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B4Lom"));
		Run("press Scene8Manager ClickKolbaWindow", "wait 2", "press windowKolba ClickKolba", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B21Kolba"));
		// While minigame 14 is unsolved, the safe asks for level MG14 instead of opening a window.
		Run("press Scene8Manager ClickBackground", "wait 2", "press Scene8Manager ClickSeifWindow", "wait 2");
		AssertLevelAsked("MG14");

		// Start with no level runs before the minigame state is written. Only then is ww8 opened
		// to read it.
		Start();
		GSManager.Instance.SetMGState(14, new StateList { { "isMGDone", true } });
		Start("ww8");
		// With minigame 14 done, the safe door shows open and the crowbar is gone.
		Run("wait 4");
		Scene8Manager scene = Find<Scene8Manager>("Scene8Manager");
		Assert.True(scene.dverOtkrit.gameObject.activeSelf);
		Assert.False(scene.lom.activeSelf);
		// Now the safe opens its window, which offers P_B6Runa2.
		Run("press Scene8Manager ClickSeifWindow", "wait 2", "press windowSeif ClickRuna", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B6Runa2"));
		Run("press Scene8Manager ClickBackButton", "wait 2");
		Assert.Equal("ww1", Application.loadedLevelName);
	}

	// ww9
	[Fact]
	public void Ww9TheGeneratorIsAMiniGameThenRunsOnPetrolAndTheLeversLightTheHouse()
	{
		SavedGame("9", null);
		Start("ww9");
		// Before minigame 2 is done, the generator asks for level MG2.
		Run("wait 2", "press Scene9Manager ClickSobratMG", "wait 2");
		AssertLevelAsked("MG2");

		// GSManager marks minigame 2 as done before ww9 is reopened.
		GSManager.Instance.SetMG2ForScene9Done();
		Start("ww9");
		Scene9Manager scene = Find<Scene9Manager>("Scene9Manager");
		foreach (string item in new[] { "P_B9Leika", "P_B9Kanestra", "P_B9Richag2", "P_B01Plakat" }) Give(item);
		// The poster is refused on the watering can target.
		Run("wait 2", "drag P_B01Plakat leikaDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// Watering can, then petrol can, then the start button, then lever 1. Only after all four
		// is gree1Light expected.
		Run("drag P_B9Leika leikaDragHandler", "wait 2", "drag P_B9Kanestra kanistaDragHandler", "wait 2",
			"press Scene9Manager ClickGeneratorStartButton", "wait 2", "press Scene9Manager ClickRichag1", "wait 2");
		Assert.True(scene.gree1Light.activeSelf);
		// The second lever item must be placed on richagDragHandler before ClickRichag2 lights
		// gree2Light.
		Run("drag P_B9Richag2 richagDragHandler", "wait 1", "press Scene9Manager ClickRichag2", "wait 1");
		Assert.True(scene.gree2Light.activeSelf);
		Run("press Scene9Manager ClickBackButton", "wait 2");
		Assert.Equal("ww4", Application.loadedLevelName);
		// The lit lever also shows light in ww4's first-floor windows.
		Assert.True(Find<Scene4Manager>("Scene4Manager").svetEtaja1Okna.activeSelf);

		Start("ww9");
		Run("wait 2");
		scene = Find<Scene9Manager>("Scene9Manager");
		// On reopening the generator is running and lever 2 stays down.
		Assert.True(scene.tapGeneratorWorks.activeSelf);
		Assert.True(scene.richag2Vniz.activeSelf);
	}

	// the items of ww6's runes and of the hidden-object cases
	[Fact]
	public void Ww6TheThingOfTheRuneSetInTheWallGivesItsItem()
	{
		SavedGame("6", new StateList { { "isShowedBlackScreenAndSvechi", true } });
		Start("ww6_1");
		Give("P_B6Runa1");
		// The eleven waits equal the 3 + 3 + 5 waits of the ww6_1 test: back in ww6, after the
		// video, with object 3 shown. Clicking objectsOnRunaIn3 then offers P_B9Kanestra.
		Run("drag P_B6Runa1 runaDragHandler", "wait 11", "click objectsOnRunaIn3", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B9Kanestra"));
		// The clicked object must be hidden once its item is taken.
		Assert.False(Find<Scene6Manager>("Scene6Manager").objectsOnRunaIn[3].activeSelf);
	}

	/// <summary>
	/// Follows one item across three scenes: the planet from ww3_1, the watering can from HOG1, and
	/// its use in ww9.
	/// </summary>
	[Fact]
	public void Ww3_1sPlanetActivatesTheHiddenObjectCaseWhoseWateringCanWw9Takes()
	{
		SavedGame("3_1", null);
		Start("ww3_1");
		Give("P_B3-1Rogatka");
		// No poster is tried here. Only the slingshot is used before the planet is taken.
		Run("drag P_B3-1Rogatka voronaKruchnieNaDereveCollider", "wait 8", "press Scene3_1Manager ClickList", "wait 2",
			"press windowList ClickPlaneta", "wait 1", TakeOffered, "wait 2");
		Start("HOG1");
		// In HOG1 the porovoz collider is dragged onto its target before the case objects are
		// clicked.
		Run("wait 2", "drag porovozCollider porovozikDragHandler", "wait 5");
		// Clicks hog1_case1_0 to hog1_case1_14, fifteen objects. The wait of 18 then lets the case
		// finish and offer the watering can.
		for (int j = 0; j < 15; j++) Run("click hog1_case1_" + j);
		Run("wait 18", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B9Leika"));

		// Minigame 2 must be marked done, or ww9 asks for MG2 instead of taking the can.
		GSManager.Instance.SetMG2ForScene9Done();
		Start("ww9");
		Run("wait 2", "drag P_B9Leika leikaDragHandler", "wait 2");
		Assert.False(InInventory("P_B9Leika"));
	}
}
