/// <summary>
/// Integer codes for clan PvP chat messages that accept or refuse a match.
/// </summary>
public static class ChatMsgType
{
    public const int AcceptMatch = 1;
    public const int RefuseMatch = 2;
}
