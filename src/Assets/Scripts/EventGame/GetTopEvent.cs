/*
 * Reads the top entries of the current event, asking for GetInforEvent.TopSize entries. On status
 * 0 it replaces GAMESTATE.EV with the records, or with an empty list when none came back.
 */
using System.Collections.Generic;

public class GetTopEvent : RequestBehaviour<ReadTopEventRequest, ReadTopEventResponse>
{
    public void Request()
    {
        ReadTopEventRequest request = new ReadTopEventRequest();
        request.userId = GAMESTATE.user_id;
        request.eventName = GAMESTATE.nameEvent;
        request.size = GetInforEvent.TopSize;
        PostRequest(request, 5, 2);
    }

    public override void Process(ReadTopEventResponse data)
    {
        if (data != null && data.status == 0)
        {
            GAMESTATE.EV = data.records ?? new List<UserEndless>();
        }
    }
}
