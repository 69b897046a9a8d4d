/// <summary>
/// Four boss reward kinds, numbered 0 to 3 in declared order.
/// </summary>
public enum TypeRewardBoss
{
    GOLD,
    NORMAL,
    CRYSTAL,
    EPIC
}
