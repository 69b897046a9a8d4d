/*
 * Payload posting an aid request of kind aidType to clan clanId for the named user.
 */
namespace Clan
{
	public class AskClanAidRequest : ClanBaseRequest
	{
		public AskClanAidRequest() : base(ClanRequestType.ASK_CLAN_AID)
		{
		}

		public int clanId { get; set; }
		public string userId { get; set; }
		public string name { get; set; }
		public ClanAidType aidType { get; set; }
	}
}
