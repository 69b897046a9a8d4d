/*
 * Payload withdrawing a clan PvP request the user sent earlier, identified by reqId.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CancelSentClanPvPRequest : ClanBaseRequest
    {
        public CancelSentClanPvPRequest()
            : base(ClanRequestType.CANCEL_SENT_CLAN_PVP)
        {
        }

        public string userId { get; set; }
        public string reqId { get; set; }
    }
}
