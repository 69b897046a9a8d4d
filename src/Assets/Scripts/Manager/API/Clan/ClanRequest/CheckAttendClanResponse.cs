/*
 * Attendance check reply reusing the donate check's remain and tillNext fields unchanged.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckAttendClanResponse : CheckDonateClanResponse
    {
        public CheckAttendClanResponse() : base()
        {
        }
    }
}
