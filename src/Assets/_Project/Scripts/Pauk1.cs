/*
 * Plays the paukAnim step animation again and again, with a random pause between runs: Start
 * schedules the first wait and Update fires the animation once the wait has passed. The
 * animation's callback then schedules the next wait.
 */
using UnityEngine;

public class Pauk1 : MonoBehaviour {

	public RotateMoveStepByStep paukAnim;
	
	public float minWaitTime = 5f;
	public float maxWaitTime = 10f;
	
	private float waitUntil = -1;
	
	// Use this for initialization
	void Start () {
		StartWait();
	}
	
	private void StartWait()
	{
		// The float Random.Range gives a pause between 5 and 10 seconds with the defaults.
		waitUntil = Time.time + Random.Range(minWaitTime, maxWaitTime);
	}
	
	// Update is called once per frame
	void Update () {
		if (waitUntil > -1)
		{
			if (Time.time >= waitUntil)
			{
				// A value of -1 marks that the animation is running, so Update does nothing until
				// callBack calls StartWait.
				waitUntil = -1;
				paukAnim.callBack = StartWait;
				paukAnim.StartCalculate();	
			}
		}
	}
}
