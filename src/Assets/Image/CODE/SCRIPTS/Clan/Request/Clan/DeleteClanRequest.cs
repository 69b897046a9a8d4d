/*
 * Declares a DELETE_CLAN request whose only added value is a user id, and a response that adds no
 * members of its own.
 */
using UnityEngine;

namespace Clan
{
    public class DeleteClanRequest : ClanBaseRequest
    {
        public DeleteClanRequest()
            : base(ClanRequestType.DELETE_CLAN)
        {
        }
        public string userId { get; set; }
    }

    public class DeleteClanResponse : ClanBaseResponse
    {
        public DeleteClanResponse()
        {
        }
    }
}
