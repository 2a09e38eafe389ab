using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the hint managers of the scenes, mini-games and hidden-object levels: the hint button of the HUD asks it.
/// The level's hint manager asks GetHint... for the next step, finds the point of the level named after it and
/// shows the hint there (CreateHints). The steps of every level are in HintManagerScenes.cs and HintManagerMGs.cs.
/// </summary>
public partial class HintManager : MonoBehaviour
{
	// points of the level where a hint shows: named after the step, the window to open, the exit ('wwN', 'Back')
	public Transform[] sceneHintPoints;
	// the hint over the scene
	public GameObject hintShowerScenePrf;
	// the hint over an open window and over the inventory
	public GameObject hintShowerOverPrf;
	// seconds that a hint stays
	public float hintShowerTime = 3f;
	// seconds between the hint over the item and the hint over its target
	public float hintShowerPause = 0.5f;

	protected virtual void Start()
	{
	}

	public virtual bool IsAllowOperation()
	{
		return true;
	}

	public virtual IEnumerator ShowHint()
	{
		return null;
	}

	#region SHOWERS

	/// <summary>
	/// Shows the hint: over the inventory item at the screen position 'pos' (when given), then over the point
	/// 'index' of sceneHintPoints (when found). In an open window the hint belongs to the window, which takes it
	/// away when it closes; a hint over the scene first closes the scene's open window.
	/// </summary>
	protected IEnumerator CreateHints(int index, string name, Vector2 pos, BaseSceneManager manager = null, SceneWindow window = null)
	{
		print("hint >>" + name);
		// Index -1 and a zero position together mean there is nothing to show. Vector2.zero stands
		// for "no item", so an item at the screen origin gets no hint.
		if (index == -1 && pos == Vector2.zero)
			yield break;

		if (audio != null)
			audio.Play();

		// The pause only follows when a window was actually closed.
		if (window == null && manager != null && manager.CloseOpenedWindows())
			yield return new WaitForSeconds(hintShowerPause);

		if (pos != Vector2.zero)
		{
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
			CreateShower(hintShowerOverPrf, worldPos, window);
			// The pause only runs when a second hint follows.
			if (index != -1)
				yield return new WaitForSeconds(hintShowerPause);
		}

		if (index != -1)
			CreateShower(window != null ? hintShowerOverPrf : hintShowerScenePrf, sceneHintPoints[index].position, window);
	}

	protected IEnumerator CreateHints(int index, string name, Vector2 pos)
	{
		return CreateHints(index, name, pos, null, null);
	}

	/// <summary>
	/// Shows the hint over the point 'index' and then over the point 'index2': take the one, put it to the other.
	/// </summary>
	protected IEnumerator CreateHints(int index, string name, int index2, string name2)
	{
		print("hint >>" + name + " >>" + name2);
		if (audio != null)
			audio.Play();

		if (index != -1)
		{
			CreateShower(hintShowerScenePrf, sceneHintPoints[index].position, null);
			yield return new WaitForSeconds(hintShowerPause);
		}

		if (index2 != -1)
			CreateShower(hintShowerScenePrf, sceneHintPoints[index2].position, null);
	}

	private GameObject CreateShower(GameObject prefab, Vector3 position, SceneWindow window)
	{
		GameObject shower = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		// The window keeps the hint so that closing it removes the hint.
		if (window != null)
			window.SetHintShower(shower);
		// The hint is destroyed after hintShowerTime in every case.
		Destroy(shower, hintShowerTime);
		return shower;
	}

	#endregion

	#region NAVIGATION

