/*
 * Shows either a maximum-size panel or an offer to raise the clan's member limit by one, and sends
 * the expand request. Start picks the panel from GAMESTATE.expandCost, where zero or less means no
 * further expansion. ClickExpand checks the cost against the clan's gold, shows a waiting popup
 * and sends the request. The string callback hides that popup with a message, and the bool
 * callback reloads clan data on success.
 */
using Localization;
using UnityEngine.UI;

public class PopupExpandClan : PopupClan
{
    public UnityEngine.GameObject Maximun;
    public UnityEngine.GameObject Expand;

    [UnityEngine.HeaderAttribute("Expand")]
    public Text currentMember;
    public Text nexttMember;
    public Text valueExpand;
    public Button btnExpand;

    void Start()
    {
        this.btnExpand.onClick.AddListener(this.ClickExpand);
        if (GAMESTATE.expandCost <= 0)
        {
            this.Maximun.SetActive(true);
            this.Expand.SetActive(false);
        }
        else
        {
            this.Maximun.SetActive(false);
            this.Expand.SetActive(true);

            this.currentMember.text = GAMESTATE.clanInfo.maxSize.ToString();
            this.nexttMember.text = (GAMESTATE.clanInfo.maxSize + 1).ToString();
            this.valueExpand.text = GAMESTATE.expandCost.ToString("N0");
        }
    }

    void ClickExpand()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The cost is compared with the clan's shared gold, not the player's; too little stops
        // with the localized res_stt16 message.
        if (GAMESTATE.expandCost > GAMESTATE.clanInfo.clanGold)
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("res_stt16"), null, null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
            return;
        }

        ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mExpandClan.Request(this.CallBack, this.CallBack);
    }

    void CallBack(string result)
    {
        ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(result, null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
    }

    /// <summary>
    /// On success the waiting popup is hidden first, and the clan is then reloaded through
    /// InitClan.
    /// </summary>
    void CallBack(bool result)
    {
        if (result)
        {
            ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(() =>
            {
                DungRequestBehaviour.Instance.InitClan();
            }, string.Empty);
        }
    }
}
