using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The mini-games MG0-MG18: each opened by a player as its scene would open it, played, skipped and left.</summary>
public class MiniGameTests : GameTest
{
	/// <summary>A new player, then the mini-game's level; the items are those the player brought from the scene.</summary>
	T Open<T>(int n, params string[] items) where T : BaseMGManager
	{
		GameTestPlayer();
		return Reopen<T>(n, items);
	}

	/// <summary>A new player at the main menu, whose saves the test then writes.</summary>
	void GameTestPlayer()
	{
		Start();
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1");
		EarnClusters();
	}

	T Reopen<T>(int n, params string[] items) where T : BaseMGManager
	{
		// The level is loaded directly, as its scene would open it. The first wait lets it set up
		// before the items arrive, and the second lets the inventory take them.
		Start("MG" + n);
		Run("wait 2");
		// Each item is added with its name as both arguments.
		foreach (string item in items) Find<HUDManager>("HUDManager").AddPredmetInsideMenu(item, item);
		Run("wait 2");
		// The manager's object is named after its type, for example "MG0Manager".
		return Find<T>(typeof(T).Name);
	}

	/// <summary>Save and exit through the pause menu: the level is left for the main menu.</summary>
	static void Leave()
	{
		// Three seconds cover the fade and the load of the main menu.
		Run("press HUDManager ClickMenu", "wait 1", "press PauseWindow ClickSaveAndExitBtn", "wait 3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>The skip button fills over time; once full, a press skips.</summary>
	static void Skip()
	{
		// It takes 34 seconds to fill the skip; a press before that skips nothing, as the MG10
		// test shows. The last 8 seconds let the skip play out.
		Run("wait 34", "press skipFiller ClickMe", "wait 8");
	}

	void AssertAskedFor(string level)
	{
		AssertLevelAsked(level);
	}

	static StateList Saved(int mg) { return GSManager.Instance.GetMGState(mg); }

	/// <summary>A saved state of the mini-game, as an earlier visit left it (pairs of key and value).</summary>
	static void Save(int mg, params object[] pairs)
	{
		var state = new StateList();
		// Pairs are read two at a time. An odd count throws on the missing value, and each value
		// must be a bool or an int, or the cast throws. With no pairs, as in Save(3), an empty
		// state is written.
		for (int i = 0; i < pairs.Length; i += 2)
		{
			if (pairs[i + 1] is bool b) state.Add((string)pairs[i], b);
			else state.Add((string)pairs[i], (int)pairs[i + 1]);
		}
		GSManager.Instance.SetMGState(mg, state);
	}


	/// <summary>An item used on its place; the inventory then closes its gap, which holds other actions for a while.</summary>
	static void Use(string item, string place)
	{
		Run("drag " + item + " " + place, "wait 21");
	}

	static bool Flag(StateList state, string key)
	{
		// A missing state or a missing key reads as false.
		return state != null && state.TryGetBoolValue(key, out bool value) && value;
	}

	static bool SceneFlag(string scene, string key) { return Flag(GSManager.Instance.GetSceneState(scene), key); }

	/// <summary>The finger takes a ring at its handle (r pixels above the centre) and turns it by the angle, clockwise.</summary>
	/// <summary>Turns the planet to the angle (clockwise from up); a drag across the centre (a planet's random angle near a
	/// half turn away) has no direction, so the finger turns again from where the planet stands, as a player would.</summary>
	static void TurnTo(string handle, Vector2 center, float r, Transform planet, float angle)
	{
		// The difference is wrapped into [-180, 180) so the finger takes the shorter way: a target
		// of 90 with the planet at -170 gives 260, wrapped to -100. There are at most three tries,
		// and within 0.5° counts as there.
		for (int i = 0; i < 3 && Mathf.Abs(Mathf.Repeat(angle - Clockwise(planet) + 180, 360) - 180) > 0.5f; i++)
			Turn(handle, center, r, Mathf.Repeat(angle - Clockwise(planet) + 180, 360) - 180);
	}

	static void Turn(string handle, Vector2 center, float r, float angle)
	{
		float a = angle * Mathf.Deg2Rad;
		// The drag ends r pixels from the centre at the angle, clockwise from up, rounded to whole
		// pixels: 90° with r 60 about (512, 384) ends at (572, 384).
		Run("drag " + handle + " " + Mathf.RoundToInt(center.x + r * Mathf.Sin(a)) + "," + Mathf.RoundToInt(center.y + r * Mathf.Cos(a)), "wait 1");
	}

	static float Clockwise(Transform t)
	{
		// Unity's z angle counts anticlockwise in [0, 360). Negated and wrapped, it becomes
		// clockwise in [-180, 180): a z of 270 gives 90.
		float z = -t.localRotation.eulerAngles.z;
		return Mathf.Repeat(z + 180, 360) - 180;
	}

	[Fact]
	public void MG0_ThePlanetTakenInTurnsThePlanetsIntoPlaceAndTheScene1MechanismWorks()
	{
		// Until the taken planet is placed, the missing planet stays hidden.
		MG0Manager mg = Open<MG0Manager>(0, "P_B2Planeta");
		Assert.False(mg.missingPlanet.activeSelf);
		Run("drag P_B2Planeta hintCollider", "wait 1");
		Assert.True(mg.missingPlanet.activeSelf);

		Leave();
		mg = Reopen<MG0Manager>(0);
		Assert.True(mg.missingPlanet.activeSelf);
		var center = new Vector2(512, 384);
		TurnTo("planets0_handle", center, 60, mg.planets[0], 90);
		Assert.Equal(90, Clockwise(mg.planets[0]), 0);
		// Ring i's handle sits 60 + 30·i pixels from the centre, that is 60 to 180.
		for (int i = 0; i < 5; i++) TurnTo("planets" + i + "_handle", center, 60 + 30 * i, mg.planets[i], 0);
		// Rounding to two places lets a ring that stops a hair off 0 still count as upright.
		Assert.All(mg.planets, p => Assert.Equal(0, Math.Round(Clockwise(p), 2) % 360));
		Run("wait 5");
		Assert.True(SceneFlag("1", "gameDone"));
		AssertAskedFor("ww1");

		mg = Reopen<MG0Manager>(0);
		// A skip also leaves every planet upright.
		Skip();
		Assert.All(mg.planets, p => Assert.Equal(0, Math.Round(Clockwise(p), 2) % 360));
	}

	[Fact]
	public void MG1_TheBoardWipedTakesTheChipsAndTheBoxOpensOnTheMedallion()
	{
		MG1Manager mg = Open<MG1Manager>(1, "P_B2-2Mochalka");
		// On the dirty board a chip won't go down, and its position stays -1.
		Run("drag fishkiNaStoleCollider0 0", "wait 1");
		Assert.Equal(-1, mg.fishkiCurrentPos[0]);
		Use("P_B2-2Mochalka", "doskaCollider");
		Assert.False(mg.griaz.gameObject.activeSelf);

		Leave();
		mg = Reopen<MG1Manager>(1);
		Assert.False(mg.griaz.gameObject.activeSelf);
		// A chip in the wrong place shows there but is not marked as home.
		Run("drag fishkiNaStoleCollider0 5", "wait 1");
		Assert.True(mg.fishka0[5].activeSelf);
		Assert.False(mg.fishkiNaMeste[0].activeSelf);
		// every chip placed, the last one rightly, but two on each other's place: the box stays shut
		Run("drag fishkiNaStoleCollider5 0");
		for (int i = 1; i < 7; i++) if (i != 5) Run("drag fishkiNaStoleCollider" + i + " " + i);
		Run("wait 8");
		Assert.False(Flag(Saved(1), "isShkatulkaOtkrita"));
		Run("drag 0 5", "drag 5 0", "wait 1");
		Assert.True(mg.fishkiNaMeste[0].activeSelf);
		Run("drag fishkiNaStoleCollider5 5", "wait 8");
		Assert.True(Flag(Saved(1), "isShkatulkaOtkrita"));
		Assert.True(mg.medalion.activeSelf);
		Run("press MG1Manager ClickMedalion", "wait 2");
		AssertAskedFor("ww2");
		Start();
		// The medallion, once taken, is gone after a restart.
		Assert.False(GSManager.Instance.GetMG1MedalionPresent());

		// The saved board is clean, so the skip starts from the chips.
		Save(1, "isDoskaChistaya", true);
		mg = Reopen<MG1Manager>(1);
		Skip();
		Assert.True(Flag(Saved(1), "isShkatulkaOtkrita"));
	}

	[Fact]
	public void MG1_AChipMovesASecondAfterTheStatuetteIsTaken()
	{
		GameTestPlayer();
		Save(1, "isDoskaChistaya", true);
		// the inventory up, as the scene left it: the mini-game moves it down
		var inventory = new StateList();
		inventory.Add("isJacheikaUpState", true);
		GSManager.Instance.SetJacheikaState(inventory);
		MG1Manager mg = Reopen<MG1Manager>(1);
		// The chip is dragged only after the statuette has gone to the inventory and a second has
		// passed.
		Run("press MG1Manager ClickStatuetka", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 1", "drag fishkiNaStoleCollider0 5", "wait 1");
		Assert.True(mg.fishka0[5].activeSelf);
	}

	[Fact]
	public void MG2_PartsGoInTheirOrderAMisplacedOneFallsBackAndLevelMg2IsThisOne()
	{
		MG2Manager mg = Open<MG2Manager>(2);
		// Part 3 out of turn falls back: it stays on the back and is not set.
		Run("drag naBackObjectCollider3 0", "wait 1");
		Assert.True(mg.naBack[3].activeSelf);
		Assert.False(mg.ustanovlennie[3].activeSelf);
		Run("drag naBackObjectCollider0 0", "wait 1");
		Assert.True(mg.ustanovlennie[0].activeSelf);

		Leave();
		mg = Reopen<MG2Manager>(2);
		// A set part is not kept across visits.
		Assert.False(mg.ustanovlennie[0].activeSelf);
		for (int i = 0; i < 10; i++) Run("drag naBackObjectCollider" + i + " " + i);
		Run("wait 2");
		Assert.True(SceneFlag("9", "gameDone"));
		AssertAskedFor("ww9");

		Start("MG2");
		Run("wait 2");
		// Loaded directly, the level still gets id 2.
		Assert.Equal(2, Find<MG2Manager>("MG2Manager").id);
		// The log is cleared so that only the skip's request for ww9 is checked.
		log.Clear();
		Skip();
		AssertAskedFor("ww9");
	}

	[Fact]
	public void MG3_ThePictureHungTheSameThingsFoundOpenTheHidingPlace()
	{
		MG3Manager mg = Open<MG3Manager>(3, "P_B11Kartina", "P_B11Kniga1");
		// A wrong item on the picture goes back to the inventory, and the objects can't be clicked
		// until the picture hangs.
		Run("drag P_B11Kniga1 kartinaDragHandler", "wait 1");
		Assert.True(InInventory("P_B11Kniga1"));
		Assert.False(mg.colliders[0].activeSelf);
		Use("P_B11Kartina", "kartinaDragHandler");
		Assert.True(mg.kartina.activeSelf);
		Assert.True(GSManager.Instance.GetMG3ForScene11KortinaNameste());
		for (int i = 0; i < 14; i++) Run("press MG3Manager ClickObject " + i);

		Leave();
		mg = Reopen<MG3Manager>(3);
		// The 14 objects found stay found, and only the fifteenth remains.
		Assert.False(mg.colliders[13].activeSelf);
		Assert.True(mg.colliders[14].activeSelf);
		Run("press MG3Manager ClickObject 14", "wait 3");
		Assert.True(SceneFlag("11", "isTainikOtkrit"));
		AssertAskedFor("ww11");

		Start();
		// With an empty saved state, the objects are clickable again from the first.
		Save(3);
		mg = Reopen<MG3Manager>(3);
		Assert.True(mg.colliders[0].activeSelf);
		Skip();
		Assert.True(Flag(Saved(3), "isMGDone"));
	}

	[Fact]
	public void MG4_BooksPushedInOrderOpenTheLibraryAndAWrongOneSendsThemBack()
	{
		MG4Manager mg = Open<MG4Manager>(4, "P_B11Kniga1", "P_B11Kniga2");
		Use("P_B11Kniga1", "missingBook1Colloder");
		Use("P_B11Kniga2", "missingBook2Colloder");
		Assert.True(mg.knigiCollider[0].activeSelf);

		Leave();
		mg = Reopen<MG4Manager>(4);
		Assert.True(GSManager.Instance.GetMG4IsKniga2Nameste());
		// Book 2 out of turn sends book 0 back out.
		Run("press MG4Manager ClickBook 0", "wait 1", "press MG4Manager ClickBook 2", "wait 1");
		Assert.False(mg.knigiVnutri[0].activeSelf);
		Assert.True(mg.knigiCollider[2].activeSelf);
		for (int i = 0; i < 8; i++) Run("press MG4Manager ClickBook " + i, "wait 0.5");
		Run("wait 8");
		Assert.True(GSManager.Instance.GetMG4Done());
		AssertAskedFor("ww11");

		Start();
		Save(4, "_isMissingBook1Present", true, "_isMissingBook2Present", true);
		Reopen<MG4Manager>(4);
		log.Clear();
		Skip();
		Assert.True(GSManager.Instance.GetMG4Done());
		AssertAskedFor("ww11");
	}

	[Fact]
	public void MG5_AnimalsSetOnThePlacesAreSwappedIntoOrder()
	{
		GameTestPlayer();
		// Places 0 and 1 hold each other's animals, and place 5 is empty (-1).
		Save(5, "_state_0", 1, "_state_1", 0, "_state_2", 2, "_state_3", 3, "_state_4", 4, "_state_5", -1);
		MG5Manager mg = Reopen<MG5Manager>(5, "P_B13Kenguru");
		// With place 5 still empty, the swap does nothing.
		Run("drag 0 1", "wait 1");
		Assert.Equal(1, mg._states[0]);
		// The kangaroo put on a taken place goes back to the inventory.
		Run("drag P_B13Kenguru 4", "wait 1");
		Assert.True(InInventory("P_B13Kenguru"));
		Use("P_B13Kenguru", "5");
		Assert.Equal(5, mg._states[5]);

		Leave();
		mg = Reopen<MG5Manager>(5);
		Assert.Equal(1, mg._states[0]);
		// With every animal set, swapping 0 and 1 finishes the game.
		Run("drag 0 1", "wait 3");
		Assert.True(SceneFlag("13", "isMG5Done"));
		AssertAskedFor("ww13");

		Start();
		Save(5, "_state_0", 1, "_state_1", 0, "_state_2", 2, "_state_3", 3, "_state_4", 4, "_state_5", 5);
		mg = Reopen<MG5Manager>(5);
		log.Clear();
		Skip();
		AssertAskedFor("ww13");
	}

	[Fact]
	public void MG6_TheScalesBalanceOnlyWithTheRightStonesInTheBowls()
	{
		MG6Manager mg = Open<MG6Manager>(6, "P_B16KamniBelie", "P_B16KamniChernie");
		Use("P_B16KamniBelie", "whiteDragHandler");
		Use("P_B16KamniChernie", "blackDragHandler");
		Assert.True(mg.whiteDownCollider[0].activeSelf);

		Run("press MG6Manager ClickWhiteDown 1", "wait 1");
		Assert.True(mg.whiteUpCollider[1].activeSelf);

		// a new visit finds the stones back on the shelves
		Leave();
		mg = Reopen<MG6Manager>(6);
		Assert.True(mg.whiteUpCollider[1].activeSelf);
		// A wrong set of stones leaves the scales unbalanced even after 30 seconds.
		Run("press MG6Manager ClickWhiteUp 0", "wait 30");
		Assert.False(GSManager.Instance.GetMG6Done());
		Run("press MG6Manager ClickWhiteDown 0");
		foreach (int i in new[] { 1, 2, 3 }) Run("press MG6Manager ClickWhiteUp " + i);
		foreach (int i in new[] { 0, 1, 3 }) Run("press MG6Manager ClickBlackUp " + i);
		Run("wait 60");
		Assert.True(GSManager.Instance.GetMG6Done());
		AssertAskedFor("ww16");

		Start();
		Save(6, "isBlackKamniPresent", true, "isWhiteKamniPresent", true);
		Reopen<MG6Manager>(6);
		log.Clear();
		Skip();
		Assert.True(GSManager.Instance.GetMG6Done());
		AssertAskedFor("ww16");
	}

	[Fact]
	public void MG7_TheSoupCookedFillsTheSyringeAndTheBowlMustBeEmptiedFirst()
	{
		GameTestPlayer();
		Save(7, "isKuvshinPresent", false, "isKuvshinProbkaNaStole", true, "isOrexVstavlenVortu", true, "isOrexRazbit", true,
			"isKoricaVTarelke", true, "isKoricaRazrushen", true, "isChesnokRezan", true, "isPerecVKofemolke", true, "isPerecSdelanMelkim", true,
			"isJitkostVSupe", true, "isPerecVSupe", true, "isKoricaVSupe", true, "isChesnokVSupe", true, "isOrexVSupe", true);
		MG7Manager mg = Reopen<MG7Manager>(7, "P_B12Polyn", "P_B12GolovaZmei", "P_B01Shpric");
		// This mini-game has no skip button.
		Assert.Null(Player.Find("skip"));
		// The syringe offered before the soup is cooked goes back to the inventory.
		Run("drag P_B01Shpric kastrulia", "wait 1");
		Assert.True(InInventory("P_B01Shpric"));
		Use("P_B12Polyn", "doska");
		Run("press MG7Manager ClickNoj", "drag nojNaStole doska", "wait 5");
		Assert.True(mg.polinVPiale.gameObject.activeSelf);
		// With the wormwood still in the bowl, the grinder only gives the empty-bowl hint.
		Run("press MG7Manager ClickKofemolka", "wait 1");
		Assert.Equal(LocalizationManager.Instance.GetKeyText("mg7_emptybowl"), mg.hint._text.text);

		Leave();
		mg = Reopen<MG7Manager>(7);
		Assert.True(mg.polinVPiale.gameObject.activeSelf);
		Run("wait 10", "press MG7Manager ClickPiala", "drag pialaContainer kastrulia", "wait 5");
		Use("P_B12GolovaZmei", "kastrulia");
		Run("wait 3", "press MG7Manager ClickLojka", "drag lojkaNaStole kastrulia", "wait 5");
		Use("P_B01Shpric", "kastrulia");
		Run("press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B12ShpricZelye"));
		Assert.Contains("BFG: mini-game 7 finished", log.ToString());
	}

	[Fact]
	public void MG8_EachCoinInItsSlotTurnsItsArrowAndAllFourRowsFinish()
	{
		MG8Manager mg = Open<MG8Manager>(8, "P_B20Monety");
		Use("P_B20Monety", "monetiDragHandler");
		Assert.True(mg.polkaMoneti0[1].activeSelf);

		Leave();
		mg = Reopen<MG8Manager>(8);
		Assert.True(Flag(Saved(8), "isMonetiVstavleni"));
		Quaternion arrow = mg.rotates[1].localRotation;
		// A coin in the wrong slot leaves the arrow unmoved, while in its own slot it turns the
		// arrow.
		Run("drag polkaMoneti01 pos02", "wait 1");
		Assert.Equal(arrow, mg.rotates[1].localRotation);
		Run("drag pos02 pos01", "wait 1");
		Assert.NotEqual(arrow, mg.rotates[1].localRotation);
		for (int row = 0; row < 4; row++)
			for (int i = 0; i < 5; i++)
				if (row != 0 || i != 1) Run("drag polkaMoneti" + row + i + " pos" + row + i);
		Run("wait 5");
		Assert.True(GSManager.Instance.GetMG8Done());
		AssertAskedFor("ww20");

		Start();
		Save(8, "isMonetiVstavleni", true);
		Reopen<MG8Manager>(8);
		log.Clear();
		Skip();
		AssertAskedFor("ww20");
	}

	[Fact]
	public void MG9_PiecesPutAsideWhileTheRingsTurnComeBackInTheirPlaces()
	{
		MG9Manager mg = Open<MG9Manager>(9, "P_B33Disc");
		Use("P_B33Disc", "diskDragHandler");
		Assert.True(GSManager.Instance.GetMG9DiskPresent());
		var center = new Vector2(512, 384);
		// the outer ring: 1 and 7 changed places
		Run("click disk_left_collider", "wait 1", "click disk_right_collider", "wait 1");
		Assert.Equal(-1, mg.disk3States[9]);
		Turn("disk2_handle", center, 200, 63);
		Run("wait 2");
		Assert.Equal(9, mg.disk2States[1]);
		Run("click disk_left_collider", "wait 1", "click disk_right_collider", "wait 1");
		Run("click disk_left_collider", "wait 1");
		Assert.Equal(-2, mg.disk2States[1]);
		Turn("disk2_handle", center, 200, 93);
		Run("wait 2");
		Turn("disk2_handle", center, 200, 93);
		Run("wait 2", "press MG9Manager ClickLeftFree", "wait 1", "press MG9Manager ClickRightFree", "wait 1");
		Turn("disk2_handle", center, 200, 123);
		Run("wait 2", "press MG9Manager ClickLeftFree", "wait 1", "press MG9Manager ClickRightFree", "wait 1");
		Assert.Equal(Enumerable.Range(0, 12), mg.disk2States);
		// the inner ring: 6 and 7 changed places
		foreach (float turn in new float[] { 63, 0, 33, 0, -33, 1, 33, 1, -93 })
		{
			// In this list, 0 and 1 stand for a left click and a left-free press, not for turns,
			// so a turn of exactly 0 or 1 degree can't be written here.
			if (turn == 0) Run("click disk_left_collider");
			else if (turn == 1) Run("press MG9Manager ClickLeftFree");
			else Turn("disk3_handle", center, 130, turn);
			Run("wait 2");
		}
		Run("wait 3");
		AssertAskedFor("ww33");
		Start();
		Assert.True(GSManager.Instance.GetMG9Done());

		Reopen<MG9Manager>(9);
		log.Clear();
		Skip();
		AssertAskedFor("ww33");
	}

	[Fact]
	public void MG10_TheAngelsTurnedAThirdApartFreeTheirHearts()
	{
		MG10Manager mg = Open<MG10Manager>(10);
		// Pressed before it has filled, the skip does nothing.
		Run("press skipFiller ClickMe", "wait 2");
		Assert.DoesNotContain("ww34", log.ToString());
		var center = new Vector2(512, 384);
		Turn("angels1_handle", center, 160, 60);
		Run("wait 1");
		// A single 60° turn is not yet a third.
		Assert.DoesNotContain("ww34", log.ToString());
		Turn("angels1_handle", center, 160, 60);
		Turn("angels2_handle", center, 220, -120);
		Run("wait 1");
		AssertAskedFor("ww34");
		Start();
		Assert.True(GSManager.Instance.GetMG10Done());

		Reopen<MG10Manager>(10);
		log.Clear();
		Skip();
		AssertAskedFor("ww34");
	}

	[Fact]
	public void MG10_ASkipEmptiesTheSkipSoMG13sFillsAnew()
	{
		Open<MG10Manager>(10);
		Skip();
		Reopen<MG13Manager>(13);
		Run("press skipFiller ClickMe", "wait 2");
		Assert.DoesNotContain("mini-game 13 skipped", log.ToString());
		// filled anew, it skips MG13, whose moving tiles are not the fader's
		Skip();
		Assert.Contains("mini-game 13 skipped", log.ToString());
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void MG11_TheDisksTurnedByQuartersBringTheSymbolsHome()
	{
		MG11Manager mg = Open<MG11Manager>(11, "P_B26Zvezda");
		Use("P_B26Zvezda", "zvezdaDragHandler");
		Assert.True(mg.zvezda.gameObject.activeSelf);

		Leave();
		mg = Reopen<MG11Manager>(11);
		Assert.True(mg.zvezda.gameObject.activeSelf);
		// The disks turn about (362 or 662, 234 or 534), with their handles 60 pixels out.
		Turn("disks2_handle", new Vector2(662, 534), 60, 92);
		Run("wait 2");
		Assert.Equal(new[] { 13, 3, 4, 5 }, mg.disk2Elements);
		Turn("disks2_handle", new Vector2(662, 534), 60, -92);
		Run("wait 2");
		Turn("disks1_handle", new Vector2(362, 534), 60, -92);
		Run("wait 2");
		Assert.Equal(new[] { 0, 1, 12, 2 }, mg.disk1Elements);
		Turn("disks4_handle", new Vector2(662, 234), 60, 92);
		Run("wait 2");
		Turn("disks4_handle", new Vector2(662, 234), 60, 92);
		Run("wait 5");
		AssertAskedFor("ww26");
		Start();
		Assert.True(GSManager.Instance.GetMG11Done());

		Reopen<MG11Manager>(11);
		log.Clear();
		Skip();
		AssertAskedFor("ww26");
	}

	[Fact]
	public void MG12_TheReactionLitGivesTheAcidAndMatchesNeedTheSpiritFirst()
	{
		GameTestPlayer();
		Save(12, "isJitkostPresent", true, "isSpiralPresent", true);
		MG12Manager mg = Reopen<MG12Manager>(12, "P_B43Spichki", "P_B43Spirt", "P_B43Shpric");
		// This mini-game has no skip button.
		Assert.Null(Player.Find("skip"));
		// The matches offered before the spirit go back to the inventory.
		Run("drag P_B43Spichki suxoi_spichka_jitkost_dragHandler", "wait 1");
		Assert.True(InInventory("P_B43Spichki"));
		Use("P_B43Spirt", "suxoi_spichka_jitkost_dragHandler");
		Run("press MG12Manager ClickKey", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B41Kluch"));

		Leave();
		mg = Reopen<MG12Manager>(12);
		Assert.True(mg.spirt.gameObject.activeSelf);
		// The key, once taken, is no longer in the scene.
		Assert.False(GSManager.Instance.GetMG12KluchPresent());
		Use("P_B43Spichki", "suxoi_spichka_jitkost_dragHandler");
		Assert.True(mg.rightColbaGreen.gameObject.activeSelf);
		Use("P_B43Shpric", "shpricDragHandler");
		Run("press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory("P_B43KislotaShpric"));
		Assert.Contains("BFG: mini-game 12 finished", log.ToString());
	}

	[Fact]
	public void MG13_TilesSlideTowardTheGapAndTheFacesInTheBottomRowOpenTheCellar()
	{
		MG13Manager mg = Open<MG13Manager>(13);
		Run("click fishka4", "wait 2");
		Assert.Equal(1, mg.fishki[4].pos.x);
		Assert.Equal(0, mg.fishki[4].pos.y);
		Run("click fishka1", "wait 3");
		Assert.Equal(0, mg.fishki[0].pos.x);
		Assert.Equal(2, mg.freeFishkaPos.x);

		Leave();
		mg = Reopen<MG13Manager>(13);
		Assert.Equal(1, mg.fishki[0].pos.x);
		Run("click fishka1", "wait 3", "click fishka2", "wait 3");
		Assert.True(SceneFlag("11", "isDverPodvalaOtkrito"));
		AssertAskedFor("ww11");

		Reopen<MG13Manager>(13);
		log.Clear();
		Skip();
		AssertAskedFor("ww11");
	}

	[Fact]
	public void MG14_TheDrumsSetTo924OpenTheSafe()
	{
		MG14Manager mg = Open<MG14Manager>(14, "P_B08Statoskop");
		Use("P_B08Statoskop", "statoskopDragHandler");
		Assert.True(mg.statoskop.activeSelf);
		// The second press comes while the drum is still turning and is lost, so the drum shows 1.
		Run("press MG14Manager ClickBaraban 0", "press MG14Manager ClickBaraban 0", "wait 1.2");
		Assert.True(mg.cifri0[1].activeSelf);

		Leave();
		mg = Reopen<MG14Manager>(14);
		Assert.True(mg.barabanColliders[0].activeSelf);
		// Drums 0, 1 and 2 get 9, 2 and 4 presses, each waited out, to set 924.
		foreach (var drum in new[] { new[] { 0, 9 }, new[] { 1, 2 }, new[] { 2, 4 } })
			for (int i = 0; i < drum[1]; i++) Run("press MG14Manager ClickBaraban " + drum[0], "wait 1.2");
		Run("wait 5");
		Assert.True(GSManager.Instance.GetMG14Done());
		AssertAskedFor("ww8");

		Start("MG14");
		// Opened again after solving, the drums still show the code.
		Assert.True(Find<MG14Manager>("MG14Manager").cifri1[2].activeSelf);
		Start();
		Save(14, "isStatoskopNameste", true);
		Reopen<MG14Manager>(14);
		log.Clear();
		Skip();
		AssertAskedFor("ww8");
	}

	[Fact]
	public void MG15_TheCoinsTurnedAndSwappedIntoOrder()
	{
		GameTestPlayer();
		Save(15, "moneta1", true, "moneta2", true, "moneta3", true, "moneta4", true, "moneta5", true, "moneta6", true,
			"moneta7", true, "moneta8", true, "moneta9", true);
		MG15Manager mg = Reopen<MG15Manager>(15, "P_B46Moneta12");
		Use("P_B46Moneta12", "monetiDragHandler");
		Assert.True(mg.moneti[11].gameObject.activeSelf);

		Leave();
		mg = Reopen<MG15Manager>(15);
		Run("press MG15Manager ClickSwap4With6", "wait 2");
		// One swap moves the coins out of order, and a second swap undoes it.
		Assert.Equal(5, mg.monetiStates[4]);
		Run("press MG15Manager ClickSwap4With6", "wait 2", "press MG15Manager ClickRotateLeft", "wait 15");
		Assert.Equal(0, mg.monetiStates[0]);
		Run("press MG15Manager ClickSwap4With6", "wait 12");
		AssertAskedFor("ww46");
		Start();
		Assert.True(GSManager.Instance.GetMG15Done());

		Reopen<MG15Manager>(15);
		log.Clear();
		Skip();
		AssertAskedFor("ww46");
	}

	[Fact]
	public void MG16_PiecesSwappedTwoByTwoCompleteThePicture()
	{
		MG16Manager mg = Open<MG16Manager>(16, "P_B43Pazl");
		Use("P_B43Pazl", "puzlDragHandler");
		Assert.True(GSManager.Instance.GetMG16PazlPresent());

		Leave();
		mg = Reopen<MG16Manager>(16);
		Run("click kubikiPos11", "click kubikiPos12", "wait 1");
		// Swapping 11 and 12 puts both out of place; swapping them back puts them right.
		Assert.False(mg.kubikiPravilni1[1].activeSelf);
		Run("click kubikiPos11", "click kubikiPos12", "wait 1");
		Assert.True(mg.kubikiPravilni1[1].activeSelf);
		Run("click kubikiPos00", "click kubikiPos01", "wait 1", "click kubikiPos23", "click kubikiPos32", "wait 5");
		AssertAskedFor("ww43");
		Start();
		Assert.True(GSManager.Instance.GetMG16Done());

		Reopen<MG16Manager>(16);
		log.Clear();
		Skip();
		AssertAskedFor("ww43");
	}

	[Fact]
	public void MG16_TheLastSwapFinishesOnce()
	{
		GameTestPlayer();
		Save(16, "isPuzlPrezent", true);
		Reopen<MG16Manager>(16);
		Run("click kubikiPos00", "click kubikiPos01", "wait 1", "click kubikiPos23", "click kubikiPos32", "wait 5");
		// The finish must be logged exactly once, even though the last swap completes the picture.
		Assert.Single(log.ToString().Split('\n'), l => l.Contains("mini-game 16 finished"));
	}

	[Fact]
	public void MG17_ClampsMovedToFreeHolesUntilNoWiresCross()
	{
		MG17Manager mg = Open<MG17Manager>(17);
		Run("drag 0_0 0_1", "wait 2");
		Assert.Equal(0, mg.states[0].Second);
		Run("drag 1_1 2_1", "wait 1");
		Assert.Equal(2, mg.states[7].First);
		Run("press MG17Manager ClickReset", "wait 1");
		// Reset returns the moved clamp to its hole.
		Assert.Equal(1, mg.states[7].First);

		Leave();
		mg = Reopen<MG17Manager>(17);
		Run("drag 3_2 1_2", "wait 1", "drag 1_1 2_1", "wait 2");
		Assert.True(GSManager.Instance.GetMG17Done());
		AssertAskedFor("ww45");

		Reopen<MG17Manager>(17);
		log.Clear();
		Skip();
		AssertAskedFor("ww45");
	}

	[Fact]
	public void MG18_BooksSwappedIntoOrderOnBothShelvesLightUp()
	{
		MG18Manager mg = Open<MG18Manager>(18, "P_B47KnigaLev", "P_B47KnigaScorp");
		Use("P_B47KnigaLev", "knigaDragHandler");
		Use("P_B47KnigaScorp", "knigaDragHandler");
		Assert.True(mg.knigiUp[4].gameObject.activeSelf);

		Leave();
		mg = Reopen<MG18Manager>(18);
		Assert.True(GSManager.Instance.GetMG18DownBookPresent());
		Run("press MG18Manager ClickBookUp 1", "press MG18Manager ClickBookUp 1", "wait 1");
		// A book pressed twice swaps with nothing. The next two presses swap places 0 and 2, which
		// lights the upper shelf.
		Assert.Equal(new[] { 2, 1, 0, 3, 4, 5 }, mg.statesUp);
		Run("press MG18Manager ClickBookUp 0", "press MG18Manager ClickBookUp 2", "wait 2");
		Assert.True(mg.upSvet.activeSelf);
		Run("press MG18Manager ClickBookDown 3", "press MG18Manager ClickBookDown 5", "wait 7");
		AssertAskedFor("ww47");
		Start();
		Assert.True(GSManager.Instance.GetMG18Done());

		Reopen<MG18Manager>(18);
		log.Clear();
		Skip();
		AssertAskedFor("ww47");
	}
}
