/*
 * Popup for the door that shows the two door pieces from the manager's flags and accepts them as
 * dragged items. Dropping either known item sets the matching manager flag, plays a sound and
 * redraws. Once both flags are true, either on the drop or when the window finishes opening with
 * both already set, StartDoorAnimate passes eight level names to OpenMapLevel and plays the
 * krugRotate animation. Its end closes the window, and the manager's fade callback on that close
 * starts the door-opening sequence.
 */
using UnityEngine;


public class Scene2WindowDver : SceneWindow {
	//----------------------------------------------------------------------
	public Scene2Manager sceneManager;
	public GameObject statuja;
	public GameObject wings;
	public AudioClip vstavlyaem_kusok_figurki;
	public RotateMoveStepByStep krugRotate;
	public AudioClip Otkryvayutsya_dveri;

	//----------------------------------------------------------------------
	public Scene2WindowDver() {
    }
    //----------------------------------------------------------------------
    protected override void Start() {
        base.Start();
    }
	//----------------------------------------------------------------------
	protected override void Update() {
        base.Update();
    }
    //----------------------------------------------------------------------
	public override bool ShowWindow() {
        if (!sceneManager.IsAllowOperation()) return false;
        //------------------------------
        DrawObjectByState();
        //------------------------------
        base.ShowWindow();
        return true;
    }
    //----------------------------------------------------------------------
    public override bool HideWindow() {
        if (!sceneManager.IsAllowOperation()) return false;
        //------------------------------
        base.HideWindow();
        //------------------------------
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
        //------------------------------
        return true;
    }
    //----------------------------------------------------------------------
    public override void DrawObjectByState() {
        // Redrawing also calls the manager's UpdateSceneObjectStates, so the scene behind stays in
        // step with what the window shows.
        target.gameObject.SetActive(true);
        back.SetActive(true);
        //------------------------------
        if (sceneManager.isStatujaNaDveri) {
            statuja.SetActive(true);
        } else {
            statuja.SetActive(false);
        }
        //------------------------------
        if (sceneManager.isWingsNaDveri) {
            wings.SetActive(true);
        } else {
            wings.SetActive(false);
        }
        //------------------------------
        sceneManager.UpdateSceneObjectStates();
    }
    //----------------------------------------------------------------------
    public override void AfterFadeWindow(bool isFadeStartToEnd) {
        base.AfterFadeWindow(isFadeStartToEnd);
        //------------------------------
		if (isFadeStartToEnd) {
			//------------------------------
			if (sceneManager.isStatujaNaDveri && sceneManager.isWingsNaDveri) {
				StartDoorAnimate();
			}
            //------------------------------
		} else {
            target.gameObject.SetActive(false);
        }
    }
	//----------------------------------------------------------------------
	public override bool DragPredmetAndRemove(string predmetName) {
		// Drops are refused while the manager disallows dragging; returning true reports that the
		// item was accepted.
		if (!sceneManager.IsAllowDragPredmet()) return false;
		//------------------------------
		if (predmetName == "P_B2Wings___") {
			sceneManager.PutWinds();
			audio.PlayOneShot(vstavlyaem_kusok_figurki);
			DrawObjectByState();
			//------------------------------
			if(sceneManager.isStatujaNaDveri && sceneManager.isWingsNaDveri) {
				StartDoorAnimate();
			}
			//------------------------------
			return true;
		}

		if (predmetName == "P_B2Statija___") {
			sceneManager.PutStatuja();
			audio.PlayOneShot(vstavlyaem_kusok_figurki);
			DrawObjectByState();
			//------------------------------
			if (sceneManager.isStatujaNaDveri && sceneManager.isWingsNaDveri) {
				StartDoorAnimate();
			}
			//------------------------------
			return true;
		}
		//------------------------------
		return false;
    }
	//----------------------------------------------------------------------
	private void StartDoorAnimate() {
        // _otherProcesses stays true from here until AfterKrugAnim, covering the whole krug
        // animation.
        _otherProcesses = true;
        //------------------------------
        sceneManager.hudManager.OpenMapLevel(new string[] { "ww3", "ww3_1", "ww4", "ww4_1", "ww5", "ww5_1", "ww5_2", "ww7" });
        //------------------------------
		SetValueRecursively.SetAlpha(krugRotate.transform, 0f, true);
		krugRotate.gameObject.SetActive(true);
		krugRotate.callBack = new RotateMoveStepByStep.CallBackMethod(AfterKrugAnim);
		krugRotate.StartCalculate();
		//------------------------------
		audio.PlayOneShot(Otkryvayutsya_dveri);
    }
	//------------------------------
	private void AfterKrugAnim() {
        // HideWindow still returns false and leaves the window open if the manager disallows
        // operations at that moment.
        _otherProcesses = false;
        //------------------------------
        HideWindow();
    }
    //----------------------------------------------------------------------
}
