/*
 * Drives the exploration levels ww21 to ww35 through GameTest's scripted steps. Each test builds a
 * saved player holding the given items, starts a level, runs press, drag and wait steps, then
 * checks window flags, which objects are active, the inventory, the video log and the loaded
 * level. Most tests first drop an unneeded item on a drop target and assert it is still held, then
 * use the right items in the order the level needs. Starting the same level again afterwards
 * checks that what was done was saved and restored. Mini-game results are written straight into
 * GSManager's state rather than played.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The exploration scenes ww21-ww35: each opens from a saved game, its windows, items, drop targets and exits.</summary>
public class ScenesWw21To35Tests : GameTest
{

	/// <summary>A player whose saved game holds the items, written through GSManager as the game writes it.</summary>
	static void SavedGame(params string[] items)
	{
		// Setting the private static _instance field to null by reflection drops whatever object
		// an earlier test left there, so the Instance calls below don't reuse it.
		typeof(GSManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// The player is added and made current before anything is saved, so the items written next
		// belong to Bob.
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		// With no arguments the saved inventory is empty, as in the ww23 and ww35 demon tests.
		SaveInventoryAndClusters(items);
	}

	/// <summary>
	/// Called right after a click or drop that offers an item; the InInventory checks that follow
	/// depend on this move and its three-second wait.
	/// </summary>
	static void Take()
	{
		// Moves the offered item into an inventory cell, then gives the animation time to finish.
		Run("wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 3");
	}

	/// <summary>The exit asked for the level: it loaded, or (not in the build yet) the log says it was refused.</summary>
	void AssertGoesTo(string level)
	{
		// Exits that report their level this way go through here; exits whose level is in the
		// build are checked against Application.loadedLevelName instead.
		AssertLevelAsked(level);
	}

	[Fact]
	public void Ww21TheFlaskFilledWithAcidIsTakenAndStaysTaken()
	{
		// The poster is the wrong item, used to show that a drop target refuses it.
		SavedGame("P_B21Kolba", "P_B01Plakat");
		Start("ww21");
		Scene21Manager scene = Find<Scene21Manager>("Scene21Manager");
		Run("wait 2", "press Scene21Manager ClickKolbaWindow", "wait 2");
		Assert.True(scene.windowKolba.isShow);

		// A refused drop leaves the item in the inventory.
		Run("drag P_B01Plakat flakonDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// The flask has to be on the holder before the valve is pressed to fill it with acid.
		Run("drag P_B21Kolba flakonDragHandler", "wait 3", "press windowKolba ClickVintil", "wait 1");
		Take();
		Assert.True(InInventory("P_B19Kislota"));
		// The empty flask is used up and the window closes once the acid is taken.
		Assert.False(InInventory("P_B21Kolba"));
		Assert.False(scene.windowKolba.isShow);

		Run("press Scene21Manager ClickBackButton", "wait 2");
		AssertGoesTo("ww18");
		// Loading the level again shows whether the taken flask was saved: its window collider
		// stays off.
		Start("ww21");
		Run("wait 1");
		Assert.False(Find<Scene21Manager>("Scene21Manager").kolbaWindowCollider.activeSelf);
	}

	[Fact]
	public void Ww22TheMirrorDrivesTheDemonOutAfterItsVideoAndTheLeverIsTaken()
	{
		SavedGame("P_B22Zerkalo", "P_B01Plakat");
		Start("ww22");
		Scene22Manager scene = Find<Scene22Manager>("Scene22Manager");
		// The wait gives the opening video time to be logged.
		Run("wait 3");
		Assert.Contains("VideoPlayer: demon_gnev_start.mp4", log.ToString());
		Assert.True(scene.demon.activeSelf);

		Run("drag P_B01Plakat zerkaloDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// The mirror plays the death video and removes the demon.
		Run("drag P_B22Zerkalo zerkaloDragHandler", "wait 3");
		Assert.Contains("VideoPlayer: demons_gnev_death.mp4", log.ToString());
		Assert.False(scene.demon.activeSelf);
		Run("press Scene22Manager ClickRichag");
		Take();
		Assert.True(InInventory("P_B19Richag"));

		Run("press Scene22Manager ClickBackButton", "wait 2");
		AssertGoesTo("ww19");
		Start("ww22");
		Run("wait 2");
		scene = Find<Scene22Manager>("Scene22Manager");
		Assert.False(scene.demon.activeSelf);
		Assert.False(scene.richag.activeSelf);
		// Exactly one start-video line in the log means the reload did not play it again.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "demon_gnev_start"));
	}

	[Fact]
	public void Ww23ItsNoteOpensAndClosesAndItsWaysLeadToWw25AndWw26()
	{
		// No items are needed; only the note window and the exits are checked.
		SavedGame();
		Start("ww23");
		Scene23Manager scene = Find<Scene23Manager>("Scene23Manager");
		Run("wait 2", "press Scene23Manager ClickListokWindow", "wait 2");
		Assert.True(scene.windowListok.isShow);
		// Clicking the background closes an open window.
		Run("press Scene23Manager ClickBackground", "wait 2");
		Assert.False(scene.windowListok.isShow);

		// Each exit leaves the level, so ww23 is started again before the next exit is tried.
		Run("press Scene23Manager ClickGoTo25", "wait 2");
		Assert.Equal("ww25", Application.loadedLevelName);
		Start("ww23");
		Run("wait 2", "press Scene23Manager ClickGoTo26", "wait 2");
		Assert.Equal("ww26", Application.loadedLevelName);
		Start("ww23");
		Run("wait 2", "press Scene23Manager ClickBackButton", "wait 2");
		AssertGoesTo("ww10");
	}

	[Fact]
	public void Ww24TheKeyOpensTheCupboardAndTheTapeOnTheRecorderEndsTheDemon()
	{
		SavedGame("P_B24Kluch", "P_B24Videomagnitofon", "P_B24Videozapis", "P_B01Plakat");
		Start("ww24");
		Scene24Manager scene = Find<Scene24Manager>("Scene24Manager");
		// The key target lies inside the cupboard window, which must be opened first.
		Run("wait 3", "press Scene24Manager ClickTumbaWindow", "wait 2", "drag P_B01Plakat kluchDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		Run("drag P_B24Kluch kluchDragHandler", "wait 2", "press windowTumba ClickKaseta");
		Take();
		// The cassette keeps its item name as spelled, P_B27Videokfsseta.
		Assert.True(InInventory("P_B27Videokfsseta"));
		Assert.False(scene.windowTumba.isShow);

		// The recorder must be placed before the tape target takes the tape.
		Run("press Scene24Manager ClickMagnitafonWindow", "wait 2", "drag P_B24Videomagnitofon magnitafonDragHandler", "wait 2");
		Run("drag P_B24Videozapis kasetaDragHandler", "wait 5");
		Assert.Contains("VideoPlayer: demon_leni_death.mp4", log.ToString());
		Assert.False(scene.demon.activeSelf);

		Run("press Scene24Manager ClickBackButton", "wait 2");
		Assert.Equal("ww26", Application.loadedLevelName);
		Start("ww24");
		Run("wait 2");
		scene = Find<Scene24Manager>("Scene24Manager");
		Assert.False(scene.demon.activeSelf);
		// After the reload the cupboard shows open and its collider is off, so it can't be opened
		// twice.
		Assert.True(scene.tumbaOpen.activeSelf);
		Assert.False(scene.tumbaCollider.activeSelf);
	}

	[Fact]
	public void Ww25TheBeltMakesTheLeverLowerTheBridgeToWw31()
	{
		SavedGame("P_B25Remen", "P_B01Plakat");
		Start("ww25");
		Scene25Manager scene = Find<Scene25Manager>("Scene25Manager");
		// Pulling the lever without the belt leaves the way to ww31 closed.
		Run("wait 2", "press Scene25Manager ClickRichag", "wait 1");
		Assert.False(scene.goto31Collider.activeSelf);
		Run("drag P_B01Plakat remenDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// With the belt fitted the same lever lowers the bridge and uses up the belt.
		Run("drag P_B25Remen remenDragHandler", "wait 2", "press Scene25Manager ClickRichag", "wait 2");
		Assert.False(InInventory("P_B25Remen"));
		Assert.True(scene.goto31Collider.activeSelf);

		Run("press Scene25Manager ClickGoTo31", "wait 2");
		Assert.Equal("ww31", Application.loadedLevelName);
		Start("ww25");
		Run("wait 2");
		// The lowered bridge is restored when the level loads again.
		Assert.True(Find<Scene25Manager>("Scene25Manager").mostOtkriti.gameObject.activeSelf);
	}

	[Fact]
	public void Ww26TheHoseIsCutFromTheExtinguisherAndTheKeyOpensTheWayToWw24()
	{
		SavedGame("P_B26Molotochek", "P_B26Noj", "P_B26Kluch");
		Start("ww26");
		Scene26Manager scene = Find<Scene26Manager>("Scene26Manager");
		// The key is refused by the hammer target.
		Run("wait 2", "press Scene26Manager ClickOgnetushitelWindow", "wait 2", "drag P_B26Kluch molotokDragHandler", "wait 1");
		Assert.True(InInventory("P_B26Kluch"));
		// The knife target doesn't exist yet, so the hammer has to come before the knife.
		Assert.Null(Player.Find("nojDragHandler"));
		Run("drag P_B26Molotochek molotokDragHandler", "wait 2", "drag P_B26Noj nojDragHandler", "wait 2", "press windowOgnetushitel ClickShlang");
		Take();
		Assert.True(InInventory("P_B24Shlang"));
		Assert.False(scene.windowOgnetushitel.isShow);

		// The key on the door window opens the right-hand door.
		Run("press Scene26Manager ClickDverWindow", "wait 2", "drag P_B26Kluch kluchDragHandler", "wait 3");
		Assert.True(scene.praviDverOtkrito.activeSelf);
		Start("ww26");
		Run("wait 2");
		// On reload the extinguisher is already used, and the door window now leads to ww24.
		Assert.False(Find<Scene26Manager>("Scene26Manager").ognetushitelCollider.activeSelf);
		Run("press Scene26Manager ClickDverWindow", "wait 4");
		Assert.Equal("ww24", Application.loadedLevelName);
	}

	[Fact]
	public void Ww27TheCameraWithCrystalAndLitCandlesCharmsTheTape()
	{
		SavedGame("P_B27Videokfsseta", "P_B27Obiektiv", "P_B27HrustalniyShar", "P_B27SvechiMaslyanie", "P_B27OlivMaslo", "P_B27Spichki");
		Start("ww27");
		Scene27Manager scene = Find<Scene27Manager>("Scene27Manager");
		Run("wait 2", "press Scene27Manager ClickKnigaWindow", "wait 2");
		Assert.True(scene.windowKniga.isShow);
		// The key lies in the book window and is taken from there.
		Run("press windowKniga ClickKluch");
		Take();
		Assert.True(InInventory("P_B26Kluch"));
		Run("press Scene27Manager ClickBackground", "wait 2");
		Assert.False(scene.windowKniga.isShow);

		// Matches dropped on the cassette spot are refused and kept.
		Run("drag P_B27Spichki kasetObektivDragHandler", "wait 1");
		Assert.True(InInventory("P_B27Spichki"));
		// Clicking the spot with only the cassette placed shows the hint that asks for the lens.
		Run("drag P_B27Videokfsseta kasetObektivDragHandler", "wait 2", "press Scene27Manager ClickKasetObektivMesta");
		Assert.Equal("scene27_obektiv", scene.hint._text.text);
		// Lens, crystal ball, candles, oil and then matches, each on its own target; the long
		// final wait covers the charm.
		Run("wait 2", "drag P_B27Obiektiv kasetObektivDragHandler", "wait 2",
			"drag P_B27HrustalniyShar sharDragHandler", "wait 2", "drag P_B27SvechiMaslyanie svechiDragHandler", "wait 2",
			"drag P_B27OlivMaslo masloDragHandler", "wait 2", "drag P_B27Spichki ogonDraghandler", "wait 6");
		Take();
		Assert.True(InInventory("P_B24Videozapis"));
		// The matches stay in the inventory after lighting the candles, ready for ww35.
		Assert.True(InInventory("P_B27Spichki"));

		Start("ww27");
		Run("wait 2");
		scene = Find<Scene27Manager>("Scene27Manager");
		// Key, cassette holder and flames all stay gone after reloading.
		Assert.False(scene.kluch.activeSelf);
		Assert.False(scene.kasetnica.activeSelf);
		Assert.False(scene.ogni.activeSelf);
		Run("press Scene27Manager ClickBackButton", "wait 2");
		Assert.Equal("ww26", Application.loadedLevelName);
	}

	[Fact]
	public void Ww28TheHarpGivenToTheAngelOpensItsDoorAndFreesTheCandles()
	{
		SavedGame("P_B28Arfa", "P_B01Plakat");
		Start("ww28");
		Scene28Manager scene = Find<Scene28Manager>("Scene28Manager");
		// The cup is taken from the scene before the angel window is opened.
		Run("wait 2", "press Scene28Manager ClickChasha");
		Take();
		Assert.True(InInventory("P_B34Chasha"));
		Run("press Scene28Manager ClickAngelWindow", "wait 2", "drag P_B01Plakat arfaDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// The harp given to the angel opens the door and frees the candles in the window.
		Run("drag P_B28Arfa arfaDragHandler", "wait 3");
		Assert.True(scene.otkritiDver.activeSelf);
		Run("press windowAngel ClickSvecha");
		Take();
		Assert.True(InInventory("P_B35Svechi"));
		Assert.False(scene.windowAngel.isShow);

		Run("press Scene28Manager ClickGoTo29", "wait 2");
		Assert.Equal("ww29", Application.loadedLevelName);
		Start("ww28");
		Run("wait 2");
		scene = Find<Scene28Manager>("Scene28Manager");
		// After the reload the harp is shown in place while the cup and candles stay gone.
		Assert.False(scene.chasha.activeSelf);
		Assert.True(scene.arfa.activeSelf);
		Assert.False(scene.svechi.activeSelf);
	}

	[Fact]
	public void Ww29TheAxeTheCrossbowAndTheTowerKeyOpenTheGrilleToWw30()
	{
		SavedGame("P_B29Topor", "P_B29Arbalet", "P_B01Plakat");
		Start("ww29");
		Scene29Manager scene = Find<Scene29Manager>("Scene29Manager");
		// The poster is refused by the axe target; the axe then drops the boards to the floor.
		Run("wait 2", "drag P_B01Plakat toporDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		Run("drag P_B29Topor toporDragHandler", "wait 2");
		Assert.True(scene.doskiNaPoly.gameObject.activeSelf);

		// The crossbow on the table frees the tower key, which is taken before it goes on the
		// lock.
		Run("press Scene29Manager ClickStolWindow", "wait 2", "drag P_B29Arbalet arbaletDragHandler", "wait 2", "press windowStol ClickKeyNaStole");
		Take();
		// The long wait covers the grille opening.
		Run("drag P_B29KluchOtBashni kluchNaZamkeDragHandler", "wait 8");
		Assert.False(InInventory("P_B29KluchOtBashni"));
		Assert.False(scene.windowStol.isShow);
		Start("ww29");
		Run("wait 2");
		// The open grille is restored on reload, and clicking the table window then leads to ww30.
		Assert.True(Find<Scene29Manager>("Scene29Manager").reshotkaOpen.gameObject.activeSelf);

		Run("press Scene29Manager ClickStolWindow", "wait 2");
		Assert.Equal("ww30", Application.loadedLevelName);
		// ww28 also shows the grille open, so the change is saved beyond ww29.
		Start("ww28");
		Run("wait 2");
		Assert.True(Find<Scene28Manager>("Scene28Manager").reshotkaOtkrito.activeSelf);
	}

	[Fact]
	public void Ww30TheAngelShowsOnceAndTheFuseLightsTheLiftToWw37()
	{
		SavedGame("P_B30Predohranitel", "P_B01Plakat");
		Start("ww30");
		Scene30Manager scene = Find<Scene30Manager>("Scene30Manager");
		// At half a second the angel is still on screen; it is gone after the first window opens.
		Run("wait 0.5");
		Assert.NotNull(Player.Find("Angel"));
		Run("wait 2", "press Scene30Manager ClickListokWindow", "wait 2");
		Assert.Null(Player.Find("Angel"));
		Assert.True(scene.windowListok.isShow);
		Run("press Scene30Manager ClickBackground", "wait 2", "press Scene30Manager ClickLiftWindow", "wait 2");
		Run("drag P_B01Plakat predohranitelDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		Run("drag P_B30Predohranitel predohranitelDragHandler", "wait 3");
		// The fuse closes the lift window and lights the lift.
		Assert.False(scene.windowLift.isShow);
		Assert.True(scene.liftOsveshen.activeSelf);

		Run("press Scene30Manager ClickGoTo37", "wait 2");
		AssertGoesTo("ww37");
		// On a second visit the angel is absent even at half a second, and the way to ww37 stays
		// open.
		Start("ww30");
		Run("wait 0.5");
		Assert.Null(Player.Find("Angel"));
		Assert.True(Find<Scene30Manager>("Scene30Manager").goTo37Collider.activeSelf);
		Run("wait 1", "press Scene30Manager ClickBackButton", "wait 2");
		Assert.Equal("ww29", Application.loadedLevelName);
	}

	[Fact]
	public void Ww31TheStepladderLeadsUpToWw36AndTheCurtainShowsTheHiddenObjects()
	{
		SavedGame("P_B31Stremyanka", "P_B01Plakat");
		Start("ww31");
		Scene31Manager scene = Find<Scene31Manager>("Scene31Manager");
		// Without the stepladder the exit to ww36 does nothing and the level stays loaded.
		Run("wait 3", "press Scene31Manager ClickGoTo36", "wait 2");
		Assert.Equal("ww31", Application.loadedLevelName);
		Run("drag P_B01Plakat lesnicaDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		Run("drag P_B31Stremyanka lesnicaDragHandler", "wait 2");
		Assert.True(scene.lesnica.gameObject.activeSelf);
		// Opening the curtain turns on the collider for the hidden-object area.
		Run("press Scene31Manager ClickZanaves", "wait 2");
		Assert.True(scene.hOGCollider.activeSelf);
		Run("press Scene31Manager ClickListokWindow", "wait 2");
		Assert.True(scene.windowListok.isShow);
		Run("press Scene31Manager ClickBackground", "wait 2");
		Assert.False(scene.windowListok.isShow);

		Run("press Scene31Manager ClickGoTo36", "wait 2");
		AssertGoesTo("ww36");
		Start("ww31");
		Run("wait 2");
		scene = Find<Scene31Manager>("Scene31Manager");
		// The gathered curtain is restored on reload, and the exit to ww34 works from there.
		Assert.True(scene.zanavesSobran.gameObject.activeSelf);
		Run("press Scene31Manager ClickGoTo34", "wait 2");
		Assert.Equal("ww34", Application.loadedLevelName);
	}

	[Fact]
	public void Ww32TheKeyAndBeltAreTakenAndTheSledgehammerBreaksTheWallToWw33()
	{
		SavedGame("P_B32Kuvalda", "P_B01Plakat");
		Start("ww32");
		Scene32Manager scene = Find<Scene32Manager>("Scene32Manager");
		// The key and belt are taken one at a time, each with its own move to the inventory.
		Run("wait 3", "press Scene32Manager ClickKluch");
		Take();
		Run("press Scene32Manager ClickRemen");
		Take();
		Assert.True(InInventory("P_B24Kluch"));
		Assert.True(InInventory("P_B25Remen"));
		Run("press Scene32Manager ClickStenaWindow", "wait 2", "drag P_B01Plakat molotokDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// The sledgehammer breaks the wall and closes its window.
		Run("drag P_B32Kuvalda molotokDragHandler", "wait 3");
		Assert.False(scene.windowStena.isShow);

		Start("ww32");
		Run("wait 2");
		scene = Find<Scene32Manager>("Scene32Manager");
		Assert.False(scene.kluch.activeSelf);
		Assert.False(scene.remen.activeSelf);
		// After the reload the wall window leads straight to ww33.
		Run("press Scene32Manager ClickStenaWindow", "wait 2");
		Assert.Equal("ww33", Application.loadedLevelName);
	}

	[Fact]
	public void Ww33TheSwordOpensTheDoorWithRunesAndTheChestWaitsForMg9()
	{
		SavedGame("P_B33Mech", "P_B33Fonar", "P_B33Meshochek");
		Start("ww33");
		Scene33Manager scene = Find<Scene33Manager>("Scene33Manager");
		// The bag is refused by the sword target.
		Run("wait 2", "drag P_B33Meshochek mechDragHandler", "wait 1");
		Assert.True(InInventory("P_B33Meshochek"));
		// The sword opens the door and the lantern removes the darkness.
		Run("drag P_B33Mech mechDragHandler", "wait 3", "drag P_B33Fonar lampaDragHandler", "wait 2");
		Assert.True(scene.dverOpen.activeSelf);
		Assert.False(scene.tma.activeSelf);
		// The first rune comes out of the core window.
		Run("press Scene33Manager ClickYadroWindow", "wait 2", "press windowYadro ClickRuna1");
		Take();
		Assert.True(InInventory("P_B6Runa12"));
		Run("press Scene33Manager ClickBackground", "wait 2", "press Scene33Manager ClickYashikWindow", "wait 2");
		// With the bag still empty the chest hands over to mini-game MG9.
		AssertGoesTo("MG9");

		// Marking MG9 done in the saved state stands in for playing it; Start() with no level runs
		// first.
		var mg9 = new StateList();
		mg9.Add("isMGDone", true);
		Start();
		GSManager.Instance.SetMGState(9, mg9);
		Start("ww33");
		Run("wait 2");
		scene = Find<Scene33Manager>("Scene33Manager");
		// After MG9 the first rune is gone and the second one shows.
		Assert.False(scene.runa1.activeSelf);
		Assert.True(scene.runa2.activeSelf);
		// The bag on the chest comes back as the bag with powder.
		Run("press Scene33Manager ClickYashikWindow", "wait 2", "drag P_B33Meshochek meshokDragHandler");
		Take();
		Assert.True(InInventory("P_B3MeshochekSporohom"));
	}

	[Fact]
	public void Ww34TheRakeTheSecateursAndTheWineCupsLeadThroughMg10ToWw35()
	{
		SavedGame("P_B34Grabli", "P_B34Sekator", "P_B34Chasha", "P_B35VinoBeloe", "P_B35VinoKrasnoe", "P_B34Angelochek");
		Start("ww34");
		Scene34Manager scene = Find<Scene34Manager>("Scene34Manager");
		// The secateurs are refused by the rake target.
		Run("wait 2", "drag P_B34Sekator grablinDragHandler", "wait 1");
		Assert.True(InInventory("P_B34Sekator"));
		Run("drag P_B34Grabli grablinDragHandler", "wait 2", "press Scene34Manager ClickMeshok");
		Take();
		// The secateurs then cut the stepladder free, and the leaves are cleared.
		Run("press Scene34Manager ClickLesnicaWindow", "wait 2", "drag P_B34Sekator kusachkaDragHandler", "wait 3", "press windowLesnica ClickLesnica");
		Take();
		Assert.True(InInventory("P_B33Meshochek"));
		Assert.True(InInventory("P_B31Stremyanka"));
		Assert.False(scene.listia.activeSelf);

		// Cup, white wine, red wine and angel go on the door in this order; the cup leaves the
		// scene.
		Run("press Scene34Manager ClickBackground", "wait 2", "press Scene34Manager ClickDverWindow", "wait 2",
			"drag P_B34Chasha rightChashDragHandler", "wait 2", "drag P_B35VinoBeloe leftVinoDragHandler", "wait 3",
			"drag P_B35VinoKrasnoe rightVinoDragHandler", "wait 4", "drag P_B34Angelochek angelSerdceDragHandler", "wait 2");
		Assert.False(scene.chasha.activeSelf);
		// The bottle is opened before the heart inside can be taken.
		Run("press Scene34Manager ClickBackground", "wait 2", "press Scene34Manager ClickButilkaWindow", "wait 2",
			"press windowButilka ClickButilka", "wait 2", "press windowButilka ClickSerdce");
		Take();
		// The heart on the angel target opens the door window into MG10.
		Run("press Scene34Manager ClickBackground", "wait 2", "press Scene34Manager ClickDverWindow", "wait 2",
			"drag P_B34Serdechko angelSerdceDragHandler", "wait 4", "press Scene34Manager ClickDverWindow", "wait 2");
		AssertGoesTo("MG10");

		// MG10 is marked done directly, after which the open door leads to ww35.
		var mg10 = new StateList();
		mg10.Add("isMGDone", true);
		Start();
		GSManager.Instance.SetMGState(10, mg10);
		Start("ww34");
		Run("wait 2");
		Assert.True(Find<Scene34Manager>("Scene34Manager").otkritayaDver.activeSelf);
		Run("press Scene34Manager ClickDverWindow", "wait 4");
		Assert.Equal("ww35", Application.loadedLevelName);
	}

	[Fact]
	public void Ww35TouchingTheDemonShowsOneOfItsHints()
	{
		SavedGame();
		Start("ww35");
		Run("wait 3", "press Scene35Manager ClickDemon");
		// The demon has several hint texts, so only their shared prefix is checked.
		Assert.StartsWith("scene35_demon", Find<Scene35Manager>("Scene35Manager").hint._text.text);
	}

	[Fact]
	public void Ww35TheBallerinaFreesTheHarpAndTheRoseOilOnTheLitCandlesEndsTheDemon()
	{
		SavedGame("P_B35Balerina", "P_B35Svechi", "P_B27Spichki", "P_B35Maslo");
		Start("ww35");
		Scene35Manager scene = Find<Scene35Manager>("Scene35Manager");
		Run("wait 3");
		// Entering the level logs the demon's opening video.
		Assert.Contains("VideoPlayer: demon_pohot_start.mp4", log.ToString());
		Run("press Scene35Manager ClickShkatulkaWindow", "wait 2", "drag P_B35Maslo kuklaDragHandler", "wait 1");
		Assert.True(InInventory("P_B35Maslo"));
		// The ballerina frees the harp, which is taken for ww28.
		Run("drag P_B35Balerina kuklaDragHandler", "wait 3", "press windowShkatulka ClickArfa");
		Take();
		Assert.True(InInventory("P_B28Arfa"));
		Assert.False(scene.windowShkatulka.isShow);

		// Candles, matches and rose oil in that order play the death video and remove the demon.
		Run("press Scene35Manager ClickSvechiWindow", "wait 2", "drag P_B35Svechi svechiDragHandler", "wait 2",
			"drag P_B27Spichki ogniDragHandler", "wait 2", "drag P_B35Maslo butilkaDragHandler", "wait 4");
		Assert.Contains("VideoPlayer: demon_pohot_death.mp4", log.ToString());
		Assert.False(scene.demon.activeSelf);
		// The matches survive this use as well.
		Assert.True(InInventory("P_B27Spichki"));

		Run("press Scene35Manager ClickBackButton", "wait 2");
		Assert.Equal("ww34", Application.loadedLevelName);
		Start("ww35");
		Run("wait 2");
		scene = Find<Scene35Manager>("Scene35Manager");
		// On reload the demon stays gone, the rune shows and the box lid stays open.
		Assert.False(scene.demon.activeSelf);
		Assert.True(scene.runa.activeSelf);
		Assert.True(scene.shkatulkaKrishkaOtkrito.activeSelf);
	}
}
