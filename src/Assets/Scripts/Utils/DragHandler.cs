using System.Reflection;
using UnityEngine;

/// <summary>
/// A place where an inventory item (predmet) can be dropped. The item's name goes to forwardGO's
/// DragPredmetAndRemove(string) (a scene manager or window), which says whether it took it.
/// Derived handlers decide themselves by the names in predmetNames.
/// </summary>
public class DragHandler : MonoBehaviour
{
	public string[] predmetNames;
	public MonoBehaviour forwardGO;

	public virtual bool DragPredmet (string name)
	{
		if (forwardGO == null) {
			return false;
		}
		MethodInfo method = forwardGO.GetType ().GetMethod ("DragPredmetAndRemove", new System.Type[] { typeof(string) });
		if (method == null) {
			return false;
		}
		return (bool)method.Invoke (forwardGO, new object[] { name });
	}
}
