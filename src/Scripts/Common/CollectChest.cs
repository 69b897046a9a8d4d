/// <summary>
/// Sources a chest comes from; ItemManager passes them to analytics when chests are added.
/// </summary>
public enum CollectChest
{
    InviteFB,
    DailyVipReward,
    DailyGift,
    Grateful,
    ClanReward,
    SpecialMode,
    DailyQuest,
    Buy,
    Boss,
    IAP,
    Endless,
    PVPReward
}
