/// <summary>
/// Enumeration that declares no named values.
/// </summary>
public enum GameEvent
{
}
