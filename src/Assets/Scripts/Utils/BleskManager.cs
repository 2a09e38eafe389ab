/*
 * Asks each ZonaBlesk in blesk, in array order, to run CheckForBleskActivate.
 */
using UnityEngine;

public class BleskManager : MonoBehaviour
{
	
	public ZonaBlesk[] blesk;

	public void CheckForActivate ()
	{
		foreach (ZonaBlesk b in blesk) {
			b.CheckForBleskActivate ();
		}
	}
}
