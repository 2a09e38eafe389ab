/*
 * A close-up window for scene 10 that draws a book and a chain from the Scene10Manager's
 * isKnigaPresent and isCepPresent flags. Dropping the item "P_B10SiniyKluch" plays the key
 * animation, and its callback starts the chain animation. The chain animation's callback redraws
 * the window and clears _otherProcesses, which stays set through the whole sequence. Clicking the
 * book reports it to the manager and redraws the window. Showing, hiding and clicking are refused
 * while the manager disallows operation.
 */
using UnityEngine;

public class Scene10WindowStul : SceneWindow
{
	// references ...
	public Scene10Manager sceneManager;

	public GameObject kniga;
	public GameObject knigaCollider;

	public GameObject cep;
	public GameObject cepDragHandler;

	public FrameAnimate keyAnim;
	public RotateMoveStepByStep cepAnim;
	
	public AudioClip osvobojdaem_knigu;
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
	}
	
	// Update is called once per frame
	protected override void Update ()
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
			audio.PlayOneShot(zakrytieOknaAudio);
		
		return true;
	}

	public override void DrawObjectByState ()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);

		// There are three states. With the chain present, the book is visible but its collider is
		// off, so it cannot be clicked. With the chain gone, the book can be clicked. With the
		// book taken, all four objects are hidden.
		if (sceneManager.isKnigaPresent)
		{
			if (sceneManager.isCepPresent)
			{
				cep.SetActive(true);
				cepDragHandler.SetActive(true);

				kniga.SetActive(true);
				knigaCollider.SetActive(false);
			}
			else
			{
				cep.SetActive(false);
				cepDragHandler.SetActive(false);
				
				kniga.SetActive(true);
				knigaCollider.SetActive(true);
			}
		}
		else
		{
			cep.SetActive(false);
			cepDragHandler.SetActive(false);

			kniga.SetActive(false);
			knigaCollider.SetActive(false);
		}

		// The manager also redraws the scene behind the window, so both match the same flags.
		sceneManager.UpdateSceneObjectStates();
	}

	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);

		if (isFadeStartToEnd)
		{

		}
		else
		{
			// Only after a fade from end to start is the content switched off, so it stays visible
			// while it fades out.
			target.gameObject.SetActive(false);

		}
	}
	
	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;

		if (predmetName == "P_B10SiniyKluch")
		{
			StartCepAnim();

			return true;
		}

		return false;
	}
	
	private void StartCepAnim()
	{
		// This stays true from the key drop until AfterCepAnim finishes the two-animation
		// sequence.
		_otherProcesses = true;

		keyAnim.gameObject.SetActive(true);
		keyAnim.callBack = AfterKeyAnim;
		sceneManager.ZamokOtkrit();
		
		keyAnim.StartAnimate();

		audio.PlayOneShot(osvobojdaem_knigu);
	}
	
	private void AfterKeyAnim()
	{
		keyAnim.gameObject.SetActive(false);

		// The chain starts fully opaque, whatever alpha a previous run left.
		SetValueRecursively.SetAlpha(cepAnim.transform, 1, true);

		cepAnim.callBack = AfterCepAnim;
		cepAnim.gameObject.SetActive(true);
		cepAnim.StartCalculate();
	}

	private void AfterCepAnim()
	{
		DrawObjectByState();
		_otherProcesses = false;
	}

	public void ClickKniga()
	{
		if (!sceneManager.IsAllowOperation())
			return;

		sceneManager.KnigaVziata();

		DrawObjectByState();
	}
}
