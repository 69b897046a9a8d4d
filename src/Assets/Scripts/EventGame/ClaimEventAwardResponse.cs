using BraroTo.Message;

/// <summary>
/// Reply to an award claim, adding no fields beyond the base response.
/// </summary>
public class ClaimEventAwardResponse : BaseResponse
{
    public ClaimEventAwardResponse()
    {
    }
}
