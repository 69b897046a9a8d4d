/*
 * Displays one clan's details from a full clan info response and lets the local clan leader send
 * that clan a PvP challenge. ShowInfor fills the fields, hands the member list to the list handler
 * and keeps the clan, whose clanId Challenge sends. ShowInfor must therefore run before the
 * challenge button is pressed. The button's visibility is decided once in Start, and it is hidden
 * again after an error or a successful challenge.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;

public class UIClanInfor : SingletonPopup<UIClanInfor>
{
    Clan.ClanInfo inforClan;

    [Header("Clan")]
    public Text clanName;
    public Image clanAvatar;
    public Text rank;
    public Text leader;
    public Text descriptions;
    public Text point;
    public Text member;
    public Text joinFee;
    public Text reqLevel;
    public _2dxFX_Shiny_Reflect effect;

    [Header("Members")]
    public HandleListMemberInfor handlerListClanInfor;
    public Button close;
    public Button btnChallenge;

    private void Start()
    {
        close.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
            Hide();
        });
        btnChallenge.onClick.AddListener(Challenge);
        // The button shows only when the local player belongs to a clan with a non-zero id and
        // CheckLeaderClan passes; this is checked only when the popup starts.
        if (GAMESTATE.clanInfo != null && GAMESTATE.clanInfo.clanId != 0 && DungRequestBehaviour.CheckLeaderClan())
        {
            btnChallenge.gameObject.SetActive(true);
        }
        else
        {
            btnChallenge.gameObject.SetActive(false);
        }
    }

    private void Challenge()
    {
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mSendClanPvP.Request(inforClan.clanId, ChallengeCallBack,ChallengeCallBack);
    }

    public void ShowInfor(Clan.ReadFullClanInfoResponse data)
    {
        Debug.Log("Show Ui clan");

        inforClan = data.clan;

        clanName.text = data.clan.name;
        clanAvatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(data.clan.avatar, data.clan.avatarVip);

        // The shine effect runs only for a VIP clan avatar, meaning a non-zero avatarVip.
        if(data.clan.avatarVip == 0)
        {
            effect.enabled = false;
        }
        else
        {
            effect.enabled = true;
        }
       
        rank.text = data.clanRank;

        descriptions.text = data.clan.description;
        point.text = data.clan.clanPoint.ToString("N0");
        reqLevel.text = data.clan.reqLevel.ToString();
        // Shown as the member count over capacity, e.g. 12/30.
        member.text = data.clan.memberCount + "/" + data.clan.maxSize;
        joinFee.text = data.clan.joinFee.ToString("N0");

        leader.text = data.leaderName;
        handlerListClanInfor.ShowList(data.members);
        Show();
    }

    private void ChallengeCallBack(string error)
    {
        // Error path: closes the waiting popup, passing the error text and the localized
        // clan_txt01 string, and hides the challenge button.
        SingletonPopup<UIWating>.Instance.Hide(error, null ,TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt01"));
        btnChallenge.gameObject.SetActive(false);
    }

    private void ChallengeCallBack(bool result)
    {
        // Acts only on a true result: it closes the waiting popup with the localized success text
        // and hides the challenge button.
        if (result)
        {
            SingletonPopup<UIWating>.Instance.Hide(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_challegen_success"), null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt01"));
            btnChallenge.gameObject.SetActive(false);
        }
    }
}
