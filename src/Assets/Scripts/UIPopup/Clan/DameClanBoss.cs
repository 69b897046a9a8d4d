/*
 * Posts the damage values dealt to the current clan boss and only logs the response status, with
 * no callback to the caller.
 */
using UnityEngine;
using Clan;

public class DameClanBosss : ClanRequestBehaviour<DamageClanBossRequest, DamageClanBossResponse>
{
    public void Request(long[] damage)
    {
        Debug.Log("PushDameBoss" + damage.Length);

        DamageClanBossRequest request = new DamageClanBossRequest();
        request.userId = GAMESTATE.user_id;
        request.name = GAMESTATE.name;
        // Comes from GAMESTATE.clanBoss, which ReadConfigBoss and ModifyClanBoss replace on
        // success.
        request.bossId = GAMESTATE.clanBoss.bossId;
        request.damage = damage;

        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
    }

    public override void Process(DamageClanBossResponse data)
    {
        Debug.Log(((ClanStt)data.status).ToString());
    }
}
