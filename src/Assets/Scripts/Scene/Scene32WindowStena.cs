/*
 * A wall window for scene 32. It shows the whole wall and the hammer drag handler only while the
 * manager reports the wall unbroken. Dropping the sledgehammer item marks the wall broken through
 * the manager, opens map level ww33 and plays the hammer animation; when the animation ends, the
 * window redraws and closes itself. Show and hide are refused unless the manager allows
 * operations.
 */
using UnityEngine;

public class Scene32WindowStena : SceneWindow {

	// ссылка на менеджер сцены
	public Scene32Manager sceneManager;
    public GameObject stenaCelaya;

    // перетаскивание молотка
    public FrameAnimate molotokAnim;
    public GameObject molotokDragHandler;
	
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
        
        if (sceneManager.isStenaRazbita == true)
        {
            stenaCelaya.SetActive(false);
            molotokDragHandler.SetActive(false);
        }
        else
        {
            stenaCelaya.SetActive(true);
            molotokDragHandler.SetActive(true);
        }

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
        if (sceneManager.IsAllowDragPredmet() == false)
            return false;

        // Only the sledgehammer item is accepted; anything else returns false without any base
        // handling.
        switch (predmetName)
        {
            case "P_B32Kuvalda":
                {
                    StartMolotokAnim();
                    return true;
                }
        }
        return false;
    }

    void StartMolotokAnim()
    {
        // The wall is marked broken and saved before the animation starts; _otherProcesses stays
        // set until AfterMolotokAnim.
        _otherProcesses = true;
        sceneManager.hudManager.OpenMapLevel("ww33");
        sceneManager.StenaRazbit();

        molotokAnim.gameObject.SetActive(true);
        molotokAnim.callBack = AfterMolotokAnim;
        molotokAnim.StartAnimate();
    }

    void AfterMolotokAnim()
    {
        // With the flag now set, the redraw hides the whole wall and the drag handler, and the
        // window then closes itself.
        DrawObjectByState();
        _otherProcesses = false;

        HideWindow();
    }
}
