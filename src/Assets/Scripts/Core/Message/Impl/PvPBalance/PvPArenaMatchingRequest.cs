/*
 * Carries a player's id, win and loss counts and cp, filled by PvPArenaMatchingBehaviour.
 */
namespace BraroTo.Message.Impl.PvPBalance
{
    public class PvPArenaMatchingRequest : BaseRequest
    {
        public PvPArenaMatchingRequest() : base(AbiRequestType.PVP_ARENA_MATCHING) { }

        public string id { get; set; }
        public int win { get; set; }
        public int lose { get; set; }
        public int cp { get; set; }
    }
}
