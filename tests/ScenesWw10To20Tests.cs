/*
 * Each test continues a saved game at one exploration scene and plays its puzzles: it opens
 * windows with press, drags inventory items onto drag handlers, waits out the animations and takes
 * new items through predmetAdder. In most tests a wrong item is dragged first and must come back
 * to the inventory; the right one is then used, and the test checks which scene objects hide or
 * show, which items are held and which map levels open. A final Start(level) reloads the scene to
 * check that its saved state brings back the solved puzzle, and a navigation press checks where
 * the scene leads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The exploration scenes ww10-ww20 and ww16_2, each continued from a saved game as GSManager writes it.</summary>
public class ScenesWw10To20Tests : GameTest
{

	/// <summary>A player whose saved game holds these open map levels and items continues at the level.</summary>
	void Continue(string level, string[] open, params string[] items)
	{
		Start();
		// Bob is created first, so the map, the items and the current scene below are saved for
		// him.
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1");
		StateList map = new StateList();
		// The map entries get the keys level0, level1 and so on, in the order given.
		for (int i = 0; i < open.Length; i++) map.Add("level" + i, open[i]);
		GSManager.Instance.SetOpenMapLevels(map);
		SaveInventoryAndClusters(items);
		GSManager.Instance.SaveMeAsCurrentScene(level);
		// Everything is saved before this restart, so Play on the fresh menu loads the level
		// together with that saved state.
		Start();
		Run("press MainMenuManager ClickPlay", "wait 3");
	}

	static bool MapOpen(string level)
	{
		// Only the values are compared: a level counts as open if any entry holds its name,
		// whatever the entry's key.
		return GSManager.Instance.GetOpenMapLevels().Any(pair => pair.Value == level);
	}

	void AssertRefused(string level, string stays)
	{
		AssertLevelAsked(level);
	}

	/// <summary>The finger takes the clock's minute hand and turns it by the degrees (clockwise) from where it shows.</summary>
	static void TurnMinuteHand(Scene10WindowChasi chasi, float degrees)
	{
		// The clock's center in screen pixels is the pivot of the finger's circle.
		Vector2 center = chasi.cam.WorldToScreenPoint(chasi.center.position);
		// The turn starts from the hand's last angle, so the first touch lands on the hand where
		// it is shown.
		float from = chasi.lastAngle;
		// Points are 10 degrees apart, the first and the end included when the steps add up
		// exactly: 510 degrees gives 52 points.
		for (float a = from; a <= from + degrees; a += 10)
		{
			// The radius is 50 pixels; x uses sin and y uses cos, so 0 degrees is straight up and
			// growing angles turn clockwise on screen (90 degrees lands 50 pixels right of the
			// center).
			Input.Pointer(center + 50 * new Vector2(Mathf.Sin(a * Mathf.Deg2Rad), Mathf.Cos(a * Mathf.Deg2Rad)), a == from ? TouchPhase.Began : TouchPhase.Moved);
			// The first point is a Began touch, where ClickMinutaStrelka is pressed to grab the
			// hand; every later point is a Moved touch given one frame.
			if (a == from) Run("press windowChasi ClickMinutaStrelka");
			else Player.Frames(Player.FrameTime);
		}
		// Releasing at the center ends the drag, and one more frame lets the clock handle the
		// release.
		Input.Pointer(center, TouchPhase.Ended);
		Player.Frames(Player.FrameTime);
	}

	[Fact]
	public void Ww10TheKeyFreesTheBookAndTheClockSetToOneOpensTheLevelsBeyond()
	{
		Continue("ww10", new[] { "ww4", "ww10" }, "P_B10SiniyKluch", "P_B10Strelka");
		Scene10Manager scene = Find<Scene10Manager>("Scene10Manager");
		// The feedback video plays on entering ww10; after the reload at the end, the log still
		// holds it only once.
		Assert.Contains("VideoPlayer: feedback_02.mp4", log.ToString());
		Assert.True(scene.cep.activeSelf);
		Run("press Scene10Manager ClickListokWindow", "wait 1");
		Assert.True(scene.windowListok.isShow);
		Run("press Scene10Manager ClickBackground", "wait 1");
		Assert.False(scene.windowListok.isShow);

		// The arrow dragged onto the chain is not taken; the blue key is, and after its 21-second
		// wait the book can be clicked and taken as P_B11Kniga2.
		Run("press Scene10Manager ClickKnigaWindow", "wait 1", "drag P_B10Strelka cepDragHandler", "wait 1");
		Assert.True(InInventory("P_B10Strelka"));
		Run("drag P_B10SiniyKluch cepDragHandler", "wait 21", "press windowKniga ClickKniga", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.False(InInventory("P_B10SiniyKluch"));
		Assert.True(InInventory("P_B11Kniga2"));

		// The arrow is set on the clock and turned 510 degrees clockwise, which opens ww12 and
		// ww15 on the map.
		Run("press Scene10Manager ClickChasiWindow", "wait 1", "drag P_B10Strelka strelkaDragHandler", "wait 21");
		TurnMinuteHand(scene.windowChasi, 510);
		Assert.True(MapOpen("ww12") && MapOpen("ww15"));
		// ClickGoTo23 leaves the player in ww10, with ww23 not among the open map levels, while
		// ClickGoTo11 loads ww11.
		Run("wait 2", "press Scene10Manager ClickGoTo23", "wait 2");
		Assert.Equal("ww10", Application.loadedLevelName);
		Run("press Scene10Manager ClickGoTo11", "wait 2");
		Assert.Equal("ww11", Application.loadedLevelName);

		Start("ww10");
		Run("wait 2");
		scene = Find<Scene10Manager>("Scene10Manager");
		// After the reload, the taken book and the clock's collider are gone and the minute hand
		// is shown in place.
		Assert.False(scene.kniga.activeSelf || scene.chasiWindowCollider.activeSelf);
		Assert.True(scene.minStrelka.activeSelf);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "feedback_02"));
	}

	[Fact]
	public void Ww11TheScalpelCutsTheCarpetAndTheThreeStonesOpenTheCellarGame()
	{
		Continue("ww11", new[] { "ww10", "ww11" }, "P_B11Skalpel", "P_B11Kamushek1", "P_B11Kameshek2", "P_B11Kameshek3");
		Scene11Manager scene = Find<Scene11Manager>("Scene11Manager");
		// Both the scalpel's target and the stethoscope start out shown.
		Assert.True(scene.skalpelDragHandler.activeSelf && scene.stastoskop.activeSelf);
		Run("press Scene11Manager ClickGazetaWindow", "wait 1", "press windowGazeta ClickStastoskop", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B08Statoskop"));
		Run("press Scene11Manager ClickBackground", "wait 1");
		Assert.False(scene.windowGazeta.isShow);

		// The stone is refused at the carpet; the scalpel is used, yet it stays in the inventory
		// while the cellar's collider appears.
		Run("drag P_B11Kamushek1 skalpelDragHandler", "drag P_B11Skalpel skalpelDragHandler", "wait 8");
		Assert.True(InInventory("P_B11Kamushek1") && InInventory("P_B11Skalpel"));
		Assert.True(scene.podvalCollider.activeSelf);
		Run("press Scene11Manager ClickPodvalWindow", "wait 1", "drag P_B11Skalpel mask1DragHandler", "wait 1");
		Assert.True(InInventory("P_B11Skalpel"));
		// The three stones go onto the cellar mask one after another, each with its own 21-second
		// wait, after which MG13's collider and map entry are there.
		foreach (string stone in new[] { "P_B11Kamushek1", "P_B11Kameshek2", "P_B11Kameshek3" })
			Run("drag " + stone + " mask1DragHandler", "wait 21");
		Assert.True(scene.windowPodval.mg13Collider.activeSelf && MapOpen("MG13"));
		Run("press windowPodval ClickMG13", "wait 2");
		// Pressing MG13's collider asks for the MG13 level.
		AssertRefused("MG13", "ww11");

		Start("ww11");
		Run("wait 2", "press Scene11Manager ClickGoTo15", "wait 2");
		scene = Find<Scene11Manager>("Scene11Manager");
		// After the reload, ClickGoTo15 shows windowList instead of loading ww15, which is not
		// among the open map levels.
		Assert.True(scene.windowList.isShow);
		Assert.False(scene.skalpelDragHandler.activeSelf || scene.stastoskop.activeSelf);
		Run("press Scene11Manager ClickGoTo10", "wait 2", "press Scene11Manager ClickGoTo10", "wait 2");
		Assert.Equal("ww10", Application.loadedLevelName);
	}

	[Fact]
	public void Ww12ThePotionGoesIntoTheCakeThatIsThenTaken()
	{
		Continue("ww12", new[] { "ww15", "ww12" }, "P_B12ShpricZelye", "P_B11Skalpel");
		Scene12Manager scene = Find<Scene12Manager>("Scene12Manager");
		Assert.True(scene.tort.activeSelf && scene.petrushka.activeSelf);
		// The note window gives the fridge handle that ww15 uses on its fridge.
		Run("press Scene12Manager ClickListokWindow", "wait 1", "press windowListok ClickXolodilnikRuchka", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B15RuchkaHolodilnika"));
		Run("press Scene12Manager ClickBackground", "wait 1");
		Assert.False(scene.windowListok.isShow);

		// The scalpel is refused at the syringe's target; the potion syringe is used and leaves
		// the inventory.
		Run("press Scene12Manager ClickTort", "wait 1", "drag P_B11Skalpel sprichDragHandler", "wait 1");
		Assert.True(InInventory("P_B11Skalpel"));
		Run("drag P_B12ShpricZelye sprichDragHandler", "wait 21", "press Scene12Manager ClickBackground", "wait 1");
		Assert.False(InInventory("P_B12ShpricZelye"));
		// Clicking the cake again now gives P_B15Tort, the cake ww15's demon is fed, and the cake
		// leaves the scene.
		Run("press Scene12Manager ClickTort", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B15Tort"));
		Assert.False(scene.tort.activeSelf);
		Run("press Scene12Manager ClickMG7", "wait 2");
		AssertRefused("MG7", "ww12");

		Start("ww12");
		Run("wait 2");
		Assert.False(Find<Scene12Manager>("Scene12Manager").tort.activeSelf);
		// The back button leads to ww15.
		Run("press Scene12Manager ClickBackButton", "wait 3");
		Assert.Equal("ww15", Application.loadedLevelName);
	}

	[Fact]
	public void Ww13TheExtinguisherPutsOutTheFireAndTheSolvedBookGameOpensTheDoorToWw14()
	{
		Continue("ww13", new[] { "ww11", "ww13" }, "P_B13Ognetushitel", "P_B13Medalyon");
		Scene13Manager scene = Find<Scene13Manager>("Scene13Manager");
		Assert.True(scene.kamenOgonGarit.activeSelf && scene.mg5Collider.activeSelf);
		// ClickGoTo14 keeps the player in ww13 while ww14 is not open on the map.
		Run("press Scene13Manager ClickGoTo14", "wait 2");
		Assert.Equal("ww13", Application.loadedLevelName);

		Run("press Scene13Manager ClickKamenWindow", "wait 1", "drag P_B13Medalyon ognetushitelDragHandler", "wait 1");
		Assert.True(InInventory("P_B13Medalyon"));
		// The extinguisher puts out the burning stone, and its window then gives the dragon,
		// P_B13Drakon.
		Run("drag P_B13Ognetushitel ognetushitelDragHandler", "wait 21", "press windowKamen ClickDrakon", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 3");
		Assert.True(InInventory("P_B13Drakon"));
		Assert.False(scene.windowKamen.isShow || scene.kamenOgonGarit.activeSelf);
		Run("press Scene13Manager ClickMG5", "wait 2");
		AssertRefused("MG5", "ww13");

		Start();
		// The book game is marked solved on a fresh Start before ww13 loads again; on that load
		// the scene opens ww14 on the map and shows the open door.
		GSManager.Instance.SetMG5ForScene11Done();
		Start("ww13");
		Run("wait 4");
		scene = Find<Scene13Manager>("Scene13Manager");
		Assert.True(MapOpen("ww14") && scene.dverOtkrito.gameObject.activeSelf);
		Assert.False(scene.mg5Collider.activeSelf || scene.kamenOgonGarit.activeSelf);
		Run("press Scene13Manager ClickGoTo14", "wait 2");
		Assert.Equal("ww14", Application.loadedLevelName);
	}

	[Fact]
	public void Ww14AfterTheAngelTheScalpelFreesTheRuneAndTheWrenchOpensTheGrate()
	{
		Continue("ww14", new[] { "ww13", "ww14" }, "P_B11Skalpel", "P_B14GaechKluch");
		Scene14Manager scene = Find<Scene14Manager>("Scene14Manager");
		// IsAllowOperation already holds when the scene starts.
		Assert.True(scene.molekul.activeSelf && scene.reshotka.activeSelf && scene.IsAllowOperation());
		// The picture's mask gives the stone P_B11Kamushek1, and the mask leaves the picture.
		Run("press Scene14Manager ClickKartinaWindow", "wait 1", "press windowKartina ClickMaska", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B11Kamushek1"));
		Run("press Scene14Manager ClickBackground", "wait 1");
		Assert.False(scene.windowKartina.isShow || scene.maskaNaKartine.activeSelf);

		// The wrench is refused at the mannequin; the scalpel frees the rune P_B6Runa4 and the
		// hole in the mannequin shows.
		Run("press Scene14Manager ClickManikenWindow", "wait 1", "drag P_B14GaechKluch skalpelDragHandler", "wait 1");
		Assert.True(InInventory("P_B14GaechKluch"));
		Run("drag P_B11Skalpel skalpelDragHandler", "wait 21", "press windowManiken ClickRuna", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 3");
		Assert.True(InInventory("P_B6Runa4"));
		Assert.True(scene.dirkaVManikene.activeSelf);
		// The wrench kept from the refusal opens the grate and is used up.
		Run("press Scene14Manager ClickReshotka", "wait 1", "drag P_B14GaechKluch reshotkaDragHandler2", "wait 21");
		Assert.False(scene.reshotka.activeSelf || InInventory("P_B14GaechKluch"));

		Start("ww14");
		Run("wait 4");
		scene = Find<Scene14Manager>("Scene14Manager");
		// After the reload, the grate, the mannequin window's collider and the mask all stay gone.
		Assert.False(scene.reshotka.activeSelf || scene.windowManikenCollider.activeSelf || scene.maskaNaKartine.activeSelf);
		Run("press Scene14Manager ClickBackButton", "wait 2");
		Assert.Equal("ww13", Application.loadedLevelName);
	}

	[Fact]
	public void Ww15TheHandleOpensTheFridgeAndTheCakeEndsTheDemonInItsVideo()
	{
		Continue("ww15", new[] { "ww11", "ww15" }, "P_B15Tort", "P_B15RuchkaHolodilnika", "P_B11Kamushek1");
		Scene15Manager scene = Find<Scene15Manager>("Scene15Manager");
		// The demon's start video plays on entry.
		Assert.Contains("VideoPlayer: demon_obzhorstva_start.mp4", log.ToString());
		Assert.True(scene.demon.activeSelf && scene.dverXaladilnikaZakrit.gameObject.activeSelf);
		// While the fridge is closed, clicking it opens no window.
		Run("press Scene15Manager ClickXaladilnik", "wait 1");
		Assert.False(scene.windowXaladilnik.isShow);

		// The stone is refused by the demon; the handle opens the fridge door.
		Run("drag P_B11Kamushek1 demonDragHandler", "drag P_B15RuchkaHolodilnika xaladilnikDragHandler", "wait 21");
		Assert.True(InInventory("P_B11Kamushek1"));
		Assert.True(scene.dverXaladilnikaOtkrit.gameObject.activeSelf);
		// The open fridge gives the blue key that ww10 uses on its chain.
		Run("press Scene15Manager ClickXaladilnik", "wait 1", "press windowXaladilnik Clickkey", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B10SiniyKluch"));
		// The cake ends the demon with its death video and is used up, and the scalpel appears.
		Run("press Scene15Manager ClickBackground", "wait 1", "drag P_B15Tort demonDragHandler", "wait 21");
		Assert.Contains("VideoPlayer: demon_obzhorstva_death.mp4", log.ToString());
		Assert.False(scene.demon.activeSelf || InInventory("P_B15Tort"));
		Assert.True(scene.skalpel.activeSelf);

		Start("ww15");
		Run("wait 2");
		scene = Find<Scene15Manager>("Scene15Manager");
		Assert.False(scene.demon.activeSelf || scene.dverXaladilnikaZakrit.gameObject.activeSelf);
		Run("press Scene15Manager ClickGoTo12", "wait 2");
		Assert.Equal("ww12", Application.loadedLevelName);
	}

	[Fact]
	public void Ww16TheGateOpensOnceTheScalesGameIsSolved()
	{
		// No items are passed; the gate depends only on the scales game, MG6.
		Continue("ww16", new[] { "ww16_2", "ww16" });
		Scene16Manager scene = Find<Scene16Manager>("Scene16Manager");
		Assert.True(scene.varotaZakriti.gameObject.activeSelf && scene.mgCollider.activeSelf);
		Run("press Scene16Manager ClickMG6", "wait 2");
		AssertRefused("MG6", "ww16");

		Start();
		// MG6's saved state is set to done before ww16 reloads, which opens the gate and ww39.
		StateList mg6 = new StateList();
		mg6.Add("isMGDone", true);
		GSManager.Instance.SetMGState(6, mg6);
		Start("ww16");
		Run("wait 4");
		scene = Find<Scene16Manager>("Scene16Manager");
		Assert.True(MapOpen("ww39") && scene.goTo39Collider.activeSelf && scene.varotaOtkrito.gameObject.activeSelf);
		Assert.False(scene.varotaZakriti.gameObject.activeSelf || scene.mgCollider.activeSelf);
		// Back leads to ww16_2.
		Run("press Scene16Manager ClickBackButton", "wait 2");
		Assert.Equal("ww16_2", Application.loadedLevelName);
	}

	[Fact]
	public void Ww16_2TheRopeInTheWellLeadsDownToWw17()
	{
		Continue("ww16_2", new[] { "ww7", "ww16_2" }, "P_B16-2Verevka", "P_B15Tort");
		Scene16_2Manager scene = Find<Scene16_2Manager>("Scene16_2Manager");
		// The rope and the hidden object collider start hidden, and the door to ww16 is closed.
		Assert.True(scene.dver16Close.activeSelf);
		Assert.False(scene.verevka.activeSelf || scene.hOGCollider.activeSelf);
		Run("press Scene16_2Manager ClickKalodec", "wait 1");
		Assert.True(scene.windowKalodec.isShow);
		Run("press Scene16_2Manager ClickBackground", "wait 1");
		Assert.False(scene.windowKalodec.isShow);

		// The cake is refused at the well; the rope is used up, hangs in the well and opens ww17.
		Run("drag P_B15Tort kalodecDragHandler", "drag P_B16-2Verevka kalodecDragHandler", "wait 21");
		Assert.True(InInventory("P_B15Tort"));
		Assert.False(InInventory("P_B16-2Verevka"));
		Assert.True(scene.verevka.activeSelf && MapOpen("ww17"));
		Run("press Scene16_2Manager ClickBackButton", "wait 2");
		// Back asks for ww7.
		AssertRefused("ww7", "ww16_2");

		Start("ww16_2");
		// With the rope in place, clicking the well now goes down to ww17 instead of opening its
		// window.
		Run("wait 2", "press Scene16_2Manager ClickKalodec", "wait 2");
		Assert.Equal("ww17", Application.loadedLevelName);
	}

	[Fact]
	public void Ww17TheSpadeUncoversTheMoneyAndTheUmbrellaReachesTheLever()
	{
		Continue("ww17", new[] { "ww16_2", "ww17" }, "P_B17Lopata", "P_B17Zont");
		Scene17Manager scene = Find<Scene17Manager>("Scene17Manager");
		Assert.True(scene.pesok.gameObject.activeSelf && scene.dverZakrito.activeSelf);
		Assert.False(scene.dengiCollider.activeSelf);
		// ClickGoTo18 keeps the player in ww17, with ww18 not among the open map levels.
		Run("press Scene17Manager ClickGoTo18", "wait 2");
		Assert.Equal("ww17", Application.loadedLevelName);

		// The umbrella is refused at the sand; the spade clears the sand and shows the money's
		// collider.
		Run("drag P_B17Zont lopataDragHandler", "drag P_B17Lopata lopataDragHandler", "wait 21");
		Assert.True(InInventory("P_B17Zont"));
		Assert.True(scene.dengiCollider.activeSelf && !scene.pesok.gameObject.activeSelf);
		Run("press Scene17Manager ClickDengiWindow", "wait 1", "press windowDengi ClickDengi", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B20MeshokDeneg"));
		// The first press, made while windowDengi is open, leaves no window showing; the second
		// press opens windowReshotka.
		Run("press Scene17Manager ClickReshotkaWindow", "wait 1");
		Assert.False(scene.windowDengi.isShow || scene.windowReshotka.isShow);
		Run("press Scene17Manager ClickReshotkaWindow", "wait 1");
		Assert.True(scene.windowReshotka.isShow);
		// The umbrella reaches the lever behind the grate, which is then taken as P_B9Richag3.
		Run("drag P_B17Zont zontDragHandler", "wait 21", "press windowReshotka ClickRichag", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B9Richag3"));

		Start("ww17");
		Run("wait 2", "press Scene17Manager ClickDengiWindow", "wait 1");
		// After the reload, the money window no longer holds the money.
		Assert.False(Find<Scene17Manager>("Scene17Manager").windowDengi.dengi.activeSelf);
		Run("press Scene17Manager ClickBackground", "wait 1", "press Scene17Manager ClickGoTo16_2", "wait 2");
		Assert.Equal("ww16_2", Application.loadedLevelName);
	}

	[Fact]
	public void Ww18TheCoinBladeAndStoneOpenTheThreeDoors()
	{
		Continue("ww18", new[] { "ww17", "ww18" }, "P_B18Moneta", "P_B18Gilyotina", "P_B18DragKamen");
		Scene18Manager scene = Find<Scene18Manager>("Scene18Manager");
		Assert.False(scene.dver1Open.gameObject.activeSelf || scene.dver2Open.activeSelf || scene.dver3Open.gameObject.activeSelf);
		// The match window gives the matches P_B27Spichki, which ww19 uses at its fireplace.
		Run("press Scene18Manager ClicSpichkaWindow", "wait 1", "press windowSpichka ClickSpichka", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B27Spichki"));

		// The blade dragged onto back in door 1's window is refused.
		Run("press Scene18Manager ClickBackground", "wait 1", "press Scene18Manager ClicDver1Window", "wait 1", "drag P_B18Gilyotina back", "wait 1");
		Assert.True(InInventory("P_B18Gilyotina"));
		// The coin on the same target opens door 1 and ww20.
		Run("drag P_B18Moneta back", "wait 21", "press Scene18Manager ClicDver2Window", "wait 1");
		Assert.True(scene.dver1Open.gameObject.activeSelf && MapOpen("ww20"));
		// The blade on door 2's target and its lever open door 2 and ww19.
		Run("drag P_B18Gilyotina lezvieDragHandler", "wait 21", "press windowDver2 ClickRichag", "wait 3");
		Assert.True(scene.dver2Open.activeSelf && MapOpen("ww19"));
		// The stone goes on door 3; after the eight-second wait, its flashing is on and ww21 is
		// open.
		Run("press Scene18Manager ClicDver3Window", "wait 1", "drag P_B18DragKamen kamenDragHandler", "wait 21", "press Scene18Manager ClickBackground", "wait 8");
		Assert.True(scene.windowDver3.kamenFlashing.enabled);
		Assert.True(MapOpen("ww21"));

		Start("ww18");
		Run("wait 2");
		Assert.True(Find<Scene18Manager>("Scene18Manager").dver3Open.gameObject.activeSelf);
		// Door 3 now asks for ww21, and after a second reload door 1 loads ww20.
		Run("press Scene18Manager ClicDver3Window", "wait 2");
		AssertRefused("ww21", "ww18");
		Start("ww18");
		Run("wait 2", "press Scene18Manager ClicDver1Window", "wait 3");
		Assert.Equal("ww20", Application.loadedLevelName);
	}

	[Fact]
	public void Ww19TheLeverOpensTheBarrelAndTheFireplaceMakesTheSilverKettle()
	{
		Continue("ww19", new[] { "ww18", "ww19" }, "P_B19Richag", "P_B19Drova", "P_B27Spichki", "P_B19Kotelok", "P_B19Kislota", "P_B19Statuetki");
		Scene19Manager scene = Find<Scene19Manager>("Scene19Manager");
		Assert.True(scene.molekulaNaStule.activeSelf && scene.ruchkaDragHandler.activeSelf && scene.IsAllowOperation());
		// The hidden object collider is shown, with case 7 active.
		Assert.True(scene.hOGCollider.activeSelf && GSManager.Instance.GetHOGHaseActiveCase(7));
		// The wood is refused at the handle; the lever fits it, and clicking the handle shows the
		// red molecule and the open doors.
		Run("drag P_B19Drova ruchkaDragHandler", "drag P_B19Richag ruchkaDragHandler", "wait 21", "press Scene19Manager ClickRuchka", "wait 2");
		Assert.True(InInventory("P_B19Drova"));
		Assert.True(scene.krasniMolekul.activeSelf && scene.dveriOtkritie.gameObject.activeSelf);
		Run("press Scene19Manager ClicStulWindow", "wait 1", "press windowStul ClickMolekulaNaStule", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B21Molekula1"));
		Run("press Scene19Manager ClickBackground", "wait 1");
		Assert.False(scene.windowStul.isShow || scene.molekulaNaStule.activeSelf);

		Run("press Scene19Manager ClicKaminWindow", "wait 1");
		// Five items go into the fireplace in this order, each onto its own handler with a
		// 21-second wait; afterwards the matches are still held and the fire burns.
		foreach (string[] use in new[] { new[] { "P_B19Drova", "dravaDragHandler" }, new[] { "P_B19Kotelok", "kateolDragHandler" }, new[] { "P_B19Kislota", "kolbaDragHandler" }, new[] { "P_B27Spichki", "spichkiDraghandler" }, new[] { "P_B19Statuetki", "statuetkaDraghandler" } })
			Run("drag " + use[0] + " " + use[1], "wait 21");
		Assert.True(InInventory("P_B27Spichki") && scene.fire.gameObject.activeSelf);
		// The finished silver kettle, P_B21KotelokSerebro, is then taken.
		Run("press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B21KotelokSerebro"));

		Start("ww19");
		Run("wait 2");
		scene = Find<Scene19Manager>("Scene19Manager");
		// After the reload, molekulaNaStule and kastrulia stay hidden, while the doors stay open.
		Assert.False(scene.molekulaNaStule.activeSelf || scene.kastrulia.activeSelf);
		Assert.True(scene.dveriOtkritie.gameObject.activeSelf && scene.IsAllowOperation());
		Run("press Scene19Manager ClickGoTo22", "wait 2");
		// ClickGoTo22 asks for ww22.
		AssertRefused("ww22", "ww19");
	}

	[Fact]
	public void Ww20TheMoneyAndEternalFlameShutTheDemonInItsCageAndTheSafeOpensAfterItsGame()
	{
		Continue("ww20", new[] { "ww18", "ww20" }, "P_B20MeshokDeneg", "P_B20VechnoePlamya", "P_B11Skalpel");
		Scene20Manager scene = Find<Scene20Manager>("Scene20Manager");
		// The demon's start video plays on entry.
		Assert.Contains("VideoPlayer: demon_alchnost_start.mp4", log.ToString());
		Assert.True(scene.demon.activeSelf && scene.dverKletkiOtkrito.activeSelf);
		// The scalpel is refused at the money's target in the cage window.
		Run("press Scene20Manager ClickKletkaWindow", "wait 1", "drag P_B11Skalpel moneyDragHandler", "wait 1");
		Assert.True(InInventory("P_B11Skalpel"));
		// The money and then the eternal flame, each with its own wait, end the demon with its
		// death video.
		Run("drag P_B20MeshokDeneg moneyDragHandler", "wait 21", "drag P_B20VechnoePlamya vechnoePlamiaDragHandler", "wait 21");
		Assert.Contains("VideoPlayer: demon_alchnost_death.mp4", log.ToString());
		Assert.False(scene.demon.activeSelf || InInventory("P_B20VechnoePlamya"));
		// While MG8 is unsolved, the hiding place asks for the MG8 level.
		Run("press Scene20Manager ClickBackground", "wait 1", "press Scene20Manager ClickTainikWindow", "wait 2");
		AssertRefused("MG8", "ww20");

		Start();
		// With MG8 saved as done, the reloaded scene shows the hiding-place window already open.
		StateList mg8 = new StateList();
		mg8.Add("isMGDone", true);
		GSManager.Instance.SetMGState(8, mg8);
		Start("ww20");
		Run("wait 4");
		scene = Find<Scene20Manager>("Scene20Manager");
		Assert.True(scene.windowTainik.isShow && scene.okritayaDverTainika.activeSelf);
		// Its rune, P_B6Runa8, is taken, and the hidden object collider appears.
		Run("press windowTainik ClickRuna", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B6Runa8") && scene.hOGCollider.activeSelf);
		Run("press Scene20Manager ClickBackground", "wait 1", "press Scene20Manager ClickBackButton", "wait 2");
		// Back leads to ww18.
		Assert.Equal("ww18", Application.loadedLevelName);
	}
}
