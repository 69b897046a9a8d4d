/// <summary>
/// Two grades, with Normal at zero and Epic at one.
/// </summary>
public enum ChessType
{
    Normal,
    Epic
}
