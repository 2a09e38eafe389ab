/*
 * Runs three item interactions in a hidden-object scene, each tied to one entry of `cases` by
 * index 0, 1 and 2. A Click method starts a camera gesture and attaches a DragGOFinger that
 * carries the placed item. If that drag fails, its callback restores visibility, plays a drop
 * sound and ends the gesture. DragPredmetAndRemove, given the same name the drag carries, marks
 * the case's action active, sets isCustomOperation and starts that case's animations. The last
 * animation's callback reports to textContainer, refreshes visibility, clears the flag and ends
 * the gesture. UpdateSceneObjectStates derives every object's visibility from the case flags and
 * activeCaseIndex, so it runs after each change.
 */
using UnityEngine;

public class HOG9Manager : BaseHOGManager
{
public GameObject sachekCollider;
public GameObject sachekDragHandler;
public GameObject sachekNaMesto;
public RotateMoveStepByStep ribkaAnim;
public AudioClip sachek_padaet;
public AudioClip sachkom_vylavlivaem_rybku;
public RotateMoveStepByStep sachekAnim;
public RotateMoveStepByStep rigkaNaPalu;
public GameObject konservniNojCollider;
public GameObject konservniNojDragHandler;
public GameObject konservniNojNaMesto;
public RotateMoveStepByStep kanservniNojAnim;
public RotateMoveStepByStep krishkaOtkrito;
public RotateMoveStepByStep krishkaZakrito;
public GameObject agurec;
public AudioClip sekator_padaet;
public AudioClip otkryvalkoi_otkryvaem_banku;
public GameObject nasosCollider;
public GameObject nasosNaMesto;
public GameObject nasosDragHandler;
public RotateMoveStepByStep miach;
public AudioClip nasos_padaet;
public AudioClip nasosom_nakachivaem_myach;
public RotateMoveStepByStep nasosAnim;
public RotateMoveStepByStep myachBig;

protected override StateList LoadSceneStates()
{
	StateList sl = base.LoadSceneStates();
	return sl;
}

protected override void Start()
{
	base.Start();
	// Visibility is applied from the loaded case flags before the black cover is hidden, so the
	// first visible frame already matches the saved progress.
	UpdateSceneObjectStates();
	SceneHideBlack();
}

protected override void SaveSceneState(StateList sl)
{
	// Only the base class's state is saved; the list argument is not forwarded, so this scene adds
	// no entries of its own.
	base.SaveSceneState(null);
}

protected override void UpdateSceneObjectStates()
{
	base.UpdateSceneObjectStates();
	UpdateSceneObjectStatesCase1();
	UpdateSceneObjectStatesCase2();
	UpdateSceneObjectStatesCase3();
}

public override bool DragPredmetAndRemove(string name)
{
	// do not allow drag others if in action or invalid case
	if(!IsAllowDragPredmet()) return false;
	
	// These strings match the DragName values set in the three Click methods; any other name falls
	// through to the base handling.
	if(name == "Sachek") {
		StartSachekAnim();
		return true;
	}
	if(name == "KonservniNoj") {
		StartKonservniNojAnim();
		return true;
	}
	if(name == "Nasos") {
		StartNasosAnim();
		return true;
	}
	
	return base.DragPredmetAndRemove(name);
}

// -------------------- Case: 1 --------------------

private void UpdateSceneObjectStatesCase1()
{
	if(cases[0].isActionActive) {
		// Hide not actual
		sachekCollider.SetActive(false);
		sachekNaMesto.SetActive(false);
		ribkaAnim.gameObject.SetActive(false);
	} else {
		// Show actual
		sachekCollider.SetActive(true);
		sachekNaMesto.SetActive(true);
		ribkaAnim.gameObject.SetActive(true);
	}
	// When case 0 is not the current case, only the click collider and the fish are hidden, so the
	// net's placed copy can still show while the case's action is not yet done.
	if(activeCaseIndex != 0) {
		sachekCollider.SetActive(false);
		ribkaAnim.gameObject.SetActive(false);
	}
	// The drag handler is hidden on every refresh and only ClickSachek shows it while a drag is
	// running.
	sachekDragHandler.SetActive(false);
}

public void ClickSachek()
{
	if(!IsAllowOperation()) return;
	
	StartActionHOGCameraGesture();
	
	// A new DragGOFinger is added to the placed net on each click and moves that same object,
	// offset by (-60, 0).
	DragGOFinger dfi = sachekNaMesto.AddComponent<DragGOFinger>();
	dfi.go = sachekNaMesto.transform;
	dfi.DragName = "Sachek";
	dfi.relateDist = new Vector2(-60, 0);
	dfi.callBack = AfterSachekDragGOFinger;
	dfi.jumpFactor = 0.30f;

	// Without objectZTarget the dragged object keeps the DragGOFinger's own z value.
	if(objectZTarget != null) {
		dfi.transformZValue = objectZTarget.position.z;
	}

	dfi.StartTransforming();
	// Hiding the collider stops a second click from starting another drag on the same item.
	sachekCollider.SetActive(false);
	sachekDragHandler.SetActive(true);
}

private void AfterSachekDragGOFinger(DragGOFinger me, bool isDragHappend)
{
	// A completed drag is not handled here; a failed one is undone by the refresh, which turns the
	// collider back on and the handler off.
	if(!isDragHappend) {
		UpdateSceneObjectStates();
		audio.PlayOneShot(sachek_padaet);
		EndActionHOGCameraGesture();
	}
}

private void StartSachekAnim()
{
	// The case index is taken from activeCaseIndex; the net's collider is shown only while case 0
	// is active, so this marks case 0 as done.
	isCustomOperation = true;
	cases[activeCaseIndex].isActionActive = true;
	// Hide not actual
	sachekNaMesto.SetActive(false);
	// Show actual
	SetValueRecursively.SetAlpha(sachekAnim.transform, 0, true);
	sachekAnim.gameObject.SetActive(true);
	sachekAnim.StartCalculate();

	// Show and do rigka na palu
	SetValueRecursively.SetAlpha(rigkaNaPalu.transform, 0, true);
	rigkaNaPalu.gameObject.SetActive(true);
	// Only rigkaNaPalu gets a callback, so the case ends when that animation finishes, whatever
	// the state of the other two.
	rigkaNaPalu.callBack = AfterRibkaAnim;
	rigkaNaPalu.StartCalculate();

	ribkaAnim.StartCalculate();
	audio.PlayOneShot(sachkom_vylavlivaem_rybku);
}

private void AfterRibkaAnim()
{
	// These animation-only objects are not handled by UpdateSceneObjectStatesCase1, so they must
	// be hidden here.
	sachekAnim.gameObject.SetActive(false);
	rigkaNaPalu.gameObject.SetActive(false);

	textContainer.ActionActivated();
	UpdateSceneObjectStates();
	isCustomOperation = false;
	EndActionHOGCameraGesture();
}


// -------------------- Case: 2 --------------------

private void UpdateSceneObjectStatesCase2()
{
	// Once case 1 is done, the open lid replaces the closed one and agurec is hidden for good.
	if(cases[1].isActionActive) {
		// Hide not actual
		konservniNojCollider.SetActive(false);
		konservniNojNaMesto.SetActive(false);
		// Show actual
		krishkaOtkrito.gameObject.SetActive(true);
		krishkaZakrito.gameObject.SetActive(false);
		agurec.SetActive(false);
	} else {
		// Show actual
		konservniNojCollider.SetActive(true);
		konservniNojNaMesto.SetActive(true);
		krishkaOtkrito.gameObject.SetActive(false);
		krishkaZakrito.gameObject.SetActive(true);
		agurec.SetActive(true);
	}
	if(activeCaseIndex != 1) konservniNojCollider.SetActive(false);
	konservniNojDragHandler.SetActive(false);
}

public void ClickKonservniNoj()
{
	if(!IsAllowOperation()) return;
	
	StartActionHOGCameraGesture();
	
	DragGOFinger dfi = konservniNojNaMesto.AddComponent<DragGOFinger>();
	dfi.go = konservniNojNaMesto.transform;
	dfi.DragName = "KonservniNoj";
	dfi.callBack = AfterKonservniNojDragGOFinger;
	dfi.jumpFactor = 0.30f;

	if(objectZTarget != null) {
		dfi.transformZValue = objectZTarget.position.z;
	}

	dfi.StartTransforming();
	konservniNojCollider.SetActive(false);
	konservniNojDragHandler.SetActive(true);
}

private void AfterKonservniNojDragGOFinger(DragGOFinger me, bool isDragHappend)
{
	if(!isDragHappend) {
		UpdateSceneObjectStates();
		// The drop sound for this item is sekator_padaet.
		audio.PlayOneShot(sekator_padaet);
		EndActionHOGCameraGesture();
	}
}

private void StartKonservniNojAnim()
{
	isCustomOperation = true;
	cases[activeCaseIndex].isActionActive = true;
	// Hide not actual
	konservniNojNaMesto.SetActive(false);
	// Show actual
	SetValueRecursively.SetAlpha(kanservniNojAnim.transform, 0, true);
	kanservniNojAnim.gameObject.SetActive(true);
	kanservniNojAnim.StartCalculate();

	SetValueRecursively.SetAlpha(krishkaOtkrito.transform, 0, true);
	krishkaOtkrito.gameObject.SetActive(true);
	krishkaOtkrito.callBack = AfterKrishkaOtkritoAnim;
	krishkaOtkrito.StartCalculate();

	// The closed lid animates without a callback; the refresh in AfterKrishkaOtkritoAnim then
	// hides it because case 1's flag is set.
	krishkaZakrito.StartCalculate();
	
	audio.PlayOneShot(otkryvalkoi_otkryvaem_banku);
}

private void AfterKrishkaOtkritoAnim()
{
	textContainer.ActionActivated();
	UpdateSceneObjectStates();
	
	isCustomOperation = false;
	EndActionHOGCameraGesture();
}



// -------------------- Case: 3 --------------------

private void UpdateSceneObjectStatesCase3()
{
	if(cases[2].isActionActive) {
		// Hide not actual
		nasosCollider.SetActive(false);
		nasosNaMesto.SetActive(false);
		miach.gameObject.SetActive(false);
	} else {
		// Show actual
		nasosCollider.SetActive(true);
		nasosNaMesto.SetActive(true);
		miach.gameObject.SetActive(true);
	}
	if(activeCaseIndex != 2) nasosCollider.SetActive(false);
	nasosDragHandler.SetActive(false);
}

public void ClickNasos()
{
	if(!IsAllowOperation()) return;
	
	StartActionHOGCameraGesture();
	
	DragGOFinger dfi = nasosNaMesto.AddComponent<DragGOFinger>();
	dfi.go = nasosNaMesto.transform;
	dfi.DragName = "Nasos";
	dfi.callBack = AfterNasossDragGOFinger;
	// The pump uses a smaller jump factor (0.11 rather than 0.30) and its own offset of (-40, 20).
	dfi.jumpFactor = 0.11f;
	dfi.relateDist = new Vector2(-40, 20);

	if(objectZTarget != null) {
		dfi.transformZValue = objectZTarget.position.z;
	}

	dfi.StartTransforming();
	nasosCollider.SetActive(false);
	nasosDragHandler.SetActive(true);
}

private void AfterNasossDragGOFinger(DragGOFinger me, bool isDragHappend)
{
	if(!isDragHappend) {
		UpdateSceneObjectStates();
		audio.PlayOneShot(nasos_padaet);
		EndActionHOGCameraGesture();
	}
}

private void StartNasosAnim()
{
	isCustomOperation = true;
	cases[activeCaseIndex].isActionActive = true;
	// Hide not actual
	nasosNaMesto.SetActive(false);
	// Show actual
	SetValueRecursively.SetAlpha(nasosAnim.transform, 0, true);
	nasosAnim.gameObject.SetActive(true);
	nasosAnim.StartCalculate();

	// The small ball animates with no callback; after AfterMyachAnim the refresh hides it, because
	// case 2's flag is now set.
	miach.StartCalculate();

	// Show and do myach big
	SetValueRecursively.SetAlpha(myachBig.transform, 0, true);
	myachBig.gameObject.SetActive(true);
	myachBig.callBack = AfterMyachAnim;
	myachBig.StartCalculate();

	audio.PlayOneShot(nasosom_nakachivaem_myach);
}

private void AfterMyachAnim()
{
	// myachBig is not handled by UpdateSceneObjectStatesCase3, so it is hidden here once its
	// animation ends.
	myachBig.gameObject.SetActive(false);

	textContainer.ActionActivated();
	UpdateSceneObjectStates();
	isCustomOperation = false;
	EndActionHOGCameraGesture();
}

} // HOG9Manager
