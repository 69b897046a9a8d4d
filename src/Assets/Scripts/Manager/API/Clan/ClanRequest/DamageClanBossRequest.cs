/*
 * Payload reporting damage dealt to the boss given by bossId; damage is a long array, not one
 * value.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class DamageClanBossRequest : ClanBaseRequest
    {
        public DamageClanBossRequest()
            : base(ClanRequestType.DAMAGE_CLAN_BOSS)
        {
        }

        public string userId { get; set; }
        public string name { get; set; }
        public string bossId { get; set; }
        public long[] damage { get; set; }
    }
}
