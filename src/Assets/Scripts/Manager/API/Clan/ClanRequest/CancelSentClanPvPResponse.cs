/*
 * Reply to a PvP request withdrawal, holding only the inherited status.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CancelSentClanPvPResponse : ClanBaseResponse
    {
        public CancelSentClanPvPResponse() : base()
        {
        }
    }
}
