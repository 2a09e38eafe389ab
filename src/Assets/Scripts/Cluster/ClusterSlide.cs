/*
 * Turns a one-finger horizontal swipe into a move of one cluster. While the finger is down, the
 * slider follows the horizontal offset from the touch start. On release, it eases to 0 or to one
 * cluster width in the drag direction. When the easing finishes, the slider snaps back to 0 and
 * ClusterManager rebuilds its layout with the new centre.
 */
using UnityEngine;

public class ClusterSlide : MonoBehaviour {
	
	public Transform slider;
	
	private bool isDown = false;
	private Vector2 startPos;
	
	public ClusterManager clusterManager;
	public Transform clusterForWidth;

    /// <summary>
    /// True from release until the easing ends. ClusterManager ignores clicks while it is set.
    /// </summary>
    public bool isCorrecting { get; private set; }
    public float noSlideSize = 300f;
	private float correctingStartPos;
	private float correctingEndPos;
	private float correctingCurrectPos;
	private float correctiongStartTime;
	
	private void Start () {
		isCorrecting = false; 	
	}
	
	private void Update () {
		if (isDown) {
			Vector2 pos = getPos();
			float dist = (pos - startPos).x;
			// Only the horizontal offset is followed, and y and z are forced to 0.
			slider.position = new Vector3 (dist * Globals.ResizeScenePosToScreenCoordHor, 0,0);
			if (Input.touches.Length > 0) {
				if (Input.touches[0].phase == TouchPhase.Ended ||
				    Input.touches[0].phase == TouchPhase.Canceled) {
					SliderReleasaed();
				}    
			}
		}
		
		if (isCorrecting) {
			// t grows by 1 every 3 seconds after release and is applied to the current value, so
			// each frame closes a larger share of the gap. For example, 0.3 s after release t is
			// 0.1, and 10% of the remaining gap closes that frame.
			correctingCurrectPos = Mathf.Lerp(correctingCurrectPos, correctingEndPos, (Time.time-correctiongStartTime)/3);
			slider.position = new Vector3 (correctingCurrectPos, 0,0);
			if ( Mathf.Abs(correctingCurrectPos-correctingEndPos) < 1.0f ) {
				EndCorrectingPos();
			}    
		}
	}
	
	/// <summary>
	/// A new drag is ignored while one is already in progress or the slider is easing.
	/// </summary>
	public void TapSlide () {
		if (isDown || isCorrecting) return;
		isDown = true;
		startPos = getPos();
	}
	
	public Vector2 getPos () {
		// Reads only the first touch, so a touch must be present.
		return Input.touches[0].position;
	}
	
	private void SliderReleasaed () {
		isDown = false;
		isCorrecting = true;
		correctiongStartTime = Time.time;

        // Do nothing if didn't pass
        if (Mathf.Abs(slider.position.x) < Mathf.Abs(noSlideSize))
        {
            correctingStartPos = slider.position.x;
            correctingCurrectPos = correctingStartPos;
            correctingEndPos = 0f;
        }
        else if (slider.position.x < 0)
        {
		    // A left drag (negative x) leads to a higher id. It is allowed only when
		    // IsAllowLeftSlide is true, and otherwise eases back to 0. The target is one cluster
		    // width: clusterForWidth's x scale times ResizeFactorSceneHor.
		    if ( clusterManager.IsAllowLeftSlide() ) {
			    correctingStartPos = slider.position.x;
			    correctingCurrectPos = correctingStartPos;
			    correctingEndPos = -clusterForWidth.localScale.x * Globals.ResizeFactorSceneHor;
		    } else {
			    correctingStartPos = slider.position.x;
			    correctingCurrectPos = correctingStartPos;
			    correctingEndPos = 0f;
		    }
	    } else {
		    if ( clusterManager.IsAllowRightSlide() ) {
			    correctingStartPos = slider.position.x;
			    correctingCurrectPos = correctingStartPos;
			    correctingEndPos = clusterForWidth.localScale.x *  Globals.ResizeFactorSceneHor;
		    } else {
			    correctingStartPos = slider.position.x;
			    correctingCurrectPos = correctingStartPos;
			    correctingEndPos = 0f;
		    }
	    }
    }
	
	private void EndCorrectingPos () {
		// isCorrecting is cleared before ClickRight or ClickLeft, which return at once while it is
		// true.
		isCorrecting = false;
        float savedSliderPositionX = slider.position.x;
        slider.position = new Vector3 (0,0,0);

        // After a snap back the final x is within 1 of 0, which is below the default noSlideSize
        // of 300, so no move happens.
        if(Mathf.Abs(savedSliderPositionX) < noSlideSize) {
            // none
        } else if (savedSliderPositionX < 0) {
            clusterManager.ClickRight();
        } else {
            clusterManager.ClickLeft();
        }
		correctingCurrectPos = 0;
		correctingStartPos = 0;
		correctingEndPos = 0;                                    			
	}
}
