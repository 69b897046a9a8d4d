    /*
     * Requests up to three clan tour history records from offset 0 for the user's clan. Only an OK
     * response reaches the stored result callback. Transport errors, non-OK statuses and null
     * replies produce no callback.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using System;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class ReadClanTourHistory : ClanRequestBehaviour<ReadClanTourHistoryRequest , ReadClanTourHistoryResponse> {

    System.Action<string> stringError;
    System.Action<ReadClanTourHistoryResponse> result;

    public void Request(System.Action<ReadClanTourHistoryResponse> result)
    {
        this.result = result;
        ReadClanTourHistoryRequest mRequest = new ReadClanTourHistoryRequest();
        mRequest.userId = GAMESTATE.user_id;
        mRequest.clanId = GAMESTATE.clanInfo.clanId;
        // These paging values fill the skip and limit fields of ReadClanTourHistoryRequest.
        mRequest.limit = 3;
        mRequest.skip = 0;
        this.PostRequest(mRequest);  
    }

    public override void OnError(string error)
    {
        
    }

    public override void Process(ReadClanTourHistoryResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.CLAN_STT_OK)
            {
                // The whole response is handed over; ClanTourManager.CallBack sums its userRecs.
                result(data);
            }
            else {
                string errorMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
            }
        }
        else
        {
            
        }
    }

}
