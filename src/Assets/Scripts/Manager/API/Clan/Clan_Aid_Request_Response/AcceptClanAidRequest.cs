/*
 * Payload accepting the aid aidId, sending the accepting user's id and name.
 */
namespace Clan
{
	public class AcceptClanAidRequest : ClanBaseRequest
	{
		public AcceptClanAidRequest() : base(ClanRequestType.ACCEPT_CLAN_AID)
		{
		}

		public string aidId { get; set; }
		public string userId { get; set; }
		public string name { get; set; }
	}
}
