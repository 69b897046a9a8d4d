/*
 * Sends a Google Play purchase for server validation, together with the player's id, name, and the
 * level and VIP values read from saved data. It only logs the outcome: an error goes to the error
 * log, and a reply is logged as its status or as "no response". Nothing else here reacts to the
 * result.
 */
using UnityEngine;

public class ValidateIAPGoogle : RequestBehaviour<ValidateIAPGoogleRequest, ValidateIAPGoogleResponse>
{
    public void Request(string productId, string packageName, string purchaseToken)
    {
        ValidateIAPGoogleRequest request = new ValidateIAPGoogleRequest();
        request.userId = GAMESTATE.user_id;
        request.name = GAMESTATE.name;
        request.level = DecodeData.Get(GAMESTATE.LEVEL, 0);
        request.vip = DecodeData.Get(GAMESTATE.VIP, 0);
        request.packageName = packageName;
        request.productId = productId;
        request.purchaseToken = purchaseToken;

        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        Debug.LogError("ValidateIAPGoogle error: " + error);
    }

    public override void Process(ValidateIAPGoogleResponse data)
    {
        Debug.Log("ValidateIAPGoogle " + (data != null ? data.status.ToString() : "no response"));
    }
}
