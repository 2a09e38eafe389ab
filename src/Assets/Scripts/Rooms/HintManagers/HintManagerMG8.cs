/*
 * Chooses and starts a hint for the MG8 minigame. A hint name from GetHintMG8 is resolved to a
 * sceneHintPoints index, and "PutMoneti" also carries the P_B20Monety item's HUD position. An
 * empty hint targets the point named "Back".
 */
using UnityEngine;
using System.Collections;

public class HintManagerMG8 : HintManager {

    #region FIELDS

    public MG8Manager mgManager;
    public HUDManager hudManager;

    #endregion FIELDS


    #region CONSTRUCTOR

    #endregion CONSTRUCTOR


    #region METHODS

    public override bool IsAllowOperation() {
        if(!mgManager.IsAllowOperation()) return false;
        return true;
    }


    /// <summary>
    /// Runs synchronously and returns null; CreateHints, started as a coroutine, does the timed
    /// work.
    /// </summary>
    public override IEnumerator ShowHint() {
        base.ShowHint();
        
        if(!mgManager.IsAllowOperation()) return null;

        string nameHint = string.Empty;
        string[] names = hudManager.GetJacheikaPredmetNames();
        nameHint = GetHintMG8(names);

        int index = -1;
        Vector2 pos = Vector2.zero;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                case "PutMoneti":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B20Monety");
                    // A zero position is only logged as not found; the hint still starts with pos
                    // at zero.
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B20Monety" + " not found");
                    break;

                default:
                    break;
            }

            // The first matching name wins; with no match, index stays -1 and is passed on anyway.
            for(int i = 0; i < sceneHintPoints.Length; i++) {
                if(sceneHintPoints[i].name == nameHint) {
                    index = i;
                    break;
                }
            }

        }
        else
        {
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
        StartCoroutine(CreateHints(index, nameHint, pos));

        return null;
    }

    #endregion METHODS

}
