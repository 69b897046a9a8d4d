/*
 * Paged query for clan PvP requests the user received; skip and limit select which slice comes
 * back.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class FetchReceivedClanPvPRequest : ClanBaseRequest
    {
        public FetchReceivedClanPvPRequest()
            : base(ClanRequestType.FETCH_RECEIVED_CLAN_PVP)
        {
        }

        public string userId { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }
}
