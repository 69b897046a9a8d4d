/*
 * Base request that holds the request kind, which each subclass constructor fixes.
 */
namespace BallClient
{
    public class BallRequest
    {
        public BallRequest(BallRequestType type)
        {
            this.type = type;
        }

        public BallRequestType type { get; set; }
    }
}
