/*
 * Payload claiming the aid aidId for the user given by userId.
 */
namespace Clan
{
	public class ClaimClanAidRequest : ClanBaseRequest
	{
		public ClaimClanAidRequest() : base(ClanRequestType.CLAIM_CLAN_AID)
		{
		}

		public string aidId { get; set; }

		public string userId { get; set; }
	}
}
