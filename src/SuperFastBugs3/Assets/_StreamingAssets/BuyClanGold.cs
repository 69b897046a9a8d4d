    /*
     * Buys an amount of gold from the clan market and reports back through two callbacks. On an OK
     * status the int callback gets the server's successAmount. The string callback gets the error
     * text, the text for a non-OK status, or "Error" when the reply is null. Both callbacks are
     * stored per call, so a second Request before the reply replaces the first caller's callbacks.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using System;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class BuyClanGold : ClanRequestBehaviour<BuyGoldClanMarketRequest , BuyGoldClanMarketResponse> {
    System.Action<int> result;
    System.Action<string> resultString;

    public void Request(int amount, System.Action<int> result, System.Action<string> resultString) {
        this.result = result;
        this.resultString = resultString;
        BuyGoldClanMarketRequest mRequest = new BuyGoldClanMarketRequest();
        mRequest.userId = GAMESTATE.user_id;
        mRequest.amount = amount;
        this.PostRequest(mRequest);
    }

    public override void OnError(string error) {
        this.resultString(error);
    }

    public override void Process(BuyGoldClanMarketResponse data) {
        if (data != null) {
            if (data.status == (int)ClanStt.CLAN_STT_OK) {
                this.result(data.successAmount);
            } else {
                // Non-OK statuses become readable text through DungRequestBehaviour before they
                // reach the caller.
                string errorMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                this.resultString(errorMessage);
            }
        } else {
            this.resultString("Error");
        }
    }
}
