/*
 * Animates the book button between its closed and opened look by swapping frames from
 * bookAnimFrames on the separate bookAnim GUITexture, then shows the final frame on this object's
 * own GUITexture. ClickBook is the entry point: it asks HUDManager.ClickBook whether the toggle is
 * allowed, and HUDManager also shows or hides the journal and map. Then it starts the animation
 * opposite to the book's current state. Update advances whichever of the two animation flags is
 * set. IsAllowOperation lets HUDManager refuse menu input while either animation runs.
 */
using UnityEngine;

public class HUDBook : MonoBehaviour
{
	public HUDManager hudManager;
	public GUITexture bookAnim;

	public Texture2D[] bookAnimFrames;
	/// <summary>
	/// Set from bookAnimFrames.Length in Start, so the frame array must be assigned before Start
	/// runs.
	/// </summary>
	private int animFramesCount;
	public float animFramDuration = 0.4f;
    public bool isBookOpened { get; private set; }

    public int openedZIndex = 3;
    public int closedZIndex = 1;

	private bool isOpenAnim = false;
	private int openAnimCurrentIndex = 0;
	private float openAnimStartTime = 0.0f;

	private bool isCloseAnim = false;
	private int closeAnimCurrentIndex = 0;
	private float closeAnimStartTime = 0.0f;

    /// <summary>
    /// Returns false while either animation is running; HUDManager.ClickMenu checks it before
    /// opening the pause window.
    /// </summary>
    public bool IsAllowOperation()
    {
        if ( isOpenAnim || isCloseAnim )
        {
            return false;
        }
        return true;
    }

    public AudioClip otkrytie_dnevnika;
    public AudioClip zakrytie_dnevnika;

	void Start ()
	{
		animFramesCount = bookAnimFrames.Length;
	}

	public void ClickBook()
	{
        if (Shtraf.Instance != null && Shtraf.Instance.IsInShtraf)
        {
            return;
        }

		if(isOpenAnim) return;
		if(isCloseAnim) return;
		
		// HUDManager.ClickBook may already have called StartOpenBook; the call below then restarts
		// the same animation from frame 0 at time 0.
		if(!hudManager.ClickBook()) return;
		

		
		if(isBookOpened)
		{
			StartCloseBook();
			audio.PlayOneShot(zakrytie_dnevnika);
		}
		else
		{
			audio.PlayOneShot(otkrytie_dnevnika);
			StartOpenBook();
		}
	}

    public void ClickCloseJournal()
    {
        ClickBook();
    }

    public void ClickCloseMap()
    {
        ClickBook();
    }

	/// <summary>
	/// Shows frame 0 at once. Update then takes the animation from there, so the duration counter
	/// must start at zero.
	/// </summary>
	public void StartOpenBook() 
	{
		if(isBookOpened) return;
		isOpenAnim = true;

		openAnimCurrentIndex = 0;
		openAnimStartTime = 0.0f;

		guiTexture.enabled = false;
		bookAnim.enabled = true;
		bookAnim.texture = bookAnimFrames[openAnimCurrentIndex];
	}

	public void StartCloseBook() 
	{
		if(!isBookOpened) return;
		isCloseAnim = true;

		closeAnimCurrentIndex = 0;
		closeAnimStartTime = 0.0f;

		guiTexture.enabled = false;
		bookAnim.enabled = true;
		// Close plays the frames in reverse order, so index 0 maps to the last frame.
		bookAnim.texture = bookAnimFrames[animFramesCount - 1 - closeAnimCurrentIndex];
	}

	
	
	void Update () 
	{
		if(isOpenAnim)
		{
			openAnimStartTime += Time.deltaTime;
			// The frame is the whole number of elapsed durations. With 5 frames and 0.4 s, frames
			// 0 to 3 each show for 0.4 s, and at 1.6 s the index reaches 4 and the animation ends.
			openAnimCurrentIndex = (int)(openAnimStartTime / animFramDuration);
			
			if(openAnimCurrentIndex >= animFramesCount - 1)
			{
				isOpenAnim = false;
				isBookOpened = true;

                // Only the z of a GUITexture position is changed here. It orders this texture
                // against other GUI layers while the book is open.
                guiTexture.transform.position = new Vector3(0, 0, openedZIndex);

                bookAnim.enabled = false;
				guiTexture.texture = bookAnimFrames[animFramesCount - 1];
				guiTexture.enabled = true;

				// Called after the texture swap so the ClickOnGUI component works from the newly
				// shown frame.
				GetComponent<ClickOnGUI>().RecalculateTextureAndText();
			}
			else 
			{
				bookAnim.texture = bookAnimFrames[openAnimCurrentIndex];
			}
		}
		else if(isCloseAnim)
		{
			closeAnimStartTime += Time.deltaTime;
			closeAnimCurrentIndex = (int)(closeAnimStartTime / animFramDuration);
			
			if(closeAnimCurrentIndex >= animFramesCount - 1)
			{
				isCloseAnim = false;
				isBookOpened = false;

                guiTexture.transform.position = new Vector3(0, 0, closedZIndex);

				bookAnim.enabled = false;
				guiTexture.texture = bookAnimFrames[0];
				guiTexture.enabled = true;

				GetComponent<ClickOnGUI>().RecalculateTextureAndText();
			}
			else 
			{
				bookAnim.texture = bookAnimFrames[animFramesCount - 1 - closeAnimCurrentIndex];
			}
		}
	}
}
