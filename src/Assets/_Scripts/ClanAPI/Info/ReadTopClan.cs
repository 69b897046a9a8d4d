/*
 * Requests the top clan list and returns it to the caller with a success flag, or an error text on
 * failure. The callbacks live in fields set by Request and read by Process or OnError when the
 * reply arrives.
 */
using System.Collections.Generic;
using Clan;
using System;
using UnityEngine;

public class ReadTopClan : ClanRequestBehaviour<ReadTopClanRequest, ReadTopClanResponse>
{
    public delegate void DelegateResultClan(List<ClanInfo> clanInfo); 
    private Action <bool> result;
    private Action<string> resultString;
    public DelegateResultClan resultClan;
    
    public void Request(Action<bool> result, Action<string > resultString, DelegateResultClan resultClan)
    {
        this.result = result;
        this.resultString = resultString;
        this.resultClan = resultClan;
        // The request is posted with no fields set here.
        ReadTopClanRequest data = new ReadTopClanRequest();
        PostRequest(data,5);
    }
    public override void OnError(string error)
    {
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(ReadTopClanResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.SUCCESS)
            {
                // Clans are delivered before result(true) fires.
                resultClan(data.clans);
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
            // A null reply reports false with the fixed text "Error".
            result(false);
            resultString("Error");
        }
    }
}
