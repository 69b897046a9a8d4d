/*
 * Asks the clan server for a clan's reward history and reports the outcome through a success flag
 * and, on failure, an error text. Request stores both callbacks on the instance before posting, so
 * Process or OnError uses whatever the latest Request stored.
 */
using System;
using System.Collections.Generic;
using Clan;
using UnityEngine;

public class ReadHistoryTopClan: ClanRequestBehaviour<ReadHistoryTopClanRequest, ReadHistoryTopClanResponse>
{
    private Action <bool> result;
    private Action<string> resultString;

    public void Request(int clanID, Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        ReadHistoryTopClanRequest data = new ReadHistoryTopClanRequest();
        data.clanId = clanID;
        data.size = 20;
        PostRequest(data,5);
    }

    public override void OnError(string error)
    {
        // Base error handling runs first, then the caller hears false followed by the error text.
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(ReadHistoryTopClanResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.SUCCESS)
            {
                List<ClanRewardHistory> records = data.records;
                result(true);
            }
            else
            { 
                result(false);
                try
                {
                    // Converts the status code to its ClanStt member name; a code with no named
                    // member gives its digits instead.
                    string err = ((ClanStt)data.status).ToString();
                    resultString(err);
                }
                catch (Exception e)
                {
                    resultString(e.Message);
                }
            }
        }
        else
        {
            // A null reply reports false only; the message callback is not invoked on this path.
            result(false);
        }
    }
}
