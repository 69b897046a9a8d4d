/*
 * Payload reading the active boss fighters of the clan given by clanId; it sends no userId.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ReadClanBossUserActiveRequest : ClanBaseRequest
    {
        public ReadClanBossUserActiveRequest()
            : base(ClanRequestType.READ_CLAN_BOSS_USER_ACTIVE)
        {
        }

        public int clanId { get; set; }
    }
}
