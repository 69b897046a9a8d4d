/*
 * Payload querying the user's attendance state, sending userId and a timestamp.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckAttendClanRequest : ClanBaseRequest
    {
        public CheckAttendClanRequest()
            : base(ClanRequestType.CHECK_ATTEND_CLAN)
        {
        }

        public string userId { get; set; }
        public long timestamp { get; set; }
    }
}