	/// <summary>
	/// Whether the scene (wwN or N, as the map names it) has something to do with the inventory items given.
	/// </summary>
	public bool CheckSceneForAction(string[] predmetNames, string sceneName)
	{
		// "ww12" and "12" both look up GetHintScene12; "3_1" looks up GetHintScene3_1.
		if (sceneName.StartsWith("ww"))
			sceneName = sceneName.Substring(2);
		// The step method is found by name. A scene without a matching static method counts as
		// having nothing to do.
		MethodInfo getHint = typeof(HintManager).GetMethod("GetHintScene" + sceneName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		if (getHint == null)
			return false;
		// A result that is not a string counts as empty.
		return !string.IsNullOrEmpty(getHint.Invoke(null, new object[] { predmetNames }) as string);
	}

	// the scenes that an exit of the scene leads to
	private static readonly Dictionary<string, string[]> scenePairs = new Dictionary<string, string[]>
	{
		{ "0", new[] { "1" } },
		{ "1", new[] { "0", "2", "8" } },
		{ "2", new[] { "1", "3" } },
		{ "3", new[] { "2", "3_1" } },
		{ "3_1", new[] { "3", "4", "5", "38" } },
		{ "4", new[] { "3_1", "4_1", "7", "9", "10" } },
		{ "4_1", new[] { "4" } },
		{ "5", new[] { "3_1", "5_1", "5_2", "6" } },
		{ "5_1", new[] { "5" } },
		{ "5_2", new[] { "5" } },
		{ "6", new[] { "5", "6_1" } },
		{ "6_1", new[] { "6", "42" } },
		{ "7", new[] { "4", "16_2" } },
		{ "8", new[] { "1" } },
		{ "9", new[] { "4" } },
		{ "10", new[] { "4", "11", "23" } },
		{ "11", new[] { "10", "13", "15" } },
		{ "12", new[] { "15" } },
		{ "13", new[] { "11", "14" } },
		{ "14", new[] { "13" } },
		{ "15", new[] { "11", "12" } },
		{ "16", new[] { "16_2", "39" } },
		{ "16_2", new[] { "7", "16", "17" } },
		{ "17", new[] { "16_2", "18" } },
		{ "18", new[] { "17", "19", "20", "21" } },
		{ "19", new[] { "18", "22" } },
		{ "20", new[] { "18" } },
		{ "21", new[] { "18" } },
		{ "22", new[] { "19" } },
		{ "23", new[] { "10", "25", "26" } },
		{ "24", new[] { "26", "32" } },
		{ "25", new[] { "23", "31" } },
		{ "26", new[] { "23", "24", "27", "28" } },
		{ "27", new[] { "26" } },
		{ "28", new[] { "26", "29" } },
		{ "29", new[] { "28", "30" } },
		{ "30", new[] { "29", "37" } },
		{ "31", new[] { "25", "34", "36" } },
		{ "32", new[] { "24", "33" } },
		{ "33", new[] { "32" } },
		{ "34", new[] { "31", "35" } },
		{ "35", new[] { "34" } },
		{ "36", new[] { "31" } },
		{ "37", new[] { "30" } },
		{ "38", new[] { "3_1" } },
		{ "39", new[] { "16", "40" } },
		{ "40", new[] { "39" } },
		{ "41", new[] { "42" } },
		{ "42", new[] { "41", "43" } },
		{ "43", new[] { "42", "44" } },
		{ "44", new[] { "43", "45", "46", "47" } },
		{ "45", new[] { "44" } },
		{ "46", new[] { "44" } },
		{ "47", new[] { "44", "48" } },
		{ "48", new[] { "47", "49" } },
		{ "49", new[] { "48", "50" } },
		{ "50", new[] { "49" } },
	};

	/// <summary>
	/// The scene to go to from the scene 'sceneId' when it has nothing left to do: the first step on the shortest
	/// way, through scenes open on the map, to the nearest scene with something to do; null when there is none.
	/// </summary>
	public string GetNavigatePairScene(string[] predmetNames, string sceneId)
	{
		List<string> openScenes = new List<string>();
		// Only map entries whose value starts with "ww" count, stored without the prefix.
		StateList mapLevels = GSManager.Instance.GetOpenMapLevels();
		if (mapLevels != null)
		{
			foreach (KeyValuePair<string, string> pair in mapLevels)
			{
				if (pair.Value.StartsWith("ww"))
					openScenes.Add(pair.Value.Substring(2));
			}
		}

		Dictionary<string, string> firstStep = new Dictionary<string, string>();
		Queue<string> queue = new Queue<string>();
		// The start maps to null, so its neighbours become their own first step and deeper scenes
		// inherit their parent's.
		firstStep[sceneId] = null;
		queue.Enqueue(sceneId);
		while (queue.Count > 0)
		{
			string scene = queue.Dequeue();
			string[] pairs;
			if (!scenePairs.TryGetValue(scene, out pairs))
				continue;
			foreach (string next in pairs)
			{
				// A scene is visited once and only when open; the start itself need not be open.
				if (firstStep.ContainsKey(next) || !openScenes.Contains(next))
					continue;
				// From "0", scene "2" is reached through "1": firstStep["2"] = firstStep["1"] =
				// "1".
				firstStep[next] = firstStep[scene] ?? next;
				// Scenes are tested as they are found, breadth first, so the fewest steps win;
				// ties go by order in scenePairs.
				if (CheckSceneForAction(predmetNames, next))
					return firstStep[next];
				queue.Enqueue(next);
			}
		}
		// No open scene with something to do can be reached.
		return null;
	}

	#endregion

	#region SAVED_STATE

	// the helpers of the GetHint... steps: a value of a saved state, or the value that its level starts with

	protected static bool SceneBool(StateList state, string key, bool startValue)
	{
		bool value;
		// A null state or a missing key both give the start value.
		if (state == null || !state.TryGetBoolValue(key, out value))
			return startValue;
		return value;
	}

	protected static int SceneInt(StateList state, string key, int startValue)
	{
		int value;
		if (state == null || !state.TryGetIntValue(key, out value))
			return startValue;
		return value;
	}

	protected static bool Has(string[] predmetNames, string predmetName)
	{
		// A null inventory counts as empty.
		return predmetNames != null && System.Array.IndexOf(predmetNames, predmetName) != -1;
	}

	// a case of the hidden-object level waits to be played
	protected static bool IsHOGActive(int hogIndex)
	{
		return GSManager.Instance.GetHOGHaseActiveCase(hogIndex);
	}

	#endregion
}
