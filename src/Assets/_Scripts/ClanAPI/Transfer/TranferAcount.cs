/*
 * Posts a request to move clan data from one account id to another, with the new name, and only
 * logs the reply's status name; no caller is notified and errors do nothing.
 */
using Clan;
using UnityEngine;

public class TranferAcount : ClanRequestBehaviour<TransferClanAccountRequest, TransferClanAccountResponse>
{ 
    public void Request(string notFacebookID, string facebookId, string facebookName)
    {
        TransferClanAccountRequest data = new TransferClanAccountRequest();
        data.fromId = notFacebookID;
        data.toId = facebookId;
        data.toName = facebookName;
        PostRequest(data,5);
    }
    public override void OnError(string error)
    {
        
    }

    public override void Process(TransferClanAccountResponse data)
    {
        Debug.Log("transfer Account " + ((ClanStt) data.status).ToString());
    }
}
