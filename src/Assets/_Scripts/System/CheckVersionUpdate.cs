/*
 * Sends the running app's version and platform to the server and reports back, through the
 * callback stored by Request, whether the server's version is newer plus the server's message.
 * Request must run before any response arrives, because OnError and Process call that stored
 * callback. Network errors, null data and non-zero status all report no update with an empty
 * message.
 */
using System;
using UnityEngine;

public class CheckVersionUpdate : RequestBehaviour<CheckVersionUpdateRequest, CheckVersionUpdateResponse>
{
    public delegate void DelegateResultCheckVersionUpdate(bool needUpdate, string message);

    private DelegateResultCheckVersionUpdate resultCheckVersionUpdate;

    public void Request(DelegateResultCheckVersionUpdate resultCheckVersionUpdate)
    {
        this.resultCheckVersionUpdate = resultCheckVersionUpdate;
        CheckVersionUpdateRequest request = new CheckVersionUpdateRequest();
        request.version = Application.version;
        request.platform = Application.platform.ToString();
        PostRequest(request);
    }

    /// <summary>
    /// Returns false when latest is empty or unparseable, and true when only current is bad.
    /// Otherwise it compares the numbers part by part, so "1.10" against "1.9" gives true, where a
    /// text comparison would not.
    /// </summary>
    public static bool IsNewer(string latest, string current)
    {
        Version latestVersion, currentVersion;
        if (string.IsNullOrEmpty(latest) || !Version.TryParse(latest, out latestVersion))
        {
            return false;
        }
        if (string.IsNullOrEmpty(current) || !Version.TryParse(current, out currentVersion))
        {
            return true;
        }
        return latestVersion > currentVersion;
    }

    /// <summary>
    /// An error reports "no update", so the caller can carry on as if the app were current.
    /// </summary>
    public override void OnError(string error)
    {
        base.OnError(error);
        resultCheckVersionUpdate(false, string.Empty);
    }

    public override void Process(CheckVersionUpdateResponse data)
    {
        if (data != null && data.status == 0)
        {
            resultCheckVersionUpdate(IsNewer(data.version, Application.version), data.message ?? string.Empty);
        }
        else
        {
            resultCheckVersionUpdate(false, string.Empty);
        }
    }
}
