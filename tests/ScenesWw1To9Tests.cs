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

	/// <summary>The inventory's cells slide after an item leaves it (its jacheikaMoveHorTime): nothing may be done meanwhile.</summary>
	const string SlideOfTheInventory = "wait 20";
	const string TakeOffered = "press predmetAdder PredmetMoveToJacheika";

	bool Refused(string level)
	{
		return log.ToString().Contains("Level '" + level + "' couldn't be loaded because it is not in the build");
	}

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
		Run(SlideOfTheInventory, "press Scene1Manager ClickBackground", "wait 2");
		Assert.False(scene.windowDverSteklom.isShow);

		Run("press Scene1Manager ClickEnterTheDoor", "wait 2");
		Assert.Equal("ww2", Application.loadedLevelName);

		Start("ww1");
		Run("wait 2");
		scene = Find<Scene1Manager>("Scene1Manager");
		Assert.False(scene.ognetushitelGO.activeSelf);
		Assert.True(scene.razbitoeOkno.activeSelf);
		Run("press Scene1Manager ClickDoorWithPlanets", "wait 2");
		Assert.True(Refused("MG0"));
	}
}
