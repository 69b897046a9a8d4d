/*
 * Loads the clan boss configuration for the user and copies the boss, the remaining free turns and
 * the user's recorded score into GAMESTATE. After that, the success callback runs. Failures
 * produce result(false) followed by a message, or only a message on a failed call.
 */
using System;
using Clan;
using UnityEngine;

public class ReadConfigBoss : ClanRequestBehaviour<ReadClanBossConfigRequest, ReadClanBossConfigResponse>
{
    private Action<bool> result;
    private Action<string> resultString;

    public void Request(Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;

        ReadClanBossConfigRequest request = new ReadClanBossConfigRequest();
        request.userId = GAMESTATE.user_id;

        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        resultString.Invoke(error);
        base.OnError(error);
    }

    public override void Process(ReadClanBossConfigResponse data)
    {
        if (data != null)
        {
            if (data.status == 0)
            {
                // All three globals are set before result(true), so the callback can read fresh
                // values; on status 0 data.record must be non-null.
                GAMESTATE.clanBoss = data.boss;
                GAMESTATE.freeTurn = data.remainFree;
                GAMESTATE.mScore = data.record.score;
                result.Invoke(true);

            }
            else
            {
                string resultMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                result.Invoke(false);
                resultString.Invoke(resultMessage);
            }
        }
        else
        {
            result.Invoke(false);
            resultString.Invoke("Error");
        }
    }
}
