/*
 * Payload telling the server that the user starts the clan PvP match given by matchId.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class BeginClanPvPMatchRequest : ClanBaseRequest
    {
        public BeginClanPvPMatchRequest()
            : base(ClanRequestType.BEGIN_CLAN_PVP_MATCH)
        {
        }

        public string userId { get; set; }
        public string matchId { get; set; }
    }
}
