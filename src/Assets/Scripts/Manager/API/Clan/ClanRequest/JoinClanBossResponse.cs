/*
 * Join reply returning the same records list as the user-active read.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class JoinClanBossResponse : ReadClanBossUserActiveResponse
    {
        public JoinClanBossResponse() : base()
        {

        }
    }
}
