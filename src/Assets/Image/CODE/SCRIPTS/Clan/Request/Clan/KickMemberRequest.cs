/*
 * Declares a KICK_MEMBER request naming two users, the acting userId and the target kickUserId,
 * and a response that adds no members.
 */
using UnityEngine;

namespace Clan
{
    public class KickMemberRequest : ClanBaseRequest
    {
        public KickMemberRequest()
            : base(ClanRequestType.KICK_MEMBER)
        {
        }
        public string userId { get; set; }
        public string kickUserId { get; set; }
    }

    public class KickMemberResponse : ClanBaseResponse
    {
        public KickMemberResponse()
        {
        }
    }
}
