/// <summary>
/// Presence states for clan chat users, exchanged as ints; no member uses 5.
/// </summary>
public enum ChatUserState
{
    Out_Offline = 0,
    OffLine = 1,
    Online = 2,
    Out_Of_Turn = 3,
    SendRequest = 4,
    Playing = 6,
}
