/*
 * Fills a clan detail popup from a ClanInfo, a rank string and the clan's member list, then hands
 * the member list to the inherited Show of PopupTopMember.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class ShowClanDetailInfor : PopupTopMember
{
    public Image avatar;
    public Text nameClan;
    public Text Description;
    public Text size;
    public Text txtRank;

    public Text point;
    public Text reqLevel;
    public Text joinFee;

    public _2dxFX_Shiny_Reflect effect;
    private void Awake()
    {
    }

    public void ShowDetailClan(List<Clan.MemberInfo> listMemberInfor, string rank, ClanInfo clan)
    {
        avatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(clan.avatar, clan.avatarVip);
        // The effect is enabled only when avatarVip is non-zero; a null effect reference is
        // skipped.
        if (clan.avatarVip == 0)
        {
            if (effect != null)
            {
                effect.enabled = false;
            }
        }
        else
        {
            if (effect != null)
            {
                effect.enabled = true;
            }
        }

        if (txtRank != null)
        {
            txtRank.text = rank;
        }
        nameClan.text = clan.name;

        // Shown as count over capacity, so 12 members of 20 gives "12/20".
        size.text = clan.memberCount + "/" + clan.maxSize;


        // "N0" adds digit grouping and no decimals, so 1234567 shows with group separators in the
        // current culture.
        point.text = clan.clanPoint.ToString("N0");
        reqLevel.text = clan.reqLevel.ToString();
        joinFee.text = clan.joinFee.ToString("N0");
        Description.text = clan.description;
        Show(listMemberInfor);

    }
}
