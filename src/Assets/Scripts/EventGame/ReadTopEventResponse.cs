using System.Collections.Generic;
using BraroTo.Message;

/// <summary>
/// Reply holding the event's top records and a rank value.
/// </summary>
public class ReadTopEventResponse : BaseResponse
{
    public ReadTopEventResponse()
    {
    }

    public List<UserEndless> records { get; set; }
    public int rank { get; set; }
}
