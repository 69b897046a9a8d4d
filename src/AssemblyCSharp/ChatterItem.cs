/// <summary>
/// Plain data holder pairing a chat participant's nickname with an online-status string.
/// </summary>
public class ChatterItem
{
    public string nickName;
    public string onlineStatus;
}
