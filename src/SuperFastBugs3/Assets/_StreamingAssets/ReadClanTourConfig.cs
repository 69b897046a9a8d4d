    /*
     * Fetches the clan tournament config. On an OK status it stores the whole response as
     * GAMESTATE.clanTourConfig, which ClanTourManager reads for ontime, the countdown timestamps
     * and goldCost.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class ReadClanTourConfig : ClanRequestBehaviour<ReadClanTourConfigRequest,ReadClanTourConfigResponse>
{
    public void Request()
    {
        ReadClanTourConfigRequest mRequest = new ReadClanTourConfigRequest();   
        this.PostRequest(mRequest);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
    }

    public override void Process(ReadClanTourConfigResponse data)
    {
        // A null or failed reply keeps the previous config.
        if (data != null&& data.status == (int)ClanStt.CLAN_STT_OK) {
            GAMESTATE.clanTourConfig = data;
        } 
    }
}
