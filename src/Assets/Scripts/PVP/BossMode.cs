/// <summary>
/// Boss difficulty levels, numbered 1 to 3 so that zero names no mode.
/// </summary>
public enum BossMode
{
    Easy = 1,
    Medium = 2,
    Crazy = 3
}
