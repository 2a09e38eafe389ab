/*
 * Base for IMGUI panels that fade in or out by interpolating alpha, scale and position between
 * start, target and end values while the inherited timer runs for fadeTime. FadeShow or FadeHide
 * starts a run and refuses while one is in progress; Update ends the run and records whether the
 * panel is now shown. Subclasses call CalculateColorAndMatrix in their OnGUI before drawing, then
 * place items with DrawText, DrawTexture and DrawButton. These helpers center content on a point
 * and scale its size by the global UI factors.
 */
using UnityEngine;

public class FadedUIBase : CalculatePercent {

	public Texture2D border;

	public bool IsWorking { get; private set; }
	public bool IsShow { get; private set; }
	/// <summary>
	/// True while fading toward shown, false while fading toward hidden; Update copies it into
	/// IsShow when a run ends.
	/// </summary>
	public bool IsFadeToShowOrHide { get; private set; }

	public Vector2 startPos = new Vector2(0, 0);	//Позиция объекта на которой начинается анимация появления
	public Vector2 targetPos = new Vector2(0, 0);	//Позиция в которую должен придти объект при полном появлении
	public Vector2 endPos = new Vector2(100, 100);	//Позиция объекта на которой заканчивается анимация исчезновения
	
	public float targetScalePercent = 1;			//Масштаб при появлении
	public float startScalePercent = 0;				//Изменение масштаба при появлении
	public float endScalePercent = 0;
	
	public float targetAlphaPercent = 1;			//Прозрачность при появлении
	public float startAlphaPercent = 0;				//Изменение прозрачности при появлении
	public float endAlphaPercent = 0;				//Изменение прозрачности при исчезновении

	public float fadeTime = 0.3f;					//Время исчезновения--появления
	
	/// <summary>
	/// Returns false and changes nothing while a fade is running, so a show cannot interrupt a hide
	/// or the reverse.
	/// </summary>
	public virtual bool FadeShow()
	{ 
		if(IsWorking == true)
			return false;
		
		IsFadeToShowOrHide= true;
		
		time = fadeTime; 
		StartCalculate(); 
		
		IsWorking = true; 
		
		return true;
	}

	public virtual bool FadeHide() 
	{ 
		if(IsWorking == true)
			return false;
		
		IsFadeToShowOrHide= false;
		
		time = fadeTime; 
		StartCalculate(); 
		
		IsWorking = true; 
		
		return true;
	}

	protected virtual void Awake () {
	}

	protected virtual void Start () {
		IsWorking = false;
		IsShow = false;
		IsFadeToShowOrHide = true;

		// Positions pass through Globals.ResizeUI once here, and every later interpolation uses
		// the converted values.
		startPos = Globals.ResizeUI(startPos);
		endPos = Globals.ResizeUI(endPos);
		targetPos = Globals.ResizeUI(targetPos);
	}
	
	protected override void Update () {
		base.Update();
		
		if(currentPercent >= 1) {
			StopCalculate(); 
			IsWorking = false;
			IsShow = IsFadeToShowOrHide;
		}
	}

	/// <summary>
	/// Sets GUI.color and GUI.matrix without restoring them, so they affect all later GUI calls in
	/// the same OnGUI. Showing moves startPos toward targetPos; for example, startPos (0,0),
	/// targetPos (100,0) and currentPercent 0.25 give an x translation of 25.
	/// </summary>
	protected void CalculateColorAndMatrix() {
		Color backUp = GUI.color;
		if (IsFadeToShowOrHide == true) {
			GUI.color = new Color(backUp.r, backUp.g, backUp.b, startAlphaPercent + (targetAlphaPercent - startAlphaPercent) * currentPercent);
			float tempScalePercent = startScalePercent + (targetScalePercent - startScalePercent) * currentPercent;
			GUI.matrix = Matrix4x4.TRS(new Vector3(startPos.x + (currentPercent * (targetPos.x - startPos.x)), startPos.y + (currentPercent * (targetPos.y - startPos.y)), 0), Quaternion.identity, new Vector3(tempScalePercent, tempScalePercent, 1));
		}
		else {
			GUI.color = new Color(backUp.r, backUp.g, backUp.b, targetAlphaPercent + (endAlphaPercent - targetAlphaPercent) * currentPercent);
			// Hiding runs the show's scale curve backwards from targetScalePercent to
			// startScalePercent, so endScalePercent is not read here.
			float tempScalePercent = startScalePercent + (targetScalePercent - startScalePercent) * (1 - currentPercent);
			GUI.matrix = Matrix4x4.TRS(new Vector3(targetPos.x + (currentPercent * (endPos.x - targetPos.x)), targetPos.y + (currentPercent * (endPos.y - targetPos.y)), 0), Quaternion.identity, new Vector3(tempScalePercent, tempScalePercent, 1));
		}
	}

	protected void DrawText(string text, Vector2 relPos, GUIStyle textStyle) {

		Vector2 realtivePosCenter = relPos;
		GUIContent tempContent = new GUIContent(text);
		Rect tempRect = GUILayoutUtility.GetRect(tempContent, textStyle);
		// The measured content size is multiplied by the horizontal and vertical UI factors and
		// centered on relPos; relPos itself is used as given.
		tempRect = new Rect(realtivePosCenter.x - tempRect.width / 2 * Globals.ResizeUIFactorHor, realtivePosCenter.y - tempRect.height / 2 * Globals.ResizeUIFactorVert, tempRect.width * Globals.ResizeUIFactorHor, tempRect.height * Globals.ResizeUIFactorVert);
		GUI.Label(tempRect, text, textStyle);
	}

	protected void DrawTexture(Texture2D texture, Vector2 relPos) {

		Vector2 realtivePosCenter = relPos;
		Rect tempRect = new Rect(realtivePosCenter.x - texture.width/2f * Globals.ResizeUIFactorHor, realtivePosCenter.y - texture.height/2f * Globals.ResizeUIFactorVert, texture.width * Globals.ResizeUIFactorHor, texture.height * Globals.ResizeUIFactorVert);
		GUI.DrawTexture(tempRect, texture);
	}

	/// <summary>
	/// The button rect is sized from the style's normal background texture, which therefore must be
	/// set; the method returns true on the frame the button is clicked.
	/// </summary>
	protected bool DrawButton (GUIStyle buttonStyle, string text, Vector2 relPos) {
		Vector2 relRealtivePosCenter = relPos;
		Rect tempRect = new Rect(relRealtivePosCenter.x - buttonStyle.normal.background.width / 2f * Globals.ResizeUIFactorHor, relRealtivePosCenter.y - buttonStyle.normal.background.height / 2f * Globals.ResizeUIFactorVert, buttonStyle.normal.background.width * Globals.ResizeUIFactorHor, buttonStyle.normal.background.height * Globals.ResizeUIFactorVert);
		if (GUI.Button(tempRect, text, buttonStyle)) {
			return true;
		}
		return false;
 	}
}
