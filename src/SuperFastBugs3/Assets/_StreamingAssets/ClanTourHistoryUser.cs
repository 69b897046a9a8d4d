/// <summary>
/// Plain data holder pairing a gold count with a long time value.
/// </summary>
public class ClanTourHistoryUser
{
    public int gold;
    public long time;
}
