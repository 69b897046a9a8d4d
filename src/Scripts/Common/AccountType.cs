/// <summary>
/// Kinds of account a player can link, with None as zero.
/// </summary>
public enum AccountType
{
    None,
    Facebook,
    Google,
    GameCenter
}
