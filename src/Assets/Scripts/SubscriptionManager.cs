/*
 * Runs three timed subscription tiers, Golden, Crystal and Legendary, whose state lives in
 * PlayerPrefs. Buying a tier (GetSubscription) records an expiry and a last-claim timestamp,
 * grants a one-time bonus plus the first daily reward, and saves the remote-config plan index that
 * later selects entries from the reward arrays. InitSubscriptionManager grants each active tier at
 * most one daily reward per day, until it expires or passes 30 claims. A separate rotation picks
 * which unowned tier to recommend, advances once per new date, and stores the pick in the static
 * showSubscription. Timestamps are kept as DateTime.ToBinary strings.
 */
using UnityEngine;
using System;

public class SubscriptionManager : Singleton<SubscriptionManager>
{
    /// <summary>
    /// Every reward array is indexed by the plan index (0 to 2); plan 0, for example, gives 20000
    /// one-time gold and 3000 daily gold.
    /// </summary>
    public int[] oneTimeGold = { 20000, 20000, 20000 };
    public int[] dailyGold = { 3000, 8000, 10000 };
    public int[] dailyPower = { 1, 2, 2 };
    public int[] dailySuper = { 1, 2, 2 };

    public int[] oneTimeCrystal = { 30, 25, 25 };
    public int[] dailyCrystal = { 5, 12, 15 };
    public int[] dailyBomd = { 1, 2, 2 };
    public int[] dailyShield = { 1, 2, 2 };

    public int[] oneTimeNormal = { 10, 10, 10 };
    public int[] oneTimeEpic = { 10, 10, 10 };
    public int[] dailyNormal = { 1, 3, 4 };
    public int[] dailyEpic = { 1, 3, 4 };
    public int[] dailyHeart = { 1, 2, 2 };

    /// <summary>
    /// Static so other code can read the tier to recommend; Start, AffterCheck and GetSubscription
    /// refresh it.
    /// </summary>
    public static SubscriptionState showSubscription;

