/*
 * A component that only holds two inspector-assigned object references; its Start method does
 * nothing.
 */
using UnityEngine;

public class Scene3Molniya : MonoBehaviour {
	public GameObject blue;
	public GameObject[] molniya;
	
	private void Start() {
	}
	
}
