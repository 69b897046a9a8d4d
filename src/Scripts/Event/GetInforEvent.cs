/*
 * Requests event info with the top 50 records. On success it copies the event name, running flag,
 * records and rank into GAMESTATE, then calls back true; on any failure it calls back false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GetInforEvent : RequestBehaviour<ReadEventInfoRequest, ReadEventInfoResponse>
{
    public const int TopSize = 50;

    private Action<bool> callback;

    public void RequestEventInfoRequest(Action<bool> callback)
    {
        this.callback = callback;
        ReadEventInfoRequest request = new ReadEventInfoRequest();
        request.userId = GAMESTATE.user_id;
        request.size = TopSize;
        PostRequest(request, 5, 2);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        callback(false);
    }

    public override void Process(ReadEventInfoResponse data)
    {
        if (data != null && data.status == 0)
        {
            // An empty name or a non-positive rank leaves the previous GAMESTATE value in place.
            if (!string.IsNullOrEmpty(data.name))
            {
                GAMESTATE.nameEvent = data.name;
            }
            GAMESTATE.GetEvent = data.running;
            // Null records become an empty list, so GAMESTATE.EV is never set to null here.
            GAMESTATE.EV = data.records ?? new List<UserEndless>();
            if (data.rank > 0)
            {
                GAMESTATE.rank = data.rank;
            }
            callback(true);
        }
        else
        {
            Debug.Log("GetInforEvent status " + (data != null ? data.status.ToString() : "no response"));
            callback(false);
        }
    }
}
