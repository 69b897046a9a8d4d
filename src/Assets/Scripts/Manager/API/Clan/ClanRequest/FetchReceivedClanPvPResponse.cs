/*
 * One page of received PvP requests in records, with total giving the full count across pages.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace Clan
{
    public class FetchReceivedClanPvPResponse : ClanBaseResponse
    {
        public FetchReceivedClanPvPResponse()
        {
        }

        public List<global::ClanPvPReq> records { get; set; }

        public int total { get; set; }
    }
}
