/*
 * Sends a new boss hour for the user's clan and reports the result through two stored callbacks.
 * On success the boss returned by the server replaces GAMESTATE.clanBoss, which DameClanBosss
 * reads its boss id from.
 */
using System;
using Clan;
using UnityEngine;


public class ModifyClanBoss : ClanRequestBehaviour<ModifyClanBossRequest, ModifyClanBossResponse>
{
    private Action<bool> result;
    private Action<string> resultString;

    public void Request(int hour, Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;

        ModifyClanBossRequest request = new ModifyClanBossRequest();
        request.userId = GAMESTATE.user_id;
        request.hour = hour;
        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        // Only the message callback runs on a failed call; the bool callback is not invoked here.
        resultString.Invoke(error);
        base.OnError(error);
    }

    public override void Process(ModifyClanBossResponse data)
    {
        if (data != null)
        {
            if (data.status == 0)
            {
                // The global boss is replaced before result(true), so code run from the callback
                // already sees the new boss.
                GAMESTATE.clanBoss = data.boss;

                result.Invoke(true);
            }
            else
            {
                // The status is logged as its ClanStt name before being converted to the text
                // passed to resultString.
                Debug.Log((ClanStt)data.status);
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
