/*
 * Asks the clan server to hand the current user's leadership to another user and reports success
 * or an error text through callbacks that Request stores and Process or OnError uses.
 */
using Clan;
using System;
using UnityEngine;

public class RelinquishLeader : ClanRequestBehaviour<RelinquishLeaderRequest, RelinquishLeaderResponse>
{
    private Action <bool> result;
    private Action<string> resultString;
    public void Request(string idUserCommission, Action<bool> result, Action<string > resultString)
    {
        this.result = result;
        this.resultString = resultString;
        RelinquishLeaderRequest data = new RelinquishLeaderRequest();
        data.userId = GAMESTATE.user_id;
        // The chosen user's id goes out as successorUserId; the sender is always
        // GAMESTATE.user_id.
        data.successorUserId = idUserCommission;
        PostRequest(data,5);
    }
    public override void OnError(string error)
    {
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(RelinquishLeaderResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.SUCCESS)
            {
                // Success carries no payload, only the flag.
                result(true);
               
            }
            else
            {
                string err = Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt) data.status);
                result(false);
                resultString(err);
            }
        }
        else
        {
            result(false);
            resultString("Error");
        }
    }
}
