/// <summary>
/// Two screens, Home and Clan, numbered 0 and 1.
/// </summary>
public enum ScreenLocate
{
    Home,
    Clan,
}
