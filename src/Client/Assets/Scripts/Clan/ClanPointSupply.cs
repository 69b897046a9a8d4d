/// <summary>
/// Four point sources: daily quest, weekly quest, PvP and world boss.
/// </summary>
public enum ClanPointSupply
{
    DailyQuest,
    WeeklyQuest,
    PvP,
    BossWorld
}
