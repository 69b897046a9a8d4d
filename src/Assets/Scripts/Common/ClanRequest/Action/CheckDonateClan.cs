/*
 * Asks the server whether the current user can still donate to the clan and reduces the answer to
 * a bool, recording extra state in GAMESTATE. The bool callback gets a value in every branch,
 * including errors. The string callback is only called when there is a message to show.
 */
using System;
using Clan;

public class CheckDonateClan : ClanRequestBehaviour<CheckDonateClanRequest, CheckDonateClanResponse>
{
    private Action<bool> result;
    private Action<string> resultString;

    public void Request(Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        CheckDonateClanRequest request = new CheckDonateClanRequest();
        request.userId = GAMESTATE.user_id;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        // Here the base handler runs first, then the caller gets false, then the message.
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(CheckDonateClanResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.Okee)
            {
                UnityEngine.Debug.Log(data.remain);
                UnityEngine.Debug.Log(data.tillNext);
                GAMESTATE.remainDonateClan = data.remain;
                // Only a remain of exactly zero reports false; any other value, such as 3, reports
                // true.
                if (data.remain == 0)
                {
                    result(false);
                    return;
                }
                else
                {
                    result(true);
                    return;
                }
            }
            else if(data.status == 106)
            {
                // Status 106 is handled apart from other failures: it sets the flag and reports
                // false without an error string.
                GAMESTATE.inFirst27Day = true;
                result(false);
            }
            else
            {
                string str = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                result(false);
                resultString(str);
            }
        }
        else
        {
            result(false);
            resultString("Error");
        }
    }
}
