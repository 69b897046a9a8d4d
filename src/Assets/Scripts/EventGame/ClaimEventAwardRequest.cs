/*
 * Request body for claiming an event award, carrying user id, event name and rank.
 */
using BraroTo.Message;

public class ClaimEventAwardRequest : BaseRequest
{
    public ClaimEventAwardRequest() : base(AbiRequestType.CLAIM_EVENT_AWARD)
    {
    }

    public string userId { get; set; }
    public string eventName { get; set; }
    public int rank { get; set; }
}
