/// <summary>
/// Reward kinds; NormalChess is the only member, with value 0.
/// </summary>
public enum RewardType
{
    NormalChess = 0
}
