/*
 * Boss state, one TopClanBossRecord and remainFree; the damage and modify replies reuse this
 * shape.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ReadClanBossConfigResponse : ClanBaseResponse
    {
        public ReadClanBossConfigResponse()
        {
        }

        public ClanBossInfo boss { get; set; }

        public TopClanBossRecord record { get; set; }

        public int remainFree { get; set; }
    }
}
