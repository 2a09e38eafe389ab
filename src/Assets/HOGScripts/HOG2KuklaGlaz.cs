/*
 * Toggles glaz at random intervals, and Start flips once so glaz begins visible. It then stays
 * active for minHideTime to maxHideTime seconds and inactive for minShowTime to maxShowTime; with
 * the defaults, that is 1–5 s on and 0.1–1 s off.
 */
using UnityEngine;

public class HOG2KuklaGlaz : MonoBehaviour
{
	public GameObject glaz;
	public float minShowTime = 0.1f, maxShowTime= 1f;
	public float minHideTime = 1f, maxHideTime = 5f;
	
	bool isShow;
	float targetTime;
	float duration;
	
	void Start()
	{
		isShow = true;
		FlipState();
	}
	
	void FlipState()
	{
		if (isShow == true)
		{
			isShow = false;
			glaz.SetActive(true);
			
			targetTime = Random.Range(minHideTime, maxHideTime);
			duration = 0f;
		}
		else
		{
			isShow = true;
			glaz.SetActive(false);
			
			targetTime = Random.Range(minShowTime, maxShowTime);
			duration = 0f;
		}
	}
	
	void Update()
	{
		duration += Time.deltaTime;
		if (duration > targetTime)
		{
			FlipState();
		}
	}
	
}
