using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew, as the example does, with a save folder of its own.</summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A folder of its own per test instance, so runs never share saves; Dispose removes it.
	/// </summary>
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringBuilder log = new StringBuilder();

	protected GameTest()
	{
		// Set before GSManager is built again, so this test's saves go to its own folder.
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		// The singleton is cleared by reflection so that the next Instance starts anew.
		typeof(GSManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// Captured so that AssertLevelAsked and the tests can match the log.
		Debug.Output = line => log.AppendLine(line);
	}

	/// <summary>A new run of the program: the game's singletons and static switches are forgotten and the level is loaded.</summary>
	protected void Start(string level = "MainMenu")
	{
		typeof(GSManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// A static switch outlives a run; an earlier run may have left it false.
		AllowClick.allowClick = true;
		Player.Start(level);
	}

	/// <summary>The inventory holds the item.</summary>
	protected static bool InInventory(string item)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Jacheika)).Cast<Jacheika>().Any(j => j.predmetName == item);
	}

	/// <summary>The saved game of a player who has earned every cluster, so that exits between clusters are open.</summary>
	protected static void EarnClusters()
	{
		// Clusters 2 up to clustersCount inclusive are opened.
		for (int cluster = 2; cluster <= ClusterController.clustersCount; cluster++) ClusterController.Instance.SetClusterOpen(cluster);
	}

	/// <summary>The saved inventory holds these items, and every cluster is earned.</summary>
	protected static void SaveInventoryAndClusters(string[] items)
	{
		var cells = new StateList();
		// Saved as jacheika0, jacheika1 and so on, with count; an empty array saves count 0.
		for (int i = 0; i < items.Length; i++) cells.Add("jacheika" + i, items[i]);
		cells.Add("count", items.Length);
		GSManager.Instance.SetJacheikaState(cells);
		EarnClusters();
	}

	/// <summary>A player's saved game as GSManager writes it (the map open, these items in the inventory), continued at the level.</summary>
	protected void Continue(string level, params string[] items)
	{
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		var map = new StateList();
		map.Add("level0", "ww1");
		GSManager.Instance.SetOpenMapLevels(map);
		SaveInventoryAndClusters(items);
		Start(level);
		// Lets the level load and read the saved state before the test acts.
		Run("wait 4");
	}

	/// <summary>The level was asked for: it loaded, or, not yet in the build, it was refused.</summary>
	protected void AssertLevelAsked(string level)
	{
		// A regex: the level name is read as a pattern, so a dot in it matches any character.
		Assert.Matches("Level: " + level + "\n|Level '" + level + "' couldn't be loaded", log.ToString());
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Player.Command(command);
	}

	protected static T Find<T>(string name) where T : class
	{
		GameObject go = Player.Find(name);
		// Null when no object has the name, or it lacks the component.
		return go == null ? null : go.GetComponent<T>();
	}

	public void Dispose()
	{
		Engine.Reset();
		Debug.Output = Console.WriteLine;
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
