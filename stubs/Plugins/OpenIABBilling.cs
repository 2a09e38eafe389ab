// Stand-in for the OpenIAB in-app billing plug-in (OpenIABBilling). There is no store here: every purchase
// answers failed through handlersPurchaseFailed, so the game stays unpaid. The success handlers are public so
// that only a test's own call can raise them.
using UnityEngine;

public class OpenIABBilling : MonoBehaviour
{
	public delegate void Notification(string notification);

	public static Notification handlersPurchaseSuccessed;
	public static Notification handlersPurchaseFailed;
	public static Notification handlersRestoreSuccessed;
	public static Notification handlersRestoreFailed;

	public void Purchase()
	{
		Debug.Log("OpenIAB: purchase asked; no store is reachable");
		if (handlersPurchaseFailed != null) handlersPurchaseFailed("billing unavailable");
	}
}
