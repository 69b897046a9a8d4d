/*
 * Damage reply carrying the boss config fields: boss, record and remainFree.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class DamageClanBossResponse : ReadClanBossConfigResponse
    {
        public DamageClanBossResponse() : base()
        {
        }
    }
}
