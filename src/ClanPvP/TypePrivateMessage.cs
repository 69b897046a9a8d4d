/// <summary>
/// Private message type codes; SendRequest marks a match invitation.
/// </summary>
public enum TypePrivateMessage
{
    SendRequest = 0,
}
