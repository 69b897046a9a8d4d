/*
 * Reply to a join request withdrawal, holding only the inherited status.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CancelSentJoinClanResponse : ClanBaseResponse
    {
        public CancelSentJoinClanResponse() : base()
        {
        }
    }
}
