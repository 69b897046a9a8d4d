/// <summary>
/// PvP modes PVP2 and PVP4, numbered 0 and 1.
/// </summary>
public enum TypePvP
{
    PVP2,
    PVP4
}