    /// <summary>
    /// Plan index used by the one-time award methods; it stays 0 until GetSubscription reads it
    /// from remote config.
    /// </summary>
    int subControler = 0;
    /// <summary>
    /// Subscription length in days for each plan index; plan 1, for example, runs 10 days.
    /// </summary>
    public int[] daySub = { 30, 10, 7 };
    public void Start()
    {
        // Computing the recommendation can also advance and persist the rotation, so a repeated
        // call may change the stored state.
        showSubscription = CheckHasSubscription();
        if (showSubscription != SubscriptionState.Nothing)
        {
            PlayerPrefs.SetInt("FirstShow" + showSubscription.ToString(), 1);
        }
    }
    /// <summary>
    /// Repeats the steps of Start, for callers that run later.
    /// </summary>
    public void AffterCheck()
    {
        showSubscription = CheckHasSubscription();
        if (showSubscription != SubscriptionState.Nothing)
        {
            PlayerPrefs.SetInt("FirstShow" + showSubscription.ToString(), 1);
        }
    }
    public void InitSubscriptionManager()
    {
        // Each tier passes the same gate: at most 30 claims counted, active flag set, and a claim
        // allowed today; a count above 30 clears the flag instead. For example, a count of 30
        // still passes, the award raises it to 31, and the next run turns the tier off.
        if (PlayerPrefs.GetInt("TotalDayInGoldSubscription", 0) <= 30)
        {
            if (PlayerPrefs.GetInt("Golden_Subscription") == 1)
            {
                // CheckSubscription may itself clear the flag once the expiry has passed.
                if (CheckSubscription(SubscriptionState.GoldenSubscription))
                {
                    GetDailyAwardByGoldenSubscription();
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("Golden_Subscription", 0);
        }
        if (PlayerPrefs.GetInt("TotalDayInCrystalSubscription", 0) <= 30)
        {
            if (PlayerPrefs.GetInt("Crystal_Subcription") == 1)
            {
                if (CheckSubscription(SubscriptionState.CrystalSubcription))
                {
                    GetDailyAwardByCrystalSubscription();
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("Crystal_Subcription", 0);
        }
        if (PlayerPrefs.GetInt("TotalDayInLegendarySubscription", 0) <= 30)
        {
            if (PlayerPrefs.GetInt("Legendary_Subscription") == 1)
            {
                if (CheckSubscription(SubscriptionState.LegendarySubscription))
                {
                    GetDailyAwardLegendarySubscription();
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("Legendary_Subscription", 0);
        }
    }

    public bool CheckSubscription(SubscriptionState _sunscription)
    {
        // Missing timestamps default to now, so a tier with no stored claim time fails the
        // same-day test below and returns false without clearing its flag.
        DateTime timecloseTime = ReadTimestamp(_sunscription.ToString(), Singleton<TimeFromToGoogle>.Instance.Now());
        DateTime timeGet = ReadTimestamp("TimeGet" + _sunscription.ToString(), Singleton<TimeFromToGoogle>.Instance.Now());
        // If the day-of-month matches that of the last claim, the method returns false, so a tier
        // pays at most once on such a day.
        if (timeGet.Day == Singleton<TimeFromToGoogle>.Instance.Now().Day)
        {
            return false;
        }
        if ((Singleton<TimeFromToGoogle>.Instance.Now() - timeGet).TotalMinutes > 0)
        {
            // A claim is allowed only while the stored expiry is still ahead of now; the claim
            // time then moves to now, so a second check on the same day fails.
            if ((timecloseTime - Singleton<TimeFromToGoogle>.Instance.Now()).TotalMinutes > 0)
            {
                WriteTimestamp("TimeGet" + _sunscription.ToString(), Singleton<TimeFromToGoogle>.Instance.Now());
                return true;
            }
        }
        // Reached when the claim time is not in the past or the expiry has passed; in either case
        // the tier's active flag is cleared.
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

    public void GetSubscription(SubscriptionState _sunscription)
    {
        // The plan index from remote config indexes daySub and every reward array, so a value
        // outside 0 to 2 throws IndexOutOfRangeException.
        subControler = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.subscription_controller);
        // For example, plan 1 sets the expiry to now plus 10 days.
        DateTime timecloseTime = Singleton<TimeFromToGoogle>.Instance.Now().AddDays(daySub[subControler]);
        DateTime timeNow = Singleton<TimeFromToGoogle>.Instance.Now();
        WriteTimestamp(_sunscription.ToString(), timecloseTime);
        Debug.Log("timeclose" + ReadTimestamp(_sunscription.ToString(), Singleton<TimeFromToGoogle>.Instance.Now()));
        // Recording the claim time as now makes CheckSubscription refuse a second daily award
        // today, because the first one is granted below.
        WriteTimestamp("TimeGet" + _sunscription.ToString(), timeNow);
        // Save Patttern Subscription
        if (_sunscription == SubscriptionState.GoldenSubscription)
        {
            // The plan index is saved before the daily award because
            // GetDailyAwardByGoldenSubscription reads it back through DecodeData.Get with this
            // key. The counter reset to 0 becomes 1 after that first award.
            DecodeData.Set("TypeGoldSub", subControler);
            PlayerPrefs.SetInt("Golden_Subscription", 1);
            PlayerPrefs.SetInt("TotalDayInGoldSubscription", 0);
            GetAwardByGoldenSubscriptionOneTime();
            GetDailyAwardByGoldenSubscription();
        }
        else if (_sunscription == SubscriptionState.CrystalSubcription)
        {
            DecodeData.Set("TypeCrystalSub", subControler);
            PlayerPrefs.SetInt("Crystal_Subcription", 1);
            PlayerPrefs.SetInt("TotalDayInCrystalSubscription", 0);
            GetAwardByCrystalSubscriptionOneTime();
            GetDailyAwardByCrystalSubscription();
        }
        else if (_sunscription == SubscriptionState.LegendarySubscription)
        {
            DecodeData.Set("TypeLegendarySub", subControler);
            PlayerPrefs.SetInt("Legendary_Subscription", 1);
            PlayerPrefs.SetInt("TotalDayInLegendarySubscription", 0);
            GetAwardByLegendarySubscriptionOneTime();
            GetDailyAwardLegendarySubscription();
        }
        // Buying a tier can change which tier is recommended, so the recommendation is recomputed.
        showSubscription = CheckHasSubscription();
        if (showSubscription != SubscriptionState.Nothing)
        {
            PlayerPrefs.SetInt("FirstShow" + showSubscription.ToString(), 1);
        }
    }

    public void GetAwardByGoldenSubscriptionOneTime()
    {
        // Only the one-time gold is credited here. The popup shows one-time plus daily gold, for
        // example 20000 + 3000 = 23000 for plan 0, because GetSubscription credits the daily part
        // right after.
        Singleton<GoldInapp>.Instance.UpdateGold(oneTimeGold[subControler], CollectGold.Subscription);
        int[] listItem = { 1, (int)ItemType.Power, (int)ItemType.Super };
        int[] listValue = { oneTimeGold[subControler] + dailyGold[subControler], dailyPower[subControler], dailySuper[subControler] };
        UIRewardAll.instance.ShowItem(listItem, listValue);
    }

    public int CountSubscription()
    {
        // The result is 0 to 3, one for each tier flag equal to 1.
        int count = 0;

        if (PlayerPrefs.GetInt("Golden_Subscription") == 1)
        {
            count++;
        }
        if (PlayerPrefs.GetInt("Crystal_Subcription") == 1)
        {
            count++;
        }
        if (PlayerPrefs.GetInt("Legendary_Subscription") == 1)
        {
            count++;
        }
        return count;
    }
    public void GetDailyAwardByGoldenSubscription()
    {
        // Uses the plan index saved at purchase, not the current subControler, so a later
        // remote-config change does not alter an active tier's rewards.
        int subscriptionController = DecodeData.Get("TypeGoldSub");
        // Each grant adds one to the claim count that InitSubscriptionManager compares with 30.
        PlayerPrefs.SetInt("TotalDayInGoldSubscription", PlayerPrefs.GetInt("TotalDayInGoldSubscription", 0) + 1);
        Singleton<GoldInapp>.Instance.UpdateGold(dailyGold[subscriptionController], CollectGold.Subscription);
        ItemManager.numPower += dailyPower[subscriptionController];
        Singleton<ItemManager>.Instance.UpdateNumPower();
        ItemManager.numSuper += dailySuper[subscriptionController];
        Singleton<ItemManager>.Instance.UpdateNumSuper();
    }

    public void GetAwardByCrystalSubscriptionOneTime()
    {

        // Credits only the one-time crystals; the popup adds the daily amount, for example 25 + 12
        // = 37 for plan 1.
        Singleton<GoldInapp>.Instance.UpdateCrystal(oneTimeCrystal[subControler], CollectCrystal.Subscription);

        int[] listItem = { 2, (int)ItemType.Bomb, (int)ItemType.Shield };

        int[] listValue = { oneTimeCrystal[subControler] + dailyCrystal[subControler], dailyBomd[subControler],
        dailyShield[subControler] };

        UIRewardAll.instance.ShowItem(listItem, listValue);
    }

    public void GetDailyAwardByCrystalSubscription()
    {
        int subscriptionController = DecodeData.Get("TypeCrystalSub");
        PlayerPrefs.SetInt("TotalDayInCrystalSubscription", PlayerPrefs.GetInt("TotalDayInCrystalSubscription", 0) + 1);
        Singleton<GoldInapp>.Instance.UpdateCrystal(dailyCrystal[subscriptionController], CollectCrystal.Subscription);
        ItemManager.numBoom += dailyBomd[subscriptionController];
        Singleton<ItemManager>.Instance.UpdateNumBoom();
        ItemManager.numShield += dailyShield[subscriptionController];
        Singleton<ItemManager>.Instance.UpdateNumShield();
    }

    public void GetAwardByLegendarySubscriptionOneTime()
    {
        Debug.Log("vào đây không");
        // Chests are added directly here. The popup totals the one-time and daily counts, for
        // example 10 + 4 = 14 epic chests for plan 2, and lists dailyHeart for lives.
        Singleton<ItemManager>.Instance.AddEpicChest(oneTimeEpic[subControler]);
        Singleton<ItemManager>.Instance.AddNormalChest(oneTimeNormal[subControler]);

        int[] listItem = { (int)ItemType.EpicChest, (int)ItemType.NormalChest, (int)ItemType.Life };
        int[] listValue = { oneTimeEpic[subControler] + dailyEpic[subControler], oneTimeNormal[subControler] + dailyNormal[subControler]
            , dailyHeart[subControler] };
        UIRewardAll.instance.ShowItem(listItem, listValue);
    }

    public void GetDailyAwardLegendarySubscription()
    {
        // The plan index is the value saved under TypeLegendarySub at purchase.
        int subscriptionController = DecodeData.Get("TypeLegendarySub");
        PlayerPrefs.SetInt("TotalDayInLegendarySubscription", PlayerPrefs.GetInt("TotalDayInLegendarySubscription", 0) + 1);
        Singleton<ItemManager>.Instance.AddEpicChest(dailyEpic[subscriptionController]);
        Singleton<ItemManager>.Instance.AddNormalChest(dailyNormal[subscriptionController]);
        ItemManager.numLife += dailyShield[subscriptionController];
        Singleton<ItemManager>.Instance.UpdateNumLife();
    }

    //Recomment Subscription
    SubscriptionState ShowRecommentSub()
    {
        // Once started, the rotation counter is 1, 2 or 3. A value of 0 means never shown: the
        // counter then starts at 1 and today is recorded as the last show date.
        int dayShow = PlayerPrefs.GetInt("DayShowSub", 0);
        if (dayShow == 0)
        {
            DateTime lastTimeShow = Singleton<TimeFromToGoogle>.Instance.Now();
            PlayerPrefs.SetInt("DayShowSub", dayShow + 1);
            WriteTimestamp("lastDay", lastTimeShow);
            return SubscriptionState.GoldenSubscription;
        }
        else
        {
            DateTime _nowTime = Singleton<TimeFromToGoogle>.Instance.Now();
            DateTime _lastDayShow = ReadTimestamp("lastDay", Singleton<TimeFromToGoogle>.Instance.Now());
            // A later year, otherwise a later month, otherwise a later day counts as a new date
            // and advances the counter cyclically, with 3 wrapping to 1. The new value is returned
            // but not stored here; CheckHasSubscription stores the index it settles on.
            if (_nowTime.Year > _lastDayShow.Year)
            {
                if (dayShow == 3)
                {
                    dayShow = 1;
                }
                else dayShow++;
                WriteTimestamp("lastDay", _nowTime);
                return (SubscriptionState)dayShow;
            }
            else if (_nowTime.Month > _lastDayShow.Month)
            {
                if (dayShow == 3)
                {
                    dayShow = 1;
                }
                else dayShow++;
                WriteTimestamp("lastDay", _nowTime);
                return (SubscriptionState)dayShow;
            }
            else if (_nowTime.Day > _lastDayShow.Day)
            {
                if (dayShow == 3)
                {
                    dayShow = 1;
                }
                else dayShow++;
                WriteTimestamp("lastDay", _nowTime);
                return (SubscriptionState)dayShow;
            }
        }
        // With no newer date, the counter is returned unchanged.
        return (SubscriptionState)dayShow;
    }

    SubscriptionState CheckHasSubscription()
    {
        // Starting at the recommended index, tiers are checked in cyclic order: 1 Golden, 2
        // Crystal, 3 Legendary. The first tier the player does not own is saved as DayShowSub and
        // returned. Nothing comes back when all three are owned or the index is outside 1 to 3.
        // For example, index 2 with Crystal owned and Legendary not saves 3 and returns
        // LegendarySubscription.
        int indexShow = (int)ShowRecommentSub();
        if (indexShow == 1)
        {
            if (PlayerPrefs.GetInt("Golden_Subscription", 0) == 1)
            {
                indexShow = 2;
                if (PlayerPrefs.GetInt("Crystal_Subcription", 0) == 1)
                {
                    indexShow = 3;
                    if (PlayerPrefs.GetInt("Legendary_Subscription", 0) == 1)
                    {
                        return SubscriptionState.Nothing;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("DayShowSub", indexShow);
                        return SubscriptionState.LegendarySubscription;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("DayShowSub", indexShow);
                    return SubscriptionState.CrystalSubcription;
                }
            }
            else
            {
                PlayerPrefs.SetInt("DayShowSub", indexShow);
                return SubscriptionState.GoldenSubscription;
            }
        }
        else
        if (indexShow == 2)
        {
            if (PlayerPrefs.GetInt("Crystal_Subcription", 0) == 1)
            {
                indexShow = 3;
                if (PlayerPrefs.GetInt("Legendary_Subscription", 0) == 1)
                {
                    indexShow = 1;
                    if (PlayerPrefs.GetInt("Golden_Subscription", 0) == 1)
                    {
                        return SubscriptionState.Nothing;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("DayShowSub", indexShow);
                        return SubscriptionState.GoldenSubscription;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("DayShowSub", indexShow);
                    return SubscriptionState.LegendarySubscription;
                }
            }
            else
            {
                PlayerPrefs.SetInt("DayShowSub", indexShow);
                return SubscriptionState.CrystalSubcription;
            }
        }
        else
        if (indexShow == 3)
        {
            if (PlayerPrefs.GetInt("Legendary_Subscription", 0) == 1)
            {
                indexShow = 1;
                if (PlayerPrefs.GetInt("Golden_Subscription", 0) == 1)
                {
                    indexShow = 2;
                    if (PlayerPrefs.GetInt("Crystal_Subcription", 0) == 1)
                    {
                        return SubscriptionState.Nothing;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("DayShowSub", indexShow);
                        return SubscriptionState.CrystalSubcription;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("DayShowSub", indexShow);
                    return SubscriptionState.GoldenSubscription;
                }
            }
            else
            {
                PlayerPrefs.SetInt("DayShowSub", indexShow);
                return SubscriptionState.LegendarySubscription;
            }
        }
        else
        return SubscriptionState.Nothing;
    }

    public DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // A missing or empty key reads as "0" and returns defaultValue; a non-numeric string makes
        // Convert.ToInt64 throw FormatException.
        string s = PlayerPrefs.GetString(key, "0");
        if (string.IsNullOrEmpty(s))
        {
            s = "0";
        }
        long timestamp = Convert.ToInt64(s);
        if (timestamp == 0L)
        {
            return defaultValue;
        }
        // FromBinary reverses the ToBinary encoding from WriteTimestamp and keeps the
        // DateTimeKind.
        return DateTime.FromBinary(timestamp);
    }
    void WriteTimestamp(string key, DateTime time)
    {
        // Stores the 64-bit ToBinary value as a decimal string, the form ReadTimestamp parses.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

}
