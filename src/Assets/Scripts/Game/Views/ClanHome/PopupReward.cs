/*
 * Shows the clan's avatar, name and points together with one member's share of a clan reward.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class PopupReward : PopupClan
{
    public Image avatar;
    public Text txtNameClan;
    public Text txtPointClan;
    public Text txtTotalClanGold;
    public Text txtDescription;
    public Text txtMyClanGold;
    public Text txtDescriptionMyGold;

    public void Show(Clan.MemberRewardHistory memberRewardHistory)
    {
        this.avatar.sprite = GAMESTATE.Instance.GetAvatarClan(GAMESTATE.clanInfo.avatar, GAMESTATE.clanInfo.avatarVip);
        this.txtNameClan.text = GAMESTATE.clanInfo.name;
        this.txtPointClan.text = GAMESTATE.clanInfo.clanPoint.ToString();
        // The clan total is derived as prize divided by rate, then cast to int, which truncates: a
        // prize of 500 at rate 0.25 shows 2000.
        this.txtTotalClanGold.text = ((int)(memberRewardHistory.prize / memberRewardHistory.rate)).ToString();
        this.txtMyClanGold.text = memberRewardHistory.prize.ToString();

        this.txtDescription.text = LocalizationManager.Instance.GetLocalizedValue("clan_txt69");
        // The rate is shown as a percentage through the clan_txt70 format, so 0.25 becomes 25.
        this.txtDescriptionMyGold.text = LocalizationManager.Instance.GetLocalizedValue("clan_txt70", memberRewardHistory.rate * 100);

        base.Show();
    }
}
