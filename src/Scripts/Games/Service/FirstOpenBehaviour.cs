using UnityEngine;
using System;

/// <summary>
/// First open behaviour.
/// </summary>
public class FirstOpenBehaviour : ARRequestBehaviour<FirstOpenRequest, FirstOpenResponse>
{
    /// <summary>
    /// Only one callback is held. A second Send before the first answer arrives replaces it, so the
    /// first caller never hears back.
    /// </summary>
    private Action<int> callback;

    /// <summary>
    /// Send the specified id, os, country, campaign and callback.
    /// </summary>
    /// <param name="id">Id.</param>
    /// <param name="os">Os.</param>
    /// <param name="country">Country.</param>
    /// <param name="campaign">Campaign.</param>
    /// <param name="callback">Callback.</param>
    public void Send(string id, string os, string country, string campaign = null, Action<int> callback = null)
    {
        // The callback may be null; every invoke below checks it first.
        this.callback = callback;

		FirstOpenRequest data = new FirstOpenRequest();
        data.id = id;
        data.os = os;
        data.country = country;
        data.campaign = campaign;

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
    public override void Process(FirstOpenResponse data)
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
