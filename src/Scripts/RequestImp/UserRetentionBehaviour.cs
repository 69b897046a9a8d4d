/*
 * Sends one user-retention report and maps the outcome to an int callback: 0 when status is 0, and
 * -1 for an error, an empty reply or a nonzero status.
 */
using System;
using UnityEngine;

public class UserRetentionBehaviour : ARRequestBehaviour<UserRetentionRequest, UserRetentionResponse> {

	System.Action<int> callback;
    public void Send(string id, 
        string os, 
        string country, 
        string campaign, 
        System.Action<int> callback) {
        this.callback = callback;

        var request = new UserRetentionRequest {
            id = id,
            os = os,
            country = country,
            campaign = campaign
        };

        // One try with a 10-second timeout, so no retry.
        PostRequest(request, 10, 1);
    }

    public override void OnError(string error) 
    {
        base.OnError(error);
        callback(-1);
    }

    public override void Process(UserRetentionResponse data)
    {
    
        if (data == null || data.status != 0) {
             callback(-1);
            return;
        }
        callback(0);
    }
}
