/*
 * Moves its object from startPos to endPos over 0.3 seconds using CalculatePercent progress. The
 * path is lifted into an arc by currentSinValue times 0.35 of the distance. At full progress it
 * calls callBack with index and destroys this component.
 */
using UnityEngine;

public class MG6Kamen : CalculatePercent {
	
	public delegate void CallBackMethod(int index);
	public CallBackMethod callBack;
	
	[HideInInspector]
	public Transform startPos;
	[HideInInspector]
	public Transform endPos;
	
	float distane = 0.0f;
	
	[HideInInspector]
	public int index;
	
	public void StartAnim () {
		if (startPos == null) {
			Debug.LogError("startPos is null");
		}
		
		if (endPos == null) {
			Debug.LogError("endPos is null");
		}
		
		distane = Vector3.Distance (startPos.position, endPos.position);
		
		time = 0.3f;
		
		StartCalculate ();
	}

	protected override void Update () {
		base.Update();

		var pos = Vector3.Lerp (startPos.position, endPos.position, currentPercent);
		
		pos += Vector3.up * distane * currentSinValue * 0.35f;

		transform.position = pos;

		if (currentPercent >= 1.0f) {
			if(callBack != null) {
				callBack(index);
			}
			
			GameObject.Destroy(this);
		}
	}
}
