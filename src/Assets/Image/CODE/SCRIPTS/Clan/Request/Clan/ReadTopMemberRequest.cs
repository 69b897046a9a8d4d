/*
 * Declares a READ_TOP_MEMBER request with a user id and clan id, and a response returning a
 * MemberInfo list with a rank string, without deriving from the full clan info response.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
    public class ReadTopMemberRequest : ClanBaseRequest
    {
        public ReadTopMemberRequest()
            : base(ClanRequestType.READ_TOP_MEMBER)
        {
        }
        public string userId { get; set; }
        public int clanId { get; set; }
    }

    public class ReadTopMemberResponse : ClanBaseResponse
    {
        public ReadTopMemberResponse()
        {
        }
        public List<MemberInfo> members { get; set; }
        public string rank { get; set; }
    }

}
