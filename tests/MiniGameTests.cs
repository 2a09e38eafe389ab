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
		Start();
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1");
		return Reopen<T>(n, items);
	}

	/// <summary>A new player at the main menu, whose saves the test then writes.</summary>
	void GameTestPlayer()
	{
		Start();
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1");
	}

	T Reopen<T>(int n, params string[] items) where T : BaseMGManager
	{
		Start("MG" + n);
		Run("wait 2");
		foreach (string item in items) Find<HUDManager>("HUDManager").AddPredmetInsideMenu(item, item);
		Run("wait 2");
		return Find<T>(typeof(T).Name);
	}

	/// <summary>Save and exit through the pause menu: the level is left for the main menu.</summary>
	static void Leave()
	{
		Run("press HUDManager ClickMenu", "wait 1", "press PauseWindow ClickSaveAndExitBtn", "wait 3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>The skip button fills over time; once full, a press skips.</summary>
	static void Skip()
	{
		Run("wait 34", "press skipFiller ClickMe", "wait 8");
	}

	void AssertAskedFor(string level)
	{
		Assert.Contains("Level '" + level + "' couldn't be loaded because it is not in the build", log.ToString());
	}

	static StateList Saved(int mg) { return GSManager.Instance.GetMGState(mg); }

	/// <summary>A saved state of the mini-game, as an earlier visit left it (pairs of key and value).</summary>
	static void Save(int mg, params object[] pairs)
	{
		var state = new StateList();
		for (int i = 0; i < pairs.Length; i += 2)
		{
			if (pairs[i + 1] is bool b) state.Add((string)pairs[i], b);
			else state.Add((string)pairs[i], (int)pairs[i + 1]);
		}
		GSManager.Instance.SetMGState(mg, state);
	}

	static bool InInventory(string item)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Jacheika)).Cast<Jacheika>().Any(j => j.predmetName == item);
	}

	/// <summary>An item used on its place; the inventory then closes its gap, which holds other actions for a while.</summary>
	static void Use(string item, string place)
	{
		Run("drag " + item + " " + place, "wait 21");
	}

	static bool Flag(StateList state, string key)
	{
		return state != null && state.TryGetBoolValue(key, out bool value) && value;
	}

	static bool SceneFlag(string scene, string key) { return Flag(GSManager.Instance.GetSceneState(scene), key); }

	/// <summary>The finger takes a ring at its handle (r pixels above the centre) and turns it by the angle, clockwise.</summary>
	static void Turn(string handle, Vector2 center, float r, float angle)
	{
		float a = angle * Mathf.Deg2Rad;
		Run("drag " + handle + " " + Mathf.RoundToInt(center.x + r * Mathf.Sin(a)) + "," + Mathf.RoundToInt(center.y + r * Mathf.Cos(a)), "wait 1");
	}

	static float Clockwise(Transform t)
	{
		float z = -t.localRotation.eulerAngles.z;
		return Mathf.Repeat(z + 180, 360) - 180;
	}

	[Fact]
	public void MG0_ThePlanetTakenInTurnsThePlanetsIntoPlaceAndTheScene1MechanismWorks()
	{
		MG0Manager mg = Open<MG0Manager>(0, "P_B2Planeta");
		Assert.False(mg.missingPlanet.activeSelf);
		Run("drag P_B2Planeta hintCollider", "wait 1");
		Assert.True(mg.missingPlanet.activeSelf);

		Leave();
		mg = Reopen<MG0Manager>(0);
		Assert.True(mg.missingPlanet.activeSelf);
		var center = new Vector2(512, 384);
		Turn("planets0_handle", center, 60, 90 - Clockwise(mg.planets[0]));
		Assert.Equal(90, Clockwise(mg.planets[0]), 0);
		for (int i = 0; i < 5; i++) Turn("planets" + i + "_handle", center, 60 + 30 * i, -Clockwise(mg.planets[i]));
		Assert.All(mg.planets, p => Assert.Equal(0, Clockwise(p), 3));
		Run("wait 5");
		Assert.True(SceneFlag("1", "gameDone"));
		AssertAskedFor("ww1");

		mg = Reopen<MG0Manager>(0);
		Skip();
		Assert.All(mg.planets, p => Assert.Equal(0, Clockwise(p), 3));
	}

	[Fact]
	public void MG1_TheBoardWipedTakesTheChipsAndTheBoxOpensOnTheMedallion()
	{
		MG1Manager mg = Open<MG1Manager>(1, "P_B2-2Mochalka");
		Run("drag fishkiNaStoleCollider0 0", "wait 1");
		Assert.Equal(-1, mg.fishkiCurrentPos[0]);
		Use("P_B2-2Mochalka", "doskaCollider");
		Assert.False(mg.griaz.gameObject.activeSelf);

		Leave();
		mg = Reopen<MG1Manager>(1);
		Assert.False(mg.griaz.gameObject.activeSelf);
		Run("drag fishkiNaStoleCollider0 5", "wait 1");
		Assert.True(mg.fishka0[5].activeSelf);
		Assert.False(mg.fishkiNaMeste[0].activeSelf);
		Run("drag 5 0", "wait 1");
		Assert.True(mg.fishkiNaMeste[0].activeSelf);
		for (int i = 1; i < 7; i++) Run("drag fishkiNaStoleCollider" + i + " " + i);
		Run("wait 8");
		Assert.True(Flag(Saved(1), "isShkatulkaOtkrita"));
		Assert.True(mg.medalion.activeSelf);
		Run("press MG1Manager ClickMedalion", "wait 2");
		AssertAskedFor("ww2");
		Leave();
		Assert.False(GSManager.Instance.GetMG1MedalionPresent());

		Save(1, "isDoskaChistaya", true);
		mg = Reopen<MG1Manager>(1);
		Skip();
		Assert.True(Flag(Saved(1), "isShkatulkaOtkrita"));
	}

	[Fact]
	public void MG2_PartsGoInTheirOrderAMisplacedOneFallsBackAndLevelMg2IsThisOne()
	{
		MG2Manager mg = Open<MG2Manager>(2);
		Run("drag naBackObjectCollider3 0", "wait 1");
		Assert.True(mg.naBack[3].activeSelf);
		Assert.False(mg.ustanovlennie[3].activeSelf);
		Run("drag naBackObjectCollider0 0", "wait 1");
		Assert.True(mg.ustanovlennie[0].activeSelf);

		Leave();
		mg = Reopen<MG2Manager>(2);
		Assert.False(mg.ustanovlennie[0].activeSelf);
		for (int i = 0; i < 10; i++) Run("drag naBackObjectCollider" + i + " " + i);
		Run("wait 2");
		Assert.True(SceneFlag("9", "gameDone"));
		AssertAskedFor("ww9");

		Start("mg2");
		Run("wait 2");
		Assert.Equal(2, Find<MG2Manager>("MG2Manager").id);
		log.Clear();
		Skip();
		AssertAskedFor("ww9");
	}

	[Fact]
	public void MG3_ThePictureHungTheSameThingsFoundOpenTheHidingPlace()
	{
		MG3Manager mg = Open<MG3Manager>(3, "P_B11Kartina", "P_B11Kniga1");
		Run("drag P_B11Kniga1 kartinaDragHandler", "wait 1");
		Assert.True(InInventory("P_B11Kniga1"));
		Assert.False(mg.colliders[0].activeSelf);
		Use("P_B11Kartina", "kartinaDragHandler");
		Assert.True(mg.kartina.activeSelf);
		Assert.True(GSManager.Instance.GetMG3ForScene11KortinaNameste());
		for (int i = 0; i < 14; i++) Run("press MG3Manager ClickObject " + i);

		Leave();
		mg = Reopen<MG3Manager>(3);
		Assert.False(mg.colliders[13].activeSelf);
		Assert.True(mg.colliders[14].activeSelf);
		Run("press MG3Manager ClickObject 14", "wait 3");
		Assert.True(SceneFlag("11", "isTainikOtkrit"));
		AssertAskedFor("ww11");

		Leave();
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
		Run("press MG4Manager ClickBook 0", "wait 1", "press MG4Manager ClickBook 2", "wait 1");
		Assert.False(mg.knigiVnutri[0].activeSelf);
		Assert.True(mg.knigiCollider[2].activeSelf);
		for (int i = 0; i < 8; i++) Run("press MG4Manager ClickBook " + i, "wait 0.5");
		Run("wait 8");
		Assert.True(GSManager.Instance.GetMG4Done());
		AssertAskedFor("ww11");

		Leave();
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
		Save(5, "_state_0", 1, "_state_1", 0, "_state_2", 2, "_state_3", 3, "_state_4", 4, "_state_5", -1);
		MG5Manager mg = Reopen<MG5Manager>(5, "P_B13Kenguru");
		Run("drag 0 1", "wait 1");
		Assert.Equal(1, mg._states[0]);
		Run("drag P_B13Kenguru 4", "wait 1");
		Assert.True(InInventory("P_B13Kenguru"));
		Use("P_B13Kenguru", "5");
		Assert.Equal(5, mg._states[5]);

		Leave();
		mg = Reopen<MG5Manager>(5);
		Assert.Equal(1, mg._states[0]);
		Run("drag 0 1", "wait 3");
		Assert.True(SceneFlag("13", "isMG5Done"));
		AssertAskedFor("ww13");

		Leave();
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
		Run("press MG6Manager ClickWhiteUp 0", "wait 30");
		Assert.False(GSManager.Instance.GetMG6Done());
		Run("press MG6Manager ClickWhiteDown 0");
		foreach (int i in new[] { 1, 2, 3 }) Run("press MG6Manager ClickWhiteUp " + i);
		foreach (int i in new[] { 0, 1, 3 }) Run("press MG6Manager ClickBlackUp " + i);
		Run("wait 60");
		Assert.True(GSManager.Instance.GetMG6Done());
		AssertAskedFor("ww16");

		Leave();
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
		Assert.Null(Player.Find("skip"));
		Run("drag P_B01Shpric kastrulia", "wait 1");
		Assert.True(InInventory("P_B01Shpric"));
		Use("P_B12Polyn", "doska");
		Run("press MG7Manager ClickNoj", "drag nojNaStole doska", "wait 5");
		Assert.True(mg.polinVPiale.gameObject.activeSelf);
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
}
