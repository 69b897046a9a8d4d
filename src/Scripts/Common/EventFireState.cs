/// <summary>
/// Event transitions that can fire, in start, end, reward order.
/// </summary>
public enum EventFireState
{
    StartTournament,
    EndTournament,
    StartReward
}
