using System.Reflection;
using UnityEngine;

/// <summary>
/// A place where an inventory item (predmet) can be dropped. The item's name goes to forwardGO's
/// DragPredmetAndRemove(string) (a scene manager or window), which says whether it took it.
/// A place given predmetNames takes only those; derived handlers decide themselves by them.
/// </summary>
public class DragHandler : MonoBehaviour
{
	public string[] predmetNames;
	public MonoBehaviour forwardGO;

	public virtual bool DragPredmet (string name)
	{
		if (forwardGO == null || (predmetNames != null && predmetNames.Length > 0 && System.Array.IndexOf (predmetNames, name) < 0)) {
			return false;
		}
		MethodInfo method = forwardGO.GetType ().GetMethod ("DragPredmetAndRemove", new System.Type[] { typeof(string) });
		if (method == null) {
			return false;
		}
		return (bool)method.Invoke (forwardGO, new object[] { name });
	}
}
