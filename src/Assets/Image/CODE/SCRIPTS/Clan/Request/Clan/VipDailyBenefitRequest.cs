/*
 * Declares a VIP_DAILY_BENEFIT request carrying a user id and an integer vip value, and a response
 * that adds no members to its base.
 */
using UnityEngine;

namespace Clan
{
    public class VipDailyBenefitRequest : ClanBaseRequest
    {
        public VipDailyBenefitRequest()
            : base(ClanRequestType.VIP_DAILY_BENEFIT)
        {
        }
        public string userId { get; set; }
        public int vip { get; set; }
    }

    public class VipDailyBenefitResponse : ClanBaseResponse
    {
        public VipDailyBenefitResponse()
        {
        }
    }
}
