/*
 * Sends a world boss damage report for a user and asks for the top 20. On status 0, a returned
 * boss replaces GAMESTATE.bossWorld and its running state is recomputed through
 * ReadDataBossWorld.IsGoing before success is reported; other statuses and null responses are
 * logged and reported as false.
 */
using System;
using BraroTo.Message.Impl.WorldBoss;
using UnityEngine;

public class PushDameUser : RequestBehaviour<DamageWorldBossRequest, DamageWorldBossResponse>
{
    public const int TopSize = 20;

    private Action<bool> callback;

    public void RequestDataBoss(WorldBossUser user, Action<bool> callback)
    {
        this.callback = callback;
        DamageWorldBossRequest request = new DamageWorldBossRequest();
        request.user = user;
        request.size = TopSize;
        PostRequest(request, 5, 2);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        callback(false);
    }

    public override void Process(DamageWorldBossResponse data)
    {
        if (data != null && data.status == 0)
        {
            if (data.boss != null)
            {
                GAMESTATE.bossWorld = data.boss;
                // Without a boss in the reply, the stored boss and running flag are left
                // untouched.
                GAMESTATE.isBossWorldGoing = ReadDataBossWorld.IsGoing(data.boss);
            }
            callback(true);
        }
        else
        {
            Debug.Log("PushDameUser status " + (data != null ? data.status.ToString() : "no response"));
            callback(false);
        }
    }
}
