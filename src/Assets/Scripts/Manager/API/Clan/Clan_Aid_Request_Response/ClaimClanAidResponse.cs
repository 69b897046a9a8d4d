/*
 * Claim reply naming the aidType of what was claimed.
 */
namespace Clan
{
	public class ClaimClanAidResponse : ClanBaseResponse
	{
		public ClaimClanAidResponse()
		{
		}

		public ClanAidType aidType;
	}
}
