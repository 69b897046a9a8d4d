/*
 * Reply holding both delay values that the ask and accept replies each return.
 */
namespace Clan
{
    public class ReadClanAidInfoResponse : ClanBaseResponse
    {
        public ReadClanAidInfoResponse()
        {
        }

        public long delayAskMs { get; set; }

        public long delayAcceptMs { get; set; }
    }
}
