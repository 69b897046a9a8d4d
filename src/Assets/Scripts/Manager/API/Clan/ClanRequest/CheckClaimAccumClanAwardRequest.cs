/*
 * Payload querying the claim state of the accumulated clan award for userId, with a timestamp.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckClaimAccumClanAwardRequest : ClanBaseRequest
    {
        public CheckClaimAccumClanAwardRequest()
            : base(ClanRequestType.CHECK_CLAIM_ACCUM_CLAN_AWARD)
        {
        }

        public string userId { get; set; }
        public long timestamp { get; set; }
    }
}
