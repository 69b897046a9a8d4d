/*
 * Shows the clan PvP panel in one of two states: outside a match, with leader or member controls,
 * or during a match, with both clans' names and avatars. Show with no data picks the outside state
 * and asks DungRequestBehaviour.CheckLeaderClan which control set to show. With match data it
 * stores the opponent's clan id for later. Tapping the opponent fetches and opens that clan's full
 * information. The list buttons ask ClanHomeManager to fetch request lists, and Fight starts the
 * PvP flow through InitClanPvP.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class PopupPvPClan : PopupClan
{
    [UnityEngine.HeaderAttribute("NotInMatch")]
    public GameObject NotInMatch;
    public GameObject Leader;
    public GameObject Member;
    public Button ListReq;
    public Button ListSendReq;

    [UnityEngine.HeaderAttribute("InMatchPvP")]
    public GameObject InMatchPvP;
    public Button fight;
    public Text timeRemaing;
    public Image avatarClan;
    public Text nameClan;
    public Image OpavatarClan;
    public Text OpnameClan;
    public Button detailOpClan;
    /// <summary>
    /// Opponent clan id from the last Show call with match data; ClickAvatarClan sends it to fetch
    /// that clan's details.
    /// </summary>
    int idOpClan;

    private void Start()
    {
        this.ListReq.onClick.AddListener(this.ClickListReq);
        this.ListSendReq.onClick.AddListener(this.ClicListSendReq);
        this.fight.onClick.AddListener(this.Fight);
        this.detailOpClan.onClick.AddListener(this.ClickAvatarClan);
    }

    public void Help()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Opens the URL held in GAMESTATE.videoPvPClan through Unity's Application.OpenURL.
        Application.OpenURL(GAMESTATE.videoPvPClan);
    }

    public void Show(ClanPvPMatch data = null)
    {
        if (data != null)
        {
            this.idOpClan = data.opClanId;
            this.OpnameClan.text = data.opClanName;
            this.OpavatarClan.sprite = GAMESTATE.Instance.GetAvatarClan(data.opClanAvatar, data.opClanAvatarVip);
            this.nameClan.text = GAMESTATE.clanInfo.name;
            this.avatarClan.sprite = GAMESTATE.Instance.GetAvatarClan(GAMESTATE.clanInfo.avatar, GAMESTATE.clanInfo.avatarVip);

            this.NotInMatch.SetActive(false);
            this.InMatchPvP.SetActive(true);
        }
        else
        {
            if (DungRequestBehaviour.CheckLeaderClan())
            {
                this.Leader.SetActive(true);
                this.Member.SetActive(false);
            }
            else
            {
                this.Leader.SetActive(false);
                this.Member.SetActive(true);
            }
            this.NotInMatch.SetActive(true);
            this.InMatchPvP.SetActive(false);
        }
        base.Show();
    }

    void ClickListReq()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ClanHomeManager.Instance.FetchListClanPvPReq();
    }

    void ClicListSendReq()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ClanHomeManager.Instance.FetchListSendClanPvPReq();
    }

    void Fight()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DungRequestBehaviour.Instance.InitClanPvP();
    }

    void ClickAvatarClan()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        // The waiting popup is shown first and hidden by either callback. The request gets an
        // empty string as its first argument, followed by the stored opponent id.
        DungRequestBehaviour.mReadFullClanInfor.Request(string.Empty, this.idOpClan, this.CallbackShowData, this.CallBackError);
    }

    void CallbackShowData(Clan.ReadFullClanInfoResponse data)
    {
        // The clan info popup opens only after the waiting popup has been hidden.
        SingletonPopup<UIWating>.Instance.Hide(()=> 
        {
            SingletonPopup<UIClanInfor>.Instance.ShowInfor(data);
        }, string.Empty);
        
    }

    void CallBackError(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide(null, string.Empty);
    }
}
