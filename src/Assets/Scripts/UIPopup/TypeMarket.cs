/// <summary>
/// Four market categories, numbered 0 to 3 in declared order.
/// </summary>
public enum TypeMarket
{
    Special,
    Skin,
    Card,
    Other
}
