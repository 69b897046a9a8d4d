/// <summary>
/// Play modes; ItemManager keeps the current one in its static PlayMode field.
/// </summary>
public enum GamePlayMode
{
    Campaign,
    Endless,
    PVP,
    Tournament,
    BossCampaign,
    Event,
    BossWorld,
    ClanBoss
}
