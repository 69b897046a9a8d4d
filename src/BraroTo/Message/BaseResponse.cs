/*
 * Base response whose status is treated as success only when 0.
 */
namespace BraroTo.Message
{
    public class BaseResponse
    {
        public BaseResponse() { }

        public int status { get; set; }
    }
}
