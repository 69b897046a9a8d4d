/*
 * Declares a RELINQUISH_LEADER request naming the acting user and a successorUserId, and a
 * response that adds no members to ClanBaseResponse.
 */
using UnityEngine;

namespace Clan
{
    public class RelinquishLeaderRequest : ClanBaseRequest
    {
        public RelinquishLeaderRequest()
            : base(ClanRequestType.RELINQUISH_LEADER)
        {
        }
        public string userId { get; set; }
        public string successorUserId { get; set; }
    }

    public class RelinquishLeaderResponse : ClanBaseResponse
    {
        public RelinquishLeaderResponse()
        {
        }
    }
}
