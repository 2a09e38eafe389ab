/*
 * Map is a MapBase with an explicit empty public constructor.
 */
using UnityEngine;

public class Map : MapBase {
	

	public Map()
	{
	}
}
