    /*
     * Fetches the clan tournament leaderboards and own records for the current user and clan. An
     * OK response goes to the result callback. Error text, the text for a non-OK status, or
     * "Error" for a null reply goes to the string callback. Both callbacks are stored per call, so
     * an overlapping Request replaces the earlier caller's callbacks.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using System;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class ReadTopClanTour : ClanRequestBehaviour<ReadTopClanTourRequest , ReadTopClanTourResponse> {

    System.Action<string> stringError;
    System.Action<ReadTopClanTourResponse> result;

    public void Request(System.Action<string> stringError, System.Action<ReadTopClanTourResponse> result)
    {
        this.stringError = stringError;
        this.result = result;
        ReadTopClanTourRequest mRequest = new ReadTopClanTourRequest();
        mRequest.userId = GAMESTATE.user_id;
        mRequest.clanId = GAMESTATE.clanInfo.clanId;
        this.PostRequest(mRequest);  
    }

    public override void OnError(string error)
    {
        this.stringError(error);
    }

    public override void Process(ReadTopClanTourResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.CLAN_STT_OK)
            {
                result(data);
            }
            else {
                // Non-OK statuses are converted to text through DungRequestBehaviour before
                // stringError sees them.
                string errorMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                this.stringError(errorMessage);
            }
        }
        else
        {
            this.stringError("Error");
        }
    }
}
