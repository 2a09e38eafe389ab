/*
 * Plays a two-phase on-screen animation. First, a texture pulses in scale over a glow texture
 * while each character of a text flies in turn from its laid-out position to a spot under the
 * texture. Then everything fades out, and the object destroys itself and fires callBack.
 * StartAnimate measures and places every character once, so texture, rectTexture, rectText, text
 * and textStyle must be set before it is called. OnGUI draws from those precomputed rects and from
 * the _duration clock that Update advances, and it switches phase by restarting the inherited
 * timer with fadeOutTime.
 */
using UnityEngine;

public class CharactersAnimateToTarget : CalculatePercent {
	
	[HideInInspector]
	public Rect rectTexture;
	[HideInInspector]
	public Texture2D texture;
	
	[HideInInspector]
	public Rect rectText;
	public string text;
	private int _textLenght;
	
	public Texture2D backLight;
	
	public GUIStyle textStyle;
	
	public float lightSize = 1.5f;
	
	/// <summary>
	/// -1 until StartAnimate, 1 while the texture pulses and the characters move, 2 during the
	/// fade-out; OnGUI draws nothing for any other value.
	/// </summary>
	private int _phase = -1;
	
	private char[] chars;
	private Rect[] rects;
	private Rect[] targetRects;
	
	public float charsDeltaTime = 0.2f;
	public float charTimeToTarget = 1f;
	
	public float scaleTime = 0.5f;
	public float fadeOutTime = 10f;

    private float _duration;

    private bool _isCharsAnimateFinished = false;

    public CallBackMethod callBack;

    public delegate void CallBackMethod();
		
	/// <summary>
	/// Each character rect starts at the previous one's xMax, so the line is rebuilt glyph by glyph
	/// from rectText's top-left corner; an empty text leaves rects[0] undefined for the offset
	/// below.
	/// </summary>
	public void StartAnimate() {
		time = scaleTime;
		sinAmplitudeSections = sinAmplitudeSectionsType.Angle180;
		_phase = 1;
		_textLenght = text.Length;
		chars = text.ToCharArray();
		rects = new Rect[_textLenght];
		targetRects = new Rect[_textLenght];
		
		for(int i=0; i<_textLenght; i++) {
			Vector2 size;
			// A space is measured as an "i" one pixel narrower, so it still gets a nonzero width.
			if(chars[i]==' ') {
				size = textStyle.CalcSize(new GUIContent("i"));
				size = new Vector2(size.x-1,size.y);
			}
			else {
				size = textStyle.CalcSize(new GUIContent(chars[i].ToString()));
			}
			
			if(i == 0) {
				rects[i] = new Rect(rectText.x, rectText.y, size.x, size.y);
			}
			else {
				rects[i] = new Rect(rects[i-1].xMax, rects[i-1].y, size.x, size.y);
			}
			
		}
		
		// One shared offset moves the whole line so the first character lands at rectTexture.x +
		// rectTexture.width/2 - rectText.width/2, 10 pixels below the texture's center. Example:
		// texture x=100, width 200 and text width 80 put the first character at x=160, so an
		// 80-wide line is centered under the texture.
		float xs = rectTexture.x - rects[0].x + rectTexture.width/2 - rectText.width / 2 ;
		float ys = rectTexture.y - rects[0].y + rectTexture.height/2 + 10;
		
		for(int i=0; i<_textLenght; i++) {
			targetRects[i] = new Rect(xs+rects[i].x,ys+rects[i].y,rects[i].width,rects[i].height);
		}
		
		_duration = 0;
		StartCalculate();
	}
	
	protected override void Update () {
		base.Update();
		
		_duration += Time.deltaTime;
	}
	
	void OnGUI() {
		if(isRunning) {
			if(_phase==1) {
				float cx = rectTexture.x + rectTexture.width/2;
				float cy = rectTexture.y + rectTexture.height/2;
				
				// With currentSinValue at 1, the texture is drawn at 1.6 times its size, scaled
				// about its own center.
				float scaleFactor = 1 + currentSinValue * 0.6f;
				
				Rect scaledRect = new Rect(cx - rectTexture.width/2*scaleFactor,
				                          cy - rectTexture.height/2 * scaleFactor,
				                          rectTexture.width*scaleFactor,
				                          rectTexture.height*scaleFactor);
				
				// The glow extends lightSize texture sizes on each side of the center, so the
				// default 1.5 gives a glow three times the texture's width and height.
				Rect lightRect = new Rect(cx - rectTexture.width * lightSize,
				                          cy - rectTexture.height * lightSize,
				                          2*rectTexture.width * lightSize,
				                          2*rectTexture.height * lightSize);
				
				GUI.DrawTexture(lightRect, backLight);
				GUI.DrawTexture(scaledRect, texture);
				
				for(int i=0; i<_textLenght; i++) {
					// Character i starts moving at i*charsDeltaTime and arrives charTimeToTarget
					// later; with the defaults, character 3 moves from 0.6 s to 1.6 s.
					float firstTime = i * charsDeltaTime;
					float finishTime = i * charsDeltaTime + charTimeToTarget;
					
					if(_duration < firstTime) {
						GUI.Label(rects[i], chars[i].ToString(), textStyle);
					}
					else if(_duration>finishTime){
						GUI.Label(targetRects[i], chars[i].ToString(), textStyle);
					}
					else {
						float dx = Mathf.Lerp(rects[i].x, targetRects[i].x, (_duration-firstTime)/charTimeToTarget);
						float dy = Mathf.Lerp(rects[i].y, targetRects[i].y, (_duration-firstTime)/charTimeToTarget);
						
						GUI.Label(new Rect(dx,
						                  dy,
						                  rects[i].width,
						                  rects[i].height), chars[i].ToString(), textStyle);
					}
				}
				
				// The last character arrives at (length-1)*charsDeltaTime + charTimeToTarget, so
				// this threshold is passed one charsDeltaTime after that.
				if(_duration >= _textLenght * charsDeltaTime+ charTimeToTarget) {
					_isCharsAnimateFinished = true;
				}
				// The fade-out starts only once both the pulse timer has ended and every character
				// has arrived, whichever happens later.
				if(currentPercent >= 1 && _isCharsAnimateFinished) {
					StopCalculate();
					_phase = 2;
					time = fadeOutTime;
					StartCalculate();
				}
			}
			else if(_phase==2) {
				float cx = rectTexture.x + rectTexture.width/2;
				float cy = rectTexture.y + rectTexture.height/2;
				Rect lightRect = new Rect(cx - rectTexture.width * lightSize,
				                          cy - rectTexture.height * lightSize,
				                          2*rectTexture.width * lightSize,
				                          2*rectTexture.height * lightSize);
				Color cc = GUI.color;
				// Texture, glow and text fade together at alpha 1 - currentPercent; GUI.color is
				// restored afterwards so later GUI calls are not tinted.
				GUI.color = new Color(cc.r, cc.g, cc.b, 1-currentPercent);
				GUI.DrawTexture(lightRect, backLight);
				GUI.DrawTexture(rectTexture, texture);
				
				for(int i=0; i<_textLenght; i++) {
					GUI.Label(targetRects[i], chars[i].ToString(), textStyle);
				}
				GUI.color = cc;
				if(currentPercent >= 1) {
					StopCalculate();
					// Unity applies Destroy after the current frame's updates, so callBack still
					// runs here.
					Destroy(gameObject);
					if(callBack!=null)  { 
						callBack();
					}
				}
			}
		}
	}
}
