/// <summary>
/// Reward currencies with explicit values: GOLD is 1 and CRYSTAL is 2.
/// </summary>
public enum TypeRewardAll
{
    GOLD = 1,
    CRYSTAL = 2
}
