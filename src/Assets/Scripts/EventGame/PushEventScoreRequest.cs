using BraroTo.Message;

/// <summary>
/// Request body pairing an event name with the player entry being scored.
/// </summary>
public class PushEventScoreRequest : BaseRequest
{
    public PushEventScoreRequest() : base(AbiRequestType.PUSH_EVENT_SCORE)
    {
    }

    public string eventName { get; set; }
    public UserEndless user { get; set; }
}
