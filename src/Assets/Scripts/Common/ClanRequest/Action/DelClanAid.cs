/*
 * Deletes one of the current user's aid requests by id and reports through the two callbacks kept
 * from Request. Success calls only the bool callback, with true. A failing status or a null reply
 * calls it with false and then passes a message to the string callback, in that order. A transport
 * error calls only the string callback.
 */
using System;
using ABIPlugins;
using Clan;

public class DelClanAid : ClanRequestBehaviour<DeleteClanAidRequest, DeleteClanAidResponse>
{
    private Action<bool> result;
    private Action<string> resultString;
    public void Request(string aidId, Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        DeleteClanAidRequest request = new DeleteClanAidRequest();
        request.userId = GAMESTATE.user_id;
        request.aidId = aidId;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        resultString(error);
        base.OnError(error);
    }

    public override void Process(DeleteClanAidResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.Okee)
            {
                result(true);
                return;
            }
            else
            {
                string str = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                result(false);
                resultString(str);
            }
        }
        else
        {
            result(false);
            resultString("Error");
        }
    }
}
