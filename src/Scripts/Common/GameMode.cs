/// <summary>
/// Difficulty setting with explicit values: Normal is zero and Hard is one.
/// </summary>
public enum GameMode
{
    Normal = 0,
    Hard = 1
}
