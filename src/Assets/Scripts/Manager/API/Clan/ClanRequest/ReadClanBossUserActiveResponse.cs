/*
 * Reply listing TopClanBossRecord entries; the boss join reply inherits this same shape.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace Clan
{
    public class ReadClanBossUserActiveResponse : ClanBaseResponse
    {
        public ReadClanBossUserActiveResponse()
        {
        }

        public List<TopClanBossRecord> records { get; set; }
    }
}
