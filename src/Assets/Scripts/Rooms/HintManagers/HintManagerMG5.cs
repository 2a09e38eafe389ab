/*
 * Picks and starts an on-screen hint for the MG5 minigame. ShowHint gets a hint name from
 * GetHintMG5 using the HUD's item names. For the six Put* cases it also fetches the matching HUD
 * item's screen position and retargets the hint to the first free slot among the first six entries
 * of mgManager._states. The name is then looked up in sceneHintPoints, and the index, name and
 * position go to CreateHints. With no hint name, it uses the point named "Back" instead.
 */
using UnityEngine;
using System.Collections;

public class HintManagerMG5 : HintManager {

    #region FIELDS

    /// <summary>
    /// Supplies the operation gate and _states, whose first six entries are read as slots; -1 marks
    /// a free slot.
    /// </summary>
    public MG5Manager mgManager;
    /// <summary>
    /// Supplies the item names the hint is chosen from and the screen positions of those items.
    /// </summary>
    public HUDManager hudManager;

    #endregion FIELDS


    #region CONSTRUCTOR

    #endregion CONSTRUCTOR


    #region METHODS

    /// <summary>
    /// Allowed exactly when mgManager allows operation; nothing else is checked here.
    /// </summary>
    public override bool IsAllowOperation() {
        if(!mgManager.IsAllowOperation()) return false;
        return true;
    }


    /// <summary>
    /// The body has no yield, so it runs at once when called and always returns null. The timed
    /// hint work happens in the coroutine started at the end.
    /// </summary>
    public override IEnumerator ShowHint() {
        base.ShowHint();
        
        // Checks the gate again, so a direct call starts no hint while mgManager forbids
        // operation.
        if(!mgManager.IsAllowOperation()) return null;

        string nameHint = string.Empty;
        string[] names = hudManager.GetJacheikaPredmetNames();
        // A null or empty result means no item action is suggested, which leads to the "Back"
        // branch below.
        nameHint = GetHintMG5(names);

        // Defaults: index stays -1 when no point has the chosen name and is still passed on. pos
        // stays Vector2.zero unless an item is found. indexState stays -1 when every slot is
        // taken.
        int index = -1;
        Vector2 pos = Vector2.zero;
        int indexState = -1;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                // Each Put* case does the same two steps: find the lowest slot in 0..5 whose state
                // is -1, then fetch that item's screen position. Example: _states beginning {3,
                // -1, -1, ...} gives indexState 1. _states must have at least six entries.
                case "PutKrakadil":
                    for (int i = 0; i < 6; i++)
                    {
                        if (mgManager._states[i] == -1)
                        {
                            indexState = i;
                            break;
                        }
                    }
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Krokodil");
                    // A zero position counts as the item not being found. It is only logged, and
                    // the hint still goes ahead with pos at zero.
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B13Krokodil" + " not found");
                    break;
                case "PutJaba":
                    for (int i = 0; i < 6; i++)
                    {
                        if (mgManager._states[i] == -1)
                        {
                            indexState = i;
                            break;
                        }
                    }
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Jaba");
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B13Jaba" + " not found");
                    break;
                case "PutSlon":
                    for (int i = 0; i < 6; i++)
                    {
                        if (mgManager._states[i] == -1)
                        {
                            indexState = i;
                            break;
                        }
                    }
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Slon");
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B13Slon" + " not found");
                    break;
                case "PutPingvin":
                    for (int i = 0; i < 6; i++)
                    {
                        if (mgManager._states[i] == -1)
                        {
                            indexState = i;
                            break;
                        }
                    }
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Pingvin");
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B13Pingvin" + " not found");
                    break;
                case "PutDrakon":
                    for (int i = 0; i < 6; i++)
                    {
                        if (mgManager._states[i] == -1)
                        {
                            indexState = i;
                            break;
                        }
                    }
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Drakon");
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B13Drakon" + " not found");
                    break;
                case "PutKenguru":
                    for (int i = 0; i < 6; i++)
                    {
                        if (mgManager._states[i] == -1)
                        {
                            indexState = i;
                            break;
                        }
                    }
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Kenguru");
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B13Kenguru" + " not found");
                    break;
                // Any other name keeps indexState at -1 and pos at zero, so the name is used
                // unchanged.
                default:
                    break;
            }


            //change nameHint on specific
            if(indexState != -1)
            {
                // Replaces the case name with a slot point name from "Put0" to "Put5", so the hint
                // targets the free slot. Example: indexState 4 gives "Put4". If all six slots are
                // taken, a name such as "PutSlon" is kept as it is.
                switch (indexState)
                {
                    case 0:
                        nameHint = "Put0";
                        break;
                    case 1:
                        nameHint = "Put1";
                        break;
                    case 2:
                        nameHint = "Put2";
                        break;
                    case 3:
                        nameHint = "Put3";
                        break;
                    case 4:
                        nameHint = "Put4";
                        break;
                    case 5:
                        nameHint = "Put5";
                        break;
                    default:
                        break;
                }
            }

            // The first point whose name equals nameHint wins; later points with the same name are
            // ignored.
            for(int i = 0; i < sceneHintPoints.Length; i++) {
                if(sceneHintPoints[i].name == nameHint) {
                    index = i;
                    break;
                }
            }

        }
        else
        {
            // With nothing to suggest, the hint falls back to the point named "Back". If no such
            // point exists, index stays -1.
            nameHint = "Back";
            for (int i = 0; i < sceneHintPoints.Length; i++)
            {
                if (sceneHintPoints[i].name == nameHint)
                {
                    index = i;
                    break;
                }
            }
        }

        // pos is Vector2.zero in the "Back" branch and for any name outside the six Put* cases.
        StartCoroutine(CreateHints(index, nameHint, pos));

        return null;
    }

    #endregion METHODS

}
