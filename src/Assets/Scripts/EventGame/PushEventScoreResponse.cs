using BraroTo.Message;

/// <summary>
/// Reply to a score push, with no fields beyond the base response.
/// </summary>
public class PushEventScoreResponse : BaseResponse
{
    public PushEventScoreResponse()
    {
    }
}
