/*
 * Shows the subscription reward popup with one tier's panel. Show activates panel 1, 2 or 3 (gold,
 * crystal or legendary, as the subscription handler calls it) plus the root; any other number
 * shows only the root. Hide plays a click and deactivates all four.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
public class UIRewardSub : Singleton<UIRewardSub>
{
    public GameObject ojUiRewardSub;
    public GameObject subGob;
    public GameObject subCrystal;
    public GameObject subLegendary;
    public void Show(int typeSub)
    {
        if (typeSub == 1)
        {
            subGob.SetActive(true);
        }
        if (typeSub == 2)
        {
            subCrystal.SetActive(true);
        }
        if (typeSub == 3)
        {
            subLegendary.SetActive(true);
        }
        ojUiRewardSub.SetActive(true);

    }
    public void Hide()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ojUiRewardSub.SetActive(false);
        subGob.SetActive(false);
        subCrystal.SetActive(false);
        subLegendary.SetActive(false);
    }

}
