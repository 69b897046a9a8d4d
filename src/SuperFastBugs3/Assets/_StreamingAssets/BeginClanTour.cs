    /*
     * Asks the clan server to start a clan tournament match for the current user. On an OK status
     * it stores the returned key in GAMESTATE.keyGamePlay, which PushClanTourResult later sends
     * with the match result.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class BeginClanTour : ClanRequestBehaviour<BeginMatchClanTourRequest ,BeginMatchClanTourResponse> {

    public void Request ()
    {
        BeginMatchClanTourRequest mRequest = new BeginMatchClanTourRequest();
        mRequest.userId = GAMESTATE.user_id;
        this.PostRequest(mRequest);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
    }

    public override void Process(BeginMatchClanTourResponse data)
    {
        // A null or non-OK reply leaves whatever key was stored before in place.
        if (data != null && data.status == (int)ClanStt.CLAN_STT_OK)
        {
            Debug.Log ("================= Begin Key"+data.key);
            GAMESTATE.keyGamePlay = data.key;
        }
    }
}
