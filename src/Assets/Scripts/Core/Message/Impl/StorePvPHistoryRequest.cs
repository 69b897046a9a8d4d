/*
 * Request body holding one PvPHistory record, filled by StorePvPHistoryBehaviour.
 */
using BraroTo.Data;

namespace BraroTo.Message
{
    public class StorePvPHistoryRequest : BaseRequest {

        public StorePvPHistoryRequest() : base(AbiRequestType.STORE_PVP_HISTORY) {
        }
        public PvPHistory record { get; set; }
    }
}
