using UnityEngine;

/// <summary>
/// Turns its object around z all the time while enabled, speed degrees a second.
/// </summary>
public class RotateMeAlways : MonoBehaviour
{
	public float speed = 90;

	void Update ()
	{
		transform.Rotate (0, 0, speed * Time.deltaTime);
	}
}
