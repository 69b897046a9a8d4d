/// <summary>
/// Chat channel scopes, with Public as the zero default.
/// </summary>
public enum ChannelType
{
    Public,
    Clan,
    Individual
}
