/*
 * Holds one clan aid record as settable properties: the requesting user, the aid type and time, an
 * approval flag, and the aiding user and time.
 */
using UnityEngine;

namespace Clan
{
public class ClanAid
{
    public ClanAid()
    {

    }

    public string aidId { get; set; }
    public int clanId { get; set; }
    public string userId { get; set; }
    public string name { get; set; }
    public ClanAidType aidType { get; set; }
    public long time { get; set; }
    public bool approved { get; set; }
    public string aidedUserId { get; set; }
    public string aidedName { get; set; }
    public long aidedTime { get; set; }
}

public enum ClanAidType
{
    /// <summary>
    /// Numbering starts at 1, so an unset ClanAidType field holds 0, which matches no named member.
    /// </summary>
    CHEST_EPIC=1,
    CHEST_NORMAL=2,
    _1_CRYSTAL=3,
    _10000_GOLD=4,
    _1000_GOLD=5,
    BOOSTER_B=6,
    BOOSTER_P=7,
    BOOSTER_SHIELD=8,
    BOOSTER_BOMB=9,
    BOOSTER_HEART=10,
    SHIP_4=11,
    SHIP_5=12,
    SHIP_6=13,
    SHIP_7=14,
    SHIP_8=15,
    SHIP_9=16,
    SHIP_10=17,
}
}
