/*
 * Declares a FETCH_JOIN_CLAN request holding a user id with skip and limit counts, and a response
 * returning a list of JoinClanReq records together with a total; both use properties rather than
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
    public class FetchJoinClanRequest : ClanBaseRequest
    {
        public FetchJoinClanRequest()
            : base(ClanRequestType.FETCH_JOIN_CLAN)
        {
        }
        public string userId { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }

    public class FetchJoinClanResponse : ClanBaseResponse
    {
        public FetchJoinClanResponse()
        {
        }
        public List<JoinClanReq> records { get; set; }
        public int total { get; set; }
    }
}
