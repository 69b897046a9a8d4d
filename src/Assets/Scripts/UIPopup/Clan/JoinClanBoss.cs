/*
 * Registers the current user, by id and name, for the boss of the clan held in GAMESTATE.clanInfo.
 * It takes no callbacks, and Process defers entirely to the base class.
 */
using Clan;

public class JoinClanBoss : ClanRequestBehaviour<JoinClanBossRequest, JoinClanBossResponse>
{
    public void Request()
    {
        JoinClanBossRequest request = new JoinClanBossRequest();
        request.userId = GAMESTATE.user_id;
        request.name = GAMESTATE.name;
        request.clanId = GAMESTATE.clanInfo.clanId;

        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
    }

    public override void Process(JoinClanBossResponse data)
    {
        base.Process(data);
    }
}
