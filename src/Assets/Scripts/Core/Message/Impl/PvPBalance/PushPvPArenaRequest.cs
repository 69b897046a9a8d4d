/*
 * Request type for pushing one PvP arena record; PushPvPArenaBehaviour fills it.
 */
using BraroTo.Data;

namespace BraroTo.Message.Impl.PvPBalance {
    public class PushPvPArenaRequest : BaseRequest {

        public PushPvPArenaRequest() : base(AbiRequestType.PUSH_PVP_ARENA) {
        }
        public PvPArenaRecord record {get;set;}
    }
}
