/*
 * Reply to an attendance report, holding only the inherited status field.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class AttendClanResponse : ClanBaseResponse
    {
        public AttendClanResponse() : base()
        {
        }
    }
}
