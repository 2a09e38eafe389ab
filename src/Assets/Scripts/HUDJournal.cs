/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class HUDJournal : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update () 
	{
	
	}
}
