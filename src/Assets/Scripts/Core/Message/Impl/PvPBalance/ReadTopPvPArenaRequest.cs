/*
 * ReadTopPvPArenaBehaviour fills userId and fixes size to 40.
 */
namespace BraroTo.Message.Impl.PvPBalance
{
    public class ReadTopPvPArenaRequest : BaseRequest
    {
        public ReadTopPvPArenaRequest() : base(AbiRequestType.READ_TOP_PVP_ARENA)
        {
        }

        public string userId { get; set; }
        public int size { get; set; }
    }
}
