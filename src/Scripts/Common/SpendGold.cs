/// <summary>
/// Reasons gold is spent, passed to analytics by GoldInapp.UpdateGold.
/// </summary>
public enum SpendGold
{
    ItemInGame,
    DonateClan,
    CreateClan,
    Spin,
    ChangeAvatar,
    Tournament,
    Ship,
    UpgradeSpaceship,
    JoinClan,
    Relife,
    PvP,
    PvPClan,
    ClanMarket
}
