/*
 * Payload reporting a user's attendance to the clan, sending userId, a point amount and a
 * timestamp.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class AttendClanRequest : ClanBaseRequest
    {
        public AttendClanRequest()
            : base(ClanRequestType.ATTEND_CLAN)
        {
        }

        public string userId { get; set; }
        public int point { get; set; }
        public long timestamp { get; set; }
    }
}
