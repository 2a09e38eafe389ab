/*
 * A note window for scene 30 that opens and closes only when its scene manager allows operations.
 * Showing it turns on its target and backdrop and has the manager refresh its scene objects before
 * the base show runs. When the closing fade ends, the target is turned off again. The window
 * refuses every item dragged onto it.
 */
using UnityEngine;

public class Scene30WindowListok : SceneWindow {

	// ссылка на менеджер сцены
	public Scene30Manager sceneManager;

	// Use this for initialization
	protected override void Start () {
        base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();
	}

    public override bool ShowWindow()
    {
        if (!sceneManager.IsAllowOperation())
        {
            return false;
        }

        DrawObjectByState();
        
        base.ShowWindow();

        return true;
    }

    public override bool HideWindow()
    {
        if (!sceneManager.IsAllowOperation())
        {
            return false;
        }

        base.HideWindow();

        // The closing sound plays only if a clip is assigned, and only after the base hide has
        // started.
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

    // обязательно указать для отключения объектов сцены, если нужно
    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);

        // полное появление окна
        if (isFadeStartToEnd)
        {
        }
            // пропало окно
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
