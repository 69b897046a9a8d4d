/// <summary>
/// Four groups, numbered 0 to 3 in declared order.
/// </summary>
public enum Inapp2Group
{
    Group1,
    Group2,
    Group3,
    Group4
}
