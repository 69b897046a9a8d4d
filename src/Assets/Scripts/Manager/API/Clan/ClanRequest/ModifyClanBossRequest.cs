/*
 * Payload changing the clan boss setting, sending userId and an hour value.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ModifyClanBossRequest : ClanBaseRequest
    {
        public ModifyClanBossRequest()
            : base(ClanRequestType.MODIFY_CLAN_BOSS)
        {
        }

        public string userId { get; set; }
        public int hour { get; set; }
    }
}
