/*
 * Posts the device id and the social ids through the inherited PostRequest and reports the result
 * through one callback. It passes (1, id) when the server accepts, (2, id) when the status is 0
 * but not accepted, and (0, "") on an error, null data or a nonzero status. The callback and
 * accountType are stored on each call and read when the reply arrives, so overlapping calls share
 * the latest values.
 */
using System;

public class LinkDeviceToSocialBehaviour : RequestBehaviour<LinkDeviceToSocialRequest, LinkDeviceToSocialResponse>
{
    private Action<int, string> callback;
    private AccountType accountType;

    public void LinkDevice(string deviceId, AccountType accountType, string fb, string gmail, string gameCenter, Action<int, string> callback)
    {
        this.callback = callback;
        this.accountType = accountType;
        LinkDeviceToSocialRequest request = new LinkDeviceToSocialRequest();
        request.deviceId = deviceId;
        request.fb = fb;
        request.gmail = gmail;
        request.gameCenter = gameCenter;

        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        // The base error handling runs before the caller is told the request failed.
        base.OnError(error);
        if (callback != null)
        {
            callback(0, string.Empty);
        }
    }

    public override void Process(LinkDeviceToSocialResponse data)
    {
        // With no callback registered, the response is dropped without further processing.
        if (callback == null)
        {
            return;
        }
        if (data != null && data.status == 0)
        {
            callback(data.accept ? 1 : 2, LinkedId(data));
        }
        else
        {
            callback(0, string.Empty);
        }
    }

    /// <summary>
    /// Returns the id field for the stored account type. Any other type takes the first non-empty
    /// of fb and gmail and otherwise falls back to gameCenter, which may itself be empty.
    /// </summary>
    private string LinkedId(LinkDeviceToSocialResponse data)
    {
        switch (accountType)
        {
            case AccountType.Facebook:
                return data.fb;
            case AccountType.Google:
                return data.gmail;
            case AccountType.GameCenter:
                return data.gameCenter;
            default:
                if (!string.IsNullOrEmpty(data.fb)) return data.fb;
                if (!string.IsNullOrEmpty(data.gmail)) return data.gmail;
                return data.gameCenter;
        }
    }
}
