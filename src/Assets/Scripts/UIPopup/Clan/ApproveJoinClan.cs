/*
 * Sends the current user's accept or decline for one clan join request and reports the outcome
 * through two callbacks. Request stores the callbacks in fields and posts the request. Process and
 * OnError then answer through those stored callbacks.
 */
using System;
using Clan;

public class ApproveJoinClan : ClanRequestBehaviour<ApproveJoinClanRequest, ApproveJoinClanResponse>
{
    private Action<bool> result;
    private Action<string> resultString;

    public void Request(string reqID, bool decide, Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        ApproveJoinClanRequest request = new ApproveJoinClanRequest();
        request.reqId = reqID;
        request.userId = GAMESTATE.user_id;
        request.accept = decide;
        PostRequest(request, 5, 1);

    }

    public override void OnError(string error)
    {
        // A failed call reaches only the bool callback; resultString gets no message from this
        // path.
        result.Invoke(false);
        base.OnError(error);
    }

    public override void Process(ApproveJoinClanResponse data)
    {
        if (data != null)
        {
            if (data.status == 0)
            {
                result.Invoke(true);
            }
            else
            {
                // A non-zero status takes the failure path, where it is cast to ClanStt and turned
                // into display text. result(false) fires before the message is passed on.
                string resultMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                result.Invoke(false);
                resultString.Invoke(resultMessage);
            }
        }
        else
        {
            result.Invoke(false);
            resultString.Invoke("Error");
        }
    }
}
