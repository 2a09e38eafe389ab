/*
 * A scene window that opens and closes only while sceneManager allows an operation. Before opening
 * it activates target and back and refreshes the scene's object states. Closing plays the close
 * sound, target is deactivated once the fade back to the start ends, and it takes no dropped item.
 */
using UnityEngine;

public class Scene21WindowKniga : SceneWindow
{
    public Scene21Manager sceneManager;


    protected override void Start()
	{
        base.Start();
	}	
	
	protected override void Update()
	{
        base.Update();
	}
	
	public override bool ShowWindow()
	{
        if (!sceneManager.IsAllowOperation())
            return false;

        DrawObjectByState();

        base.ShowWindow();

        return true;
	}

	public override bool HideWindow()
	{
        if (!sceneManager.IsAllowOperation())
            return false;

        base.HideWindow();

        // The close sound is optional: with no clip assigned, the window closes silently.
        if (zakrytieOknaAudio)
        {
            audio.PlayOneShot(zakrytieOknaAudio);
        }

        return true;
	}

	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);

        sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd)
		{

		}
		else
		{
			target.gameObject.SetActive(false);
		}
	}

    public override bool DragPredmetAndRemove(string predmetName)
    {
        return false;
    }
}
