/*
 * Sends a gift-code redemption request and reports the outcome through a stored callback. The
 * result is true only when the response status is 0 and the award has all three sets non-empty. In
 * that case the award is stored in GAMESTATE and HandleAward is started.
 */
using System;
using UnityEngine;

public class GiftCodeRequest : RequestBehaviour<UseGiftCodeRequest, UseGiftCodeResponse>
{
    private Action<bool> callback;

    public void Request(string code, Action<bool> callback)
    {
        this.callback = callback;
        UseGiftCodeRequest request = new UseGiftCodeRequest();
        // Falls back to the device identifier when no user id is set.
        request.userId = string.IsNullOrEmpty(GAMESTATE.user_id) ? SystemInfo.deviceUniqueIdentifier : GAMESTATE.user_id;
        request.code = code;
        PostRequest(request, 5, 2);
    }

    public override void OnError(string error)
    {
        // Error responses report false through the same callback that Process uses.
        base.OnError(error);
        callback(false);
    }

    public override void Process(UseGiftCodeResponse data)
    {
        Award award = data != null && data.status == 0 ? data.award : null;
        if (award != null && !string.IsNullOrEmpty(award.Set1) && !string.IsNullOrEmpty(award.Set2) && !string.IsNullOrEmpty(award.Set3))
        {
            GAMESTATE.award = award;
            HandleAward.Instance.OK_Start();
            callback(true);
        }
        else
        {
            callback(false);
        }
    }
}
