/*
 * Claims a clan aid by id for the current user, and on an OK status passes the returned aid type
 * to the stored callback. Any other status shows its message in a confirm dialog, and a null reply
 * shows "Error". Transport errors are shown after base handling. In those cases the callback is
 * not called.
 */
using System;
using ABIPlugins;
using Clan;

public class ClaimClanAid : ClanRequestBehaviour<ClaimClanAidRequest, ClaimClanAidResponse>
{
    private Action<ClanAidType> result;

    public void Request(string aidId, Action<ClanAidType> result)
    {
        this.result = result;
        ClaimClanAidRequest request = new ClaimClanAidRequest();
        request.userId = GAMESTATE.user_id;
        request.aidId = aidId;
        PostRequest(request);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        SingletonPopup<DialogConfirm>.Instance.Show(error);
    }

    public override void Process(ClaimClanAidResponse data)
    {
        if (data != null && data.status == (int)ClanStt.OK)
        {
            result(data.aidType);
        }
        else
        {
            string str = data != null ? DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status) : "Error";
            SingletonPopup<DialogConfirm>.Instance.Show(str);
        }
    }
}
