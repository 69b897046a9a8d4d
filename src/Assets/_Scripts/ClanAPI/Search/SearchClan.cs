/*
 * Searches clans by name and returns the matches with a success flag, or an error text on failure.
 * Request stores the callbacks and posts the search; Process or OnError uses them on reply.
 */
using Clan;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SearchClan : ClanRequestBehaviour<SearchClanRequest, SearchClanResponse>
{
    public delegate void DelegateResultClan(List<ClanInfo> clanInfo);
    private Action <bool> result;
    private Action<string> resultString;
    public DelegateResultClan resultClan;
    
    public void Request(string name, Action<bool> result, Action<string > resultString, DelegateResultClan resultClan)
    {
        this.result = result;
        this.resultString = resultString;
        this.resultClan = resultClan;
        SearchClanRequest data = new SearchClanRequest();
        data.clanName = name;
        // Every search starts at offset 0 with a limit of 10, so only the first page is asked for.
        data.skip = 0;
        data.limit = 10;
        PostRequest(data,5);
    }
    public override void OnError(string error)
    {
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(SearchClanResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.SUCCESS)
            {
                // Here the success flag fires before the list callback, so a listener on result
                // sees true before the clans arrive.
                result(true);
                Debug.Log("Conut list Req" + data.clans.Count);
                resultClan(data.clans);
                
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
