/*
 * Submits the player's event score. It skips the send when no user id is stored; otherwise it
 * sends a UserEndless with id, name, score, wave and country code under the current event name,
 * then logs the reply status.
 */
using UnityEngine;

public class PushEvent : RequestBehaviour<PushEventScoreRequest, PushEventScoreResponse>
{
    public void Requestt(int coin, int level)
    {
        if (string.IsNullOrEmpty(GAMESTATE.user_id))
        {
            return;
        }
        UserEndless user = new UserEndless();
        user.id = GAMESTATE.user_id;
        user.name = GAMESTATE.name;
        user.score = coin;
        user.hightWave = level;
        user.idCountry = TSingleton<FlagManager>.Instance.GetMyContryCode();
        PushEventScoreRequest request = new PushEventScoreRequest();
        request.eventName = GAMESTATE.nameEvent;
        request.user = user;
        PostRequest(request, 5, 2);
    }

    public override void Process(PushEventScoreResponse data)
    {
        Debug.Log("PushEvent " + (data != null ? data.status.ToString() : "no response"));
    }
}
