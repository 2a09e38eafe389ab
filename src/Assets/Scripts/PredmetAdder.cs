/*
 * Pop-up that presents a newly found item, with a texture loaded from PREDMETS/ by id, its name
 * and a confirm button, fading through FadedUIBase. AddPredmet records the offer in GSManager and
 * fades in. DrawUI, run during an OnGUI pass, draws the pop-up; once it is shown, a button press
 * fades it out and hands the item to HUDManager with an optional callback. AfterSceneFadeBlack
 * restores a pending offer after a scene fade.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PredmetAdder : FadedUIBase {

	protected override void Start () {
		base.Start();
		
		//resize interface for different resolutions 
        nameRelativePos = Globals.ResizeUI(nameRelativePos);
        buttonRelativePos = Globals.ResizeUI(buttonRelativePos);
		
        // Font cases not listed here leave the inspector font on nameStyle unchanged.
        switch (FontChangerByScreen.GetFontCase())
        {
            case FontChangerByScreen.FontCases.iPhoneRetina: nameStyle.font = iPhoneRetinaFont; break;
            case FontChangerByScreen.FontCases.iPad: nameStyle.font = iPadFont; break;
            case FontChangerByScreen.FontCases.iPadRetina: nameStyle.font = iPadRetinaFont; break;
            case FontChangerByScreen.FontCases.AndroidJapane: nameStyle.font = androidJapanese; break;
            case FontChangerByScreen.FontCases.AndroidRussian: nameStyle.font = androidRussian; break;    
        }
    }

	public HUDManager hudManager;
	
	public Font iPhoneRetinaFont;
	public Font iPadFont;
	public Font iPadRetinaFont;
	public Font androidJapanese;
	public Font androidRussian;
	
	public GUIStyle nameStyle;
	public GUIStyle buttonStyle;
	
	public Vector2 nameRelativePos = new Vector2(0, 0);
	public Vector2 buttonRelativePos = new Vector2(0, 0);
	
	Rect _borderRect;
	
	private Texture2D _predmet;
	private string _predmetIdName;
	private string _predmetName;
	
	public bool AddPredmet(string predmetIdName, string predmetName)
	{
		return AddPredmet(predmetIdName, predmetName, null);
	}
	

	public bool AddPredmet(string predmetIdName, string predmetName, CallBackMethod _callBack)
	{
		return AddPredmet(predmetIdName, predmetName, _callBack, true);
	}

	/// <summary>
	/// Does the work for both public overloads, which pass isOfferSame as true. A new request is
	/// refused while a fade is running, and a missing texture is only logged.
	/// </summary>
	private bool AddPredmet(string predmetIdName, string predmetName, CallBackMethod _callBack, bool isOfferSame)
	{
		if(IsWorking) return false;
		
		callBack = _callBack;
		
		_predmet = Resources.Load("PREDMETS/" + predmetIdName, typeof(Texture2D)) as Texture2D;
		if(_predmet == null)
		{
			print("predmet is null");
		}
		
		_predmetIdName = predmetIdName;
		_predmetName = predmetName;

		// Saving the offer lets AfterSceneFadeBlack show it again if the scene changes before the
		// item is confirmed.
		if(isOfferSame)
		{
			GSManager.Instance.OfferPredmetSet(predmetName, predmetIdName);
		}
		
		audio.Play();
		FadeShow();
		return true;
	}
	
	public delegate void CallBackMethod();
	private CallBackMethod callBack;
	
	
	
	/// <summary>
	/// During a fade, the colour and matrix come from the base class and the button result is
	/// ignored. Once shown and not fading, the GUI is translated to targetPos and the button
	/// becomes live.
	/// </summary>
	public void DrawUI()
	{
		if(IsWorking)
		{
			Color lastColor = GUI.color;
			this.CalculateColorAndMatrix();
			
			DrawTexture(border, new Vector2(0,0));
			DrawTexture(_predmet, new Vector2(0, 0));
			DrawText(_predmetName, nameRelativePos, nameStyle);
			DrawButton(buttonStyle, string.Empty, buttonRelativePos);
			
			GUI.color = lastColor;
			GUI.matrix = Matrix4x4.identity;
		}
		else if(IsShow)
		{
			GUI.matrix = Matrix4x4.TRS(new Vector3(targetPos.x, targetPos.y, 0), Quaternion.identity, Vector3.one);
			DrawTexture(border, new Vector2(0,0));
						
			DrawTexture(_predmet, new Vector2(0, 0));
			DrawText(_predmetName, nameRelativePos, nameStyle);

			if(DrawButton(buttonStyle, string.Empty, buttonRelativePos))
			{
				PredmetMoveToJacheika();
			}
			
			GUI.matrix = Matrix4x4.identity;
		}
	}
	
	private void PredmetMoveToJacheika()
	{
		FadeHide();

		// Passes the item's corner position: targetPos minus half the scaled texture size. For
		// example, a 128x128 texture at factor 1 gives targetPos - (64, 64).
		hudManager.AddPredmetComfirm(_predmetIdName, _predmetName, targetPos - new Vector2(_predmet.width / 2f * Globals.ResizeUIFactorHor, 
	                                            _predmet.height / 2f * Globals.ResizeUIFactorVert), callBack);
		GSManager.Instance.OfferPredmetRemove();
	}
	
	public bool IsAllowActions()
	{
		if(IsWorking || IsShow) return false;
		
		return true;
	}

	/// <summary>
	/// A pending offer takes priority and is shown again; otherwise any saved adder state goes
	/// straight to hudManager.AddPredmet.
	/// </summary>
	public void AfterSceneFadeBlack()
	{
		Pair<string, string> predmetPair = GSManager.Instance.OfferPredmetGet();
		if(predmetPair != null)
		{
			print(predmetPair.First + "   " + predmetPair.Second);
			AddPredmet(predmetPair.First, predmetPair.Second, null, true);
		}
		else if((predmetPair = GSManager.Instance.GetPredmetAdderState()) != null)
		{
			hudManager.AddPredmet(predmetPair.First, predmetPair.Second);
		}
	}
}
