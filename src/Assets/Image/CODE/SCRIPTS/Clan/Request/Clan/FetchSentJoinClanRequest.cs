/*
 * Declares a FETCH_SENT_JOIN_CLAN request with a user id plus skip and limit counts, and a
 * response returning JoinClanReq records and a total, the same shape as the FETCH_JOIN_CLAN
 * listing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
    public class FetchSentJoinClanRequest : ClanBaseRequest
    {
        public FetchSentJoinClanRequest()
            : base(ClanRequestType.FETCH_SENT_JOIN_CLAN)
        {
        }
        public string userId { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }

    public class FetchSentJoinClanResponse : ClanBaseResponse
    {
        public FetchSentJoinClanResponse()
        {
        }
        public List<JoinClanReq> records { get; set; }
        public int total { get; set; }
    }
}
