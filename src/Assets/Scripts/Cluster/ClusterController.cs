using UnityEngine;

/// <summary>
/// The game's levels in five clusters. The first is free; a later one is opened by buying the full game or by
/// earning it (the offer wall of the Cluster level). A scene's switch to a level of a locked cluster goes to the
/// Cluster level instead; the cluster asked for and the scene the player came from are kept for it
/// (GSManager's cluster state).
/// </summary>
public class ClusterController
{
	private static ClusterController instance;

	/// <summary>
	/// Created on first use.
	/// </summary>
	public static ClusterController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClusterController();
			}
			return instance;
		}
	}

	public const int clustersCount = 5;

	// levels ww0-ww9 are the first cluster, every ten levels after them the next one, ww40-ww50 the fifth
	private const int levelsInCluster = 10;

	/// <summary>The cluster of a level wwN, or 0 for a level in no cluster (main menu, HOG, mini-games).</summary>
	public int GetClusterOfScene(string sceneName)
	{
		// A null name throws here.
		if (!sceneName.StartsWith("ww"))
		{
			return 0;
		}
		// "ww23_1" gives "23", so cluster 23 / 10 + 1 = 3.
		string number = sceneName.Substring(2).Split('_')[0];
		int index;
		if (!int.TryParse(number, out index))
		{
			return 0;
		}
		int clusterId = index / levelsInCluster + 1;
		// "ww50" would be cluster 6; it is clamped into the fifth.
		if (clusterId > clustersCount)
		{
			clusterId = clustersCount;
		}
		return clusterId;
	}

	/// <summary>
	/// The level to switch to from fromScene: sceneName, or the Cluster level when sceneName's cluster is locked
	/// (unpaid and not earned).
	/// </summary>
	public string GetSceneToSwitch(string fromScene, string sceneName)
	{
		int clusterId = GetClusterOfScene(sceneName);
		// Scenes outside clusters are never redirected; a full version or purchase opens every
		// cluster.
		if (clusterId == 0 || Globals.IsFullVersion() || Globals.IsPurchased() || IsClusterOpened(clusterId))
		{
			return sceneName;
		}

		StateList state = GetState();
		// The locked cluster and the scene left are both recorded so the Cluster level can use
		// them.
		state.ChangeOrAdd("requiredClusterId", clusterId);
		GSManager.Instance.SetClusterState(state);

		StateList lastScene = new StateList();
		lastScene.Add("sceneName", fromScene);
		GSManager.Instance.SetBeforeClusterScenename(lastScene);

		return "Cluster";
	}

	/// <summary>The cluster that the player needs now: the one he last reached locked.</summary>
	public int GetRequiredCluster()
	{
		return GetLastRequiredClusterId();
	}

	public int GetLastRequiredClusterId()
	{
		int clusterId;
		if (!GetState().TryGetIntValue("requiredClusterId", out clusterId))
		{
			// Cluster 2 is assumed when none was recorded.
			clusterId = 2;
		}
		return clusterId;
	}

	public bool IsClusterOpened(int clusterId)
	{
		// Cluster 1 and the no-cluster value 0 are always open.
		if (clusterId <= 1)
		{
			return true;
		}
		bool isOpened;
		if (!GetState().TryGetBoolValue("cluster" + clusterId, out isOpened))
		{
			isOpened = false;
		}
		return isOpened;
	}

	public void SetClusterOpen(int clusterId)
	{
		// Already open: nothing is written.
		if (IsClusterOpened(clusterId))
		{
			return;
		}
		StateList state = GetState();
		state.Add("cluster" + clusterId, true);
		GSManager.Instance.SetClusterState(state);
	}

	/// <summary>The scene the player came from to the Cluster level, or empty.</summary>
	public string GetLastSceneName()
	{
		StateList state = GSManager.Instance.GetBeforeClusterScenename();
		string sceneName;
		// A missing state or key gives an empty string, not null.
		if (state == null || !state.TryGetValue("sceneName", out sceneName))
		{
			return string.Empty;
		}
		return sceneName;
	}

	private StateList GetState()
	{
		StateList state = GSManager.Instance.GetClusterState();
		if (state == null)
		{
			state = new StateList();
		}
		return state;
	}
}
