/*
 * Keeps two saved flags for this scene, _isMostOtkriti and _isRemenNameste, and shows or hides
 * each paired object set to match them. It also reads a HOG-active flag for case 10 from
 * GSManager. Dropping the item "P_B25Remen" sets _isRemenNameste and plays the remen animation.
 * After that, ClickRichag sets _isMostOtkriti, opens map levels "ww31" and "ww34", and runs four
 * animations. Each state change is saved before its animation starts. UpdateSceneObjectStates runs
 * again in the animation callbacks so the final objects match the flags. The flags are saved again
 * in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene25Manager : BaseSceneManager
{
    public RotateMoveStepByStep richagZakrit;
    public RotateMoveStepByStep richagOtkrit;
    public GameObject richagCollider;
    /// <summary>
    /// Persisted flag. It becomes true only in ClickRichag, and only after _isRemenNameste is
    /// already true.
    /// </summary>
    private bool _isMostOtkriti;
    public RotateMoveStepByStep mostOtkriti;

    public RotateMoveStepByStep mostZakriti;

    public RotateMoveStepByStep remen;
    public GameObject remenDragHandler;
    /// <summary>
    /// Persisted flag, set to true by VstavitRement when the "P_B25Remen" item is dropped.
    /// </summary>
    private bool _isRemenNameste;


    public AudioClip soedinyaem_dva_shkiva;
    public AudioClip padaet_most;

    public GameObject goto31Collider;


    public GameObject hOGCollider;
    public GameObject hogParticles;
    /// <summary>
    /// Not saved with the scene state; LoadSceneStates re-reads it from GSManager on every load.
    /// </summary>
    private bool isHogActive;

    protected override void LoadSceneStates()
    {
        StateList state = GSManager.Instance.GetSceneState(id);
        LoadSceneStatesForMorf(state);
        // A null state means nothing has been saved for this id yet, so both flags start false.
        if (state == null)
        {
            _isMostOtkriti = false;
            _isRemenNameste = false;
        }
        else
        {
            // A missing key falls back to false and logs, so a saved list without this key still
            // loads.
            if (!state.TryGetBoolValue("_isMostOtkriti", out _isMostOtkriti))
            {
                _isMostOtkriti = false;
                print("_isMostOtkriti state missing");
            }
            if (!state.TryGetBoolValue("_isRemenNameste", out _isRemenNameste))
            {
                _isRemenNameste = false;
                print("_isRemenNameste state missing");
            }
        }
        // Read outside the null/else branches, so it is refreshed whether or not saved state
        // exists.
        isHogActive = GSManager.Instance.GetHOGHaseActiveCase(10);
    }
    protected override void Start()
    {
        base.Start();
        // Applies the loaded flags to the scene objects before SceneHideBlack is called.
        UpdateSceneObjectStates();
        SceneHideBlack();
    }

    protected override void SaveSceneStates()
    {
        // A fresh list is built on every save. The keys must match the ones LoadSceneStates reads,
        // otherwise those values fall back to false on reload.
        StateList state = new StateList();
        state.Add("isMorfTaken", isMorfTaken);
        state.Add("isMorfVisible", isMorfVisible);
        state.Add("_isMostOtkriti", _isMostOtkriti);
        state.Add("_isRemenNameste", _isRemenNameste);
        GSManager.Instance.SetSceneState(id, state);
    }

    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates(); // обновляем морфа и лупу
        // Each flag switches its pair in opposite directions, so exactly one of remen and
        // remenDragHandler is active.
        if (_isRemenNameste)
        {
            remen.gameObject.SetActive(true);
            remenDragHandler.SetActive(false);
        }
        else
        {
            remen.gameObject.SetActive(false);
            remenDragHandler.SetActive(true);
        }

        if (_isMostOtkriti)
        {
            richagOtkrit.gameObject.SetActive(true);
            richagZakrit.gameObject.SetActive(false);
            // The lever collider is switched off once the state is open, so ClickRichag cannot be
            // reached from it again.
            richagCollider.SetActive(false);

            mostOtkriti.gameObject.SetActive(true);
            mostZakriti.gameObject.SetActive(false);

            // The way to ww31 only becomes clickable in the open state.
            goto31Collider.SetActive(true);
        }
        else
        {
            richagOtkrit.gameObject.SetActive(false);
            richagZakrit.gameObject.SetActive(true);
            richagCollider.SetActive(true);

            mostOtkriti.gameObject.SetActive(false);
            mostZakriti.gameObject.SetActive(true);

            goto31Collider.SetActive(false);
        }

        if (isHogActive)
        {
            hOGCollider.SetActive(true);
            hogParticles.SetActive(true);
        }
        else
        {
            hOGCollider.SetActive(false);
            hogParticles.SetActive(false);
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Saving on destroy keeps the current flags when the scene is left.
        SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        if (!base.IsAllowOperation()) return false;

        // если что-либо доолжно отменять возможность действоать, то здесь добавляем флаги
        return true;

    }
    protected override bool IsThereOpenedWindows()
    {
        return false;
    }

    public override bool CloseOpenedWindows()
    {
        return false;
    }

    public override void ClickBackButton()
    {
        // тут нельзя закрыть все открытые окна, потому что по крестику мы уходим отсюда
        if (!IsAllowOperation()) return;
        SwitchToScene("ww23");
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    public override bool DragPredmetAndRemove(string name)
    {
        if (!IsAllowDragPredmet()) return false;
        // Only this item name is handled here; every other name goes to the base handler.
        if (name == "P_B25Remen")
        {
            VstavitRement();
            return true;
        }
        // тут обработка перетаскивания за пределами окна, обычно в буфер
        return base.DragPredmetAndRemove(name);
    }

    private void VstavitRement()
    {
        // Stays true until AfterRemenAnim clears it when the animation finishes.
        isCustomOperation = true;
        remenDragHandler.SetActive(false);
        _isRemenNameste = true;
        // Saved before the animation runs, so the flag is kept even if the scene is left
        // mid-animation.
        SaveSceneStates();

        // Activated with alpha 0 so it is present but not yet visible when StartCalculate begins
        // its steps.
        remen.transform.SetAlpha(0);
        remen.gameObject.SetActive(true);

        // The callback is assigned before StartCalculate so the end of this animation reaches
        // AfterRemenAnim.
        remen.callBack = AfterRemenAnim;
        remen.StartCalculate();

        audio.PlayOneShot(soedinyaem_dva_shkiva);
    }

    private void AfterRemenAnim()
    {
        // Re-syncs objects with the final flags: remen stays active and remenDragHandler stays
        // off.
        UpdateSceneObjectStates();
        isCustomOperation = false;
    }



    public void ClickRichag()
    {
        if (!IsAllowOperation()) return;
        // Without remen in place, the lever only shows the "scene25_mechanizmbroke" hint and
        // changes no state.
        if (_isRemenNameste)
        {
            isCustomOperation = true;
            _isMostOtkriti = true;
            SaveSceneStates();
            hudManager.OpenMapLevel(new string[] { "ww31","ww34"});

            richagOtkrit.transform.SetAlpha(0);
            richagOtkrit.gameObject.SetActive(true);

            mostOtkriti.transform.SetAlpha(0);
            mostOtkriti.gameObject.SetActive(true);

            // All four animations start together. Only richagOtkrit has a callback, so
            // AfterMostOtkrivat runs when that one finishes.
            mostZakriti.StartCalculate();

            mostOtkriti.StartCalculate();
            richagZakrit.StartCalculate();
            richagOtkrit.callBack = AfterMostOtkrivat;
            richagOtkrit.StartCalculate();

            audio.PlayOneShot(padaet_most);
        }
        else
        {
            ShowHintCloseWindow("scene25_mechanizmbroke");
        }
    }

    private void AfterMostOtkrivat()
    {
        // Switches to the open set: richagZakrit, mostZakriti and richagCollider are hidden and
        // goto31Collider is shown.
        UpdateSceneObjectStates();
        isCustomOperation = false;
    }

    public void ClickGoTo31()
    {
        if (!IsAllowOperation()) return;
        SwitchToScene("ww31");
    }

    public void ClickHOG()
    {
        if (!IsAllowOperation()) return;
        SwitchToScene("HOG10");
    }
}
