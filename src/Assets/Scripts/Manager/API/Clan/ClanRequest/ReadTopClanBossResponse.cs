/*
 * Top boss reply: the record list plus rank, which arrives as a string rather than a number.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace Clan
{
    public class ReadTopClanBossResponse : ClanBaseResponse
    {
        public ReadTopClanBossResponse()
        {
        }

        public List<TopClanBossRecord> records { get; set; }
        public string rank { get; set; }
    }
}
