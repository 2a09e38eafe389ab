using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The exploration scenes ww21-ww35: each opens from a saved game, its windows, items, drop targets and exits.</summary>
public class ScenesWw21To35Tests : GameTest
{
	static bool InInventory(string item)
	{
		return Object.FindObjectsOfType(typeof(Jacheika)).Cast<Jacheika>().Any(j => j.predmetName == item);
	}

	/// <summary>A player whose saved game holds the items, written through GSManager as the game writes it.</summary>
	static void SavedGame(params string[] items)
	{
		typeof(GSManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		var inventory = new StateList();
		for (int i = 0; i < items.Length; i++) inventory.Add("jacheika" + i, items[i]);
		inventory.Add("count", items.Length);
		GSManager.Instance.SetJacheikaState(inventory);
		EarnClusters();
	}

	static void Take()
	{
		Run("wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 3");
	}

	void AssertRefused(string level)
	{
		AssertLevelAsked(level);
	}

	[Fact]
	public void Ww21TheFlaskFilledWithAcidIsTakenAndStaysTaken()
	{
		SavedGame("P_B21Kolba", "P_B01Plakat");
		Start("ww21");
		Scene21Manager scene = Find<Scene21Manager>("Scene21Manager");
		Run("wait 2", "press Scene21Manager ClickKolbaWindow", "wait 2");
		Assert.True(scene.windowKolba.isShow);

		Run("drag P_B01Plakat flakonDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		// the inventory closes the gap of a used item in JacheikaContainer.jacheikaMoveHorTime (20 s); the scene waits for it
		Run("drag P_B21Kolba flakonDragHandler", "wait 3", "press windowKolba ClickVintil", "wait 20");
		Take();
		Assert.True(InInventory("P_B19Kislota"));
		Assert.False(InInventory("P_B21Kolba"));
		Assert.False(scene.windowKolba.isShow);

		Run("press Scene21Manager ClickBackButton", "wait 2");
		AssertRefused("ww18");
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
		Run("wait 3");
		Assert.Contains("VideoPlayer: demon_gnev_start.mp4", log.ToString());
		Assert.True(scene.demon.activeSelf);

		Run("drag P_B01Plakat zerkaloDragHandler", "wait 1");
		Assert.True(InInventory("P_B01Plakat"));
		Run("drag P_B22Zerkalo zerkaloDragHandler", "wait 21");
		Assert.Contains("VideoPlayer: demons_gnev_death.mp4", log.ToString());
		Assert.False(scene.demon.activeSelf);
		Run("press Scene22Manager ClickRichag");
		Take();
		Assert.True(InInventory("P_B19Richag"));

		Run("press Scene22Manager ClickBackButton", "wait 2");
		AssertRefused("ww19");
		Start("ww22");
		Run("wait 2");
		scene = Find<Scene22Manager>("Scene22Manager");
		Assert.False(scene.demon.activeSelf);
		Assert.False(scene.richag.activeSelf);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "demon_gnev_start"));
	}

	[Fact]
	public void Ww23ItsNoteOpensAndClosesAndItsWaysLeadToWw25AndWw26()
	{
		SavedGame();
		Start("ww23");
		Scene23Manager scene = Find<Scene23Manager>("Scene23Manager");
		Run("wait 2", "press Scene23Manager ClickListokWindow", "wait 2");
		Assert.True(scene.windowListok.isShow);
		Run("press Scene23Manager ClickBackground", "wait 2");
		Assert.False(scene.windowListok.isShow);

		Run("press Scene23Manager ClickGoTo25", "wait 2");
		Assert.Equal("ww25", Application.loadedLevelName);
		Start("ww23");
		Run("wait 2", "press Scene23Manager ClickGoTo26", "wait 2");
		Assert.Equal("ww26", Application.loadedLevelName);
		Start("ww23");
		Run("wait 2", "press Scene23Manager ClickBackButton", "wait 2");
		AssertRefused("ww10");
	}
}
