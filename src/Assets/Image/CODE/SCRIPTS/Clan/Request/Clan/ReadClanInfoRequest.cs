/*
 * Declares a READ_CLAN_INFO request carrying a user id, and a response bundling a MemberInfo, the
 * ClanInfo, the leader's id and name, a clan rank string, an integer expand cost and a
 * ClanPvPMatch.
 */
using UnityEngine;

namespace Clan
{
    public class ReadClanInfoRequest : ClanBaseRequest
    {
        public ReadClanInfoRequest()
            : base(ClanRequestType.READ_CLAN_INFO)
        {
        }
        public string userId { get; set; }
    }

    public class ReadClanInfoResponse : ClanBaseResponse
    {
        public ReadClanInfoResponse()
        {
        }
        public MemberInfo member { get; set; }
        public ClanInfo clan { get; set; }
        public string leaderUserId { get; set; }
        public string leaderName { get; set; }
        public string clanRank { get; set; }
        public int expandCost { get; set; }
        public ClanPvPMatch clanPvPMatch { get; set; }
    }
}
