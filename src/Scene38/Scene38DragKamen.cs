/*
 * Maps a dropped item name to its predmetNames index and forwards it with this slot's pos; unknown
 * names return false.
 */
using UnityEngine;

public class Scene38DragKamen : DragHandler 
{
	public Scene38WindowKrilya manager;
	public int pos;
	
	public override bool DragPredmet(string name)
	{		
		int size1 = predmetNames.Length;

		for(int i = 0; i < size1; i++)
		{
			if(predmetNames[i] == name)
			{
				return manager.DragKamen(pos, i);
			}
		}
		
		return false;
	}	
}
