/*
 * Request tagged CHECK_VERSION_UPDATE that carries a version string and a platform string.
 */
using BraroTo.Message;

public class CheckVersionUpdateRequest : BaseRequest
{
    public CheckVersionUpdateRequest() : base(AbiRequestType.CHECK_VERSION_UPDATE)
    {
    }

    public string version { get; set; }
    public string platform { get; set; }
}
