/*
 * Payload reading the clan boss configuration for the user identified by userId.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ReadClanBossConfigRequest : ClanBaseRequest
    {
        public ReadClanBossConfigRequest()
            : base(ClanRequestType.READ_CLAN_BOSS_CONFIG)
        {
        }

        public string userId { get; set; }
    }
}
