/*
 * Posts a request for clan aid of a given type for the current user, with the clan id read from
 * PlayerPrefs. The outcome goes through callbacks saved by Request. On success the caller gets the
 * created aid record and the ask cooldown; failures get a message string.
 */
using System;
using ABIPlugins;
using Clan;
using UnityEngine;

public class AskClanAid : ClanRequestBehaviour<AskClanAidRequest, AskClanAidResponse>
{
    public DelegateAskClanAid result;
    private Action<string> resultString;
    public void Request(ClanAidType typeAid, DelegateAskClanAid result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        AskClanAidRequest request = new AskClanAidRequest();
        request.userId = GAMESTATE.user_id;
        request.name = GAMESTATE.name;
        request.aidType = typeAid;
        // A missing "IdClan" key gives clan id 0.
        request.clanId = PlayerPrefs.GetInt("IdClan", 0);
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        resultString(error);
        base.OnError(error);
    }

    public override void Process(AskClanAidResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.Okee)
            {
                Debug.Log(data.data);
                // Integer division turns milliseconds into whole seconds and drops the remainder:
                // 90500 ms becomes 90.
                result(data.data, data.delayAskMs / 1000);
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

    public delegate void DelegateAskClanAid(ClanAid joinClanReqs,long delaySent);
}
