/*
 * Reply holding the single requested ClanAid in data.
 */
using Clan;
public class GetClanAidResponse : Clan.ClanBaseResponse
{
	public GetClanAidResponse()
	{
	}

	public ClanAid data;
}
