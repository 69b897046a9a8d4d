/*
 * Declares an EDIT_CLAN request with the same user id, name and ClanInfo shape as the create
 * request but no fee, and an empty response.
 */
using UnityEngine;

namespace Clan
{
    public class EditClanRequest : ClanBaseRequest
    {
        public EditClanRequest()
            : base(ClanRequestType.EDIT_CLAN)
        {
        }
        public string userId { get; set; }
        public string name { get; set; }
        public ClanInfo clan { get; set; }
    }

    public class EditClanResponse : ClanBaseResponse
    {
        public EditClanResponse()
        {
        }
    }
}
