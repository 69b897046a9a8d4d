/*
 * Sends one user-activity report through the base request coroutine and reports the outcome
 * through an int callback. The callback gets 0 when the reply has status 0, and -1 for a transport
 * error, an empty reply or a nonzero status.
 */
using System;
using UnityEngine;

public class UserActivityBehaviour : ARRequestBehaviour<UserActivityRequest, UserActivityResponse> {

	System.Action<int> callback;
    public void Send(string id, 
        string os, 
        string country, 
        string network, 
        int custom, 
        ActivityType actType,
        float amount,
        System.Action<int> callback) {
        // Kept in a field because the result arrives later in OnError or Process. A second Send
        // before the first finishes replaces it.
        this.callback = callback;

        var request = new UserActivityRequest {
            id = id,
            os = os,
            country = country,
            network = network,
            custom = custom,
            actType = actType,
            amount = amount
        };

        // A 10-second timeout and a maximum of one try, so a failure goes straight to OnError with
        // no URL switch.
        PostRequest(request, 10, 1);
    }

    public override void OnError(string error) 
    {
        base.OnError(error);
        callback(-1);
    }

    public override void Process(UserActivityResponse data)
    {
    
        if (data == null || data.status != 0) {
             callback(-1);
            return;
        }
        callback(0);
    }
}
