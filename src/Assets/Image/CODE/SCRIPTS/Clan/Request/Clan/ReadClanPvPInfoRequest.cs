/*
 * Declares a READ_CLAN_PVP_INFO request carrying a user id, and a response returning a
 * ClanPvPMatch named match and an integer remain value.
 */
using UnityEngine;

namespace Clan
{
    public class ReadClanPvPInfoRequest : ClanBaseRequest
    {
        public ReadClanPvPInfoRequest()
            : base(ClanRequestType.READ_CLAN_PVP_INFO)
        {
        }
        public string userId { get; set; }
    }

    public class ReadClanPvPInfoResponse : ClanBaseResponse
    {
        public ReadClanPvPInfoResponse()
        {
        }
        public ClanPvPMatch match { get; set; }
        public int remain { get; set; }
    }
}
