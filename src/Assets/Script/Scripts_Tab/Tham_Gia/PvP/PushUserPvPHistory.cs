/*
 * Stores one PvP history record on the server after logging its pvpId; errors and responses are
 * ignored, so callers get no confirmation.
 */
using UnityEngine;
using BraroTo;
using BraroTo.Data;

public class PushUserPvPHistory : RequestBehaviour<StorePvPUserHistoryRequest, StorePvPUserHistoryResponse>
{
    public void Request(PvPUserHistory data)
    {
        var request = new StorePvPUserHistoryRequest();
        request.record = data;
        Debug.Log("================== Post PvPUser" + data.pvpId);
        PostRequest(request, 3, 1);
    }

    public override void OnError(string error)
    {

    }

    public override void Process(StorePvPUserHistoryResponse data)
    {

    }
}
