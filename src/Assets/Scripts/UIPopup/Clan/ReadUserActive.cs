/*
 * Reads the active boss participants of the user's clan. It passes the records to one callback and
 * signals failure through a second callback that always gets false. No error text reaches the
 * caller.
 */
using System;
using System.Collections.Generic;
using Clan;
using UnityEngine;

public class ReadUserActive : ClanRequestBehaviour<ReadClanBossUserActiveRequest, ReadClanBossUserActiveResponse>
{
    private Action<List<TopClanBossRecord>> result;
    private Action<bool> resultFalse;

    public void Request(Action<List<TopClanBossRecord>> result, Action<bool> resultFalse)
    {
        this.result = result;
        this.resultFalse = resultFalse;

        ReadClanBossUserActiveRequest request = new ReadClanBossUserActiveRequest();
        request.clanId = GAMESTATE.clanInfo.clanId;

        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        resultFalse.Invoke(false);
        base.OnError(error);
    }

    public override void Process(ReadClanBossUserActiveResponse data)
    {
        // A response with null records counts as a failure even if its status is 0.
        if (data != null && data.records != null)
        {
            if (data.status == 0)
            {
                // Logs the record count before handing the same list to the caller.
                Debug.Log("============= Active User" + data.records.Count);
                result.Invoke(data.records);
            }
            else
            {
                resultFalse.Invoke(false);
            }
        }
        else
        {
            resultFalse.Invoke(false);
        }
    }
}
