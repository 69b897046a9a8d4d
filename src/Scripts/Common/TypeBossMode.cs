/// <summary>
/// Boss difficulties numbered 0 to 2, unlike BossType, which starts at 1.
/// </summary>
public enum TypeBossMode
{
    Easy,
    Medium,
    Hard
}
