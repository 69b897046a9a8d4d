/// <summary>
/// Daily quest kinds with explicit values 1 to 6; no member has 0, the enum's default.
/// </summary>
public enum TypeDailyQuest
{
    CAMPAIN = 1,
    BOSS = 2,
    ENDLESS = 3,
    PVP = 4,
    OTHER = 5,
    SOCIAL = 6
}
