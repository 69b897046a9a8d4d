    /*
     * Sends a clan tournament match outcome together with the user id and the key that
     * BeginClanTour stored when the match began. OnError and Process just defer to the base class.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class PushClanTourResult : ClanRequestBehaviour<PushClanTourResultRequest , PushClanTourResultResponse> {
    public void Request(bool isWin)
    {
        Debug.Log ("================= Push end tours"+isWin);
        PushClanTourResultRequest mRequest = new PushClanTourResultRequest();
        mRequest.win = isWin;
        mRequest.userId = GAMESTATE.user_id;
        mRequest.key = GAMESTATE.keyGamePlay;
        this.PostRequest(mRequest);  
    }

    public override void OnError(string error)
    {
        base.OnError(error);
    }

    public override void Process(PushClanTourResultResponse data)
    {
        base.Process(data);
    }
}
