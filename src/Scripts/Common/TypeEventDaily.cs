/// <summary>
/// Two daily event kinds with fixed values 36 and 40.
/// </summary>
public enum TypeEventDaily
{
    INVITE_FRIEND = 36,
    SHARE = 40
}
