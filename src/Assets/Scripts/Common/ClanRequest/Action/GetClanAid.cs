/*
 * Reads a single aid record by id and passes it to the callback stored by Request. A reply without
 * a record counts as approved: the callback gets a new ClanAid with approved set to true. A
 * non-success status that comes with a record, a null reply or a transport error does not call the
 * callback.
 */
using System;
using ABIPlugins;
using Clan;

public class GetClanAid : ClanRequestBehaviour<GetClanAidRequest,GetClanAidResponse>
{
    private Action<ClanAid> result;
    public void Request(string idAid,Action<ClanAid> result)
    {
        this.result = result;
        GetClanAidRequest request = new GetClanAidRequest();
        request.aidId = idAid;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
    }

    public override void Process(GetClanAidResponse data)
    {
        if(data != null)
        {
            if (data.data != null)
            {
                if (data.status == (int)ClanStt.Okee)
                {
                    result(data.data);
                }
                else
                {
                    string mess = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                }
            }
            else
            {
                ClanAid temp = new ClanAid();
                temp.approved = true;
                result(temp);
            }
        }
    }
}
