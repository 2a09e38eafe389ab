/*
 * Drives the exploration scenes ww36 to ww50 through command strings given to Run: "press" calls a
 * named method on a named object, "drag" drops an inventory item or scene object onto a drag
 * handler, and "wait" lets time pass. Each test enters its scene with Continue, handing over the
 * items it will later drag. It then checks window visibility, active objects, inventory contents,
 * log text and the loaded level. Most tests first drop a wrong item to check it is refused and
 * stays in the inventory, then do the right steps, then call Start again to check the scene kept
 * what was done.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The exploration scenes ww36–ww50, each reached by continuing a saved game.</summary>
public class ScenesWw36To50Tests : GameTest
{
	/// <summary>The scene offers an item and the player takes it with the offer's button.</summary>
	static void Take(string obj, string method)
	{
		// The first press lets the scene offer the item, and the predmetAdder press collects it
		// into an inventory cell. Tests whose item appears after a drag rather than a press write
		// this same collecting press out themselves.
		Run("press " + obj + " " + method, "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
	}

	/// <summary>
	/// Used only for targets outside ww36 to ww50: ww31, ww30, ww3_1 and the mini-games MG15 to
	/// MG18. Moves between scenes of this class are checked against Application.loadedLevelName
	/// instead, and each test using this wrapper then calls Start to get back into its own scene.
	/// </summary>
	void AssertRefused(string level)
	{
		AssertLevelAsked(level);
	}

	/// <summary>
	/// Besides the puzzle, this checks that the demon video is logged on entry and that only one
	/// VideoPlayer entry exists after the scene is started a second time.
	/// </summary>
	[Fact]
	public void Ww36StarsOpenThePictureAndItsItemsAreTaken()
	{
		Continue("ww36", "P_B36Zvezda1", "P_B36Zvezda2", "P_B36Otvertka");
		Assert.Contains("VideoPlayer: demon_zavist_start.mp4", log.ToString());
		var scene = Find<Scene36Manager>("Scene36Manager");
		// The screwdriver is the wrong item for the star holder, so it must still be in the
		// inventory while the picture window stays open.
		Run("press Scene36Manager ClickKartinaWindow", "wait 2", "drag P_B36Otvertka zvezda1DragHandler", "wait 2");
		Assert.True(scene.windowKartina.isShow);
		Assert.True(InInventory("P_B36Otvertka"));

		Run("drag P_B36Zvezda1 zvezda1DragHandler", "wait 1", "drag P_B36Zvezda2 zvezda2DragHandler", "wait 3");
		// Both stars placed open the picture and offer the ballerina. The star is used up by this,
		// so afterwards it is no longer in the inventory.
		Take("windowKartina", "ClickBalerina");
		Assert.True(InInventory("P_B35Balerina"));
		Assert.False(InInventory("P_B36Zvezda1"));
		Run("press Scene36Manager ClickBackground", "wait 2");
		Assert.False(scene.windowKartina.isShow);

		Run("press Scene36Manager ClickBackButton", "wait 2");
		AssertRefused("ww31");
		Start("ww36");
		Run("wait 2");
		// After the restart the bush hiding the picture stays hidden and the rune shows, so both
		// results were stored in the scene state.
		Assert.False(Find<Scene36Manager>("Scene36Manager").kustokKartina.activeSelf);
		Assert.True(Find<Scene36Manager>("Scene36Manager").runa.activeSelf);
		// Regex.Matches counts every "VideoPlayer" occurrence in the whole log text, and exactly
		// one is required.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "VideoPlayer"));
	}

	/// <summary>
	/// The demon is shown on entry. Placing the cup closes its window by itself within the
	/// five-second wait and reveals the sword.
	/// </summary>
	[Fact]
	public void Ww37CupOnItsPedestalShowsTheSwordThatIsTaken()
	{
		Continue("ww37", "P_B37Kubok", "P_B36Zvezda1");
		var scene = Find<Scene37Manager>("Scene37Manager");
		Assert.True(scene.demon.activeSelf);
		Run("press Scene37Manager ClickKubokWindow", "wait 2", "drag P_B36Zvezda1 kubokDragHandler", "wait 2");
		Assert.True(InInventory("P_B36Zvezda1"));
		Run("drag P_B37Kubok kubokDragHandler", "wait 5");
		Assert.False(scene.windowKubok.isShow);
		Assert.True(scene.mech.activeSelf);
		Take("Scene37Manager", "ClickMech");
		Assert.True(InInventory("P_B33Mech"));

		Run("press Scene37Manager ClickBackButton", "wait 2");
		AssertRefused("ww30");
		Start("ww37");
		Run("wait 2");
		scene = Find<Scene37Manager>("Scene37Manager");
		// On the second entry the cup is still on its pedestal and the sword, already taken, stays
		// hidden.
		Assert.True(scene.kubok.gameObject.activeSelf);
		Assert.False(scene.mech.activeSelf);
	}

	/// <summary>
	/// The order matters: two crystals go onto the left and right stones, then the wings, then the
	/// star dust into the jug. The six-second wait covers the sequence before the living wings can
	/// be taken.
	/// </summary>
	[Fact]
	public void Ww38StonesWingsAndStarDustGiveTheLivingWings()
	{
		Continue("ww38", "P_B38Kristal1", "P_B38Kristal2", "P_B38Krylya", "P_B38ZvezdnayaPyl");
		var scene = Find<Scene38Manager>("Scene38Manager");
		Run("press Scene38Manager ClickKrilyaWindow", "wait 2", "drag P_B38Kristal1 krilyaDragHandler", "wait 2");
		Assert.True(InInventory("P_B38Kristal1"));
		Run("drag P_B38Kristal1 leftKamenDragHandler", "wait 3", "drag P_B38Kristal2 rightKamenDragHandler", "wait 3");
		Run("drag P_B38Krylya krilyaDragHandler", "wait 3", "drag P_B38ZvezdnayaPyl kuvshinDragHandler", "wait 6");
		Take("windowKrilya", "ClickWings");
		Assert.True(InInventory("P_B3-1KrylyaJivie"));
		Assert.False(scene.windowKrilya.isShow);
		// Taking the living wings also sets this flag in GSManager, which the test reads back
		// directly.
		Assert.True(GSManager.Instance.GetScene36IsDemonVScene3_1());

		Run("press Scene38Manager ClickBackButton", "wait 2");
		AssertRefused("ww3_1");
		Start("ww38");
		Run("wait 2");
		scene = Find<Scene38Manager>("Scene38Manager");
		// After the restart both stones show their coloured state and the wings window collider is
		// off, so the window cannot be opened again.
		Assert.True(scene.leftBlue.activeSelf);
		Assert.True(scene.rightGreen.activeSelf);
		Assert.False(scene.krilyaWindowCollider.activeSelf);
	}

	[Fact]
	public void Ww39RoseAndCupOfTearsGiveTheKeyThatOpensTheWayToWw40()
	{
		Continue("ww39", "P_B39Roza", "P_B39ChashaSlez");
		var scene = Find<Scene39Manager>("Scene39Manager");
		// The check expects Player.Find to return null for "Angel" when the scene is entered.
		Assert.Null(Player.Find("Angel"));
		Run("drag P_B39ChashaSlez roseDragHandler", "wait 2");
		Assert.True(InInventory("P_B39ChashaSlez"));
		Run("drag P_B39Roza roseDragHandler", "wait 4");
		Assert.True(scene.glaza.activeSelf);

		// The key P_B39KluchSklep is not passed to Continue; it only exists because of the Take
		// that follows. The door step after it depends on that order.
		Run("press Scene39Manager ClickKluchWindow", "wait 2", "drag P_B39ChashaSlez chashDragHandler", "wait 6");
		Take("windowKluch", "ClickKluch");
		Assert.False(scene.windowKluch.isShow);
		Run("press Scene39Manager ClickDverWindow", "wait 2", "drag P_B39KluchSklep kluchDragHandler", "wait 6");
		// Opening the door enables the collider that leads to ww40, and pressing it loads that
		// level.
		Assert.True(scene.goto40Collider.activeSelf);
		Run("press Scene39Manager ClickToTo40", "wait 2");
		Assert.Equal("ww40", Application.loadedLevelName);

		Start("ww39");
		Run("wait 2");
		Assert.True(Find<Scene39Manager>("Scene39Manager").dverOtkrit.gameObject.activeSelf);
		Assert.False(Find<Scene39Manager>("Scene39Manager").kluchWindowCollider.activeSelf);
	}

	/// <summary>
	/// Unlike the other tests, the way back here leads to a scene inside this range, so it is
	/// checked through the loaded level name.
	/// </summary>
	[Fact]
	public void Ww40WingsFlameAndRuneAreTakenAndTheWayBackLeadsToWw39()
	{
		Continue("ww40", "P_B40Lampada", "P_B36Zvezda1");
		var scene = Find<Scene40Manager>("Scene40Manager");
		Run("press Scene40Manager ClickKrilyaWindow", "wait 2");
		Take("windowKrilya", "ClickKrilya");
		// Opening the lamp window is expected to close the wings window left open by the Take.
		Run("press Scene40Manager ClickLampaWindow", "wait 2");
		Assert.False(scene.windowKrilya.isShow);
		// The star is refused at the lamp, and the lampada gives the eternal flame. Because the
		// flame appears after a drag, the collecting press is written out here instead of going
		// through Take.
		Run("drag P_B36Zvezda1 lampaDragHandler", "wait 2", "drag P_B40Lampada lampaDragHandler", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B36Zvezda1"));
		Assert.True(InInventory("P_B20VechnoePlamya"));
		Run("press Scene40Manager ClickRunaWindow", "wait 2");
		Take("windowRuna", "ClickRuna");
		// The rune window gives two items: the wings were taken earlier from the wings window, and
		// the rune comes from this Take.
		Assert.True(InInventory("P_B38Krylya"));
		Assert.True(InInventory("P_B6Runa5"));

		Run("press Scene40Manager ClickBackground", "wait 2", "press Scene40Manager ClickBackButton", "wait 2");
		Assert.Equal("ww39", Application.loadedLevelName);
		Start("ww40");
		Run("wait 2");
		Assert.False(Find<Scene40Manager>("Scene40Manager").krilya.activeSelf);
		Assert.False(Find<Scene40Manager>("Scene40Manager").runa.activeSelf);
	}

	[Fact]
	public void Ww41ScrewsOffTheGrateAndTheKeyOpensTheShelf()
	{
		Continue("ww41", "P_B41Otvertka", "P_B41Kluch");
		var scene = Find<Scene41Manager>("Scene41Manager");
		// The key is refused at the first screw.
		Run("press Scene41Manager ClickReshotkaWindow", "wait 2", "drag P_B41Kluch avteorka1DragHandler", "wait 2");
		// The screwdriver survives the first two screws. After the third and fourth it is gone
		// from the inventory, so it is consumed only when all four are out.
		Run("drag P_B41Otvertka avteorka1DragHandler", "wait 3", "drag P_B41Otvertka avteorka2DragHandler", "wait 3");
		Assert.True(InInventory("P_B41Otvertka"));
		Assert.True(InInventory("P_B41Kluch"));
		Run("drag P_B41Otvertka avteorka3DragHandler", "wait 3", "drag P_B41Otvertka avteorka4DragHandler", "wait 5");
		Assert.False(InInventory("P_B41Otvertka"));
		Take("windowReshotka", "ClickButton");
		Assert.True(InInventory("P_B42Knopka4"));

		// As in several other tests, the window press is sent twice with a wait in between before
		// anything is dropped into it.
		Run("press Scene41Manager ClickPolkaWindow", "wait 2", "press Scene41Manager ClickPolkaWindow", "wait 2");
		Run("drag P_B41Kluch kluchDragHandler", "wait 5");
		Take("windowPolka", "ClickMoneta");
		Assert.True(InInventory("P_B46Moneta6"));
		// The background press closes the shelf window before the way to ww42 is pressed.
		Run("press Scene41Manager ClickBackground", "wait 2", "press Scene41Manager ClickGoTo42", "wait 3");
		Assert.Equal("ww42", Application.loadedLevelName);

		Start("ww41");
		Run("wait 2");
		// Both the removed grate and the open shelf must survive the restart.
		Assert.True(Find<Scene41Manager>("Scene41Manager").reshokaNotPresent.activeSelf);
		Assert.True(Find<Scene41Manager>("Scene41Manager").polkaOpen.activeSelf);
	}

	[Fact]
	public void Ww42DrawingShowsTheOrderOfTheButtonsThatOpenTheDoorToWw43()
	{
		Continue("ww42", "P_B42Pincet", "P_B42Knopka2", "P_B42Knopka3", "P_B42Knopka4");
		// Entering ww42 logs this video. The final assertion of the test requires a single
		// VideoPlayer match, so the restart adds no second one.
		Assert.Contains("VideoPlayer: CE_Rolik_01.mp4", log.ToString());
		var scene = Find<Scene42Manager>("Scene42Manager");
		Run("press Scene42Manager ClickPolWindow", "wait 2");
		Take("windowPol", "ClickListok");
		// Two handlers share the name karandashDragHandler, one under windowPol and one under
		// windowDoska. Each is therefore given with its window path so the drag reaches the right
		// one.
		Run("drag P_B42Pincet windowPol/karandashDragHandler", "wait 4", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B42Karandash"));
		Run("press Scene42Manager ClickDoskaWindow", "wait 2", "press Scene42Manager ClickDoskaWindow", "wait 2");
		Run("drag P_B42Knopka2 listokDragHandler", "wait 2");
		Assert.True(InInventory("P_B42Knopka2"));
		// The sheet P_B42Bumaga comes from the ClickListok Take above, and the pencil from the
		// tweezers drag. Placing sheet then pencil shows the drawing on the sheet.
		Run("drag P_B42Bumaga listokDragHandler", "wait 2", "drag P_B42Karandash windowDoska/karandashDragHandler", "wait 3");
		Assert.True(scene.risunokNaListok.activeSelf);

		Run("press Scene42Manager ClickDverWindow", "wait 2", "press Scene42Manager ClickDverWindow", "wait 2");
		// All three buttons must be placed in the door before the code can be pressed.
		foreach (string button in new[] { "Knopka2", "Knopka3", "Knopka4" }) Run("drag P_B42" + button + " buttonDragHandler", "wait 2");
		// The eight presses go in this exact order, with buttons 1 and 4 each pressed twice. The
		// half-second waits space them out, and the four-second wait afterwards lets the window
		// close and the door open before the checks.
		foreach (int button in new[] { 1, 2, 3, 4, 4, 2, 3, 1 }) Run("press windowDver ClickButton" + button, "wait 0.5");
		Run("wait 4");
		Assert.False(scene.windowDver.isShow);
		Assert.True(scene.dverOpen.gameObject.activeSelf);
		// Once the door is open, the same window press loads ww43 instead of opening the window.
		Run("press Scene42Manager ClickDverWindow", "wait 2");
		Assert.Equal("ww43", Application.loadedLevelName);

		Start("ww42");
		Run("wait 2");
		Assert.True(Find<Scene42Manager>("Scene42Manager").dverOpen.gameObject.activeSelf);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "VideoPlayer"));
	}

	[Fact]
	public void Ww43KnifeOpensTheLidAndTheWardrobeLeadsToItsMiniGame()
	{
		Continue("ww43", "P_B43Noj", "P_B36Zvezda1");
		var scene = Find<Scene43Manager>("Scene43Manager");
		// Two presses on the wardrobe make the puzzle visible. A third press later asks for MG16.
		Run("press Scene43Manager ClickShkaf", "wait 2", "press Scene43Manager ClickShkaf", "wait 2");
		Assert.True(scene.pazl.activeSelf);
		// The star is refused at the knife slot; the knife then opens the lid and offers the
		// battery.
		Run("press Scene43Manager ClickElementWindow", "wait 2", "drag P_B36Zvezda1 nojDragHandler", "wait 2");
		Assert.True(InInventory("P_B36Zvezda1"));
		Run("drag P_B43Noj nojDragHandler", "wait 4");
		Take("windowElement", "ClickElement");
		Assert.True(InInventory("P_B45Batareyka"));
		Run("press Scene43Manager ClickBackground", "wait 2");
		Assert.False(scene.windowElement.isShow);

		Run("press Scene43Manager ClickShkaf", "wait 2");
		AssertRefused("MG16");
		Start("ww43");
		Run("wait 2");
		Assert.True(Find<Scene43Manager>("Scene43Manager").krishkaOpen.activeSelf);
		Assert.True(Find<Scene43Manager>("Scene43Manager").pazl.activeSelf);
		Run("press Scene43Manager ClickBackButton", "wait 3");
		Assert.Equal("ww42", Application.loadedLevelName);
	}

	/// <summary>
	/// The kaleidoscope window cannot be opened before it is broken. After it is broken and the
	/// scene is started again, the same press loads ww47.
	/// </summary>
	[Fact]
	public void Ww44KnifeOnAStickCutsTheCableAndThePipeBreaksTheKaleidoscopeToWw47()
	{
		Continue("ww44", "P_B44Noj", "P_B44Skotch", "P_B44Truba");
		var scene = Find<Scene44Manager>("Scene44Manager");
		Run("press Scene44Manager ClickKalesaWindow", "wait 1");
		Assert.False(scene.windowKalesa.isShow);
		Run("press Scene44Manager ClickNojWindow", "wait 2", "drag P_B44Truba nojDraghandler", "wait 2");
		Assert.True(InInventory("P_B44Truba"));
		Run("drag P_B44Noj nojDraghandler", "wait 2", "drag P_B44Skotch skochDragHandler", "wait 2");
		Take("windowNoj", "ClickPalka");
		Assert.False(scene.windowNoj.isShow);
		// P_B44Shtik is not passed to Continue; it comes from the ClickPalka Take above, after
		// knife and tape were placed. Dropping it on the stick handler cuts the cable.
		Run("drag P_B44Shtik palkaDragHandler", "wait 4");
		Assert.True(scene.provodRazrezen.gameObject.activeSelf);

		Run("press Scene44Manager ClickKalesaWindow", "wait 2", "drag P_B44Truba trubaDragHandler", "wait 4");
		Assert.True(scene.kaleosaRazbita.activeSelf);
		Start("ww44");
		Run("wait 2", "press Scene44Manager ClickKalesaWindow", "wait 2");
		Assert.Equal("ww47", Application.loadedLevelName);
	}

	[Fact]
	public void Ww45FuseBoxLeadsToMG17AndAfterItTheLightComesOn()
	{
		Continue("ww45", "P_B45RuchagChit", "P_B45Batareyka");
		var scene = Find<Scene45Manager>("Scene45Manager");
		// The too-dark hint is active on entry; the light turned on later must hide it.
		Assert.True(scene.tooDarkHint.activeSelf);
		Run("press Scene45Manager ClickPredaxranitelWindow", "wait 2");
		Take("windowPredaxranitel", "ClickSkotch");
		Run("drag P_B45Batareyka richagDragHandler", "wait 2");
		Assert.True(InInventory("P_B45Batareyka"));
		// After the battery is refused, the lever piece goes in and the short circuit is pressed.
		// The lid is then opened, and only then is MG17 asked for.
		Run("drag P_B45RuchagChit richagDragHandler", "wait 2", "press windowPredaxranitel ClickKarotki", "wait 3");
		Run("press windowPredaxranitel ClickKrishka", "wait 1", "press windowPredaxranitel ClickMG17", "wait 2");
		AssertRefused("MG17");
		Assert.True(InInventory("P_B44Skotch"));

		// Writing isMGDone for mini-game 17 into GSManager makes the restarted scene treat MG17 as
		// finished without playing it. This is what enables the light switch pressed below.
		var mg17 = new StateList();
		mg17.Add("isMGDone", true);
		GSManager.Instance.SetMGState(17, mg17);
		Start("ww45");
		Run("wait 2", "press Scene45Manager ClickPredaxranitelWindow", "wait 2", "press windowPredaxranitel ClickSvetVkluchit", "wait 3");
		Run("press Scene45Manager ClickBackground", "wait 3");
		scene = Find<Scene45Manager>("Scene45Manager");
		Assert.True(scene.back_svetli.activeSelf);
		Assert.False(scene.tooDarkHint.activeSelf);
		Run("press Scene45Manager ClickBackButton", "wait 2");
		Assert.Equal("ww44", Application.loadedLevelName);
	}

	[Fact]
	public void Ww46FingersSetAsTheXRayShowsOpenTheBookPlace()
	{
		// A current user is set up first, and scene 45 is given isRengenPresent before ww46 is
		// entered, so ww46 starts as if the X-ray had been placed. Continue gets no items here.
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		var ww45 = new StateList();
		ww45.Add("isRengenPresent", true);
		GSManager.Instance.SetSceneState("45", ww45);
		Continue("ww46");
		var scene = Find<Scene46Manager>("Scene46Manager");
		Run("press Scene46Manager ClickTrubaWindow", "wait 2", "press windowTruba ClickTruba", "wait 2", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B44Truba"));
		Run("press Scene46Manager ClickBackground", "wait 2", "press Scene46Manager ClickPalciWindow", "wait 2", "press Scene46Manager ClickPalciWindow", "wait 2");
		Assert.True(scene.windowPalci.isShow);
		// Seven presses with no waits in between, finger 2 three times. After closing and
		// reopening, the same window press shows the book window instead of the fingers.
		foreach (int finger in new[] { 0, 1, 2, 2, 2, 3, 4 }) Run("press windowPalci ClickPalec" + finger);
		Run("wait 2", "press Scene46Manager ClickBackground", "wait 3", "press Scene46Manager ClickPalciWindow", "wait 2");
		Assert.True(scene.windowKniga.isShow);
		Take("windowKniga", "ClickBook");
		Assert.True(InInventory("P_B47KnigaScorp"));

		Run("press Scene46Manager ClickBackground", "wait 2", "press Scene46Manager ClickRichagWindow", "wait 2");
		// The lever window asks for MG15 instead of opening.
		AssertRefused("MG15");
		Start("ww46");
		Run("wait 2");
		// Both the book and the pipe were taken, so neither shows after the restart.
		Assert.False(Find<Scene46Manager>("Scene46Manager").kniga.activeSelf);
		Assert.False(Find<Scene46Manager>("Scene46Manager").truba.activeSelf);
	}

	[Fact]
	public void Ww47AcidBreaksTheStoneAndAfterMG18TheWallLetsIntoWw48()
	{
		Continue("ww47", "P_B43KislotaShpric", "P_B36Zvezda1");
		var scene = Find<Scene47Manager>("Scene47Manager");
		Run("press Scene47Manager ClickShpricWindow", "wait 2", "drag P_B36Zvezda1 shpricDragHandler", "wait 2");
		Assert.True(InInventory("P_B36Zvezda1"));
		// The acid breaks the stone into shards, and the coin behind them is offered by the next
		// window press.
		Run("drag P_B43KislotaShpric shpricDragHandler", "wait 4", "press Scene47Manager ClickBackground", "wait 2");
		Assert.True(scene.kamenOskolki.gameObject.activeSelf);
		Run("press Scene47Manager ClickShpricWindow", "wait 2");
		Take("windowShpric", "ClickMoneta");
		Assert.True(InInventory("P_B46Moneta2"));
		Run("press Scene47Manager ClickBackground", "wait 2", "press Scene47Manager ClickMG18", "wait 2");
		AssertRefused("MG18");

		// Marking MG18 done in GSManager lets the restarted scene give access to ww48 without
		// playing the mini-game.
		var mg18 = new StateList();
		mg18.Add("isMGDone", true);
		GSManager.Instance.SetMGState(18, mg18);
		Start("ww47");
		Run("wait 2");
		Assert.False(Find<Scene47Manager>("Scene47Manager").moneta.activeSelf);
		Run("press Scene47Manager ClickGoTo48", "wait 2");
		Assert.Equal("ww48", Application.loadedLevelName);
	}

	[Fact]
	public void Ww48SlingshotDropsTheReelAndTheFrozenLockBreaksOpenToWw49()
	{
		Continue("ww48", "P_B48Rogatka", "P_B48Jgyt", "P_B48Azot", "P_B48Molotok");
		var scene = Find<Scene48Manager>("Scene48Manager");
		Run("press Scene48Manager ClickRagatkaWindow", "wait 2", "drag P_B48Azot ragatkaDragHandler", "wait 2");
		Assert.True(InInventory("P_B48Azot"));
		// With the slingshot and the band in place, the scene object named kamen, not an inventory
		// item, is pressed and dragged onto its handler. This shoots the reel down.
		Run("drag P_B48Rogatka ragatkaDragHandler", "wait 2", "drag P_B48Jgyt jgutDragHandler", "wait 2");
		Run("press windowRagatka ClickKamen", "drag kamen kamenDragHandler", "wait 2", "press Scene48Manager ClickBackground", "wait 4");
		Assert.True(scene.katushkaVnizu.gameObject.activeSelf);

		// The nitrogen freezes the lock before the hammer breaks it; the door shows open after the
		// window is reopened.
		Run("press Scene48Manager ClickZamokWindow", "wait 2", "drag P_B48Azot azotDragHandler", "wait 2", "drag P_B48Molotok molotokDragHandler", "wait 4");
		Run("press Scene48Manager ClickBackground", "wait 2", "press Scene48Manager ClickZamokWindow", "wait 3");
		Assert.True(scene.dverOpen.gameObject.activeSelf);
		Start("ww48");
		Run("wait 2");
		Assert.True(Find<Scene48Manager>("Scene48Manager").dverOpen.gameObject.activeSelf);
		// Because the door stays open after the restart, pressing the lock window loads ww49.
		Run("press Scene48Manager ClickZamokWindow", "wait 2");
		Assert.Equal("ww49", Application.loadedLevelName);
	}

	[Fact]
	public void Ww49OiledLatchOpensTheHatchToWw50()
	{
		Continue("ww49", "P_B49Maslenka", "P_B36Zvezda1");
		var scene = Find<Scene49Manager>("Scene49Manager");
		Run("press Scene49Manager ClickRagatkaWindow", "wait 2");
		// The slingshot offered here is the one taken into the inventory, and after the restart it
		// no longer shows.
		Take("windowRagatka", "ClickRogatka");
		Assert.True(InInventory("P_B48Rogatka"));
		Run("press Scene49Manager ClickLukWindow", "wait 2", "press Scene49Manager ClickLukWindow", "wait 2");
		Assert.True(scene.windowLuk.isShow);
		Run("drag P_B36Zvezda1 maslenicaDragHandler", "wait 2");
		Assert.True(InInventory("P_B36Zvezda1"));
		// The star is refused first; the oil can then lets the latch lever open the hatch.
		Run("drag P_B49Maslenka maslenicaDragHandler", "wait 3", "press windowLuk ClickRichag", "wait 4");
		Assert.True(scene.lukOpen.activeSelf);

		Start("ww49");
		Run("wait 2");
		Assert.False(Find<Scene49Manager>("Scene49Manager").rogatka.activeSelf);
		Run("press Scene49Manager ClickLukWindow", "wait 2");
		Assert.Equal("ww50", Application.loadedLevelName);
	}

	/// <summary>
	/// Pulling the lever ends the game: completion is logged, the closing video plays, the main
	/// menu loads, and the state of scene 50 reads back as null. The last part checks the scene can
	/// still be entered afterwards and leads back to ww49.
	/// </summary>
	[Fact]
	public void Ww50LeverTurnsTheWheelAndTheGameEndsInTheMainMenuWithItsSavesCleared()
	{
		Continue("ww50", "P_B50RichagKrest", "P_B36Zvezda1");
		Run("press Scene50Manager ClickRichagWindow", "wait 2", "drag P_B36Zvezda1 richagDragHandler", "wait 2");
		Assert.True(InInventory("P_B36Zvezda1"));
		Run("drag P_B50RichagKrest richagDragHandler", "wait 3");
		Assert.True(Find<Scene50Manager>("Scene50Manager").richagRight.activeSelf);
		Run("press windowRichag ClickRichag", "wait 6");
		Assert.Contains("BFG: game completed", log.ToString());
		Assert.Contains("VideoPlayer: CE_Rolik_02.mp4", log.ToString());
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(GSManager.Instance.GetSceneState("50"));

		Start("ww50");
		EarnClusters();
		Run("wait 2", "press Scene50Manager ClickGoTo49", "wait 2");
		Assert.Equal("ww49", Application.loadedLevelName);
	}

	[Fact]
	public void TheMorphOfAScene36IsFoundOnceAndCounted()
	{
		Continue("ww36");
		// The morph is pressed twice, yet the count is 1 and the morph is hidden, so a second
		// press is not counted again.
		Run("press Scene36Manager ClickMorf", "wait 1", "press Scene36Manager ClickMorf", "wait 1");
		Assert.Equal(1, Find<HUDManager>("HUDManager").morfCount);
		Assert.False(Find<Scene36Manager>("Scene36Manager").morf.activeSelf);

		Start("ww36");
		Run("wait 2");
		Assert.False(Find<Scene36Manager>("Scene36Manager").morf.activeSelf);
		// The count and the hidden morph both survive the restart, so the find is not counted
		// again on re-entry.
		Assert.Equal(1, Find<HUDManager>("HUDManager").morfCount);
	}
}
