/*
 * Declares a READ_CLAN_PVP_HISTORY request selecting by integer clan id and a match id string,
 * with skip and limit counts; its response returns a total and ClanPvPHistory records, qualified
 * with global:: to pick the global-namespace type.
 */
using System.Collections.Generic;

namespace Clan
{
    public class ReadClanPvPHistoryRequest : ClanBaseRequest
    {
        public ReadClanPvPHistoryRequest()
            : base(ClanRequestType.READ_CLAN_PVP_HISTORY)
        {
        }
        public int clanId { get; set; }
        public string matchId { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }

    public class ReadClanPvPHistoryResponse : ClanBaseResponse
    {
        public ReadClanPvPHistoryResponse()
        {
        }

        public List<global::ClanPvPHistory> records { get; set; }
        public int total { get; set; }
    }
}
