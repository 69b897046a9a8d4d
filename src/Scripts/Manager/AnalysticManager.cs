/*
 * Sends player analytics to Firebase: user properties that describe the player's saved state, and
 * named events for campaign, PvP, economy, ads, chests, ships and clan actions. Start runs the
 * asynchronous dependency check, and its continuation only raises the initFirebase flag. The next
 * Update clears the flag and pushes one batch of user properties from the main thread. Every user
 * property goes through SetPropertieUser, which logs and swallows exceptions, while the event
 * methods call FirebaseAnalytics.LogEvent directly with no catch. Currency amounts are rounded
 * into coarse buckets before they are sent, so the property takes few distinct values.
 */
using Firebase;
using Firebase.Analytics;
using System;
using UnityEngine;

public class AnalysticManager : Singleton<AnalysticManager>
{
    private Firebase.Analytics.FirebaseAnalytics mFirebaseAnalytics = null;
    /// <summary>
    /// Raised by the dependency-check continuation, which can run off the main thread, and read and
    /// cleared by Update. The continuation touches nothing but this flag, so the property work in
    /// Update stays on the main thread.
    /// </summary>
    private bool initFirebase = false;
    private void Start()
    {
        // The continuation reads task.Result. If the check is unavailable, the flag stays false,
        // an error is logged, and the startup batch of user properties is never sent.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            // By the time the continuation runs, the task has finished, so reading Result here
            // does not wait.
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                // Setting the flag defers the real work to the next Update, one frame later at the
                // earliest.
                initFirebase = true;
            }
            else
            {
                Debug.LogError(String.Format(
                "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });
    }

    private void Update()
    {
        // Runs once per successful dependency check. The flag is cleared before the setters run,
        // so a later frame does not resend the batch.
        if (initFirebase)
        {
            // Clearing the flag first keeps the batch from running again on later frames, even if
            // one of the setters throws.
            initFirebase = false;
            // Each setter reads its own source, such as DecodeData, PlayerPrefs or
            // ItemManager.Instance, at this moment, so the properties reflect the state at the
            // first frame after the check.
            SetLevelProperties();
            SetCrystalProperties();
            SetGoldProperties();
            SetCpProperties();

            SetPiecePropertie();

            SetVIPProperties();
            DaylastPlay();
            SetTryUserProperties();
        }
    }

    #region Set User Properties

    public void SetGameStateProperties(int state)
    {
        // The state is sent as its decimal text, so 3 becomes "3".
        SetPropertieUser("GameState", state.ToString());
    }

    public void SetLevelProperties()
    {
        // A missing level reads as 0. Values outside 0 to SyncDataUtil.MAX_LEVEL are dropped, and
        // no property is sent for them.
        int level = DecodeData.Get(GAMESTATE.LEVEL, 0);
        if (level <= SyncDataUtil.MAX_LEVEL && level >= 0)
        {
            SetPropertieUser("Level", level.ToString());
        }
    }

    public void SetTryUserProperties()
    {
        // The value defaults to 0 when the key is absent. Only a nonzero value is sent, so a
        // player who never set it gets no TryUser property.
        var tryUserState = PlayerPrefs.GetInt("tryNowUser", 0);
        if (tryUserState != 0)
        {
            SetPropertieUser("TryUser", tryUserState.ToString());
        }
    }

    /// <summary>
    /// Tung kết quảv ề người dùng có dự đoán có mua ở shop hay không
    /// </summary>
    /// <param name="spendUser"></param>
    public void SetPridictUserProperties(bool spendUser)
    {
        // The bool becomes one of two fixed labels, true giving "Spend" and false giving
        // "NotSpend".
        SetPropertieUser("PredictUser", spendUser ? "Spend" : "NotSpend");
    }

    public void SetCrystalProperties()
    {
        int crystal = DecodeData.Get(GAMESTATE.CRYSTAl, 0);
        // Buckets the crystal count by rounding it down to its leading digit. Negative values
        // become 0, values 0 to 9 stay as they are, and anything from 10000 up is capped at 10000.
        if (crystal < 0)
            crystal = 0;
        else
        if (crystal >= 10 && crystal < 100)
        {
            // Integer division drops the last digit. For example, 47 / 10 * 10 = 40.
            crystal = crystal / 10 * 10;
        }
        else
        if (crystal >= 100 && crystal < 1000)
        {
            // For example, 347 / 100 * 100 = 300.
            crystal = crystal / 100 * 100;
        }
        else if (crystal >= 1000 && crystal < 10000)
        {
            // For example, 5820 / 1000 * 1000 = 5000.
            crystal = crystal / 1000 * 1000;
        }
        else if (crystal >= 10000)
        {
            // The cap means 12345 and 999999 report the same value, 10000.
            crystal = 10000;
        }

        SetPropertieUser("Crystal", crystal.ToString());
    }

    public void SetGoldProperties()
    {
        int gold = DecodeData.Get(GAMESTATE.GOLD, 0);
        // Gold is first expressed in thousands, truncated. For example, 345678 becomes 345 and 999
        // becomes 0, and the rest of the buckets then apply to this scaled value.
        gold = gold / 1000;
        // A negative balance between -999 and -1 already divides to 0. Larger negatives, such as
        // -5000 becoming -5, are clamped to 0 here.
        if (gold < 0)
            gold = 0;
        else
        if (gold >= 10 && gold < 100)
        {
            // For example, a scaled value of 47 (47000 gold) reports 40.
            gold = gold / 10 * 10;
        }
        else
        if (gold >= 100 && gold < 1000)
        {
            // For example, 345 (345678 gold) reports 300.
            gold = gold / 100 * 100;
        }
        else if (gold >= 1000 && gold < 10000)
        {
            // For example, 5820 (about 5.8 million gold) reports 5000.
            gold = gold / 1000 * 1000;
        }
        else if (gold >= 10000)
        {
            // Everything from 10 million gold up is reported as 10000.
            gold = 10000;
        }

        SetPropertieUser("Gold", gold.ToString());
    }

    public void SetCpProperties()
    {
        // Unity returns 0 when the key is missing. Unlike gold, the value is only divided by 1000
        // and is not bucketed or clamped, so 12345 reports "12".
        var cp = PlayerPrefs.GetInt("CombatPower");
        cp = cp / 1000;
        SetPropertieUser("CP", cp.ToString());
    }

    public void SetPiecePropertie()
    {
        // Reads the count from ItemManager.Instance at call time. During the startup batch in
        // Update this happens on the first frame after the dependency check.
        int piece = ItemManager.Instance.GetPiece();
        SetPropertieUser("Piece", piece.ToString());
    }

    public void SetVIPProperties()
    {
        // A missing VIP value reads as 0 and is sent unchanged.
        int vip = DecodeData.Get(GAMESTATE.VIP, 0);
        SetPropertieUser("Vip", vip.ToString());
    }

    public void SetDayTotalPlayPropertie(int day)
    {
        // The caller supplies the day count. Nothing in this class computes it.
        SetPropertieUser("DayTotalPlay", day.ToString());
    }

    public void SetListSpaceShipProperties(long listShip)
    {
        try
        {
            // The whole long value is sent as decimal text.
            SetPropertieUser("SpaceShip", listShip.ToString());
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void SetFacebookIdProperties(string id)
    {
        try
        {
            // The id is passed through as given, with no formatting.
            SetPropertieUser("FacebookId", id);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void DaylastPlay()
    {
        // This initial TimeSpan is overwritten two lines below. Only the subtraction result is
        // used.
        TimeSpan t = new TimeSpan();

        DateTime date = new DateTime(2018, 06, 01);

        // DateTime.Now is local time, so the difference depends on the device clock and time zone.
        t = DateTime.Now - date;

        // The cast truncates the fraction, so the count of whole days since the fixed reference
        // date is sent. For example, 100.9 days reports "100".
        SetPropertieUser("DayLastPlay", ((int)t.TotalDays).ToString());

    }

    /// <summary>
    /// The single path for every user property. Any exception thrown by the SDK call is written to
    /// the Unity log rather than passed to the caller.
    /// </summary>
    private void SetPropertieUser(string key, string value)
    {
        try
        {
            FirebaseAnalytics.SetUserProperty(key, value);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    #endregion

    #region LogEvent
    public void LogIdFacebook(string id, string email)
    {
        // Both id and email travel as string parameters of one event.
        var paramter = new Parameter[]
        {
            new Parameter("FacebookId", id),
            new Parameter("Email", email)
        };
        FirebaseAnalytics.LogEvent("IdFacebook", paramter);
    }

    public void WinCamPaign(LevelCaimpaign _mode, int _levelCamPaign, int lastSpaceShip)
    {
        var param = new Parameter[]
            {
            new Parameter("Level", _levelCamPaign),
            new Parameter("LastSpaceShip", lastSpaceShip)
            };
        // The event name embeds the enum member name. For example, a mode of HERO gives
        // "Campaign_HERO_Win".
        FirebaseAnalytics.LogEvent("Campaign_" + _mode.ToString() + "_Win", param);
        if (_mode == LevelCaimpaign.HERO)
        {
            // Only in HERO mode, and only at levels 5, 10, 15 and 20, a second event with no
            // parameters is logged, named by the level. For example, level 10 gives
            // "Campaign_Level_Pass10".
            if (_levelCamPaign == 5 || _levelCamPaign == 10 || _levelCamPaign == 15 || _levelCamPaign == 20)
                FirebaseAnalytics.LogEvent("Campaign_Level_Pass" + _levelCamPaign);
        }
    }
    public void LoseCamPaign(LevelCaimpaign _mode, int _levelCamPaign, int _wave)
    {
        var param = new Parameter[]
           {
            new Parameter("Level", _levelCamPaign),
            new Parameter("Wave", _wave),
           };
        // Mirrors WinCamPaign's naming, giving for example "Campaign_HERO_Lose", but records the
        // wave reached instead of the last ship.
        FirebaseAnalytics.LogEvent("Campaign_" + _mode.ToString() + "_Lose", param);
    }

    public void EndLess(int _wave)
    {
        FirebaseAnalytics.LogEvent("Endless", "Wave", _wave);
    }

    public void WinPVP(TypePvP _typePvP, int _reward)
    {
        // The event name comes from the PvP type's enum name plus "_Win", so each type gets its
        // own event.
        FirebaseAnalytics.LogEvent(_typePvP.ToString() + "_Win", "Reward", _reward);
    }
    public void LosePVP(TypePvP _typePvP, int _reward)
    {
        FirebaseAnalytics.LogEvent(_typePvP.ToString() + "_Lose", "Reward", _reward);
    }
    public void BossMode(TypeBossMode _typeBossMode, int _levelBoss)
    {
        // The boss type's enum name is appended with no separator.
        FirebaseAnalytics.LogEvent("BossMode" + _typeBossMode.ToString(), "Level", _levelBoss);
    }
    public void PlayMode(ModePlay _mode)
    {
        FirebaseAnalytics.LogEvent("PlayMode", "Mode", _mode.ToString());
    }
    public void DailyGift(int _day)
    {
        FirebaseAnalytics.LogEvent("DailyGift", "Day", _day);
    }

    public void DailyTask(int _tasKid)
    {
        FirebaseAnalytics.LogEvent("DailyTask", "Taskid", _tasKid);
    }
    public void DailyTaskDone(int _tasKid)
    {
        FirebaseAnalytics.LogEvent("DailyTaskDone", "Taskid", _tasKid);
    }

    public void DailyTaskCombo(int Combo)
    {
        FirebaseAnalytics.LogEvent("DailyTaskCombo", "Combo", Combo);
    }

    public void Achievement(string _type, int _time)
    {
        var param = new Parameter[]
              {
            new Parameter("Type", _type),
            new Parameter("Time", _time),
              };
        FirebaseAnalytics.LogEvent("Achievement", param);
    }

    public void EndLessReWard(int _waveTarget)
    {
        FirebaseAnalytics.LogEvent("Endless_Reward", "Wave", _waveTarget);
    }

    public void TournamentClaim(int _top)
    {
        FirebaseAnalytics.LogEvent("Tournament_Claim", "Top", _top);
    }
    public void ShipBuy(ShipType _shipType)
    {
        // Two events are logged. The first carries the ship's numeric enum value as a parameter.
        FirebaseAnalytics.LogEvent("Ship_Buy", "Ship", (int)_shipType);
        // The second event has no parameters and is named by the ship's numeric value. For
        // example, a value of 3 gives "Ship_Unlock3". ShipBuyNoCash logs the same unlock event.
        FirebaseAnalytics.LogEvent("Ship_Unlock" + (int)_shipType);
    }
    public void ShipBuyNoCash(ShipType _shipType)
    {
        FirebaseAnalytics.LogEvent("Ship_BuyNoCash", "Ship", (int)_shipType);
        // Shares the unlock event name with ShipBuy, so unlock counts include both purchase paths.
        FirebaseAnalytics.LogEvent("Ship_Unlock" + (int)_shipType);
    }
    public void UpdateShipLimit(ShipType _shipType, int _time)
    {
        // The ship's numeric value is in the event name, and the "Ship" parameter carries _time
        // rather than the ship.
        FirebaseAnalytics.LogEvent("Ship_Update_Limit" + (int)_shipType, "Ship", _time);
    }
    public void UpdateShipPower(ShipType _shipType, int _time)
    {
        // Same layout as UpdateShipLimit: the ship is in the name and the "Ship" parameter holds
        // _time.
        FirebaseAnalytics.LogEvent("Ship_Upgrade_Power" + (int)_shipType, "Ship", _time);
    }

    public void BuySkin(ShipType _shipType, int _typeKin)
    {
        FirebaseAnalytics.LogEvent("Ship_Skin_Buy" + (int)_shipType, "Type", _typeKin);
    }

    public void IAP(string _sku)
    {
        FirebaseAnalytics.LogEvent("InappGame", "sku", _sku);
    }

    public void IapTimes(string _sku, int _times, int _predictSpend, int _predictNotSpend)
    {
        var param = new Parameter[]
         {
                new Parameter("Sku", _sku),
                new Parameter("Times", _times),
                new Parameter("PredictSpend", _predictSpend),
                new Parameter("PredictNotSpend", _predictNotSpend),
         };
        // Four parameters in one event: the sku, a purchase count and two prediction figures
        // supplied by the caller.
        FirebaseAnalytics.LogEvent("InappGameTimes", param);
    }
    public void Spin(int type)
    {
        FirebaseAnalytics.LogEvent("Spin", "Type", type);
    }
    public void ChestEpicOpen()
    {
        // Carries the constant parameter "Nothing" with value 0. ChestNormalOpen follows the same
        // pattern.
        FirebaseAnalytics.LogEvent("Chest_Epic_Open", "Nothing", 0);
    }
    public void CollectEpicChest(CollectChest _collectChest)
    {
        // The collection source is sent as its enum member name.
        FirebaseAnalytics.LogEvent("Chest_Epic_Collect", "Where", _collectChest.ToString());
    }

    public void CollectNormalChest(CollectChest _collectChest)
    {
        FirebaseAnalytics.LogEvent("Chest_Normal_Collect", "Where", _collectChest.ToString());
    }
    public void ChestNormalOpen()
    {
        FirebaseAnalytics.LogEvent("Chest_Normal_Open", "Nothing", 0);
    }

    public void SubMenuAction(int _position)
    {
        FirebaseAnalytics.LogEvent("SubMenu_Action", "Where", _position);
    }

    public void FacebookLogin()
    {
        FirebaseAnalytics.LogEvent("FaceBook_Login", "Noting", 0);
    }

    public void FriendClaim(int countFr)
    {
        FirebaseAnalytics.LogEvent("Friend_Claim", "value", countFr);
    }

    public void VideoWatched(string _where)
    {
        FirebaseAnalytics.LogEvent("Video_Watched", "Where", _where);
    }

    public void VideoPopupShow(string _where)
    {
        FirebaseAnalytics.LogEvent("Video_Popup_Show", "Where", _where);
    }

    public void VideoPopupClick(string _where)
    {
        FirebaseAnalytics.LogEvent("Video_Popup_Click", "Where", _where);
    }

    public void CustomItem(string _Type, string _mode = "")
    {
        var param = new Parameter[]
        {
            new Parameter("Type", _Type.ToString()),
            new Parameter("Mode", _mode)
        };
        // Both values are sent as string parameters.
        FirebaseAnalytics.LogEvent("CustomItem", param);
    }

    public void VipGet(int _vip)
    {
        // Like ShipBuy, two events are logged: one with the VIP level as a parameter, and one with
        // no parameters named by the level. For example, level 4 gives "Vip_Get4".
        FirebaseAnalytics.LogEvent("Vip_Get", "Vip", _vip);
        FirebaseAnalytics.LogEvent("Vip_Get" + _vip);
    }

    public void UnlockCard(int _type, string _typeCard)
    {
        // The card type string is appended to the event name, and the numeric _type becomes the
        // parameter.
        FirebaseAnalytics.LogEvent("Card_Unlock_" + _typeCard, "type", _type);
    }

    public void CollectGold(CollectGold collectGold, int value)
    {
        var param = new Parameter[]
      {
            new Parameter("Chanel", collectGold.ToString()),
            new Parameter("Value", value)
      };
        FirebaseAnalytics.LogEvent("Earn_Gold", param);
    }

    public void SpendGold(SpendGold spendGold, int value)
    {
        var param = new Parameter[]
    {
            new Parameter("Chanel", spendGold.ToString()),
            new Parameter("Value", value)
    };
        FirebaseAnalytics.LogEvent("Spend_Gold", param);
    }
    public void PVPRoomMatchEvent(string pvpMode, int startFindRoomFilter, int numberFind)
    {
        var param = new Parameter[]
        {
            new Parameter("StartFilter", startFindRoomFilter),
            new Parameter("FindQuality", numberFind)
        };
        // The event name is the caller's pvpMode string, so each mode string is logged as its own
        // event.
        FirebaseAnalytics.LogEvent(pvpMode, param);
    }

    public void CollectCrystal(CollectCrystal collectCrystal, int value)
    {
        var param = new Parameter[]
     {
            new Parameter("Chanel", collectCrystal.ToString()),
            new Parameter("Value", value)
     };
        FirebaseAnalytics.LogEvent("Earn_Crystal", param);
    }

    public void SpendCrystal(SpendCrystal spendCrystal, int value)
    {
        var param = new Parameter[]
    {
            new Parameter("Chanel", spendCrystal.ToString()),
            new Parameter("Value", value)
    };
        FirebaseAnalytics.LogEvent("Spend_Crystal", param);
    }
    public void PlayEvent(int Level)
    {
        FirebaseAnalytics.LogEvent("PlayEvent", "Level", Level);
    }
    public void CollectAwardEvent(int task)
    {
        FirebaseAnalytics.LogEvent("AwardEvent", "type", task);
    }
    public void PopupShow(string sku)
    {
        // The sku is also written to the Unity log before the event is sent.
        Debug.Log(sku);
        FirebaseAnalytics.LogEvent("PopupShow", "Sku", sku);
    }
    public void FirstTimeLevelWin(int level, int turn)
    {
        var param = new Parameter[]
        {
            new Parameter("Level", level),
            new Parameter("Turn", turn)
        };
        FirebaseAnalytics.LogEvent("LevelFirstWin_Medium", param);
    }
    public void FirstIap(string sku)
    {
        FirebaseAnalytics.LogEvent("FirstIAP", "SKU", sku);
    }
    public void PvP2Differrence(int type, int differrence)
    {
        var param = new Parameter[]
        {
            new Parameter("type", type),
            new Parameter("differrence", differrence)
        };
        FirebaseAnalytics.LogEvent("PvP2Type", param);
    }
    public void WinSpecial(int type, int level)
    {
        var param = new Parameter[]
        {
             new Parameter("type", type),
            new Parameter("level", level)
        };
        FirebaseAnalytics.LogEvent("WinMission", param);

    }
    public void LoseSpecial(int type, int level)
    {
        var param = new Parameter[]
        {
             new Parameter("type", type),
            new Parameter("level", level)
        };
        FirebaseAnalytics.LogEvent("LoseMission", param);
    }
    public void WinDroneMission(int level, int difficult)
    {
        var param = new Parameter[]
        {
           new Parameter("level", level),
            new Parameter("difficult", difficult)
        };
        FirebaseAnalytics.LogEvent("WinDroneMission", param);
    }
    public void LoseDroneMission(int level, int difficult)
    {
        var param = new Parameter[]
        {
           new Parameter("level", level),
            new Parameter("difficult", difficult)
        };
        FirebaseAnalytics.LogEvent("LoseDroneMission", param);
    }

    public void ShowSaveMe()
    {
        FirebaseAnalytics.LogEvent("ShowSaveMe");
    }
    public void ClickSaveMe()
    {
        FirebaseAnalytics.LogEvent("ClickSaveMe");
    }

    public void ShowDoubleGold()
    {
        FirebaseAnalytics.LogEvent("ShowDoubleGold");
    }
    public void ClickDoubleGold()
    {
        FirebaseAnalytics.LogEvent("ClickDoubleGold");
    }

    public void ShowBonus(string strTypeBonus = "")
    {
        // The optional suffix is appended directly to the event name, so each bonus type is logged
        // as its own event. ClickBonus does the same.
        FirebaseAnalytics.LogEvent("ShowBonus" + strTypeBonus);
    }
    public void ClickBonus(string strTypeBonus = "")
    {
        FirebaseAnalytics.LogEvent("ClickBonus" + strTypeBonus);
    }
    public void ClickBonusCrystal()
    {
        FirebaseAnalytics.LogEvent("ClickBonusCrystal");
    }

    public void Email(string email)
    {
        FirebaseAnalytics.LogEvent("Email", "email", email);
    }

    public void CollectTicket(int _count, string _where)
    {
        var param = new Parameter[]
        {
            new Parameter("Count", _count),
            new Parameter("Where", _where)
        };
        FirebaseAnalytics.LogEvent("CollectTicket", param);
    }

    public void BuyMiniShip(int type, int typeCurrency, int level)
    {
        var param = new Parameter[]
        {
            new Parameter("Type", type),
            new Parameter("Currency", typeCurrency),
            new Parameter("Level", level),

        };
        FirebaseAnalytics.LogEvent("BuyMiniShip", param);
    }
    public void DoneQuest(int type)
    {
        FirebaseAnalytics.LogEvent("Quest", "quest", type);
    }
    public void UpdateMiniShip(int type, int times, int typeCurrency, int level)
    {
        var param = new Parameter[]
        {
            new Parameter("Type", type),
            new Parameter("Times", times),
            new Parameter("Currency", typeCurrency),
            new Parameter("Level", level),

        };
        FirebaseAnalytics.LogEvent("UpgradeMiniShip", param);
    }

    public void IapX2Gold(string sku)
    {
        FirebaseAnalytics.LogEvent("IapX2Gold", "Sku", sku);
    }

    public void IapX2Crystal(string sku)
    {
        FirebaseAnalytics.LogEvent("IapX2Crystal", "Sku", sku);
    }

    public void GratefulClaimSuccess(int group, int reward)
    {
        // The parameters are passed as separate arguments rather than as a prebuilt array. The
        // event is the same kind of multi-parameter event.
        FirebaseAnalytics.LogEvent("GratefulClaimSuccess", new Parameter("Group", group), new Parameter("Reward", reward));
    }

    public void PlayCampaignType(int level, int type)
    {
        var param = new Parameter[]
        {
            new Parameter("Level", level),
            new Parameter("Type", type),

        };
        FirebaseAnalytics.LogEvent("PlayCampaignType", param);
    }
    public void UseSpaceshipWinCampaign(int level, int typeSpaceship)
    {
        var param = new Parameter[]
           {
            new Parameter("Level", level),
            new Parameter("TypeShip", typeSpaceship),
           };
        FirebaseAnalytics.LogEvent("SpaceshipWinCampaign", param);
    }

    public void UseSpaceshipLoseCampaign(int level, int typeSpaceship)
    {
        var param = new Parameter[]
           {
            new Parameter("Level", level),
            new Parameter("TypeShip", typeSpaceship),
           };
        FirebaseAnalytics.LogEvent("SpaceshipLoseCampaign", param);
    }

    public void JoinPvpSuccess(int maxPlayer, int bet, int typeReward)
    {
        var param = new Parameter[]
        {
            new Parameter("Bet", bet),
            new Parameter("MaxPlayer", maxPlayer),
            new Parameter("TypeReward", typeReward)
        };
        FirebaseAnalytics.LogEvent("JoinPvpSuccess", param);
    }

    public void JoinPvp2Failed(int maxPlayer, int bet, int typeReward)
    {
        var param = new Parameter[]
        {
            new Parameter("Bet", bet),
            new Parameter("MaxPlayer", maxPlayer),
            new Parameter("TypeReward", typeReward)
        };
        FirebaseAnalytics.LogEvent("JoinPvpFailed", param);
    }

    public void TrackingEventPvPConnectionFaid(string cause)
    {
        var param = new Parameter[]
        {
            new Parameter("Cause", cause)
        };
        // The failure cause is sent as a string parameter.
        FirebaseAnalytics.LogEvent("OnConnectionFail", param);
    }

    public void TrackingEventOpponentPvPDissconected()
    {
        FirebaseAnalytics.LogEvent("TrackingEventOpponentPvPDissconected");
    }
    public void TrackingEventMyPvPDissconected(string playerId)
    {
        // A null or empty id is replaced by the literal text "null", so the PlayerId parameter
        // always holds non-empty text.
        if (string.IsNullOrEmpty(playerId))
        {
            playerId = "null";
        }
        var param = new Parameter[]
         {
              new Parameter("PlayerId", playerId)
         };

        FirebaseAnalytics.LogEvent("TrackingEventMyPvPDissconected", param);

    }

    public void TournamentChecking()
    {
        // An empty parameter array, so the event is logged with no parameters. PlayArena does the
        // same.
        var param = new Parameter[]
        {

        };
        FirebaseAnalytics.LogEvent("TournamentChecking", param);
    }

    public void StateVictoryEndless(int state)
    {
        FirebaseAnalytics.LogEvent("StateVictory", "State", state);
    }

    public void JoinPvPFromChat(int award)
    {
        FirebaseAnalytics.LogEvent("JoinPvPFromChat", "Award", award);
    }
    public void LeageTournament(int leage)
    {
        FirebaseAnalytics.LogEvent("LeageTournament", "Leage", leage);
    }

    public void PVPReplay(int bet, int typeReward, int maxPlayer, int inGame)
    {
        var param = new Parameter[]
      {
        new Parameter("Bet", bet),
        new Parameter("TypeReward", typeReward),
        new Parameter("MaxPlayer", maxPlayer),
        new Parameter("InGame", inGame)
      };
        FirebaseAnalytics.LogEvent("PVPReplay", param);
    }

    public void RegisterReplayInGame(int state)
    {
        var param = new Parameter[]
        {
            new Parameter("State", state),
        };
        FirebaseAnalytics.LogEvent("ReplayInGame", param);
    }

    public void RegisterGoChatInGame(int state)
    {
        var param = new Parameter[]
        {
            new Parameter("State", state),
        };
        FirebaseAnalytics.LogEvent("GoChatInGame", param);
    }

    public void PlayArena()
    {
        var param = new Parameter[]
        {

        };
        FirebaseAnalytics.LogEvent("PlayArena", param);
    }

    public void CreateClan()
    {
        FirebaseAnalytics.LogEvent("CreateClan");
    }

    public void RequestJoinCLan()
    {
        // Clan member actions share the "MemberAction" event and are told apart by the "Action"
        // parameter. LeaveClan uses the same event with "Leave".
        FirebaseAnalytics.LogEvent("MemberAction", "Action", "SentJoinClan");
    }

    public void HanddlerRequestJoinClan(bool accept)
    {
        // Accept and reject are logged as two separate event names, with no parameters.
        FirebaseAnalytics.LogEvent(accept == true ? "AcceptJoinClan" : "RejectJoinClan");
    }

    public void BuyItemInShopCLan(int idItem)
    {
        FirebaseAnalytics.LogEvent("BuyItemShopClan", "item", idItem);
    }

    public void ExchangeRewardClan(int idReward)
    {
        FirebaseAnalytics.LogEvent("ExchangeRewardClan", "IdReward", idReward);
    }

    public void KichUserClan()
    {
        // Leader actions share the "LeaderAciton" event and are told apart by the "Action"
        // parameter, like the member actions.
        FirebaseAnalytics.LogEvent("LeaderAciton", "Action", "Kich");
    }

    public void TranferLeaderClan()
    {
        FirebaseAnalytics.LogEvent("LeaderAciton", "Action", "TranferLeaderClan");
    }

    public void LeaveClan()
    {
        FirebaseAnalytics.LogEvent("MemberAction", "Action", "Leave");
    }

    public void ShowVideoButton(VideoPlace videoPlace, string state)
    {
        // The ad placement is sent as its enum member name, alongside a caller-supplied state
        // string.
        var param = new Parameter[]
        {
            new Parameter("VideoPlace", videoPlace.ToString()),
            new Parameter("State", state),
        };
        FirebaseAnalytics.LogEvent("ShowVideoButton", param);
    }
    public void WatchVideo(VideoPlace videoPlace)
    {
        var param = new Parameter[]
        {
            new Parameter("VideoPlace", videoPlace.ToString()),
        };
        FirebaseAnalytics.LogEvent("WatchVideo", param);
    }

    public void EndGameEvent(bool isWin, int level)
    {
        // The outcome chooses the event name, and the level goes in the "Level" parameter either
        // way.
        if (isWin)
            FirebaseAnalytics.LogEvent("WinLevelEvent", "Level", level);
        else
            FirebaseAnalytics.LogEvent("LoseLevelEvent", "Level", level);
    }//EndGameEvent
    public void FailedReadDataBestSale()
    {
        FirebaseAnalytics.LogEvent("FailedReadDataBestSale");
    }
    public void PercentDropHttpReq(string result , string url)
    {
        // The request result and URL are both sent as string parameters.
        var param = new Parameter[]
       {
            new Parameter("Result", result),
            new Parameter("Url", url),
       };
        FirebaseAnalytics.LogEvent("PercentDropHttpReq", param);

    }

    public void VideoAdsAvailable(string available)
    {
        FirebaseAnalytics.LogEvent("VideoAdsAvailable", "available", available);
    }
    public void CampainDifficultControl(int level,int wave)
    {
        var param = new Parameter[]
        {
            new Parameter("Level", level),
            new Parameter("Wave", wave),
        };
        FirebaseAnalytics.LogEvent("CampainDifficultControl", param);
    }

    public void PVPDifficultControl(int pvptype, float percentageAdded)
    {
        var param = new Parameter[]
        {
            new Parameter("PVP", pvptype),
            new Parameter("PercentageHPAdded", percentageAdded),
        };
        FirebaseAnalytics.LogEvent("PVPDifficultControl", param);
    }

    public void SpamInter( int result)
    {
        var param = new Parameter[]
       {
            new Parameter("result", result),
       };
        FirebaseAnalytics.LogEvent("SpamInter", param);
    }

    public void ShowInter()
    {
        FirebaseAnalytics.LogEvent("ShowInter");
    }

    public void LoginAccountType(string type)
    {
        var param = new Parameter[]
        {
            new Parameter("type", type),
        };
        // The event is logged under "SaveAccountType", not under the method's name.
        FirebaseAnalytics.LogEvent("SaveAccountType", param);
    }

    public void LoadInter( int result)
    {
        var param = new Parameter[]
        {
            new Parameter("result", result),
        };
        // Same single-parameter layout as SpamInter, with a caller-supplied integer result.
        FirebaseAnalytics.LogEvent("LoadInter", param);
    }

    public void BuyStarterPackSuccess()
    {
        // Logged with no parameters, like the other show and click events.
        FirebaseAnalytics.LogEvent("BuyStarterPackSuccess");
    }
    #endregion
}
