/*
 * Payload entering the user, by id and name, into the boss fight of the clan given by clanId.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class JoinClanBossRequest : ClanBaseRequest
    {
        public JoinClanBossRequest()
            : base(ClanRequestType.JOIN_CLAN_BOSS)
        {
        }

        public string userId { get; set; }
        public string name { get; set; }
        public int clanId { get; set; }
    }
}
