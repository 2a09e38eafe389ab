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
}
