/*
 * Response that carries a version string and a message text.
 */
using BraroTo.Message;

public class CheckVersionUpdateResponse : BaseResponse
{
    public CheckVersionUpdateResponse()
    {
    }

    public string version { get; set; }
    public string message { get; set; }
}
