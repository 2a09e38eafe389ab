/*
 * Finds a dropped name among the first six predmetNames and forwards its index with pos to the
 * window.
 */
using UnityEngine;

public class Scene41DragAtveorka : DragHandler
{
    public Scene41WindowReshotka manager;
	public int pos;

    public override bool DragPredmet(string name)
	{
		for(int i = 0; i < 6; ++i)
		{
			if (predmetNames[i] == name)
			{
				return manager.DragAtveorka(pos, i);
			}
		}
		
		return false;
	}
}
