/*
 * Holds a HUDManager reference; its Start and Update do nothing.
 */
using UnityEngine;

public class HUDMap : MonoBehaviour
{
	public HUDManager hudManager;
	
	void Start ()
	{
	
	}
	
	void Update () 
	{
	
	}
}
