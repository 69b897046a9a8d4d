/*
 * Fetches the boss ranking of the user's current clan and hands the record list to a TopClanBoss
 * delegate. There is no bool callback. Failure of any kind is reported only through the message
 * callback, using the ClanStt text or "Error".
 */
using System;
using System.Collections.Generic;
using Clan;

public class ReadTopClanBoss : ClanRequestBehaviour<ReadTopClanBossRequest, ReadTopClanBossResponse>
{
    private Action<string> resultString;
    /// <summary>
    /// Public and typed by the delegate below; it is replaced by every Request call.
    /// </summary>
    public TopClanBoss records;

    public delegate void TopClanBoss(List<TopClanBossRecord> records);

    public void Request(TopClanBoss records, Action<string> resultString)
    {
        this.records = records;
        this.resultString = resultString;
        ReadTopClanBossRequest request = new ReadTopClanBossRequest();
        request.userId = GAMESTATE.user_id;
        request.clanId = GAMESTATE.clanInfo.clanId;
        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        resultString.Invoke(error);
        base.OnError(error);
    }

    public override void Process(ReadTopClanBossResponse data)
    {
        if (data != null)
        {
            if (data.status == 0)
            {
                // The list is passed as received; no sorting or null check happens here.
                records.Invoke(data.records);
            }
            else
            {
                string resultMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                resultString.Invoke(resultMessage);
            }
        }
        else
        {
            resultString.Invoke("Error");
        }
    }
}
