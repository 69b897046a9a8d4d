/*
 * Grants and tracks three renewable subscription tiers from store purchase data.
 * ReceiveSubscriptionProduct routes a product id to a per-tier handler. The handler records a 0/1
 * active flag in PlayerPrefs; for a live subscription it also stores the purchase and expiry
 * times, resets the tier's day counter and tries to pay today's reward. Each GetAward method pays
 * only when CheckConditionSub allows it, then stamps the collect time, so a tier pays at most once
 * per day. Timestamp keys are built from SubscriptionState member names, which ties stored data to
 * those names.
 */
using ABIPlugins;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
/// <summary>
/// Member names are used through ToString as parts of stored keys, for example
/// TimeGetGoldenSubscription, so renaming a member orphans saved timestamps.
/// </summary>
public enum SubscriptionState
{
    Nothing,
    GoldenSubscription,
    CrystalSubcription,
    LegendarySubscription,

}
public class HandleSubscriptions : Singleton<HandleSubscriptions>
{
    private const string SubGold = "sub_gold_renewable";
    private const string SubCrystal = "sub_crystal_renewable";
    private const string SubLengendary = "sub_legendary_renewable";
    public void ReceiveSubscriptionProduct(SubscriptionInfo info, string productID, bool buyItem)
    {
        // Product ids that match none of the three constants are ignored.
        switch (productID)
        {
            case SubGold:
                HandleGoldSub(info, buyItem);
                break;

            case SubCrystal:
                HandleCrystalSub(info, buyItem);
                break;
            case SubLengendary:
                HandleLengendarySub(info, buyItem);
                break;

            default:
                break;
        }
    }
    #region Gold
    /// <summary>
    /// Handle Event In-App Gold 
    /// </summary>
    void HandleGoldSub(SubscriptionInfo info, bool buyItem)
    {
        // Only a definite Result.True counts as expired. False and Unsupported both fall through,
        // and the subscription is treated as live.
        if (info.isExpired() == Result.True)
        {
            PlayerPrefs.SetInt("Golden_Subscription", 0);
            return;
        }
        System.DateTime purchaseDate = info.getPurchaseDate();
        // The purchase date is stored under TimeGetGoldenSubscription and the expiry under
        // GoldenSubscription; CheckConditionSub reads both back to bound the reward window.
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp("TimeGet" + SubscriptionState.GoldenSubscription, purchaseDate);
        System.DateTime expiredDate = info.getExpireDate();
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp(SubscriptionState.GoldenSubscription.ToString(), expiredDate);
        DecodeData.Set("NewGoldSub", 1);
        PlayerPrefs.SetInt("TotalDayInGoldSubscription", 0);
        Debug.Log(" Golden_Subscription" + PlayerPrefs.GetInt("Golden_Subscription", 0));
        PlayerPrefs.SetInt("Golden_Subscription", 1);
        // The day counter was just reset to 0, so a payout here leaves it at 1. If today's reward
        // was already collected, nothing is paid even though the flag is now 1.
        GetAwardSubGold();
    }
    public void GetAwardSubGold()
    {
        // Returns before any UI, timestamp or currency change, so a refused claim changes nothing
        // here, although CheckConditionSub itself may clear the tier flag.
        if (!CheckConditionSub(SubscriptionState.GoldenSubscription))
        {
            return;
        }

        Singleton<UIRewardSub>.Instance.Show(1);
        // Stamping the collect time with TimeGoogle's current time is what blocks a second payout
        // on the same day.
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp("TimeCollectAward" + SubscriptionState.GoldenSubscription.ToString(), Singleton<TimeFromToGoogle>.Instance.TimeGoogle());
        PlayerPrefs.SetInt("TotalDayInGoldSubscription", PlayerPrefs.GetInt("TotalDayInGoldSubscription", 0) + 1);
        // The gold tier pays 15000 gold plus two each of power and super items.
        Singleton<GoldInapp>.Instance.UpdateGold(15000, CollectGold.Subscription);
        ItemManager.numPower += 2;
        Singleton<ItemManager>.Instance.UpdateNumPower(false);
        ItemManager.numSuper += 2;
        Singleton<ItemManager>.Instance.UpdateNumSuper(false);
    }
    #endregion
    #region Crystal
    /// <summary>
    /// Handle Event In APP Crystal
    /// </summary>
    void HandleCrystalSub(SubscriptionInfo info, bool buyItem)
    {
        if (info.isExpired() == Result.True)
        {
            PlayerPrefs.SetInt("Crystal_Subcription", 0);
            return;
        }
        System.DateTime purchaseDate = info.getPurchaseDate();
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp("TimeGet" + SubscriptionState.CrystalSubcription, purchaseDate);

        System.DateTime expiredDate = info.getExpireDate();
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp(SubscriptionState.CrystalSubcription.ToString(), expiredDate);
        DecodeData.Set("NewCrystalSub", 1);
        Debug.Log(" Crystal_Subcription" + PlayerPrefs.GetInt("Crystal_Subcription", 0));
        PlayerPrefs.SetInt("TotalDayInCrystalSubscription", 0);
        GetAwardSubCrytal();
        PlayerPrefs.SetInt("Crystal_Subcription", 1);
    }
    /// <summary>
    /// get prize
    /// </summary>
    public void GetAwardSubCrytal()
    {
        if (!CheckConditionSub(SubscriptionState.CrystalSubcription))
        {
            return;
        }

        Singleton<UIRewardSub>.Instance.Show(2);
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp("TimeCollectAward" + SubscriptionState.CrystalSubcription.ToString(), Singleton<TimeFromToGoogle>.Instance.TimeGoogle());
        PlayerPrefs.SetInt("TotalDayInCrystalSubscription", PlayerPrefs.GetInt("TotalDayInCrystalSubscription", 0) + 1);
        // The crystal tier pays 20 crystals plus two each of boom and shield items.
        Singleton<GoldInapp>.Instance.UpdateCrystal(20, CollectCrystal.Subscription);
        ItemManager.numBoom += 2;
        Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        ItemManager.numShield += 2;
        Singleton<ItemManager>.Instance.UpdateNumShield(false);
    }
    #endregion
    #region Lengendary
    /// <summary>
    /// Handle Event In APP Lengendary
    /// </summary>
    void HandleLengendarySub(SubscriptionInfo info, bool buyItem)
    {
        if (info.isExpired() == Result.True)
        {
            PlayerPrefs.SetInt("Legendary_Subscription", 0);
            return;
        }
        System.DateTime purchaseDate = info.getPurchaseDate();
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp("TimeGet" + SubscriptionState.LegendarySubscription, purchaseDate);

        System.DateTime expiredDate = info.getExpireDate();
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp(SubscriptionState.LegendarySubscription.ToString(), expiredDate);
        DecodeData.Set("NewLegendarySub", 1);
        Debug.Log(" Legendary_Subscription" + PlayerPrefs.GetInt("Legendary_Subscription", 0));
        PlayerPrefs.SetInt("TotalDayInLegendarySubscription", 0);
        PlayerPrefs.SetInt("Legendary_Subscription", 1);
        GetAwardSublegendary();
    }
    public void GetAwardSublegendary()
    {
        if (!CheckConditionSub(SubscriptionState.LegendarySubscription))
        {
            return;
        }

        Singleton<UIRewardSub>.Instance.Show(3);
        Singleton<TimeFromToGoogle>.Instance.WriteTimeStamp("TimeCollectAward" + SubscriptionState.LegendarySubscription.ToString(), Singleton<TimeFromToGoogle>.Instance.TimeGoogle());
        PlayerPrefs.SetInt("TotalDayInLegendarySubscription", PlayerPrefs.GetInt("TotalDayInLegendarySubscription", 0) + 1);
        // The legendary tier pays three epic and three normal chests plus two lives, and no
        // currency.
        Singleton<ItemManager>.Instance.AddEpicChest(3);
        Singleton<ItemManager>.Instance.AddNormalChest(3);
        ItemManager.numLife += 2;
        Singleton<ItemManager>.Instance.UpdateNumLife(false);
    }

