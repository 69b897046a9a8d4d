/*
 * Response that carries the saved game as one SavedData record.
 */
using BraroTo.Data;

namespace BraroTo.Message.Impl
{
    public class LoadGameResponse : BaseResponse
    {
        public LoadGameResponse() { }

        public SavedData data { get; set; }
    }
}
