/*
 * Keeps one hub GameObject alive across scenes and stores every server request component on it,
 * adding each component the first time it is asked for. The same class also converts server data
 * into game objects and maps clan status codes to messages. Its clan scene entry points follow one
 * pattern: show loading, send the request, then load the next scene on success or show the error.
 * The clan aid helpers check, take away or give the item behind each aid type, using the amount
 * table to size every change.
 */
using System;
using ABIPlugins;
using BraroTo;
using BraroTo.Data;
using Clan;
using UnityEngine;

public class DungRequestBehaviour : Singleton<DungRequestBehaviour>
{
    /// <summary>
    /// Each property goes through Get. The first access adds the component to the hub, and later
    /// accesses find the same component.
    /// </summary>
    public static AcceptClanAid mAcceptClanAid { get { return Get<AcceptClanAid>(); } }
    public static ApproveClanPvP mApproveClanPvP { get { return Get<ApproveClanPvP>(); } }
    public static ApproveJoinClan mApproveJoinClan { get { return Get<ApproveJoinClan>(); } }
    public static AskClanAid mAskClanAid { get { return Get<AskClanAid>(); } }
    public static BeginClanTour mBeginClanTour { get { return Get<BeginClanTour>(); } }
    public static BuyClanGold mBuyClanGold { get { return Get<BuyClanGold>(); } }
    public static CancelSentClanPvP mCancelSentClanPvP { get { return Get<CancelSentClanPvP>(); } }
    public static CancelSentJoin mCancelSentJoin { get { return Get<CancelSentJoin>(); } }
    public static CheckClaimAccum mCheckClaimAccum { get { return Get<CheckClaimAccum>(); } }
    public static CheckVersionUpdate mCheckVersionUpdate { get { return Get<CheckVersionUpdate>(); } }
    public static ClaimAccumClan mClaimAccumClan { get { return Get<ClaimAccumClan>(); } }
    public static ClaimClanAid mClaimClanAid { get { return Get<ClaimClanAid>(); } }
    public static ClamAwardEvent clamAwardEvent { get { return Get<ClamAwardEvent>(); } }
    public static ConsumeClanGold mConsumeClanGold { get { return Get<ConsumeClanGold>(); } }
    public static CountUnreadInbox mCountUnreadInbox { get { return Get<CountUnreadInbox>(); } }
    public static DameClanBosss mDameClanBosss { get { return Get<DameClanBosss>(); } }
    public static DelClanAid mDelClanAid { get { return Get<DelClanAid>(); } }
    public static DeleteInbox mDeleteInbox { get { return Get<DeleteInbox>(); } }
    public static ExpandClan mExpandClan { get { return Get<ExpandClan>(); } }
    public static FetchClanAid mFetchClanAid { get { return Get<FetchClanAid>(); } }
    public static FetchGlobalInbox mFetchGlobalInbox { get { return Get<FetchGlobalInbox>(); } }
    public static FetchReceivedInbox mFetchReceivedInbox { get { return Get<FetchReceivedInbox>(); } }
    public static FetchSentClanAid mFetchSentClanAid { get { return Get<FetchSentClanAid>(); } }
    public static GetAwardEvent mGetAwardEvent { get { return Get<GetAwardEvent>(); } }
    public static GetClanAidInfo mGetClanAidInfo { get { return Get<GetClanAidInfo>(); } }
    public static GetInforEvent mGetInforEvent { get { return Get<GetInforEvent>(); } }
    public static GetTopEvent mGetTopEvent { get { return Get<GetTopEvent>(); } }
    public static GiftCodeRequest mGiftCodeRequest { get { return Get<GiftCodeRequest>(); } }
    public static KichMember mKichMember { get { return Get<KichMember>(); } }
    public static ProfileBehaviour mProfileBehaviour { get { return Get<ProfileBehaviour>(); } }
    public static PushClanTourResult mPushClanTourResult { get { return Get<PushClanTourResult>(); } }
    public static PushDameUser mPushDameUser { get { return Get<PushDameUser>(); } }
    public static PushEvent mPushEvent { get { return Get<PushEvent>(); } }
    public static PushUserPvPHistory mPushUserPvPHistory { get { return Get<PushUserPvPHistory>(); } }
    public static ReadClanPvPHistory mReadClanPvPHistory { get { return Get<ReadClanPvPHistory>(); } }
    public static ReadClanTourConfig mReadClanTourConfig { get { return Get<ReadClanTourConfig>(); } }
    public static ReadClanTourHistory mReadClanTourHistory { get { return Get<ReadClanTourHistory>(); } }
    public static ReadDataBossWorld mReadDataBossWorld { get { return Get<ReadDataBossWorld>(); } }
    public static ReadFullClanInfor mReadFullClanInfor { get { return Get<ReadFullClanInfor>(); } }
    public static ReadInbox mReadInbox { get { return Get<ReadInbox>(); } }
    public static ReadTopClanTour mReadTopClanTour { get { return Get<ReadTopClanTour>(); } }
    public static ReadUserPvPHistory mReadUserPvPHistory { get { return Get<ReadUserPvPHistory>(); } }
    public static RelinquishLeader mRelinquishLeader { get { return Get<RelinquishLeader>(); } }
    public static ResetClanMarket mResetClanMarket { get { return Get<ResetClanMarket>(); } }
    public static SendClanPvP mSendClanPvP { get { return Get<SendClanPvP>(); } }
    public static SendInbox mSendInbox { get { return Get<SendInbox>(); } }
    public static StoreClanPvPHistory mStoreClanPvPHistory { get { return Get<StoreClanPvPHistory>(); } }
    public static TranferAcount mTranferAcount { get { return Get<TranferAcount>(); } }
    public static ValidateIAPGoogle mValidateIAPGoogle { get { return Get<ValidateIAPGoogle>(); } }

