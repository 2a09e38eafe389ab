using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the hint managers of the scenes, mini-games and hidden-object levels: the hint button of the HUD asks it.
/// </summary>
public class HintManager : MonoBehaviour
{
	public virtual bool IsAllowOperation()
	{
		return true;
	}

	public virtual IEnumerator ShowHint()
	{
		return null;
	}

	/// <summary>
	/// Whether the scene (wwN) has something to do with the inventory items given: its hint names one.
	/// </summary>
	public bool CheckSceneForAction(string[] predmetNames, string sceneName)
	{
		if (!sceneName.StartsWith("ww"))
			return false;
		MethodInfo getHint = typeof(HintManager).GetMethod("GetHintScene" + sceneName.Substring(2), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		if (getHint == null)
			return false;
		return !string.IsNullOrEmpty(getHint.Invoke(null, new object[] { predmetNames }) as string);
	}
}
