/// <summary>
/// Payload reading a single aid by aidId, declared outside the Clan namespace.
/// </summary>
public class GetClanAidRequest : Clan.ClanBaseRequest
{
	public GetClanAidRequest() : base(Clan.ClanRequestType.GET_CLAN_AID)
	{
	}

	public string aidId;
}
