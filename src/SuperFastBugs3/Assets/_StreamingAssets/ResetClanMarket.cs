    /*
     * Asks the server to reroll the clan market for the current user. On an OK status it passes
     * rerollRemain to the int callback. Error text, the text for a non-OK status, or "Error" for a
     * null reply goes to the string callback. SpecialPackClanMarketManager uses the int as its new
     * remaining reset count.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using System;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class ResetClanMarket : ClanRequestBehaviour<RerollClanMarketRequest , RerollClanMarketResponse> {
    System.Action<int> result;
    System.Action<string> resultString;

    /// <summary>
    /// Callbacks are stored per call, so an overlapping Request replaces the earlier caller's
    /// callbacks.
    /// </summary>
    public void Request(System.Action<int> result, System.Action<string> resultString) {
        this.result = result;
        this.resultString = resultString;
        RerollClanMarketRequest mRequest = new RerollClanMarketRequest();
        mRequest.userId = GAMESTATE.user_id;
        this.PostRequest(mRequest);
    }

    public override void OnError(string error) {
        this.resultString(error);
    }

    public override void Process(RerollClanMarketResponse data) {
        if (data != null) {
            if (data.status == (int)ClanStt.CLAN_STT_OK) {
                this.result(data.rerollRemain);
            } else {
                string errorMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                this.resultString(errorMessage);
            }
        } else {
            this.resultString("Error");
        }
    }
}
