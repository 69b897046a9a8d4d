/*
 * Declares a READ_HISTORY_TOP_MEMBER request holding a user id and integer size, with a response
 * returning MemberRewardHistory records; it mirrors the top-clan history pair but is keyed by user
 * rather than clan.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
    public class ReadHistoryTopMemberRequest : ClanBaseRequest
    {
        public ReadHistoryTopMemberRequest()
            : base(ClanRequestType.READ_HISTORY_TOP_MEMBER)
        {
        }
        public string userId { get; set; }
        public int size { get; set; }
    }

    public class ReadHistoryTopMemberResponse : ClanBaseResponse
    {
        public ReadHistoryTopMemberResponse()
        {
        }
        public List<MemberRewardHistory> records
        {
            get; set;
        }
    }

}
