/// <summary>
/// Event lifecycle stages, ordered from upcoming through rewarding to ended.
/// </summary>
public enum EventState
{
    Coming,
    OnGoing,
    OnRewarding,
    Ended
}
