using UnityEngine;

public static class Helper
{
	/// <summary>
	/// Activates or deactivates the object and all its children.
	/// </summary>
	public static void SetActiveRecursively (GameObject go, bool value)
	{
		foreach (Transform child in go.transform) {
			SetActiveRecursively (child.gameObject, value);
		}
		go.SetActive (value);
	}
}
