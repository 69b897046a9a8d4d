/*
 * Posts a batch of versioned saved data for a device type and reduces the reply to one integer for
 * the callback. The stored version is passed on status 0; an error, a null response or any other
 * status passes -1. A null callback skips reporting.
 */
using System;
using BraroTo.Data;

public class SaveGameVersionedBatchBehaviour : RequestBehaviour<SaveGameVersionedBatchRequest, SaveGameVersionedResponse>
{
    private Action<int> callback;

    public void SaveDataBatch(DeviceType deviceType, SavedDataVersioned data, Action<int> callback)
    {
        this.callback = callback;
        SaveGameVersionedBatchRequest request = new SaveGameVersionedBatchRequest();
        request.deviceType = deviceType;
        request.data = data;

        PostRequest(request, 10, 1);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callback != null)
        {
            callback(-1);
        }
    }

    public override void Process(SaveGameVersionedResponse data)
    {
        if (callback != null)
        {
            callback(data != null && data.status == 0 ? data.version : -1);
        }
    }
}
