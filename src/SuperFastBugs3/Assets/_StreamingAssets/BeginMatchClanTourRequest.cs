/*
 * Request for the BEGIN_MATCH_CLAN_TOUR clan call, naming the user by userId.
 */
using Clan;

public class BeginMatchClanTourRequest : ClanBaseRequest
{
    public string userId;

    public BeginMatchClanTourRequest() : base(ClanRequestType.BEGIN_MATCH_CLAN_TOUR)
    {
    }
}
