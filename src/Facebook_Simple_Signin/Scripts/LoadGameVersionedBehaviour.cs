/*
 * Requests a versioned saved game for a device type and id, and hands the callback three values:
 * success, data string and version. A successful reply with no payload gives true, null and -1;
 * errors or a non-zero status give false, null and -1. A null callback suppresses all reporting.
 */
using System;
using BraroTo.Data;

public class LoadGameVersionedBehaviour : RequestBehaviour<LoadGameVersionedRequest, LoadGameVersionedResponse>
{
    private Action<bool, string, int> callback;

    public void LoadGame(DeviceType deviceType, string id, int version, Action<bool, string, int> callback)
    {
        this.callback = callback;
        LoadGameVersionedRequest request = new LoadGameVersionedRequest();
        request.id = id;
        request.deviceType = deviceType;
        request.version = version;

        // Only the last callback is kept, so a second LoadGame before the reply replaces the first
        // caller.
        PostRequest(request, 10, 1);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callback != null)
        {
            callback(false, null, -1);
        }
    }

    public override void Process(LoadGameVersionedResponse data)
    {
        if (callback == null)
        {
            return;
        }
        if (data != null && data.status == 0)
        {
            if (data.data != null)
            {
                callback(true, data.data.data, data.data.version);
            }
            else
            {
                callback(true, null, -1);
            }
        }
        else
        {
            callback(false, null, -1);
        }
    }
}
