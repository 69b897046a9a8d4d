/*
 * Declares a SEARCH_CLAN request holding a clan name with skip and limit counts, and
 * SearchClanResponse, whose ClanInfo clans list is inherited by the random-clan and top-clan
 * responses.
 */
using System.Collections.Generic;
using UnityEngine;



namespace Clan
{
    public class SearchClanRequest : ClanBaseRequest
    {
        public SearchClanRequest()
            : base(ClanRequestType.SEARCH_CLAN)
        {
        }
        public string clanName { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }

    public class SearchClanResponse : ClanBaseResponse
    {
        public SearchClanResponse()
        {
        }
        public List<ClanInfo> clans
        {
            get; set;
        }
    }
}
