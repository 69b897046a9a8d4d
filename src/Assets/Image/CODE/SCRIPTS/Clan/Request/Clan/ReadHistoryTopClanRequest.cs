/*
 * Declares a READ_HISTORY_TOP_CLAN request holding an integer clan id and size, and a response
 * returning a list of ClanRewardHistory records with no total, unlike the skip and limit listings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
    public class ReadHistoryTopClanRequest : ClanBaseRequest
    {
        public ReadHistoryTopClanRequest()
            : base(ClanRequestType.READ_HISTORY_TOP_CLAN)
        {
        }
        public int clanId { get; set; }
        public int size { get; set; }
    }

    public class ReadHistoryTopClanResponse : ClanBaseResponse
    {
        public ReadHistoryTopClanResponse()
        {
        }
        public List<ClanRewardHistory> records
        {
            get; set;
        }
    }
}
