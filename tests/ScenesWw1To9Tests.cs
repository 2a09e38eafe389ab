using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The exploration scenes ww1-ww9 (with ww3_1, ww4_1, ww5_1, ww5_2, ww6_1), each opened from a saved game.</summary>
public class ScenesWw1To9Tests : GameTest
{
	/// <summary>A player whose saved game says the scene's state (its scene id → key/value pairs).</summary>
	void SavedGame(string sceneId, StateList state)
	{
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		if (state != null) GSManager.Instance.SetSceneState(sceneId, state);
	}

	static bool InInventory(string item)
	{
		return Object.FindObjectsOfType(typeof(Jacheika)).Cast<Jacheika>().Any(j => j.predmetName == item);
	}

	static void Give(string item)
	{
		Find<HUDManager>("HUDManager").AddPredmetInsideMenu(item, item);
		Run("wait 1");
	}

	const string TakeOffered = "press predmetAdder PredmetMoveToJacheika";

	// ww1
	[Fact]
	public void Ww1TheStoneBreaksTheGlassDoorAndItsStateComesBack()
	{
		SavedGame("1", null);
		Start("ww1");
		Run("wait 1");
		Assert.Contains("VideoPlayer: feedback_01.mp4", log.ToString());
		Scene1Manager scene = Find<Scene1Manager>("Scene1Manager");
		Run("wait 5", "press Scene1Manager TakeOgnetushitel", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B13Ognetushitel"));
		Assert.True(scene.enterHOGCollider.activeSelf);

		Give("P_B02Kamen");
		Run("press Scene1Manager ClickDverSteklom", "wait 2", "drag P_B13Ognetushitel back", "wait 1");
		Assert.True(InInventory("P_B13Ognetushitel"));
		Run("drag P_B02Kamen back", "wait 3");
		Assert.False(InInventory("P_B02Kamen"));
		Assert.True(scene.enterTheDoorCollicer.activeSelf);
		Assert.False(scene.windowDverSteklom.isShow);

		Run("press Scene1Manager ClickEnterTheDoor", "wait 2");
		Assert.Equal("ww2", Application.loadedLevelName);

		Start("ww1");
		Run("wait 2");
		scene = Find<Scene1Manager>("Scene1Manager");
		Assert.False(scene.ognetushitelGO.activeSelf);
		Assert.True(scene.razbitoeOkno.activeSelf);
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
		Run("wait 2", "press Scene2Manager ClickKniga", "wait 2", "press windowKniga ClickKrilja", "wait 1", TakeOffered, "wait 2");
		Assert.True(InInventory("P_B2Wings___"));
		Run("press Scene2Manager ClickBackground", "wait 2", "press Scene2Manager ClickDver", "wait 2");
		Assert.True(scene.windowDver.isShow);

		Give("P_B2Statija___");
		Run("drag P_B2Wings___ back", "wait 2", "drag P_B2Statija___ back", "wait 2");
		Assert.False(scene.windowDver.isShow);
		Assert.NotNull(Player.Find("Angel(Clone)"));
		Run("wait 3");
		Assert.Null(Player.Find("Angel(Clone)"));
		Assert.True(scene.bixodIzDveriCollider.activeSelf);

		Run("press Scene2Manager ClickEnterTheDoor", "wait 2");
		Assert.Equal("ww3", Application.loadedLevelName);
		Start("ww2");
		Run("wait 2");
		Assert.True(Find<Scene2Manager>("Scene2Manager").bixodIzDveriCollider.activeSelf);
		Run("press Scene2Manager ClickMiniGame", "wait 2");
		AssertLevelAsked("MG1");
	}
}
