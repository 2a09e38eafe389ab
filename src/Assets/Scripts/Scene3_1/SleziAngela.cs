/*
 * Moves target down by speed on each frame, without deltaTime, and destroys this object once
 * target falls below endPos, which the spawner assigns.
 */
using UnityEngine;

public class SleziAngela : MonoBehaviour {
	[HideInInspector] public Transform endPos;
	public Transform target;
	public float speed = 0.01f;
	
	private void Update() {
		target.position += Vector3.down * speed;
		
		if (target.position.y < endPos.position.y) {
			Destroy(gameObject);
		}
	}
}
