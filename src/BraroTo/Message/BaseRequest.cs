/*
 * Base message that holds the request type passed to its constructor.
 */
namespace BraroTo.Message
{
    public class BaseRequest
    {
        public BaseRequest(AbiRequestType type)
        {
            this.type = type;
        }

        public AbiRequestType type { get; set; }
    }
}
