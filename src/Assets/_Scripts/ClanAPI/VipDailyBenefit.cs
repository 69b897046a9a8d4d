/*
 * Sends a user's id and VIP level to the clan server and only logs the reply's status name; errors
 * do nothing and no caller is notified.
 */
using Clan;
using UnityEngine;

public class VipDailyBenefit : ClanRequestBehaviour<VipDailyBenefitRequest, VipDailyBenefitResponse>
{
    public void Request(string userId, int vipLevel)
    {
        VipDailyBenefitRequest data = new VipDailyBenefitRequest();
        data.userId = userId;
        data.vip = vipLevel;
        PostRequest(data, 5);
    }

    public override void OnError(string error)
    {
    }

    public override void Process(VipDailyBenefitResponse data)
    {
        Debug.Log("VipDailyBenefit " + ((ClanStt)data.status).ToString());
    }
}
