/// <summary>
/// Reward kinds for endless mode: two currencies and two grades.
/// </summary>
public enum EndlessRewardType
{
    Gold,
    Crystal,
    Normal,
    Epic
}
