/*
 * Reply to a join approval; it carries only the inherited status field.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ApproveJoinClanResponse : ClanBaseResponse
    {
        public ApproveJoinClanResponse() : base()
        {
        }
    }
}