    /// <summary>
    /// Amount for each aid type, indexed by the enum value minus one; see ClanAidAmount.
    /// </summary>
    private static readonly int[] clanAidAmounts = { 1, 1, 1, 10000, 2000, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

    private void Awake()
    {
        // If another instance exists, this object destroys itself. Only a lone instance is marked
        // to survive scene loads.
        DungRequestBehaviour[] hubs = FindObjectsOfType<DungRequestBehaviour>();
        for (int i = 0; i < hubs.Length; i++)
        {
            if (hubs[i] != this)
            {
                Destroy(gameObject);
                return;
            }
        }
        DontDestroyOnLoad(gameObject);
    }

    private static T Get<T>() where T : Component
    {
        GameObject hub = Instance.gameObject;
        // Returns the existing component when present, so each request type has at most one
        // instance per hub.
        T behaviour = hub.GetComponent<T>();
        if (behaviour == null)
        {
            behaviour = hub.AddComponent<T>();
        }
        return behaviour;
    }

    public static bool CheckLeaderClan()
    {
        // An empty user id never counts as leader, even if idLeader is empty too.
        return !string.IsNullOrEmpty(GAMESTATE.user_id) && string.Equals(GAMESTATE.idLeader, GAMESTATE.user_id);
    }

    public string ConvertClanSttToString(ClanStt status)
    {
        switch (status)
        {
            case ClanStt.OK:
                return "Success";
            case ClanStt.INVALID_PARAM:
                return "Invalid request";
            case ClanStt.USER_NOT_JOIN_CLAN:
                return "You have not joined a clan";
            case ClanStt.FORBIDDEN_ACCESS:
                return "Only the clan leader can do this";
            case ClanStt.LEADER_SHALL_NOT_LEAVE:
                return "The leader cannot leave the clan";
            case ClanStt.DIFFERENT_CLAN:
                return "This player is in another clan";
            case ClanStt.REACHED_LIMIT:
                return "You have reached the limit";
            case ClanStt.NOT_IN_FIRST_27_DAYS_OF_MONTH:
                return "Only available in the first 27 days of the month";
            case ClanStt.NOT_TIME_TO_KICK:
                return "It is not time to kick this member yet";
            case ClanStt.REQUEST_HAD_SENT_RECENTLY:
                return "You sent this request recently";
            case ClanStt.USER_HAD_JOINED_CLAN:
                return "You have already joined a clan";
            case ClanStt.CLAN_EXISTED:
                return "This clan name already exists";
            case ClanStt.USER_NOT_FOUND:
                return "Player not found";
            case ClanStt.NOT_ENOUGH_GOLD:
                return "Not enough clan gold";
            case ClanStt.CLAN_NOT_EXIST:
                return "This clan does not exist";
            case ClanStt.CLAN_NOT_EMPTY:
                return "The clan still has members";
            case ClanStt.CLAN_IS_FULL:
                return "This clan is full";
            default:
                // Any status not listed above gets this generic text.
                return "Error";
        }
    }

    public User ConvertToUser(UserScore score)
    {
        // A null score gives null instead of a User.
        if (score == null)
        {
            return null;
        }
        User user = new User();
        user.n = score.n;
        user.a = score.a;
        user.b = score.b;
        user.c = score.c;
        user.d = score.d;
        user.e = score.e;
        user.f = score.f;
        user.g = score.g;
        user.h = score.h;
        user.winRate = score.winRate;
        user.k = score.k;
        user.idCountry = score.idCountry;
        user.timeSpan = score.timeSpan;
        user.pvpPoint = score.pvpPoint;
        user.listSpaceShip = score.listSpaceShip;
        user.listCard = score.listCard;
        user.listMiniShip = score.listMiniShip;
        user.vip = score.vip;
        user.clanName = score.clanName;
        user.clanAvatar = score.clanAvatar;
        user.clanAvatarVip = score.clanAvatarVip;
        return user;
    }

    public ClanAidData ConvertToClanAidData(ClanAid aid)
    {
        ClanAidData data = new ClanAidData();
        data.aidId = aid.aidId;
        data.clanId = aid.clanId;
        data.userId = aid.userId;
        data.name = aid.name;
        data.aidType = aid.aidType;
        data.time = aid.time;
        data.approved = aid.approved;
        data.aidedUserId = aid.aidedUserId;
        data.aidedName = aid.aidedName;
        data.aidedTime = aid.aidedTime;
        return data;
    }

    public long SumLongArray(long[] values)
    {
        long sum = 0;
        // A null array sums to 0.
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                sum += values[i];
            }
        }
        return sum;
    }

    public void WriteTimestamp(string key, DateTime time)
    {
        // ToBinary packs the ticks and DateTime kind into one long, so reading it back needs
        // long.Parse followed by DateTime.FromBinary.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    public void InitClan()
    {
        Singleton<WaitScene>.Instance.ShowLoading();
        // The tour config request has no callback. Only the clan info result decides whether
        // ClanHome loads.
        mReadClanTourConfig.Request();
        Get<ReadClanInfor>().Request(result =>
        {
            if (result)
            {
                Singleton<WaitScene>.Instance.LoadScene("ClanHome");
            }
        }, ShowError);
    }

    public void InitClanPvP()
    {
        Singleton<WaitScene>.Instance.ShowLoading();
        // An empty id is sent when no clan PvP match is stored.
        string matchId = GAMESTATE.clanPvPMatch != null ? GAMESTATE.clanPvPMatch.matchId : string.Empty;
        Get<ReadClanPvPInfor>().Request(matchId, result =>
        {
            if (result)
            {
                Singleton<WaitScene>.Instance.LoadScene("ClanFightHome");
            }
        }, ShowError);
    }

    public void InitClanBoss()
    {
        Singleton<WaitScene>.Instance.ShowLoading();
        // The current scene is read before the request. From ClanHome the player joins the boss
        // and goes to ClanBossPlay; from any other scene they go back to ClanHome.
        bool join = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ClanHome";
        Get<ReadConfigBoss>().Request(result =>
        {
            if (result)
            {
                if (join)
                {
                    Get<JoinClanBoss>().Request();
                }
                Singleton<WaitScene>.Instance.LoadScene(join ? "ClanBossPlay" : "ClanHome");
            }
        }, ShowError);
    }

    public void ContributeClanPoint(ClanPointSupply supply, int point)
    {
        // Skipped when there is nothing to add or the player has no clan or user id. Both
        // callbacks ignore the result.
        if (point <= 0 || GAMESTATE.clanInfo == null || GAMESTATE.clanInfo.clanId == 0 || string.IsNullOrEmpty(GAMESTATE.user_id))
        {
            return;
        }
        Get<ContributeClanPoint>().Request(supply, point, result => { }, error => { });
    }

    public void VipBenefitClan(int vip)
    {
        if (GAMESTATE.clanInfo == null || GAMESTATE.clanInfo.clanId == 0 || string.IsNullOrEmpty(GAMESTATE.user_id))
        {
            return;
        }
        Get<VipDailyBenefit>().Request(GAMESTATE.user_id, vip);
    }

    public bool CheckValidAcceptClanAid(ClanAidType type)
    {
        // Checks that the player holds at least the aid's amount of its item. For BOOSTER_P this
        // means numPower >= amount.
        int amount = ClanAidAmount(type);
        switch (type)
        {
            case ClanAidType.CHEST_EPIC:
                return Singleton<ItemManager>.Instance.GetEpicChest() >= amount;
            case ClanAidType.CHEST_NORMAL:
                return Singleton<ItemManager>.Instance.GetNormalChest() >= amount;
            case ClanAidType._1_CRYSTAL:
                return Singleton<GoldInapp>.Instance.CheckCrystal(amount);
            case ClanAidType._10000_GOLD:
            case ClanAidType._1000_GOLD:
                return Singleton<GoldInapp>.Instance.CheckGold(amount);
            case ClanAidType.BOOSTER_B:
                return ItemManager.numSuper >= amount;
            case ClanAidType.BOOSTER_P:
                return ItemManager.numPower >= amount;
            case ClanAidType.BOOSTER_SHIELD:
                return ItemManager.numShield >= amount;
            case ClanAidType.BOOSTER_BOMB:
                return ItemManager.numBoom >= amount;
            case ClanAidType.BOOSTER_HEART:
                return ItemManager.numLife >= amount;
            default:
                int ship = ClanAidShip(type);
                // Ship aid types read the saved count for that ship. Any other type gives ship 0
                // and returns false.
                return ship > 0 && PlayerPrefs.GetInt("NumSpaceship" + ship, 0) >= amount;
        }
    }

    public void MinusClanAid(ClanAidType type)
    {
        // Only takes items away when the player holds enough, so this path cannot drive a balance
        // below zero.
        if (CheckValidAcceptClanAid(type))
        {
            ChangeClanAid(type, -ClanAidAmount(type));
        }
    }

    public void AddItemClanAid(ClanAidType type)
    {
        ChangeClanAid(type, ClanAidAmount(type));
    }

    private void ChangeClanAid(ClanAidType type, int amount)
    {
        switch (type)
        {
            case ClanAidType.CHEST_EPIC:
                Singleton<ItemManager>.Instance.AddEpicChest(amount);
                break;
            case ClanAidType.CHEST_NORMAL:
                Singleton<ItemManager>.Instance.AddNormalChest(amount);
                break;
            case ClanAidType._1_CRYSTAL:
                // The sign of amount picks the reason: positive is a clan reward, negative is a
                // clan donation.
                if (amount > 0)
                    Singleton<GoldInapp>.Instance.UpdateCrystal(amount, CollectCrystal.ClanReward);
                else
                    Singleton<GoldInapp>.Instance.UpdateCrystal(amount, SpendCrystal.DonateClan);
                break;
            case ClanAidType._10000_GOLD:
            case ClanAidType._1000_GOLD:
                if (amount > 0)
                    Singleton<GoldInapp>.Instance.UpdateGold(amount, CollectGold.ClanReward);
                else
                    Singleton<GoldInapp>.Instance.UpdateGold(amount, SpendGold.DonateClan);
                break;
            case ClanAidType.BOOSTER_B:
                ItemManager.numSuper += amount;
                Singleton<ItemManager>.Instance.UpdateNumSuper();
                break;
            case ClanAidType.BOOSTER_P:
                ItemManager.numPower += amount;
                Singleton<ItemManager>.Instance.UpdateNumPower();
                break;
            case ClanAidType.BOOSTER_SHIELD:
                ItemManager.numShield += amount;
                Singleton<ItemManager>.Instance.UpdateNumShield();
                break;
            case ClanAidType.BOOSTER_BOMB:
                ItemManager.numBoom += amount;
                Singleton<ItemManager>.Instance.UpdateNumBoom();
                break;
            case ClanAidType.BOOSTER_HEART:
                ItemManager.numLife += amount;
                Singleton<ItemManager>.Instance.UpdateNumLife();
                break;
            default:
                int ship = ClanAidShip(type);
                if (ship > 0)
                {
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(ship, amount);
                }
                break;
        }
    }

    private static int ClanAidAmount(ClanAidType type)
    {
        // Enum value 4 maps to index 3, which is 10000. A value of 0 or anything above the table
        // length gives 0.
        int index = (int)type - 1;
        return index >= 0 && index < clanAidAmounts.Length ? clanAidAmounts[index] : 0;
    }

    private static int ClanAidShip(ClanAidType type)
    {
        // SHIP_4 maps to ship 4 and each later value maps one higher. Values outside the
        // SHIP_4..SHIP_10 range give 0, meaning not a ship.
        if (type >= ClanAidType.SHIP_4 && type <= ClanAidType.SHIP_10)
        {
            return (int)type - (int)ClanAidType.SHIP_4 + 4;
        }
        return 0;
    }

    /// <summary>
    /// Used as the failure callback for the clan entry points: it hides the loading screen and
    /// shows the error text in a dialog.
    /// </summary>
    private void ShowError(string error)
    {
        Singleton<WaitScene>.Instance.HideLoading();
        SingletonPopup<DialogConfirm>.Instance.Show(error);
    }
}
