/*
 * Request payload for reading a user's event award, tagged READ_EVENT_AWARD.
 */
using BraroTo.Message;

public class ReadEventAwardRequest : BaseRequest
{
    public ReadEventAwardRequest() : base(AbiRequestType.READ_EVENT_AWARD)
    {
    }

    public string userId { get; set; }
    public string eventName { get; set; }
}
