/*
 * Runs the close-up window holding a giliotin and a note (bumaga). The layout comes from
 * sceneManager.isGiliotinPresent: while the giliotin is there, only it can be clicked. Once it is
 * taken, its collider is swapped for the note's collider, so the note opens only after the
 * giliotin is picked up. No dragged items are accepted.
 */
using UnityEngine;

public class Scene21WindowListok : SceneWindow
{
    public Scene21Manager sceneManager;
    public GameObject giliotin;
    public GameObject giliotinBlesk;
    public GameObject giliotinCollider;
    public Bumaga bumaga;
    public GameObject bumagaCollider;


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

        // The colliders are exclusive: the giliotin collider is on only while the giliotin is
        // present, and the note collider is on only after it is gone.
        if (sceneManager.isGiliotinPresent)
        {
            giliotin.SetActive(true);
            giliotinBlesk.SetActive(true);
            giliotinCollider.SetActive(true);

            bumagaCollider.SetActive(false);
        }
        else
        {
            giliotin.SetActive(false);
            giliotinBlesk.SetActive(false);
            giliotinCollider.SetActive(false);

            bumagaCollider.SetActive(true);
        }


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
        // This window takes no dropped items.
        return false;
    }

    public void ClickGaliotin()
    {
        sceneManager.VziatGiliotin();
        // Journal page 38 is added together with picking up the giliotin.
        sceneManager.hudManager.AddJournalPage(38, true);

        DrawObjectByState();
    }

    public void ClickZapiska()
    {
        if (!sceneManager.IsAllowOperation())
            return;

        // The note object is activated first, so ShowFade runs on an active object.
        bumaga.gameObject.SetActive(true);
        bumaga.ShowFade();
    }
}
