/*
 * Carries only the base response fields, and PushPvPArenaBehaviour reads its status.
 */
using BraroTo.Data;

namespace BraroTo.Message.Impl.PvPBalance {
    public class PushPvPArenaResponse : BaseResponse {

        public PushPvPArenaResponse() {
        }
    }
}
