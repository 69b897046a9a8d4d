/*
 * Event info request built by GetInforEvent, carrying the user id and the leaderboard size.
 */
using BraroTo.Message;

public class ReadEventInfoRequest : BaseRequest
{
    public ReadEventInfoRequest() : base(AbiRequestType.READ_EVENT_INFO)
    {
    }

    public string userId { get; set; }
    public int size { get; set; }
}
