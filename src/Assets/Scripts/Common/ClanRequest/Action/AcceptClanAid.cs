/*
 * Accepts another member's aid request by posting the aid id with the current user's id and name.
 * The reply goes to one of two callbacks that Request stores. A success status passes the
 * response's point value to the int callback. Any other status, a null reply or a transport error
 * goes to the string callback. A second Request before the reply replaces both stored callbacks.
 */
using System;
using ABIPlugins;
using Clan;

public class AcceptClanAid : ClanRequestBehaviour<AcceptClanAidRequest, AcceptClanAidResponse>
{
    private Action<int> result;
    private Action<string> resultString;
    public void Request(string aidId,Action<int> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        AcceptClanAidRequest request = new AcceptClanAidRequest();
        request.userId = GAMESTATE.user_id;
        request.aidId = aidId;
        request.name = GAMESTATE.name;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        resultString(error);
        base.OnError(error);
    }

    public override void Process(AcceptClanAidResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.Okee)
            {
                result(data.point);
            }
            else
            {
                string str = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                resultString(str);
            }
        }
        else
        {
            resultString("Error");
        }
    }
}
