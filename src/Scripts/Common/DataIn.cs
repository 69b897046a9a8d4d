/// <summary>
/// Two scopes, with Room at zero and Game at one.
/// </summary>
public enum DataIn
{
    Room,
    Game
}
