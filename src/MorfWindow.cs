/*
 * Shows a counter panel that slides in from x -0.3 to 0, waits, slides back out and destroys
 * itself. mode steps 0, 1, 2, and each step restarts the inherited progress with its own duration.
 */
using UnityEngine;

public class MorfWindow : CalculatePercent
{
	public GUITexture back;
	public GUIText text;
	public float moveTime = 1f;
	public float waitTime = 1f;
	
	/// <summary>
	/// Must be set before Start runs, because Start writes it into the text only once.
	/// </summary>
	[HideInInspector]
	public int count;
	private Transform tr;
	private int mode = -1;
	
	private void Awake()
    {
        tr = transform;
		// Starts the panel off to the left before the first frame, so it never flashes at its
		// final place.
		tr.position = new Vector3(-0.3f, 0, 0);	
	}
		
	private void Start()
	{
		mode = 0;
		time = moveTime;
		StartCalculate();
		text.text = count + "/42";
	}
	
	protected override void Update()
	{
		base.Update();
		
		switch (mode)
		{
			//Run move.
			case 0:
				float xPos1 = Mathf.Lerp(-0.3f, 0f, currentPercent);				
				tr.position = new Vector3(xPos1, 0, 0);
				
				// Clamped so that progress overshooting 1 still ends the slide.
				if (Mathf.Clamp01(currentPercent) >= 1f)
				{
					mode = 1;
					StopCalculate();
					time = waitTime;
					StartCalculate();
				}
				break;
				
			//Run wait.
			case 1:
				if (currentPercent >= 1f)
				{
					mode = 2;
					StopCalculate();
					time = moveTime;
					StartCalculate();
				}
				break;
				
			//Run out.
			case 2:
				float xPos2 = Mathf.Lerp(0f, -0.3f, currentPercent);				
				tr.position = new Vector3(xPos2, 0, 0);
				
				if (Mathf.Clamp01(currentPercent) >= 1f)
				{
					StopCalculate();
					Destroy(gameObject);
				}
				break;
		}
	}
}
