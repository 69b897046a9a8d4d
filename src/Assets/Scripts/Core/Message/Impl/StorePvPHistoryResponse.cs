/*
 * Empty response; StorePvPHistoryBehaviour checks only that it is non-null with status 0.
 */
namespace BraroTo.Message
{
    public class StorePvPHistoryResponse : BaseResponse {

        public StorePvPHistoryResponse() {
        }
    }
}
