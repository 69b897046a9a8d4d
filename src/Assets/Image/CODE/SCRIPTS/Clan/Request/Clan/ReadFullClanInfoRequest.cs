/*
 * Declares a READ_FULL_CLAN_INFO request with a user id and clan id; its response extends
 * ReadClanInfoResponse, keeping all of its clan and leader values and adding a members list and
 * rank string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
    public class ReadFullClanInfoRequest : ClanBaseRequest
    {
        public ReadFullClanInfoRequest()
            : base(ClanRequestType.READ_FULL_CLAN_INFO)
        {
        }
        public string userId { get; set; }
        public int clanId { get; set; }
    }

    public class ReadFullClanInfoResponse : ReadClanInfoResponse
    {
        public ReadFullClanInfoResponse()
        {
        }
        public List<MemberInfo> members { get; set; }
        public string rank { get; set; }
    }
}
