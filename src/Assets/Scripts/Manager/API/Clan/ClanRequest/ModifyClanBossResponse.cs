/*
 * Modify reply carrying the boss config fields: boss, record and remainFree.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ModifyClanBossResponse : ReadClanBossConfigResponse
    {
        public ModifyClanBossResponse() : base()
        {
        }
    }
}
