/*
 * Fetches the current user's aid cooldowns and reports both through the ClanAidInfo delegate
 * passed to Request, converted from milliseconds to whole seconds. Failures and null replies go to
 * the string callback.
 */
using System;
using Clan;
using UnityEngine;

public class GetClanAidInfo : ClanRequestBehaviour<ReadClanAidInfoRequest, ReadClanAidInfoResponse>
{
    public ClanAidInfo result;
    private Action<string> resultString;

    public void Request(ClanAidInfo result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        ReadClanAidInfoRequest request = new ReadClanAidInfoRequest();
        request.userId = GAMESTATE.user_id;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        resultString(error);
        base.OnError(error);
    }

    public override void Process(ReadClanAidInfoResponse data)
    {
        if (data != null)
        {
            Debug.Log(data.status);
            if (data.status == (int)ClanStt.Okee)
            {
                Debug.Log("Ask:" + (data.delayAskMs / 1000).ToString() + " + Send:" + (data.delayAcceptMs / 1000).ToString());
                // Both values use integer division, so 59999 ms gives 59 s and a cooldown under
                // 1000 ms reports 0.
                result(data.delayAskMs / 1000,data.delayAcceptMs/1000);
            }
            else
            {
                string str = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                resultString(str);
            }
        }
        else
        {
            resultString("Error");
        }
    }

    /// <summary>
    /// Receives the ask delay and the accept delay, both in seconds.
    /// </summary>
    public delegate void ClanAidInfo(long delayAskTime, long delayAcceptTime);
}
