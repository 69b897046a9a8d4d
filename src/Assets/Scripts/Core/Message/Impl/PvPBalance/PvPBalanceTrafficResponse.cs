/*
 * Also inherited by PvPArenaMatchingResponse and PvPRandomTrafficResponse, which reuse idx, msg
 * and actionLink.
 */
namespace BraroTo.Message.Impl.PvPBalance
{
    public class PvPBalanceTrafficResponse : BaseResponse
    {
        public PvPBalanceTrafficResponse() { }

        public int idx { get; set; }
        public string msg { get; set; }
        public string actionLink { get; set; }
    }
}
