/*
 * Request body for PvP traffic. PvPBalanceTrafficBehaviour fills every field, reading win and loss
 * counts, language, points and version from local state and setting the platform to ANDROID.
 */
using BraroTo.Data;

namespace BraroTo.Message.Impl.PvPBalance
{
    public class PvPBalanceTrafficRequest : BaseRequest
    {
        public PvPBalanceTrafficRequest() : base(AbiRequestType.PVP_BALANCE_TRAFFIC) { }

        public string id { get; set; }
        public int cp { get; set; }
        public int mode { get; set; }
        public int bet { get; set; }
        public BetType betType { get; set; }
        public int winCount { get; set; }
        public int loseCount { get; set; }
        public string lang { get; set; }
        public int pvpPoint { get; set; }
        public int photonVersion { get; set; }
        public DeviceType platform { get; set; }
    }
}
