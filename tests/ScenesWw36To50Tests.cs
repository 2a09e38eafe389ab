using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The exploration scenes ww36–ww50, each reached by continuing a saved game.</summary>
public class ScenesWw36To50Tests : GameTest
{
	static bool InInventory(string item)
	{
		return Object.FindObjectsOfType(typeof(Jacheika)).Cast<Jacheika>().Any(j => j.predmetName == item);
	}

	/// <summary>A player's saved game as GSManager writes it (the map open, these items in the inventory), continued at the level.</summary>
	void Continue(string level, params string[] items)
	{
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		var map = new StateList();
		map.Add("level0", "ww1");
		GSManager.Instance.SetOpenMapLevels(map);
		var cells = new StateList();
		for (int i = 0; i < items.Length; i++) cells.Add("jacheika" + i, items[i]);
		cells.Add("count", items.Length);
		GSManager.Instance.SetJacheikaState(cells);
		Start(level);
		Run("wait 4");
	}

	/// <summary>The scene offers an item and the player takes it with the offer's button.</summary>
	static void Take(string obj, string method)
	{
		Run("press " + obj + " " + method, "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
	}

	/// <summary>The item is dragged onto the target; the inventory closes its gap slowly (its move time is 20 s).</summary>
	static void Use(string item, string target)
	{
		Run("drag " + item + " " + target, "wait 21");
	}

	void AssertRefused(string level)
	{
		Assert.Contains("Level '" + level + "' couldn't be loaded because it is not in the build", log.ToString());
	}

	[Fact]
	public void Ww36StarsOpenThePictureAndItsItemsAreTaken()
	{
		Continue("ww36", "P_B36Zvezda1", "P_B36Zvezda2", "P_B36Otvertka");
		Assert.Contains("VideoPlayer: demon_zavist_start.mp4", log.ToString());
		var scene = Find<Scene36Manager>("Scene36Manager");
		Run("press Scene36Manager ClickKartinaWindow", "wait 2", "drag P_B36Otvertka zvezda1DragHandler", "wait 2");
		Assert.True(scene.windowKartina.isShow);
		Assert.True(InInventory("P_B36Otvertka"));

		Use("P_B36Zvezda1", "zvezda1DragHandler");
		Use("P_B36Zvezda2", "zvezda2DragHandler");
		Take("windowKartina", "ClickBalerina");
		Assert.True(InInventory("P_B35Balerina"));
		Assert.False(InInventory("P_B36Zvezda1"));
		Run("press Scene36Manager ClickBackground", "wait 2");
		Assert.False(scene.windowKartina.isShow);

		Run("press Scene36Manager ClickBackButton", "wait 2");
		AssertRefused("ww31");
		Start("ww36");
		Run("wait 2");
		Assert.False(Find<Scene36Manager>("Scene36Manager").kustokKartina.activeSelf);
		Assert.True(Find<Scene36Manager>("Scene36Manager").runa.activeSelf);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "VideoPlayer"));
	}

	[Fact]
	public void TheMorphOfAScene36IsFoundOnceAndCounted()
	{
		Continue("ww36");
		Run("press Scene36Manager ClickMorf", "wait 1", "press Scene36Manager ClickMorf", "wait 1");
		Assert.Equal(1, Find<HUDManager>("HUDManager").morfCount);
		Assert.False(Find<Scene36Manager>("Scene36Manager").morf.activeSelf);

		Start("ww36");
		Run("wait 2");
		Assert.False(Find<Scene36Manager>("Scene36Manager").morf.activeSelf);
		Assert.Equal(1, Find<HUDManager>("HUDManager").morfCount);
	}
}
