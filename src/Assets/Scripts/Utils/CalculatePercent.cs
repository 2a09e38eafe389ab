/*
 * Base timer for the animation components. StartCalculate zeroes the clock, and each Update while
 * running advances currentTime and sets currentPercent to currentTime/time clamped to 0..1, so
 * time 2 gives 0.25 after half a second. Subclasses call base.Update to advance it, and call
 * StopCalculate before restarting, since starting while running returns false.
 */
using UnityEngine;

public class CalculatePercent : MonoBehaviour
{
	
	[HideInInspector]
	public float time;
	
	public float currentTime { get; protected set; }
	public float currentPercent { get; protected set; }
	
	[HideInInspector]
	public sinAmplitudeSectionsType sinAmplitudeSections = sinAmplitudeSectionsType.Angle180;
	
	public enum sinAmplitudeSectionsType
	{
		Angle90 = 1,
		Angle180 = 2,
		Angle270 = 3,
		Angle360 = 4
	}
	
	public float currentSinValue {
		// One quarter-turn of sine per section: Angle180 gives sin(π·p), rising from 0 to 1 at p
		// 0.5 and back to 0, while Angle90 only rises from 0 to 1.
		get { return Mathf.Sin (2f * Mathf.PI * currentPercent * (int)sinAmplitudeSections / 4f); }
	}

	public bool isRunning { get; protected set; }
	
	public virtual bool StartCalculate ()
	{
		if (isRunning) {
			return false;
		}
		currentTime = 0;
		currentPercent = 0;
		isRunning = true;
		return true;
	}
	
	public virtual void StopCalculate ()
	{
		isRunning = false;
		currentPercent = 0;
		currentPercent = 0;
	}
	
	protected virtual void Update ()
	{
		if (isRunning) {
			currentTime += Time.deltaTime;
			currentPercent = Mathf.Clamp01 (currentTime / time);
		}
	}
	
	// alpha of a GUITexture: 0.5 is its full colour
	public static void SetGUITextureAlpha (GUITexture texture, float alpha)
	{
		Color color = texture.color;
		color.a = alpha * 0.5f;
		texture.color = color;
	}
	
	public static void SetGUITextAlpha (GUIText text, float alpha)
	{
		Color color = text.material.color;
		color.a = alpha;
		text.material.color = color;
	}
}
