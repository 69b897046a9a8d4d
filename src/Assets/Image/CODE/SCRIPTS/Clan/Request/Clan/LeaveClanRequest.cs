/*
 * Declares a LEAVE_CLAN request carrying only a user id, plus a response type that adds no
 * members.
 */
using UnityEngine;

namespace Clan
{
    public class LeaveClanRequest : ClanBaseRequest
    {
        public LeaveClanRequest()
            : base(ClanRequestType.LEAVE_CLAN)
        {
        }
        public string userId { get; set; }
    }

    public class LeaveClanResponse : ClanBaseResponse
    {
        public LeaveClanResponse()
        {
        }
    }
}
