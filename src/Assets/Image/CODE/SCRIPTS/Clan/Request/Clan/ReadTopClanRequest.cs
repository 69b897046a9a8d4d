/*
 * Declares a READ_TOP_CLAN request carrying a clan id; its response reuses SearchClanResponse's
 * clans list and adds a rank string.
 */
using UnityEngine;

namespace Clan
{
    public class ReadTopClanRequest : ClanBaseRequest
    {
        public ReadTopClanRequest()
            : base(ClanRequestType.READ_TOP_CLAN)
        {
        }
        public int clanId { get; set; }
    }

    public class ReadTopClanResponse : SearchClanResponse
    {
        public ReadTopClanResponse()
        {
        }
        public string rank { get; set; }
    }
}
