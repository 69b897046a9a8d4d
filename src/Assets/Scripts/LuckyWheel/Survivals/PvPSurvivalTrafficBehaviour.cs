/*
 * Sends a player id and a point value as a PvPSurvivalTrafficRequest and passes the response,
 * which carries a rangeId like the one a join request takes, to the caller's handler. Unlike the
 * join, leave, push and trap behaviours, it derives from RequestBehaviour rather than the clan
 * variant.
 */
using System;

public class PvPSurvivalTrafficBehaviour : RequestBehaviour<PvPSurvivalTrafficRequest, PvPSurvivalTrafficResponse>
{
    Action<PvPSurvivalTrafficResponse> callback;
    Action<string> callbackErr;

    public PvPSurvivalTrafficBehaviour()
    {

    }

    public void Send(string id, int point, Action<PvPSurvivalTrafficResponse> callback, Action<string> callbackErr)
    {
        this.callback = callback;
        this.callbackErr = callbackErr;
        PvPSurvivalTrafficRequest request = new PvPSurvivalTrafficRequest();
        request.id = id;
        request.point = point;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callbackErr != null)
            callbackErr(error);
    }

    public override void Process(PvPSurvivalTrafficResponse data)
    {
        // A null or nonzero-status response becomes the fixed "Error" message.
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
