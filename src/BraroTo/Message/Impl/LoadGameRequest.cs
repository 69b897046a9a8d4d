/*
 * Request tagged LOAD_GAME that gives an id and the client's DeviceType.
 */
using BraroTo.Data;

namespace BraroTo.Message.Impl
{
    public class LoadGameRequest : BaseRequest
    {
        public LoadGameRequest() : base(AbiRequestType.LOAD_GAME) { }

        public string id { get; set; }
        public DeviceType deviceType { get; set; }
    }
}
