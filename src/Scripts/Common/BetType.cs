/// <summary>
/// Bet currencies; Coin aliases Gold, so both have the value zero.
/// </summary>
public enum BetType
{
    Gold,
    Crystal,
    Coin = Gold
}
