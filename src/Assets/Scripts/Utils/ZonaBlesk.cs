using UnityEngine;

/// <summary>
/// A glint over a zone of the scene: shown while the zone (the object the player can still use there) is active.
/// </summary>
public class ZonaBlesk : MonoBehaviour
{
	public GameObject zona;
	public GameObject blesk;

	public void CheckForBleskActivate ()
	{
		blesk.SetActive (zona.activeInHierarchy);
	}
}
