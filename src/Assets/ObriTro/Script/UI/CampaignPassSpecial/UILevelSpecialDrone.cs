/*
 * One level button on a special-drone map. Start wires the click and shows the star when the saved
 * drone progress for level reaches 3. The click opens UIPopupSpecialDrone with level - 1, the
 * zero-based index that popup uses, once the saved campaign level is above levelRequire. Otherwise
 * it shows the localized pass-level message with levelRequire.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelSpecialDrone : MonoBehaviour
{
    public int level, levelRequire;
    public Button btnLevel;
    public GameObject star;

    void Start()
    {
        btnLevel.onClick.AddListener(ClickLevel);
        if(ItemManager.Instance.GetPassDroneSpecial(level) >= 3)
        {
            star.SetActive(true);
        }
    }

    void ClickLevel()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // The test is strictly greater, so with levelRequire 10 the saved level must be at least
        // 11.
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) > levelRequire)
        {
            ABIPlugins.SingletonPopup<UIPopupSpecialDrone>.Instance.Show(level-1);
        }
        else
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_level, levelRequire));
        }
    }
}
