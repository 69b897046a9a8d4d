/*
 * Writes level, gold and crystal into whichever Text fields are assigned and skips any that are
 * null.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStateItem : MonoBehaviour
{
    public Text txtLevel;
    public Text txtGold;
    public Text txtCrystal;

    public void SetInfo(int level, int gold, int crystal)
    {
        if (txtLevel != null) txtLevel.text = level.ToString();
        // The "n0" format adds culture group separators and no decimals, e.g. 1234567 becomes
        // "1,234,567" under en-US.
        if (txtGold != null) txtGold.text = gold.ToString("n0");
        if (txtCrystal != null) txtCrystal.text = crystal.ToString("n0");
    }
}
