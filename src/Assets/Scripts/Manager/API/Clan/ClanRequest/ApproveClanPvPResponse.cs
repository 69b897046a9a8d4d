/*
 * Reply to a PvP approval, carrying exactly the fields of ReadClanPvPInfoResponse.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ApproveClanPvPResponse : ReadClanPvPInfoResponse
    {
        public ApproveClanPvPResponse() : base()
        {
        }
    }
}
