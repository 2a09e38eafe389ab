/*
 * Drives the hint button as a meter from 0 to framesMaxValue. It rises at fillSpeed units per
 * second, and each whole value loads texture "Hint" + LanguageId + "/" + value. The starting value
 * comes from HUDManager.hintPercent, and HUDManager saves GetPercent. With fillSpeed 2 and the
 * default 67, an empty meter fills in 33.5 s; in the editor fillSpeed is 50. A glow overlay fades
 * in and out near the top, and ClickMe spends a full meter through HUDManager.ClickHint.
 */
using UnityEngine;

public class HintFiller : MonoBehaviour
{
    public HUDManager hudManager;

    float currentPercent = 0.0f;

    public int percent = 0;

    public float fillSpeed = 2.0f;

    private bool allowFilling = true;

    private GUITexture _guiTexture;

    public GUITexture hintGlow;

    public int framesMaxValue = 67;
	
	public void Awake()
	{
		if(Application.isEditor) {
			fillSpeed = 50.0f;
		}
		_guiTexture = guiTexture;
	}

	/// <summary>
	/// Clamps to the range 0 to framesMaxValue. Below the maximum the glow is enabled at alpha 0 so
	/// Update can fade it in; at the maximum the glow is off.
	/// </summary>
	public void SetPercent(int _percent)
	{
		currentPercent = _percent;

        currentPercent = Mathf.Clamp(currentPercent, 0.0f, framesMaxValue);

		percent = (int)currentPercent;

        if (percent < framesMaxValue)
        {
            hintGlow.enabled = true;
            UIBaseElement.SetGUITextureAlpha(hintGlow, 0.0f);
        }
        else
        {
            hintGlow.enabled = false;
        }

		_guiTexture.texture = Resources.Load("Hint" + LocalizationManager.Instance.LanguageId + "/" + percent, typeof(Texture2D)) as Texture2D;
	}

	public int GetPercent()
	{
		return percent;
	}

	void Start()
	{
        hintGlow.gameObject.SetActive(true);
        SetPercent(hudManager.hintPercent);
	}

	void Update ()
	{
		if ( allowFilling &&  percent < framesMaxValue )
		{
			currentPercent += Time.deltaTime * fillSpeed;
            currentPercent = Mathf.Clamp(currentPercent, 0.0f, framesMaxValue);

			// A new texture is loaded only when the whole value changes, not every frame.
			if ( currentPercent > percent )
			{
				percent = (int) currentPercent;
                _guiTexture.texture = Resources.Load("Hint" + LocalizationManager.Instance.LanguageId + "/" + percent, typeof(Texture2D)) as Texture2D;
            }

            
            // Between 41 and 49 the glow rises toward 0.5, so 45 gives 5/10*0.5 = 0.25. Between 58
            // and 66 it falls, so 60 gives 7/10*0.5 = 0.35. From 50 to 57 the last alpha is kept.
            if (40 < percent && percent < 50)
            {
                UIBaseElement.SetGUITextureAlpha(hintGlow, (percent - 40) / 10.0f * 0.5f);
            }
            else if (57 < percent && percent < framesMaxValue)
            {
                UIBaseElement.SetGUITextureAlpha(hintGlow, (framesMaxValue - percent) / (framesMaxValue - 57.0f) * 0.5f);
            }


            if(percent >= framesMaxValue)
            {
                hintGlow.enabled = false;
            }
        }
	}

    /// <summary>
    /// Does nothing until the meter is full or when HUDManager refuses the hint. Only then is the
    /// meter reset to empty with the glow hidden.
    /// </summary>
    public void ClickMe()
    {
        if (percent >= framesMaxValue)
        {
            if (!hudManager.ClickHint())
            {
                return;
            }
            currentPercent = 0.0f;
            percent = 0;
            hintGlow.enabled = true;
            UIBaseElement.SetGUITextureAlpha(hintGlow, 0.0f);

        }
    }

    public void SkipHint()
    {
    }
}
