/*
 * Sends a leave request with a player id and room id, then reports the result through the handlers
 * stored by Send. OnError runs the base handler first and then forwards the raw error text.
 */
using System;
using Clan;

public class LeavePvPSurvivalBehaviour : ClanRequestBehaviour<LeavePvPSurvivalRequest, LeavePvPSurvivalResponse>
{
    Action<LeavePvPSurvivalResponse> callback;
    Action<string> callbackErr;

    public LeavePvPSurvivalBehaviour()
    {

    }

    public void Send(string id, string roomId, Action<LeavePvPSurvivalResponse> callback, Action<string> callbackErr)
    {
        this.callback = callback;
        this.callbackErr = callbackErr;
        LeavePvPSurvivalRequest request = new LeavePvPSurvivalRequest();
        request.id = id;
        request.roomId = roomId;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callbackErr != null)
            callbackErr(error);
    }

    public override void Process(LeavePvPSurvivalResponse data)
    {
        // A null response or a nonzero status counts as failure, and callbackErr receives only
        // "Error".
        if (data == null || data.status != 0)
        {
            if (callbackErr != null)
            {
                callbackErr("Error");
            }
        }
        else
        {
            if (callback != null)
                callback(data);
        }

    }
}
