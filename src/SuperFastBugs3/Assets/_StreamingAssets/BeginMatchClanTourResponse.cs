/*
 * Reply to the clan tour match start, carrying one integer key.
 */
using Clan;

public class BeginMatchClanTourResponse : ClanBaseResponse
{
    public int key;
}
