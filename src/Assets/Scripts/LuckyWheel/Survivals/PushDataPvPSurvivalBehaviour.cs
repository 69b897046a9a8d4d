/*
 * Posts one player's survival state (id, name, wave and dead flag) as a PushDataPvPSurvivalRequest
 * and reports back through the handlers given to Send. Each handler is checked for null before it
 * is invoked, so Send may be called with two nulls.
 */
using System;
using Clan;

public class PushDataPvPSurvivalBehaviour : ClanRequestBehaviour<PushDataPvPSurvivalRequest, PushDataPvPSurvivalResponse>
{
    Action<PushDataPvPSurvivalResponse> callback;
    Action<string> callbackErr;

    public PushDataPvPSurvivalBehaviour()
    {

    }

    public void Send(PvPSurvivalUser data , Action<PushDataPvPSurvivalResponse> callback, Action<string> callbackErr)
    {
        this.callback = callback;
        this.callbackErr = callbackErr;
        PushDataPvPSurvivalRequest request = new PushDataPvPSurvivalRequest();
        request.data = data;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callbackErr != null)
            callbackErr(error);
    }

    public override void Process(PushDataPvPSurvivalResponse data)
    {
        // Success needs a non-null response with status 0; every other case yields "Error".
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
