/*
 * Reply to the award claim, holding only the inherited status field.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ClaimAccumClanAwardResponse : ClanBaseResponse
    {
        public ClaimAccumClanAwardResponse()
            : base()
        {
        }
    }
}
