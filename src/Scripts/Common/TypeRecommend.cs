/// <summary>
/// Recommendation targets SHIP, CARD and SKIN, numbered 0 to 2.
/// </summary>
public enum TypeRecommend
{
    SHIP,
    CARD,
    SKIN
}
