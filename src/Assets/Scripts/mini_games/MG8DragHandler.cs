/*
 * Passes drops of names in predmetNames to MG8Manager.DragMoneta with this handler's set and
 * position.
 */
using UnityEngine;

public class MG8DragHandler : DragHandler {
	public MG8Manager manager;
	public int first, second;
	
	public override bool DragPredmet(string name)
	{
		for (int i = 0; i < predmetNames.Length; i++) 
		{
			if (predmetNames[i] == name)
				return manager.DragMoneta (first, second, name);
		}
		return false;
	}
}
