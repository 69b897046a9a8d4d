/*
 * One level button on a special-level map. Start wires the click and lights star and star2 when
 * the saved level pass and skin pass for level each equal exactly 1. The click opens
 * UILevelSpecial with level unchanged once the saved campaign level is above levelRequire.
 * Otherwise it shows the localized pass-level message.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelSpecialItem : MonoBehaviour
{
    public int level, levelRequire;
    public Button btnLevel;
    public GameObject star, star2;

    void Start()
    {
        btnLevel.onClick.AddListener(ClickLevel);
        if(ItemManager.Instance.GetPassLevelSpecial(level) == 1)
        {
            star.SetActive(true);
        }
        if (ItemManager.Instance.GetPassSkinSpecial(level) == 1)
        {
            star2.SetActive(true);
        }
    }

    void ClickLevel()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // The test is strictly greater: a saved level equal to levelRequire still gets the
        // message.
        if(DecodeData.Get(GAMESTATE.LEVEL, 0) > levelRequire)
        {
            ABIPlugins.SingletonPopup<UILevelSpecial>.Instance.Show(level);
        }
        else
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_level, levelRequire));
        }
    }
}
