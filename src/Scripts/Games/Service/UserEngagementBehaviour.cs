using UnityEngine;
using System;

/// <summary>
/// User engagement behaviour.
/// </summary>
public class UserEngagementBehaviour : ARRequestBehaviour<UserEngagementRequest, UserEngagementResponse>
{
    /// <summary>
    /// Only one callback is held. A second Send before the first answer arrives replaces it.
    /// </summary>
    private Action<int> callback;

    /// <summary>
    /// Send the specified id, os, country, campaign, engageId and callback.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="os">Os.</param>
    /// <param name="country">Country.</param>
    /// <param name="campaign">Campaign.</param>
    /// <param name="engageId">Engage identifier.</param>
    /// <param name="callback">Callback.</param>
    public void Send(string id, string os, string country, string campaign, int engageId, Action<int> callback = null)
    {
        // Unlike the other senders, campaign and engageId are required here.
        this.callback = callback;

        UserEngagementRequest data = new UserEngagementRequest();
        data.id = id;
        data.os = os;
        data.country = country;
        data.campaign = campaign;
        data.engageId = engageId;

        PostRequest(data, 10, 1);
    }

    /// <summary>
    /// Raises the error event.
    /// </summary>
    /// <param name="error">Error.</param>
    public override void OnError(string error)
    {
        // Transport errors report -1, the same code as a rejected response.
        base.OnError(error);
        if (callback != null)
        {
            callback.Invoke(-1);
        }
    }

    /// <summary>
    /// Process the specified data.
    /// </summary>
    /// <param name="data">Data.</param>
    public override void Process(UserEngagementResponse data)
    {
        // A missing body or any nonzero status counts as failure (-1). Only status 0 reports
        // success (0).
        if (data == null || data.status != 0)
        {
            if (callback != null)
            {
                callback.Invoke(-1);
            }
        }
        else if (callback != null)
        {
            callback.Invoke(0);
        }
    }
}
