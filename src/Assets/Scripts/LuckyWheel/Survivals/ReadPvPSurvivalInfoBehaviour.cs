/*
 * Asks for survival event info for a player id through the non-clan RequestBehaviour and hands the
 * response (enable, ontime and the two remaining-time values) to the success handler. The handlers
 * are kept in fields between Send and the reply, so overlapping calls share the latest pair.
 */
using System;

public class ReadPvPSurvivalInfoBehaviour : RequestBehaviour<ReadPvPSurvivalInfoRequest, ReadPvPSurvivalInfoResponse>
{
    Action<ReadPvPSurvivalInfoResponse> callback;
    Action<string> callbackErr;

    public ReadPvPSurvivalInfoBehaviour()
    {

    }

    public void Send(string id, Action<ReadPvPSurvivalInfoResponse> callback, Action<string> callbackErr)
    {
        this.callback = callback;
        this.callbackErr = callbackErr;
        ReadPvPSurvivalInfoRequest request = new ReadPvPSurvivalInfoRequest();
        request.id = id;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callbackErr != null)
            callbackErr(error);
    }

    public override void Process(ReadPvPSurvivalInfoResponse data)
    {
        // Only a non-null body with status 0 succeeds.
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
