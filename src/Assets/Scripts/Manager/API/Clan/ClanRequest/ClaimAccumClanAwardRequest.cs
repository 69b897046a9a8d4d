/*
 * Payload claiming the accumulated clan award, sending userId, a timestamp and the user's
 * userPoint.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ClaimAccumClanAwardRequest : ClanBaseRequest
    {
        public ClaimAccumClanAwardRequest()
            : base(ClanRequestType.CLAIM_ACCUM_CLAN_AWARD)
        {
        }

        public string userId { get; set; }
        public long timestamp { get; set; }

        public int userPoint { get; set; }
    }
}
