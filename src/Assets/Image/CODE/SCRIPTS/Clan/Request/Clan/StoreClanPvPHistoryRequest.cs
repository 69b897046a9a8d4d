/*
 * Declares a STORE_CLAN_PVP_HISTORY request carrying one global-namespace ClanPvPHistory object as
 * its data, and a response that adds no members.
 */
using UnityEngine;

namespace Clan
{
    public class StoreClanPvPHistoryRequest : ClanBaseRequest
    {
        public StoreClanPvPHistoryRequest()
            : base(ClanRequestType.STORE_CLAN_PVP_HISTORY)
        {
        }
        public global::ClanPvPHistory data { get; set; }
    }

    public class StoreClanPvPHistoryResponse : ClanBaseResponse
    {
        public StoreClanPvPHistoryResponse()
        {
        }
    }
}
