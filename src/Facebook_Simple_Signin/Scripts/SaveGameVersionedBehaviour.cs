/*
 * Posts versioned saved data for a device type and reports four values: success, accepted,
 * returned data and version. Status 0 passes the server's accepted flag, data and version; errors,
 * null responses and other statuses give false, false, null and -1. Nothing is reported while the
 * callback is null.
 */
using System;
using BraroTo.Data;

public class SaveGameVersionedBehaviour : RequestBehaviour<SaveGameVersionedRequest, SaveGameVersionedResponse>
{
    private Action<bool, bool, string, int> callback;

    public void SaveData(DeviceType deviceType, SavedDataVersioned data, Action<bool, bool, string, int> callback)
    {
        this.callback = callback;
        SaveGameVersionedRequest request = new SaveGameVersionedRequest();
        request.deviceType = deviceType;
        request.data = data;

        PostRequest(request, 10, 1);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (callback != null)
        {
            callback(false, false, null, -1);
        }
    }

    public override void Process(SaveGameVersionedResponse data)
    {
        if (callback == null)
        {
            return;
        }
        if (data != null && data.status == 0)
        {
            // Success with accepted false is still possible, so callers must check both flags.
            callback(true, data.accepted, data.data, data.version);
        }
        else
        {
            callback(false, false, null, -1);
        }
    }
}
