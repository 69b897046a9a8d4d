/// <summary>
/// Plain data row for a clan: its id, name, two avatar numbers and a win count.
/// </summary>
public class ClanTourRecord
{
    public int clanId;
    public string name;
    public int avatar;
    public int avatarVip;
    public int winCount;
}
