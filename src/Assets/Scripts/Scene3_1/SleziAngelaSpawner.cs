/*
 * Spawns copies of kapli at this position as children, the first after minTime and each later one
 * after a new random gap, and passes each copy's SleziAngela the shared endPos.
 */
using UnityEngine;

public class SleziAngelaSpawner : MonoBehaviour {
	public Transform kapli;
	public Transform endPos;
	private float startTime;
	private float time;
	public float minTime = 0.1f;
	public float maxTime = 0.5f;
	
	private void Start() {
		startTime = 0f;
		time = minTime;
	}
	
	private void Update() {
		startTime += Time.deltaTime;
		
		if (startTime > time) {
			// The timer resets to zero, so overshoot is dropped. With the defaults, each gap is
			// drawn from 0.1 to 0.5 seconds.
			startTime = 0;
			time = Random.Range(minTime, maxTime);
			
			Transform rainDrop = (Transform)Instantiate(kapli, transform.position, Quaternion.identity);
			rainDrop.parent = transform;
			if (rainDrop == null) {
				print("pz");
				return;
			}
			
			SleziAngela rain = rainDrop.GetComponent<SleziAngela>();
			rain.endPos = endPos;
		}
	}
}
