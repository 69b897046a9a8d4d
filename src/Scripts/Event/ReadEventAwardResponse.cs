/*
 * Event award reply: the user's rank and whether the award was claimed.
 */
using BraroTo.Message;

public class ReadEventAwardResponse : BaseResponse
{
    public ReadEventAwardResponse()
    {
    }

    public int rank { get; set; }
    public bool claimed { get; set; }
}
