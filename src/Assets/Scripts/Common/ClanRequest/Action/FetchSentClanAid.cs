/*
 * Loads the aid requests sent by the current user, keyed by user id rather than clan id, and
 * passes the records to the list callback saved by Request. The string callback receives transport
 * errors, converted status messages, or "Error" for a null reply.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using Clan;
using UnityEngine;

public class FetchSentClanAid : ClanRequestBehaviour<FetchSentClanAidRequest,FetchSentClanAidResponse>
{
    private Action<List<ClanAid>> result;
    private Action<string> resultString;
    public void Request(Action<List<ClanAid>> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        FetchSentClanAidRequest request = new FetchSentClanAidRequest();
        request.userId = GAMESTATE.user_id;
        // A fixed first page of at most 20 records; this class does not request later records.
        request.skip = 0;
        request.limit = 20;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        resultString(error);
        base.OnError(error);
    }

    public override void Process(FetchSentClanAidResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.Okee)
            {
                result(data.records);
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
}
