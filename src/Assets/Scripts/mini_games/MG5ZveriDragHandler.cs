/*
 * Passes a dropped item to MG5Manager.DragZver as the figure whose predmetNames index matches.
 */
using UnityEngine;

public class MG5ZveriDragHandler : DragHandler {
	
	public int pos;
	public MG5Manager manager;
	
	public override bool DragPredmet (string name) {
		for (int i = 0; i < 6; i ++) {
			if (predmetNames[i] == name) {
				return manager.DragZver(pos, i);
			}
		}
		
		return false;
	}
}
