/*
 * Payload sent to answer a clan PvP request identified by reqId; accept carries the yes-or-no
 * choice.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ApproveClanPvPRequest : ClanBaseRequest
    {
        public ApproveClanPvPRequest()
            : base(ClanRequestType.APPROVE_CLAN_PVP)
        {
        }

        public string userId { get; set; }
        public string reqId { get; set; }
        public bool accept { get; set; }
    }
}
