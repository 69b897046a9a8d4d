using BraroTo.Message;

/// <summary>
/// Request body for an event top list: user, event name and number of entries.
/// </summary>
public class ReadTopEventRequest : BaseRequest
{
    public ReadTopEventRequest() : base(AbiRequestType.READ_TOP_EVENT)
    {
    }

    public string userId { get; set; }
    public string eventName { get; set; }
    public int size { get; set; }
}
