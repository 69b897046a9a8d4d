/// <summary>
/// Exchange kinds: GOLD is 0 and ITEM is 1.
/// </summary>
public enum TypeExchange
{
    GOLD,
    ITEM
}
