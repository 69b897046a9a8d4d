/*
 * Payload withdrawing a join request the user sent earlier, identified by reqId.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CancelSentJoinClanRequest : ClanBaseRequest
    {
        public CancelSentJoinClanRequest()
            : base(ClanRequestType.CANCEL_SENT_JOIN_CLAN)
        {
        }

        public string userId { get; set; }
        public string reqId { get; set; }
    }
}
