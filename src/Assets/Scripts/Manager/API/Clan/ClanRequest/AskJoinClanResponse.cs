/*
 * Reply to a join request, holding only the inherited status field.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class AskJoinClanResponse : ClanBaseResponse
    {
        public AskJoinClanResponse() : base()
        {
        }
    }
}
