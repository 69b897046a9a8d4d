/*
 * Posts a PvPSurvivalTrap (sender id, name and trap id) as a clan TrapPvPSurvivalRequest and
 * reports back through the handlers kept from Send. The reply carries nothing beyond its status,
 * so the success handler only signals acceptance.
 */
using System;
using Clan;

public class TrapPvPSurvivalBehaviour : ClanRequestBehaviour<TrapPvPSurvivalRequest, TrapPvPSurvivalResponse>
{
    Action<TrapPvPSurvivalResponse> callback;
    Action<string> callbackErr;

    public TrapPvPSurvivalBehaviour()
    {

    }

    public void Send(PvPSurvivalTrap trap, Action<TrapPvPSurvivalResponse> callback, Action<string> callbackErr)
    {
        this.callback = callback;
        this.callbackErr = callbackErr;
        TrapPvPSurvivalRequest request = new TrapPvPSurvivalRequest();
        request.trap = trap;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callbackErr != null)
            callbackErr(error);
    }

    public override void Process(TrapPvPSurvivalResponse data)
    {
        // A null reply or nonzero status goes to callbackErr as "Error"; OnError forwards the raw
        // text instead.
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
