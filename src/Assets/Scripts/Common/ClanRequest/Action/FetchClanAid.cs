/*
 * Loads the clan's open aid requests for the clan id stored in PlayerPrefs and hands the record
 * list to a callback saved by Request. Transport errors, non-success statuses and null replies go
 * to the string callback, so the list callback runs only on success.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using Clan;
using UnityEngine;

public class FetchClanAid : ClanRequestBehaviour<FetchClanAidRequest,FetchClanAidResponse>
{
    private Action<List<ClanAid>> result;
    private Action<string> resultString;
    public void Request(Action<List<ClanAid>> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        FetchClanAidRequest request = new FetchClanAidRequest();
        request.clanId = PlayerPrefs.GetInt("IdClan", 0);
        // Only the first page is fetched: up to 50 records from offset 0.
        request.limit = 50;
        request.skip = 0;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        resultString(error);
        base.OnError(error);
    }

    public override void Process(FetchClanAidResponse data)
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
