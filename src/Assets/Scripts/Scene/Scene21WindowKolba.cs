/*
 * Runs the close-up window where a kolba is placed by dragging an item, and clicking the vintil
 * then fills it; the visible objects follow flags held on sceneManager. Showing and hiding go
 * ahead only when sceneManager.IsAllowOperation() is true, and ShowWindow redraws from state
 * before calling the base. Each player action has the same shape: raise _otherProcesses, notify
 * the manager, start one or more RotateMoveStepByStep animations, and let a single callback clear
 * the flag and redraw.
 */
using UnityEngine;

public class Scene21WindowKolba : SceneWindow
{
    public Scene21Manager sceneManager;
    public RotateMoveStepByStep kolba;
    public GameObject flakonDragHandler;
	public AudioClip stavim_kolbu;
	public AudioClip napolnyaetsya_kolba;
    public GameObject vintilCollider;
    public RotateMoveStepByStep krantOpen;
    public RotateMoveStepByStep krantClose;
    public RotateMoveStepByStep jitkostPolovina;
    public RotateMoveStepByStep jitkostVKrante;
    public RotateMoveStepByStep jitkostVKolbe;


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

        // Redraws before base.ShowWindow, so the window opens already matching the current flags.
        DrawObjectByState();

        base.ShowWindow();

        return true;
	}

	public override bool HideWindow()
	{
        if (!sceneManager.IsAllowOperation())
            return false;

        base.HideWindow();

        // The closing clip is optional; an unassigned clip plays nothing.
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

        // The krant is reset to closed on every redraw; krantOpen is only activated inside
        // ClickVintil.
        krantOpen.gameObject.SetActive(false);
        krantClose.gameObject.SetActive(true);


        // Once isKislotaVzyata is true, this block is skipped and kolba, flakonDragHandler and
        // vintilCollider keep whatever active state they already had.
        if (!sceneManager.isKislotaVzyata)
        {
            if (sceneManager.isFlakonPresent)
            {
                kolba.gameObject.SetActive(true);
                flakonDragHandler.SetActive(false);

                vintilCollider.SetActive(true);
            }
            else
            {
                kolba.gameObject.SetActive(false);
                flakonDragHandler.SetActive(true);

                vintilCollider.SetActive(false);
            }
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
			// Only the fade that ends with the window hidden (false) needs work: the target is
			// deactivated.
			target.gameObject.SetActive(false);
		}
	}

    public override bool DragPredmetAndRemove(string predmetName)
    {
        if (!sceneManager.IsAllowDragPredmet())
            return false;

        // Only this item name is accepted; any other name returns false and is left unhandled.
        if (predmetName == "P_B21Kolba")
        {
            StartKolbaAnim();

            return true;
        }

        return false;
    }

    void StartKolbaAnim()
    {
        // Stays true until AfterKolbaAnim clears it.
        _otherProcesses = true;

        // Called before the animation starts, so whatever it records is in place when
        // AfterKolbaAnim redraws.
        sceneManager.VstavilKolby();

		audio.PlayOneShot(stavim_kolbu);

        // Alpha is set to 0 on the kolba hierarchy before activation, so it starts invisible when
        // the animation begins.
        SetValueRecursively.SetAlpha(kolba.transform, 0, true);
        kolba.gameObject.SetActive(true);

        // The callback must be assigned before StartCalculate so that the end of the animation
        // triggers the redraw.
        kolba.callBack = AfterKolbaAnim;
        kolba.StartCalculate();
    }

    void AfterKolbaAnim()
    {
        _otherProcesses = false;

        DrawObjectByState();
    }

    public void ClickVintil()
	{
        // Stays true until AfterJitkostPolovinaAnim clears it.
        _otherProcesses = true;

		audio.PlayOneShot(napolnyaetsya_kolba);

        // Hide vintil
        vintilCollider.SetActive(false);

        // Click animation
        SetValueRecursively.SetAlpha(krantOpen.transform, 0, true);

        krantOpen.gameObject.SetActive(true);
        krantOpen.StartCalculate();

        krantClose.StartCalculate();


        // Jitkost
        SetValueRecursively.SetAlpha(jitkostPolovina.transform, 0, true);
        jitkostPolovina.gameObject.SetActive(true);
        // Of the five animations started here, only jitkostPolovina has a callback, so its end
        // alone closes the sequence.
        jitkostPolovina.callBack = AfterJitkostPolovinaAnim;
        jitkostPolovina.StartCalculate();

        SetValueRecursively.SetAlpha(jitkostVKrante.transform, 0, true);
        jitkostVKrante.gameObject.SetActive(true);
        jitkostVKrante.StartCalculate();

        jitkostVKolbe.gameObject.SetActive(true);
        jitkostVKolbe.StartCalculate();
    }

    void AfterJitkostPolovinaAnim()
    {
        sceneManager.VziatFlakonJitkosty();

        // DrawObjectByState only toggles kolba while isKislotaVzyata is false, so kolba and the
        // liquid pieces are hidden here directly.
        kolba.gameObject.SetActive(false);
        jitkostVKolbe.gameObject.SetActive(false);
        jitkostVKrante.gameObject.SetActive(false);

        DrawObjectByState();

        // Cleared after the redraw.
        _otherProcesses = false;
    }
}
