/*
 * Sends a join request for a PvP survival room and routes the outcome to the handlers passed to
 * Send. The handlers are kept in fields, so each Send replaces those of an earlier call.
 */
using UnityEngine;
using System;

public class JoinPvPSurvivalBehaviour : Clan.ClanRequestBehaviour<JoinPvPSurvivalRequest, JoinPvPSurvivalResponse>
{
    Action<JoinPvPSurvivalResponse> callback;
    Action<string> callbackErr;

    public JoinPvPSurvivalBehaviour()
    {

    }

    public void Send(string id, string name, int rangeId, Action<JoinPvPSurvivalResponse> callback, Action<string> callbackErr)
    {
        this.callback = callback;
        this.callbackErr = callbackErr;
        JoinPvPSurvivalRequest request = new JoinPvPSurvivalRequest();
        request.id = id;
        request.name = name;
        request.rangeId = rangeId;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callbackErr != null)
            callbackErr(error);
    }

    public override void Process(JoinPvPSurvivalResponse data)
    {
        // Status 0 is the only success; a null response or any other status reaches callbackErr as
        // the fixed text "Error", while OnError passes on the raw message.
        if (data == null || data.status != 0)
        {
            callbackErr?.Invoke("Error");
        }
        else
        {
           callback?.Invoke(data);
        }
    }
}