    #endregion
    /// <summary>
    /// check time user
    /// </summary>
    public bool CheckConditionSub(SubscriptionState _sunscription)
    {
        // Reads this tier's expiry, purchase and last-collect stamps, which the handler and
        // GetAward methods wrote.
        System.DateTime timeClose = Singleton<TimeFromToGoogle>.Instance.ReadTimeStamp(_sunscription.ToString(), Singleton<TimeFromToGoogle>.Instance.TimeGoogle());
        System.DateTime timeGet = Singleton<TimeFromToGoogle>.Instance.ReadTimeStamp("TimeGet" + _sunscription.ToString(), Singleton<TimeFromToGoogle>.Instance.TimeGoogle());
        System.DateTime timeCollect = Singleton<TimeFromToGoogle>.Instance.ReadTimeStamp("TimeCollectAward" + _sunscription.ToString(), new System.DateTime(2018, 6, 6, 15, 0, 0));
        Debug.Log("TimeClose" + timeClose + " TimeGet" + timeGet + "TimeCollect" + timeCollect + "TimeNow" + Singleton<TimeFromToGoogle>.Instance.TimeGoogle());


        // Refuses when the last collection falls on today's date or lies in the future. This
        // limits payouts to one per calendar day and also blocks a clock that has been set back
        // behind the stored stamp.
        if (timeCollect.Date == Singleton<TimeFromToGoogle>.Instance.TimeGoogle().Date || (timeCollect - Singleton<TimeFromToGoogle>.Instance.TimeGoogle()).TotalSeconds > 0)
        {

            return false;
        }

        /// Time bắt đầu nhỏ hơn thời gian hiện tại
        if ((Singleton<TimeFromToGoogle>.Instance.TimeGoogle() - timeGet).TotalSeconds >= -300)
        {
            /// chưa hết hạn
            if ((timeClose - Singleton<TimeFromToGoogle>.Instance.TimeGoogle()).TotalSeconds > -300)
            {
                // Pays when now is no earlier than five minutes before the purchase and the expiry
                // is no more than five minutes past. Example: an expiry 4 minutes ago gives -240 >
                // -300, so true; 6 minutes ago gives -360, so the code falls through and the tier
                // is marked inactive.
                return true;
            }

        }

        // Outside the window the tier's active flag is cleared; Nothing has no flag and just
        // returns false.
        if (_sunscription == SubscriptionState.GoldenSubscription)
        {
            Debug.Log("Out Of date Gold================");
            PlayerPrefs.SetInt("Golden_Subscription", 0);
        }
        else if (_sunscription == SubscriptionState.CrystalSubcription)
        {
            Debug.Log("Out Of date Crystal================");
            PlayerPrefs.SetInt("Crystal_Subcription", 0);
        }
        else if (_sunscription == SubscriptionState.LegendarySubscription)
        {
            Debug.Log("Out Of date Legendary================");
            PlayerPrefs.SetInt("Legendary_Subscription", 0);
        }

        return false;
    }
}
