/*
 * Event info reply read by GetInforEvent.Process: the name, the running flag, the records and the
 * user's rank.
 */
using System.Collections.Generic;
using BraroTo.Message;

public class ReadEventInfoResponse : BaseResponse
{
    public ReadEventInfoResponse()
    {
    }

    public string name { get; set; }
    public bool running { get; set; }
    public List<UserEndless> records { get; set; }
    public int rank { get; set; }
}
