/// <summary>
/// Currency a bonus pays out in, with Gold as the zero default.
/// </summary>
public enum BonusType
{
    Gold,
    Crystal
}
