/*
 * Fetches the world boss configuration and reports whether the boss is currently running. On
 * status 0, a returned boss replaces GAMESTATE.bossWorld, and IsGoing decides the running flag and
 * the callback value; a null boss in a successful reply reports false. Errors pass their message
 * to resultString; failed statuses pass "Error".
 */
using System;
using BraroTo.Message.Impl.WorldBoss;

public class ReadDataBossWorld : RequestBehaviour<ReadWorldBossConfigRequest, ReadWorldBossConfigResponse>
{
    private Action<bool> result;

    private Action<string> resultString;

    public void RequestDataBoss(Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        ReadWorldBossConfigRequest request = new ReadWorldBossConfigRequest();
        request.timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        PostRequest(request, 5, 2);
    }

    /// <summary>
    /// False for a null, dead or zero-HP boss. A time bound of 0 or less counts as open: with
    /// beginTime 0 and endTime 5000, the boss runs at any time before 5000 ms. beginTime is
    /// inclusive, endTime exclusive.
    /// </summary>
    public static bool IsGoing(WorldBossConfig boss)
    {
        if (boss == null || boss.dead || boss.currHp <= 0)
        {
            return false;
        }
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        return (boss.beginTime <= 0 || now >= boss.beginTime) && (boss.endTime <= 0 || now < boss.endTime);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(ReadWorldBossConfigResponse data)
    {
        if (data != null && data.status == 0)
        {
            if (data.boss != null)
            {
                GAMESTATE.bossWorld = data.boss;
            }
            GAMESTATE.isBossWorldGoing = IsGoing(data.boss);
            result(GAMESTATE.isBossWorldGoing);
        }
        else
        {
            result(false);
            resultString("Error");
        }
    }
}
