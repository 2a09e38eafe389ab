using UnityEngine;

/// <summary>
/// Removes its whole GameObject as soon as it starts.
/// </summary>
public class DestroyOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(this.gameObject);
	}
}
