/// <summary>
/// Five recommended play modes, numbered 0 to 4 in declared order.
/// </summary>
public enum TypeRecommendPlay
{
    Multi,
    Tournament,
    BossWorld,
    Clan,
    Event
}
