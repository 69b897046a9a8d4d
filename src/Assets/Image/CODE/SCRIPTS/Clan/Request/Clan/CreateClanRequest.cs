/*
 * Declares a CREATE_CLAN request carrying a user id, a name, a ClanInfo object and an integer
 * initial fee, with a response that adds nothing to ClanBaseResponse.
 */
using UnityEngine;

namespace Clan
{
    public class CreateClanRequest : ClanBaseRequest
    {
        public CreateClanRequest()
            : base(ClanRequestType.CREATE_CLAN)
        {
        }
        public string userId { get; set; }
        public string name { get; set; }
        public ClanInfo clan { get; set; }
        public int initFee { get; set; }
    }

    public class CreateClanResponse : ClanBaseResponse
    {
        public CreateClanResponse()
        {
        }
    }
}
