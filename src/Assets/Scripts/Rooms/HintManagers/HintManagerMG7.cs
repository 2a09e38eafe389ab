/*
 * Chooses and starts a hint for the MG7 minigame, where some hints span two scene points. A hint
 * name comes from GetHintMG7. Depending on that name, ShowHint fetches a HUD item's screen
 * position, sets a second point name, or renames the first point. Both names are resolved against
 * sceneHintPoints. When the second point is found, the two-point CreateHints overload runs;
 * otherwise the single-point overload with the position is used. Only ShowHint is overridden here,
 * and it checks mgManager.IsAllowOperation itself.
 */
using UnityEngine;
using System.Collections;

public class HintManagerMG7 : HintManager {

    #region FIELDS

    public MG7Manager mgManager;
    public HUDManager hudManager;

    #endregion FIELDS


    #region CONSTRUCTOR

    #endregion CONSTRUCTOR


    #region METHODS

    /// <summary>
    /// Has no yield, so it runs immediately and returns null.
    /// </summary>
    public override IEnumerator ShowHint() {
        base.ShowHint();
        
        if(!mgManager.IsAllowOperation()) return null;

        string nameHint = string.Empty;
        // Second target name; it stays empty for single-point hints and is looked up only when
        // set.
        string nameHint2 = string.Empty;
        string[] names = hudManager.GetJacheikaPredmetNames();
        nameHint = GetHintMG7(names);
        
        int index = -1;
        // Stays -1 unless nameHint2 is set and a point with that name exists. This decides which
        // CreateHints overload runs.
        int index2 = -1;
        Vector2 pos = Vector2.zero;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                case "PutShtopor":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12Shtopor");//B12Shtopor
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B12Shtopor" + " not found");
                    break;
                // Redirects the first point to "PutShtopor" and adds "Kastrulia" as the second, so
                // no item position is fetched.
                case "PutKuvshin":
                    nameHint = "PutShtopor";
                    nameHint2 = "Kastrulia";
                    break;
                // Keeps "Noj" as the first point and adds "Doska" as the second.
                case "Noj":
                    nameHint2 = "Doska";
                    break;
                case "PutPerec":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12Peretc");//B12Perec
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B12Peretc" + " not found");
                    break;
                case "PutChesnokNaStol":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12Chesnok");//B12Chesnok
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B12Chesnok" + " not found");
                    break;
                case "PutPolinNaStol":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12Polyn");//B12Polyn
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B12Polyn" + " not found");
                    break;
                case "PialaVKastruliu":
                    nameHint2 = "Kastrulia";
                    break;
                // The first point becomes "Kastrulia", while pos is the P_B12GolovaZmei item's HUD
                // position. The single-point hint therefore joins that item to the "Kastrulia"
                // point. "PutSpric" below works the same way with P_B01Shpric.
                case "PutGolovaZmei":
                    nameHint = "Kastrulia";
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12GolovaZmei");//B12GolovaZmei
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B12GolovaZmei" + " not found");
                    break;
                case "PutKorica":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12Korica");//B12Korica
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B12Korica" + " not found");
                    break;
                // Pairs the "RezatKorica" point with the "PutKorica" point as the second target.
                case "RezatKorica":
                    nameHint2 = "PutKorica";
                    break;
                case "PutOrexVrot":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12Orehi");//B12Orehi
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B12Orehi" + " not found");
                    break;
                case "LojkaVsup":
                    nameHint2 = "Kastrulia";
                    break;
                case "PutSpric":
                    nameHint = "Kastrulia";
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B01Shpric");//B01Shpric
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B01Shpric" + " not found");
                    break;
                default:
                    break;
            }

            for(int i = 0; i < sceneHintPoints.Length; i++) {
                if(sceneHintPoints[i].name == nameHint) {
                    index = i;
                    break;
                }
            }
            // Skipped for single-point hints, which leaves index2 at -1.
            if (nameHint2 != string.Empty)
            {
                for (int i = 0; i < sceneHintPoints.Length; i++)
                {
                    if (sceneHintPoints[i].name == nameHint2)
                    {
                        index2 = i;
                        break;
                    }
                }
            }
        }
        else
        {
            // An empty hint targets "Back"; index2 stays -1, so the single-point overload runs.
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


        // If nameHint2 is set but its point is missing, the single-point call runs instead. In
        // that case pos is zero, because no case that sets nameHint2 fetches a position.
        if (index2 != -1)
        {
            StartCoroutine(CreateHints(index, nameHint, index2, nameHint2));
        }
        else
        {
            StartCoroutine(CreateHints(index, nameHint, pos));
        }

        return null;
    }

    #endregion METHODS

}
