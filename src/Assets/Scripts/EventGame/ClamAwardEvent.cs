/*
 * Claims the current event award using the stored user id, event name and rank, then reports
 * through the callback. The callback gets true only for a status-0 reply, and false for any other
 * reply or for a request error.
 */
using System;

public class ClamAwardEvent : RequestBehaviour<ClaimEventAwardRequest, ClaimEventAwardResponse>
{
    private Action<bool> callback;

    public void RequestAwardEvent(Action<bool> callback)
    {
        this.callback = callback;
        ClaimEventAwardRequest request = new ClaimEventAwardRequest();
        request.userId = GAMESTATE.user_id;
        request.eventName = GAMESTATE.nameEvent;
        request.rank = GAMESTATE.rank;
        PostRequest(request, 5, 2);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        callback(false);
    }

    public override void Process(ClaimEventAwardResponse data)
    {
        callback(data != null && data.status == 0);
    }
}
