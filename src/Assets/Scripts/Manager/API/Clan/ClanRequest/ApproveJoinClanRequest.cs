/*
 * Payload sent to answer a join request identified by reqId; accept carries the yes-or-no choice.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ApproveJoinClanRequest : ClanBaseRequest
    {
        public ApproveJoinClanRequest()
            : base(ClanRequestType.APPROVE_JOIN_CLAN)
        {
        }

        public string userId { get; set; }
        public string reqId { get; set; }
        public bool accept { get; set; }
    }
}
