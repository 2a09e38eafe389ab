/*
 * Fills the mini-game skip button picture by picture: currentPercent grows by fillSpeed each
 * second up to framesMaxValue, and each new whole value loads the matching numbered texture. Start
 * takes the starting value from hudManager, and a click does something only once the button is
 * full.
 */
using UnityEngine;

/// <summary>
/// The mini-game skip button's filling, as HintFiller fills the hint: when full, a click skips the mini-game.
/// </summary>
public class SkipFiller : MonoBehaviour
{
	public HUDManager hudManager;

	float currentPercent = 0.0f;

	public int percent = 0;

	public float fillSpeed = 2.0f;

	private GUITexture _guiTexture;

	public int framesMaxValue = 67;

	public void Awake ()
	{
		_guiTexture = guiTexture;
	}

	public void SetPercent (int _percent)
	{
		// The clamp keeps a value outside 0..framesMaxValue from naming a texture that has no
		// frame.
		currentPercent = Mathf.Clamp (_percent, 0.0f, framesMaxValue);
		percent = (int)currentPercent;
		SetTexture ();
	}

	public int GetPercent ()
	{
		return percent;
	}

	void Start ()
	{
		SetPercent (hudManager.skipPercent);
	}

	void Update ()
	{
		if (percent < framesMaxValue) {
			currentPercent += Time.deltaTime * fillSpeed;
			currentPercent = Mathf.Clamp (currentPercent, 0.0f, framesMaxValue);
			// The texture reloads only when the whole part grows: with fillSpeed 2, a value of 3.4
			// becomes 5.4 after one second, loading frames 4 and 5 at most once each. Filling from
			// 0 to 67 takes 33.5 seconds.
			if (currentPercent > percent) {
				percent = (int)currentPercent;
				SetTexture ();
			}
		}
	}

	void SetTexture ()
	{
		_guiTexture.texture = Resources.Load ("Skip" + LocalizationManager.Instance.LanguageId + "/" + percent, typeof(Texture2D)) as Texture2D;
	}

	public void ClickMe ()
	{
		if (percent >= framesMaxValue) {
			// SetPercent(0) right after the skip shows the first frame and lets the button fill
			// again.
			hudManager.ClickSkip ();
			SetPercent (0);
		}
	}
}
