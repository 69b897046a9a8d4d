/*
 * Payload reading the top boss records of clanId, sending userId alongside.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ReadTopClanBossRequest : ClanBaseRequest
    {
        public ReadTopClanBossRequest()
            : base(ClanRequestType.READ_TOP_CLAN_BOSS)
        {
        }

        public string userId { get; set; }
        public int clanId { get; set; }
    }
}
