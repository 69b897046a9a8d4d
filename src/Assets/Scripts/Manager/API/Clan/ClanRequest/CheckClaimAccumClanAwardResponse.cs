/*
 * Claim check reply adding the integer claimed to the inherited status field.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckClaimAccumClanAwardResponse : ClanBaseResponse
    {
        public CheckClaimAccumClanAwardResponse()
            : base()
        {
        }

        public int claimed { get; set; }
    }
}
