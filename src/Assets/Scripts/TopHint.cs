/*
 * Shows a timed text hint over a translucent grey strip. ShowAnimated sets the text and sizes the
 * strip. Update then fades in over appearTime, holds for showTime, fades out over disappearTime
 * and hides. _state drives this: -1 hidden, 0 fading in, 1 holding, 2 fading out.
 */
using UnityEngine;

public class TopHint : MonoBehaviour 
{
    private float _currentTime;
    private int _state;

    public float appearTime = 1f;
    public float showTime = 10f;
    public float disappearTime = 1f;
    public float maxAlpha = 1f;

    public GUIText _text;
    public GUITexture _black;

	void Awake()
	{
		Hide();
	}

	// Use this for initialization
	void Start () 
    {
	    Hide();
		// Globals.ResizeUI adapts the strip's inset.
		_black.pixelInset = Globals.ResizeUI (_black.pixelInset);
	}

    public void WSimpleShowAnimated()
    {
        ShowAnimated(_text.text, null);
    }
    
    public void ShowAnimated(string text, AudioClip audioClip)
	{
		if (string.IsNullOrEmpty(text))
		{
			Debug.LogWarning("hint text is empty");
			return;
		}
	
		_currentTime = 0f;
        _state = 0;

		_text.text = text;
		
		Rect r = _text.GetScreenRect();
		
		// The strip spans the full width, and its height is negative, from the screen height minus
		// the text's top edge: for example, height 768 and yMin 700 give -68.
		_black.pixelInset = new Rect(0f, 0f, Screen.width, -(Screen.height - r.yMin));
		
		SetAlpha(0f);
		
		_text.gameObject.SetActive(true);
		_black.gameObject.SetActive(true);
		// Plays the given clip once, or otherwise the AudioSource's own clip; nothing plays
		// without an AudioSource.
		if (audio) { if (audioClip) { audio.PlayOneShot(audioClip); } else { audio.Play(); } }
    }

	/// <summary>
	/// Ignored when hidden or already fading out. From fade-in or hold, the fade-out restarts at
	/// full alpha, so a half-faded hint jumps to opaque first.
	/// </summary>
	public void HideAnimated()
	{
        if (_state == -1 || _state == 2)
            return;

        _currentTime = 0f;
        _state = 2;
    }
    
    public void Hide()
    {
        _state = -1;
        _currentTime = 0f;
	    _text.gameObject.SetActive(false);
	    _black.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () 
    {
        if (_state == -1)
            return;

	    _currentTime += Time.deltaTime;
        // Stays 1 during the hold state.
        float alpha = 1f;

        if (_state == 0)
        {
            alpha = Mathf.Clamp01(_currentTime / appearTime);
            // On a transition frame it returns before SetAlpha; the next frame applies the new
            // state's alpha.
            if (_currentTime > appearTime)
            {
                _currentTime = 0f;
                _state = 1;
                return;
            }
        }
        else if(_state == 1)
        {
            if (_currentTime > showTime)
            {
                _currentTime = 0f;
                _state = 2;
                return;
            }
        }
        else if (_state == 2)
        {
            alpha = Mathf.Clamp01(1f - _currentTime / disappearTime);
            if (_currentTime > disappearTime)
            {
                Hide();
                return;
            }
        }

        SetAlpha(alpha);
	}
	
    void SetAlpha(float alpha)
    {
        Color color = _text.material.color;
        color.a = alpha;
        _text.material.color = color;
		
        // The strip is mid-grey at half the text's alpha scaled by maxAlpha: alpha 1 with maxAlpha
        // 1 gives 0.5.
        _black.color = new Color(0.5f, 0.5f, 0.5f, 0.5f * alpha*maxAlpha);
    }
}
