/*
 * Payload asking to join the clan given by clanId, sending the user's id, name and cp alongside.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class AskJoinClanRequest : ClanBaseRequest
    {
        public AskJoinClanRequest()
            : base(ClanRequestType.ASK_JOIN_CLAN)
        {
        }

        public string userId { get; set; }
        public string name { get; set; }
        public int cp { get; set; }
        public int clanId { get; set; }
    }
}
