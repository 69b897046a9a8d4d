/// <summary>
/// Fixed crystal bet sizes, with Null as the zero default.
/// </summary>
public enum BetTypeAmount
{
    Null,
    Crystal5,
    Crystal7
}
