/// <summary>
/// Integer game state codes: zero before play and one while playing.
/// </summary>
public static class GameState
{
    public const int Begin = 0;
    public const int playgame = 1;
}
