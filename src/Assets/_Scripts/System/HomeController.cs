/*
 * Runs the home menu screen. Start copies remote-config values into static ItemManager fields,
 * closes any PvP and chat session, and wires each menu button to a handler. It then picks which
 * promotion or recommendation popup to show and advances a daily-return counter kept in
 * PlayerPrefs. Most click handlers play the click sound and then either open a popup or load a
 * scene; the scene-loading ones, apart from ClickTryNowBomb, first clear the static
 * ItemManager.isHome flag that Start sets. Best-sale banners go through a coroutine: it waits two
 * seconds, then CheckBestSalePack picks a pack from per-pack timestamps stored under
 * "TimeBestSale" plus the pack number, and ShowBestSale turns on that pack's banner.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using ABIPlugins;
using System.Collections.Generic;
using BraroTo;
using Facebook.Unity;

/// <summary>
/// Home screen controller, reached by other code through its Singleton base. All button listeners
/// are added in Start, so none of the buttons respond until Start has run.
/// </summary>
public class HomeController : Singleton<HomeController>
{
    /// <summary>
    /// Position in the 28-step daily gift cycle. It is loaded from the "DayReturn" key and moved
    /// forward at most once per new calendar day in Start. After an advance it holds a value from 1
    /// to 28.
    /// </summary>
    public static int dayReturn;

    public Button addCrystal;
    public Button btnSingleplayer;
    public Button btnMultiplayer;
    public Button btnUpgrade;
    public Button btnDailyTask;
    public Button btnLeader;
    public Button btnService;
    public Button btnSpin;
    public Button btnClan;
    public Button btnFirsttime;
    public Button btnVip;
    public Button btnCard;
    public Sprite sprSpinVip;

    /// <summary>
    /// Shown by ShowBestSale, which also adds its click listener.
    /// </summary>
    public Button btnBestSale;
    /// <summary>
    /// Banner objects that ShowBestSale turns on, one for each best-sale pack number. The Friday
    /// banner replaces all of them while the local day of year is between 326 and 329 inclusive.
    /// </summary>
    public GameObject objBestSaleCrystal;
    public GameObject objBestSaleTerminator;
    public GameObject objBestSaleEpic;
    public GameObject objBestSaleBall;
    public GameObject objBestSaleGold;
    public GameObject objBestSaleTicket;
    public GameObject objBestSaleFriday;

    //Avatar
    public GameObject avatarFrame;
    /// <summary>
    /// Always set to the opposite visibility of avatarFrame by CheckShowAvatar.
    /// </summary>
    public GameObject backObj;
    public Image imgAvatar;
    public Button btnAvatar;
    public Text txtLevelMax;

    public GameObject notiQuest;
    /// <summary>
    /// Small overlay on btnFirsttime. SetIconSale turns it on only for the ticket and ship sale
    /// packs and gives it a sprite from listSprShip or sprTicket.
    /// </summary>
    public GameObject iconShip;
    /// <summary>
    /// Indexed 0 to 5 by SetIconSale, one entry per ship sale pack type, so it needs at least six
    /// sprites.
    /// </summary>
    public List<Sprite> listSprShip;
    public Sprite sprSalePack;
    public Sprite sprSaleGold;
    public Sprite sprSaleCrystal;
    public Sprite sprSaleShip;
    public Sprite sprSaleTicket;
    public Sprite sprTicket;
    public Text txtFirsttime;
    /// <summary>
    /// True when btnFirsttime should open the starter-pack popup, false when it should open the
    /// sale dialog for the stored "ItemSale" pack. CheckStartpackOrSale writes it and
    /// ClickStartpack reads it.
    /// </summary>
    bool isStart;
    public bool isSpinning;
    public bool isStaySpin;
    public bool isOpenChest;
    private WaitForSeconds waitShowBestSale;
    /// <summary>
    /// Both components are added in Start to one new GameObject. A leaderboard open asks for the
    /// global board first and requests the country board only after the global one succeeds.
    /// </summary>
    TestQueryLeaderboard dataLeaderBoardGlobal;
    TestQueryLeaderboardCountry dataLeaderBoardCountry;
    public Sprite sprButtonSale;
    public Image imgShipSale;
    /// <summary>
    /// Indexed 0 to 5 by SetIconSale. Index 5 is also used by ShowBestSale for pack 4.
    /// </summary>
    public List<Sprite> listShipSale;
    public Sprite sprShipDefault;
    /// <summary>
    /// CheckGrateful shows exactly one of btnGrateful and btnMail at a time.
    /// </summary>
    public Button btnGrateful;
    public GameObject btnMail;

    private void Start()
    {
        // Batch data is saved before any of the values below are changed.
        Singleton<SyncGameManager>.Instance.SaveBatchData();
        // Sets CARD_SUPER_TIME to 1 the first time the player is found at level 12 or higher.
        // Nothing in this class sets it back to 0.
        if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) == 0 && DecodeData.Get(GAMESTATE.LEVEL, 0) >= 12)
        {
            DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, 1);
        }

        // Per-session offer values are reset to fixed defaults on each return to home, before the
        // remote-config reads below.
        ItemManager.isSpecialDrone = false;
        ItemManager.isOneTimeOffer = false;
        ItemManager.firstStarterPrice = 3;
        ItemManager.firstCrystalPrice = 2;
        //Rate show Popup Recommend Play
        ItemManager.rateRecommendPopup = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.rate_recommend_popup);
        ItemManager.starterPackGroup = 2;
        ItemManager.typeStarterPack1 = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.starter_pack1_type);

        //Get RemoteConfig
        TSingleton<GameContext>.Instance.syncGameProgessDuration = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.min_sync_game_progress_durarion_in_seconds);
        ItemManager.rate_Slow_Motion = TSingleton<FBRemoteConfigManager>.Instance.GetFloatValue(RemoteConfigKey.slow_motion_ratio);
        ItemManager.showLogicReviveGold = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.show_logic_button_gold_revive);
        ItemManager.showVideoTurn2Rivive = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.show_video_turn2_revive);
        ItemManager.rateInappPopupEndgame = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.rate_inapp_endgame_show);
        ItemManager.max_crystal_bonus_video = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.max_crystal_bonus_video);
        ItemManager.offset_percent_gold_revive = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.offset_percent_gold_revive);

        ItemManager.rate_DailyGift_X2Reward = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.rate_DailyGift_X2Reward);
        ItemManager.rate_DailyTask_X2Reward = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.rate_DailyTask_X2Reward);
        ItemManager.rate_Spin_X2Reward = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.rate_Spin_X2Reward);
        ItemManager.rate_Weeky_X2Reward = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.rate_Weeky_X2Reward);
        ItemManager.on_off_DailyGift_X2Reward_HotItem = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.on_off_DailyGift_X2Reward_HotItem);
        ItemManager.on_off_DailyTask_X2Reward_Task3 = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.on_off_DailyTask_X2Reward_Task3);
        ItemManager.on_off_DailyTask_X2Reward_Task5 = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.on_off_DailyTask_X2Reward_Task5);

        ItemManager.cooldown_Popup_Inapp = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.cooldown_Popup_Inapp);
        ItemManager.cooldown_First_VideoBonus = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.cooldown_First_VideoBonus);
        ItemManager.cooldown_FreeGold_Video = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.cooldown_FreeGold_Video);
        ItemManager.day_starterpack = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.day_starterpack);
        ItemManager.position_subscription_shop = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.position_subscription_shop);
        ItemManager.check_vip_for_starterpack = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.check_vip_for_starterpack);

        // A slow-motion ratio of exactly 0 is replaced with 0.1, so the factor stored for later
        // use is never zero.
        if (ItemManager.rate_Slow_Motion == 0f)
            ItemManager.rate_Slow_Motion = 0.1f;

        // Any PvP or chat connection left open by the previous screen is closed on arrival at
        // home.
        PvPSington<PvPPhotonEventHandler>.Instance.Disconnect();
        ChatHandler.Instance.Disconnected();

        // Daily Task
        DailyQuestManager.instance.CheckTimePlay();

        // Defaults to an empty string when the key was never stored. The value is passed to
        // FlagManager.LoadData unchanged.
        string url = PlayerPrefs.GetString("countryIpUrl", string.Empty);

        TSingleton<FlagManager>.Instance.LoadData(url);

        //Push Notification
        if (GAMESTATE.isPushNotification)
        {
            LocalNotification.ClearNotifications();
            Singleton<NotificationManager>.Instance.PushNotification();
            GAMESTATE.isPushNotification = false;
        }

        //Load Spin VIP
        if (ItemManager.combatPower > 150000)
        {
            btnSpin.GetComponent<Image>().sprite = sprSpinVip;
        }

        //Reset level chọn qua campaign
        ItemManager.levelSpecial = 0;
        ItemManager.isSpecialMode = false;
        // Ad type returns to ADMOB on each visit to home.
        ItemManager.typeAds = ItemManager.TypeAds.ADMOB;

        Singleton<WaitScene>.Instance.HideLoading();
        // A new host object for the two leaderboard components is created every time Start runs.
        GameObject objLeader = new GameObject();
        dataLeaderBoardGlobal = objLeader.AddComponent<TestQueryLeaderboard>();
        dataLeaderBoardCountry = objLeader.AddComponent<TestQueryLeaderboardCountry>();

        //PVPRandom
        if (!TSingleton<PVPRandomModeController>.Instance.IsInitialize)
        {
            Singleton<BraroTo.RequestMananger>.Instance.ReadPvPRandomInfoBehaviour.Request(
                (bool isPvPRandom, bool isRadomPlaying, long remainTime) =>
                {
                    TSingleton<PVPRandomModeController>.Instance.Init(isRadomPlaying, remainTime);
                }
            );
        }
        waitShowBestSale = new WaitForSeconds(2);
        ItemManager.isHome = true;
        ItemManager.isPassCampaign = false;

        CrossAdsManager.Instance.HideFloatAds();
        SoundManager.instance.PlayMenuMusicBg();

        // Listeners are added once for each Start call. They only forward to the private handlers
        // below.
        btnSingleplayer.onClick.AddListener(() =>
        {
            ClickSingleplayer();
        });
        btnMultiplayer.onClick.AddListener(() =>
        {
            ClickMultiplayer();
        });
        btnUpgrade.onClick.AddListener(() =>
        {
            ClickUpgrade();
        });
        btnDailyTask.onClick.AddListener(() =>
        {
            ClickDailyTask();
        });
        btnLeader.onClick.AddListener(() =>
        {
            ClickLeaderboard();
        });
        btnService.onClick.AddListener(() =>
        {
            ClickService();
        });
        btnClan.onClick.AddListener(() =>
        {
            ClickClan();
        });
        btnVip.onClick.AddListener(() =>
        {
            ClickVip();
        });
        btnFirsttime.onClick.AddListener(() =>
        {
            ClickStartpack();
        });
        btnCard.onClick.AddListener(() =>
        {
            ClickCard();
        });
        btnSpin.onClick.AddListener(() =>
        {
            ClickSpin();
        });
        btnAvatar.onClick.AddListener(() =>
        {
            ClickAvatar();
        });

        addCrystal.onClick.AddListener(() =>
        {
            ChangeCrystal();
        });

        //Check Update Version
        if (!GAMESTATE.isCheckUpdate)
        {
            GAMESTATE.isCheckUpdate = true;
            DungRequestBehaviour.mCheckVersionUpdate.Request(new CheckVersionUpdate.DelegateResultCheckVersionUpdate(ShowUpdate));
        }

        // For example, a stored level of 7 produces "Lv 7", and a missing level produces "Lv 0".
        txtLevelMax.text = "Lv " + DecodeData.Get(GAMESTATE.LEVEL, 0).ToString();

        //Không check mạng thì ko cho vào BXH
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Network reachability is checked only here, so the leaderboard button keeps this
            // state until Start runs again.
            btnLeader.gameObject.SetActive(false);
        }
        else
        {
            btnLeader.gameObject.SetActive(true);
        }

        SetAvatarFB();
        // Shows the avatar frame and hides backObj. ClickService and ClickSpin reverse this before
        // opening their popups.
        CheckShowAvatar(true);

        //Show Starter Pack Vào Lần đầu chơi game
        CheckStartpackOrSale();

        //Go to screen from popup
        if (DailyQuestManager.isGoSpin)
        {
            SingletonPopup<SpinController>.Instance.Show();
            DailyQuestManager.isGoSpin = false;
            return;
        }
        if (DailyQuestManager.isGoInvite)
        {
            SingletonPopup<UIService>.Instance.Show();
            DailyQuestManager.isGoInvite = false;
            return;
        }
        if (DailyQuestManager.isGoChest)
        {
            SingletonPopup<SpinController>.Instance.Show();
            return;
        }
        //Show Best Sale
        if (Singleton<ItemManager>.Instance.GetDayTotalPlay() > 3)
        {
            StartCoroutine(WaitCheckBestSale());
        }
        else
        {
            btnFirsttime.gameObject.SetActive(true);
        }
        //Show Sale session

        ItemManager.countGoHome++;
        // Needs no active best sale, at least a second visit to home, and more than one play day.
        // The branch order matters. Level 12 or higher with no PvP game yet shows the Multi
        // recommendation. Otherwise level 20 (timeCheckPack) or higher shows Clan only if clan was
        // never played. The level 16 branch therefore only covers levels 16 to 19 where PvP was
        // already played. A player at level 20 or higher who has played both PvP and clan gets
        // nothing.
        if (!GAMESTATE.isBestSale && ItemManager.countGoHome >= 2 && Singleton<ItemManager>.Instance.GetDayTotalPlay() > 1)
        {
            if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 12 && PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_PVP, 0) == 0)
            {
                SingletonPopup<UIRecommendPlay>.Instance.Show(TypeRecommendPlay.Multi);
            }
            else if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= timeCheckPack)
            {
                if (PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_CLAN, 0) == 0)
                {
                    SingletonPopup<UIRecommendPlay>.Instance.Show(TypeRecommendPlay.Clan);
                }
            }
            else if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 16)
            {
                // Boss World takes priority over Event. Each needs its static availability flag
                // and no earlier play of that mode.
                if (GAMESTATE.isBossWorldGoing && PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_BOSSWORLD, 0) == 0)
                {
                    SingletonPopup<UIRecommendPlay>.Instance.Show(TypeRecommendPlay.BossWorld);
                }
                else if (GAMESTATE.GetEvent && PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_EVENT, 0) == 0)
                {
                    SingletonPopup<UIRecommendPlay>.Instance.Show(TypeRecommendPlay.Event);
                }
            }
            else
            {
                // Random.Range with int bounds returns 0 to 99. A value of 0 to 29 (30%) tries the
                // sale pack, 30 to 59 (30%) tries the subscription and falls back to the sale
                // pack, and 60 to 99 shows nothing.
                int randSale = UnityEngine.Random.Range(0, 100);
                if (randSale < 30)
                {
                    // The sale pack is offered at most once per session, and only while total play
                    // days are at most four times day_starterpack. For example, day_starterpack =
                    // 5 allows it up to day 20.
                    if (!ItemManager.isShowSaleSession && Singleton<ItemManager>.Instance.GetDayTotalPlay() <= ItemManager.day_starterpack * 4)
                    {
                        Debug.Log("Sale");
                        ActiveSalePack(true);
                    }
                }
                else if (randSale >= 30 && randSale < 60)
                {
                    // The subscription popup is skipped once it has shown this session, or once it
                    // has been shown 5 times for the current subscription type.
                    if (!ItemManager.isShowSubscription && Singleton<ItemManager>.Instance.GetCountShowSub((int)SubscriptionManager.showSubscription) < 5)
                    {
                        Debug.Log("Sub");
                        SingletonPopup<UiSubscription>.Instance.Show();
                    }
                    else if (!ItemManager.isShowSaleSession && Singleton<ItemManager>.Instance.GetDayTotalPlay() <= ItemManager.day_starterpack * 4)
                    {
                        Debug.Log("Sale");
                        ActiveSalePack(true);
                    }

                }
            }
        }

        // One-time adjustment guarded by its own key. If the stored day differs from today, DayNew
        // is moved to yesterday's day of year, so the new-day check below treats today as a
        // consecutive return. The guard key is only set when the days differ, so an equal day
        // leaves the check pending for the next Start.
        if (PlayerPrefs.GetInt("ResetTimeFukUser2702", 0) == 0)
        {
            if (TimeFromToGoogle.Instance.Now().DayOfYear != PlayerPrefs.GetInt("DayNew", 0))
            {
                PlayerPrefs.SetInt("DayNew", TimeFromToGoogle.Instance.Now().DayOfYear - 1);
                PlayerPrefs.SetInt("YearNew", TimeFromToGoogle.Instance.Now().Year);
                Debug.Log("Reset day roi ne:" + PlayerPrefs.GetInt("Day"));
                PlayerPrefs.SetInt("ResetTimeFukUser2702", 1);
            }
        }

        // Runs on every Start that gets this far, whether or not a new day is detected below.
        DailyQuestManager.instance.ActiveDailyQuest();
        DailyQuestManager.SavePrefCurrent();

        // A non-empty stored clan name adds 1 to the social quest entry 38 on each visit to home.
        if (PlayerPrefs.GetString("ClanName") != string.Empty)
        {
            DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 38);
        }
        // Only ever switches the quest notification on; nothing in this class switches it off.
        CheckNotifiQuest();

        // A DayNew of 0 is treated as the first run. Today's day of year and year are stored, and
        // no gift is given. On January 1 the adjustment above can also leave DayNew at 0.
        if (PlayerPrefs.GetInt("DayNew", 0) == 0)
        {
            PlayerPrefs.SetInt("DayNew", TimeFromToGoogle.Instance.Now().DayOfYear);
            PlayerPrefs.SetInt("YearNew", TimeFromToGoogle.Instance.Now().Year);
        }
        else
        {
            // Year rollover: if the year is exactly one more than YearNew, DayNew is reset to 0
            // and the rest of this block sees day 0. For example, a last visit on the last day of
            // a year followed by a visit on January 1 gives 1 == 0 + 1, so the streak continues.
            // Any later day in January breaks it.
            if (TimeFromToGoogle.Instance.Now().Year == PlayerPrefs.GetInt("YearNew") + 1)
            {
                PlayerPrefs.SetInt("DayNew", 0);
                PlayerPrefs.SetInt("YearNew", TimeFromToGoogle.Instance.Now().Year);
            }

            dayReturn = PlayerPrefs.GetInt("DayReturn", 0);
            Debug.Log("---dayReturn:" + dayReturn);
            Debug.Log("---DateTime.Now.Year:" + TimeFromToGoogle.Instance.Now().ToString());
            Debug.Log("---DateTime.Now.DayOfYear:" + TimeFromToGoogle.Instance.Now().DayOfYear);
            Debug.Log("---DayNew:" + PlayerPrefs.GetInt("DayNew", 0));

            int allDayReturn = PlayerPrefs.GetInt("AllDayReturn", 0);

            // Each of these three cases sets isCheckRentGun and skips the gift and the counter
            // advance: level 2 or lower, a clock year earlier than the stored year, or a day
            // already counted (dayReturn nonzero and today on or before DayNew). The
            // already-counted case also reloads and saves quest progress. Because the counter is
            // skipped at level 2 or lower, DayNew keeps its first-run value until the player
            // passes level 2.
            if (DecodeData.Get(GAMESTATE.LEVEL, 0) <= 2)
            {
                ItemManager.isCheckRentGun = true;
            }
            else if (TimeFromToGoogle.Instance.Now().Year < PlayerPrefs.GetInt("YearNew", 0))
            {
                ItemManager.isCheckRentGun = true;
            }
            else if (dayReturn != 0 && TimeFromToGoogle.Instance.Now().DayOfYear <= PlayerPrefs.GetInt("DayNew", 0))
            {
                ItemManager.isCheckRentGun = true;
                DailyQuestManager.GetCurrentValue();
                DailyQuestManager.SavePrefCurrent();
            }
            else
            {
                // A visit exactly one day after DayNew extends the AllDayReturn streak and clears
                // isCheckRentGun. Any larger gap resets the streak to 0 and leaves isCheckRentGun
                // as it was.
                if (TimeFromToGoogle.Instance.Now().DayOfYear == (PlayerPrefs.GetInt("DayNew", 0) + 1))
                {
                    MGDebug.Log(DevId.Quarelix, "Check Daily Gift");
                    ItemManager.isCheckRentGun = false;
                    allDayReturn++;
                }
                else
                {
                    allDayReturn = 0;
                }

                // Cycles 1 to 28. A stored 0 becomes 1, 27 becomes 28, and 28 wraps back to 1. A
                // stored value above 28 also restarts at 1.
                if (dayReturn < 28)
                {
                    dayReturn++;
                }
                else
                {
                    dayReturn = 1;
                }
                SingletonPopup<UIDailyGiftNew>.Instance.Show(dayReturn, false);

                Debug.Log("dayReturn:" + dayReturn);

                // Today is saved as counted along with the new cycle position and streak.
                // ActiveDay is incremented here, so it counts every day on which a gift was given.
                PlayerPrefs.SetInt("DayNew", TimeFromToGoogle.Instance.Now().DayOfYear);
                PlayerPrefs.SetInt("DayReturn", dayReturn);
                PlayerPrefs.SetInt("ActiveDay", PlayerPrefs.GetInt("ActiveDay", 0) + 1);
                PlayerPrefs.SetInt("AllDayReturn", allDayReturn);

                // The three counters are sent as Facebook events after they have been saved.
                SingletonGame<FBManager>.Instance.PutEventFB("AllDayReturn", allDayReturn);
                SingletonGame<FBManager>.Instance.PutEventFB("DayReturn", dayReturn);
                SingletonGame<FBManager>.Instance.PutEventFB("ActiveDay", PlayerPrefs.GetInt("ActiveDay"));

                // The new-day quest flag is cleared before the daily quests are activated again
                // for the new day.
                PlayerPrefs.SetInt("IsNewDailyQuest1", 0);
                DailyQuestManager.instance.ActiveDailyQuest();
                DailyQuestManager.SavePrefCurrent();
                CheckNotifiQuest();
            }
        }
    }

    /// <summary>
    /// Shows the grateful button only when FIRST_BUY_INAPP is exactly 1. In every other case,
    /// including a missing value, the mail button is shown instead.
    /// </summary>
    public void CheckGrateful()
    {
        bool isGrateful = DecodeData.Get(GAMESTATE.FIRST_BUY_INAPP, 0) == 1;
        btnGrateful.gameObject.SetActive(isGrateful);
        btnMail.SetActive(!isGrateful);
    }

    /// <summary>
    /// Callback for the version check started in Start. It shows the server's message only when an
    /// update is needed and does nothing otherwise.
    /// </summary>
    private void ShowUpdate(bool needUpdate, string message)
    {
        if (needUpdate)
        {
            SingletonPopup<PopupUpdate>.Instance.Show(message);
        }
    }

    /// <summary>
    /// Runs 2 seconds after Start. Pack type 6 is shown directly. Any other type goes through
    /// CheckBestSalePack, which writes packBestSaling, and ShowBestSale then uses that value. If
    /// the type is outside 1 to 5, CheckBestSalePack leaves packBestSaling as it was and that
    /// earlier value is shown.
    /// </summary>
    IEnumerator WaitCheckBestSale()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("BestSale:" + GAMESTATE.isBestSale);
        if (GAMESTATE.isBestSale)
        {
            if (GAMESTATE.dataBestSale.type == 6)
            {
                ShowBestSale(6);
                ItemManager.packBestSaling = 6;
            }
            else
            {
                Debug.Log("CheckBestSale");
                CheckBestSalePack(GAMESTATE.dataBestSale.type);

                ShowBestSale(ItemManager.packBestSaling);
            }

            // With a best-sale pack chosen, the stored sale item is reset to 0.
            if (ItemManager.packBestSaling != 0)
            {
                PlayerPrefs.SetInt("ItemSale", 0);
            }

            // The best-sale popup opens on its own only until it has been marked as shown, and
            // only when the in-app popup check allows it.
            if (!ItemManager.isBestSaleShowed)
            {
                if (Singleton<ItemManager>.Instance.CheckShowPopupInapp())
                    SingletonPopup<UIBestSale>.Instance.Show(ItemManager.packBestSaling);
            }

            btnFirsttime.gameObject.SetActive(false);
            Singleton<GoldInapp>.Instance.ActiveSpriteSale();
        }
        else
        {
            btnFirsttime.gameObject.SetActive(true);
        }
    }

    public void CheckNotifiQuest()
    {
        if (DailyQuestManager.GetNotifiCation())
        {
            notiQuest.SetActive(true);
        }
    }

    /// <summary>
    /// Decides whether btnFirsttime works in starter-pack mode or sale mode. When
    /// check_vip_for_starterpack is 0, sale mode needs more than 4 × day_starterpack play days and
    /// a bought starter pack. Otherwise it needs the same day count and a nonzero VIP value. For
    /// example, day_starterpack = 3 gives sale mode from day 13. In starter-pack mode the button
    /// sprite is not changed.
    /// </summary>
    public void CheckStartpackOrSale()
    {
        MGDebug.Log(DevId.Quarelix, PlayerPrefs.GetInt(GAMESTATE.STARTER_PACK_BUYED) + " " + ItemManager.day_starterpack);

        if (ItemManager.check_vip_for_starterpack == 0)
        {
            if (Singleton<ItemManager>.Instance.GetDayTotalPlay() > (ItemManager.day_starterpack * 4) &&
                PlayerPrefs.GetInt(GAMESTATE.STARTER_PACK_BUYED) == 1)
            {
                isStart = false;
                SetIconSale();
                txtFirsttime.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("title_sale");
            }
            else
            {
                isStart = true;
                txtFirsttime.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("title_firsttime");
            }
        }
        else
        {
            if (Singleton<ItemManager>.Instance.GetDayTotalPlay() > (ItemManager.day_starterpack * 4) && DecodeData.Get(GAMESTATE.VIP, 0) != 0)
            {
                isStart = false;
                SetIconSale();
                txtFirsttime.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("title_sale");
            }
            else
            {
                isStart = true;
                txtFirsttime.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("title_firsttime");
            }
        }
    }

    /// <summary>
    /// Sets btnFirsttime's sprite from the stored "ItemSale" number. 10 gives gold, 12 gives
    /// crystal, 4 gives ticket, 0 to 3 and 9, 11, 14, 15 and 17 give the pack sprite, and 5 to 8,
    /// 13 and 16 give the ship sprite. Ticket and ship values also show iconShip. Any other number
    /// leaves the sprite as it was. The icon is hidden first so that only the matching branch can
    /// show it.
    /// </summary>
    public void SetIconSale()
    {
        iconShip.SetActive(false);

        //Set Icon type pack Sale
        if (PlayerPrefs.GetInt("ItemSale") == 10)
        {
            btnFirsttime.GetComponent<Image>().sprite = sprSaleGold;
        }
        else if (PlayerPrefs.GetInt("ItemSale") == 12)
        {
            btnFirsttime.GetComponent<Image>().sprite = sprSaleCrystal;
        }
        else if (PlayerPrefs.GetInt("ItemSale") == 4)
        {
            iconShip.SetActive(true);
            btnFirsttime.GetComponent<Image>().sprite = sprSaleTicket;
        }
        else if (PlayerPrefs.GetInt("ItemSale") >= 0 && PlayerPrefs.GetInt("ItemSale") <= 3)
        {
            btnFirsttime.GetComponent<Image>().sprite = sprSalePack;
        }
        else if (PlayerPrefs.GetInt("ItemSale") == 9 || PlayerPrefs.GetInt("ItemSale") == 11 || PlayerPrefs.GetInt("ItemSale") == 14 || PlayerPrefs.GetInt("ItemSale") == 15 || PlayerPrefs.GetInt("ItemSale") == 17)
        {
            btnFirsttime.GetComponent<Image>().sprite = sprSalePack;
        }
        else if (PlayerPrefs.GetInt("ItemSale") >= 5 && PlayerPrefs.GetInt("ItemSale") <= 8)
        {
            iconShip.SetActive(true);
            btnFirsttime.GetComponent<Image>().sprite = sprSaleShip;
        }
        else if (PlayerPrefs.GetInt("ItemSale") == 13 || PlayerPrefs.GetInt("ItemSale") == 16)
        {
            iconShip.SetActive(true);
            btnFirsttime.GetComponent<Image>().sprite = sprSaleShip;
        }

        //Set sprite ship&button upgrade
        imgShipSale.sprite = sprShipDefault;

        // Each ship pack type sets the same index in listSprShip and listShipSale and swaps the
        // upgrade button to the sale sprite. The ticket pack only changes the icon.
        switch (PlayerPrefs.GetInt("ItemSale"))
        {
            case (int)SalePackType.X2InappTicket:
                iconShip.GetComponent<Image>().sprite = sprTicket;
                iconShip.GetComponent<Image>().SetNativeSize();
                break;
            case (int)SalePackType.SaleInappTerminator:
                iconShip.GetComponent<Image>().sprite = listSprShip[0]; 
                imgShipSale.sprite = listShipSale[0];
                btnUpgrade.GetComponent<Image>().sprite = sprButtonSale;
                break;
            case (int)SalePackType.SaleInappShieldLion:
                iconShip.GetComponent<Image>().sprite = listSprShip[1];
                imgShipSale.sprite = listShipSale[1];
                btnUpgrade.GetComponent<Image>().sprite = sprButtonSale;
                break;
            case (int)SalePackType.SaleInappZapDiamond:
                iconShip.GetComponent<Image>().sprite = listSprShip[2];
                imgShipSale.sprite = listShipSale[2];
                btnUpgrade.GetComponent<Image>().sprite = sprButtonSale;
                break;
            case (int)SalePackType.SaleInappTwinSpark:
                iconShip.GetComponent<Image>().sprite = listSprShip[3];
                imgShipSale.sprite = listShipSale[3];
                btnUpgrade.GetComponent<Image>().sprite = sprButtonSale;
                break;
            case (int)SalePackType.SaleInappHelessWhoop:
                iconShip.GetComponent<Image>().sprite = listSprShip[4];
                imgShipSale.sprite = listShipSale[4];
                btnUpgrade.GetComponent<Image>().sprite = sprButtonSale;
                break;
            case (int)SalePackType.SaleInappIonStorm:
                iconShip.GetComponent<Image>().sprite = listSprShip[5];
                imgShipSale.sprite = listShipSale[5];
                btnUpgrade.GetComponent<Image>().sprite = sprButtonSale;
                break;
        }

        // Resized only while visible, after its sprite may have changed above.
        if (iconShip.activeInHierarchy)
        {
            iconShip.GetComponent<Image>().SetNativeSize();
        }

        btnFirsttime.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// The seven x2 flags are cleared before any check, so they are reset even when the method
    /// returns early. It returns without showing anything when there are more than 3 play days and
    /// a best sale is active. isShowBackHome marks the popup as this session's sale popup, which
    /// stops Start from showing another.
    /// </summary>
    public void ActiveSalePack(bool isShowBackHome = false)
    {
        PlayerPrefs.SetInt("x2Inapp1", 0);
        PlayerPrefs.SetInt("x2Inapp2", 0);
        PlayerPrefs.SetInt("x2Inapp3", 0);
        PlayerPrefs.SetInt("x2Inapp4", 0);
        PlayerPrefs.SetInt("x2Inapp5", 0);
        PlayerPrefs.SetInt("x2Inapp6", 0);
        PlayerPrefs.SetInt("x2Crystal", 0);

        Debug.Log("ItemManager.Instance.GetDayTotalPlay():" + Singleton<ItemManager>.Instance.GetDayTotalPlay());
        if (Singleton<ItemManager>.Instance.GetDayTotalPlay() > 3 && GAMESTATE.isBestSale)
        {
            return;
        }
        // Only above level 3. A random pack is shown only while it has been shown fewer than 3
        // times and the in-app popup check allows it.
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) > 3)
        {
            ItemManager.showedPack = Singleton<ItemManager>.Instance.GetSalePackRandom();
            if (Singleton<ItemManager>.Instance.GetCountSaleShow((int)ItemManager.showedPack) < 3)
            {
                //Check show popup session
                if (Singleton<ItemManager>.Instance.CheckShowPopupInapp())
                {
                    if (isShowBackHome)
                    {
                        ItemManager.isShowSaleSession = true;
                    }
                    SingletonPopup<DialogSaleItem>.Instance.ShowRandom(() =>
                      {
                      }, true);

                    // The crystal pack's show count is never incremented here, so the 3-show limit
                    // does not stop it.
                    if (ItemManager.showedPack != SalePackType.X2InappCrystal)
                    {
                        Singleton<ItemManager>.Instance.SetCountSaleShow((int)ItemManager.showedPack);
                    }
                }


            }
        }
        // For the gold and crystal x2 packs, the gold in-app view switches to its sale sprites.
        // Then the first-time button is refreshed to match the current sale state.
        if (PlayerPrefs.GetInt("ItemSale") == (int)SalePackType.X2InappGold || PlayerPrefs.GetInt("ItemSale") == (int)SalePackType.X2InappCrystal)
        {
            Singleton<GoldInapp>.Instance.ActiveSpriteSale();
        }
        Debug.Log("BBBB");
        CheckStartpackOrSale();
    }

    /// <summary>
    /// Hides the avatar frame and shows backObj before the service popup opens.
    /// </summary>
    public void ClickService()
    {
        CheckShowAvatar(false);
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIService>.Instance.Show();
    }

    public void ClickStartpack()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // In sale mode, a stored pack outside 0 to 17 (below 0 or at least maxPackSale) makes the
        // click do nothing. In starter-pack mode, the popup shows the day returned by
        // GetStarterPackOnDay.
        if (!isStart)
        {
            if ((PlayerPrefs.GetInt("ItemSale", 0) < 0) || (PlayerPrefs.GetInt("ItemSale", 0) >= maxPackSale))
            {
                return;
            }
            SingletonPopup<DialogSaleItem>.Instance.Show(PlayerPrefs.GetInt("ItemSale", 0), true);
        }
        else
        {
            int day = Singleton<ItemManager>.Instance.GetStarterPackOnDay();
            SingletonPopup<UIRecommendStartpack>.Instance.Show(day);
        }
    }

    /// <summary>
    /// When the static GEttop30 flag is false, the scene loads directly. When it is true, the data
    /// is fetched first. The ABI server path shows a wait popup and chains the global, then the
    /// country requests through OnResultGlobal and OnResultCountry. The Firebase path loads the
    /// scene only when its callback reports true.
    /// </summary>
    private void ClickLeaderboard()
    {
        ItemManager.isLoginFBInvite = false;

        ItemManager.isHome = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (FirebaseManager.GEttop30)
        {
            if (TSingleton<GameContext>.Instance.usingAbiServerForGlobalLeaderboard)
            {
                SingletonPopup<UIWating>.Instance.Show();
                dataLeaderBoardGlobal.RequestLeaderBoardGlobal(OnResultGlobal, OnError);
            }
            else
            {
                TSingleton<FirebaseManager>.Instance.Gettop30scorebylive((callback) =>
                {
                    Debug.Log(callback);
                    if (callback)
                    {
                        Singleton<WaitScene>.Instance.LoadScene("NewLeaderBoard");
                    }
                    else
                    {
                        return;
                    }
                });
            }         
        }
        else
        {
            Singleton<WaitScene>.Instance.LoadScene("NewLeaderBoard");
        }
    }

    /// <summary>
    /// Does nothing without a connection. When clans are enabled, a player below level 20
    /// (timeCheckPack) gets a message instead. A saved "currentID" restores the user id and name
    /// and closes chat before InitClan. Without one, the name input popup opens first and InitClan
    /// runs in its callback.
    /// </summary>
    public void ClickClan()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (!RoomManager.CheckConnection())
            return;
        else
        {
            if (GAMESTATE.isClan)
            {
                if (DecodeData.Get(GAMESTATE.LEVEL, 0) < timeCheckPack)
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(
                        LocalizationKey.msg_pass_x_lv_campaign_first, timeCheckPack), null, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
                    return;
                }

                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("currentID")))
                {
                    GAMESTATE.user_id = PlayerPrefs.GetString("currentID");
                    GAMESTATE.name = PlayerPrefs.GetString("NameUser", string.Empty);
                    ChatHandler.Instance.Disconnected();
                    Singleton<DungRequestBehaviour>.Instance.InitClan();
                }
                else
                {
                    SingletonPopup<UIInputName>.Instance.Show(() =>
                    {
                        Singleton<DungRequestBehaviour>.Instance.InitClan();
                    });
                }
            }
            else
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_coming_soon), null, null, string.Empty);
            }
        }
    }

    /// <summary>
    /// Loads the VIP scene.
    /// </summary>
    private void ClickVip()
    {
        ItemManager.isHome = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<WaitScene>.Instance.LoadScene("Vip");
    }

    /// <summary>
    /// Loads the daily task scene.
    /// </summary>
    private void ClickDailyTask()
    {
        ItemManager.isHome = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<WaitScene>.Instance.LoadScene("DailyTask");
    }

    private void ClickUpgrade()
    {		
        ItemManager.isHome = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Only changes 0 to 1; any other stored value is kept.
        if (ItemManager.clickUpgradeHome == 0)
        {
            ItemManager.clickUpgradeHome = 1;
        }
        Singleton<WaitScene>.Instance.LoadScene("Upgrade");
    }

    /// <summary>
    /// Chat is closed before the connection check, so it is closed even when the method returns
    /// early. If PvP random mode is still uninitialized, a loading screen covers the request and
    /// the scene loads inside its callback. Otherwise the scene loads at once.
    /// </summary>
    private void ClickMultiplayer()
    {
        ItemManager.isReplayPvP = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ChatHandler.Instance.Disconnected();
        if (!RoomManager.CheckConnection())
        {
            return;
        }

        //Nếu chưa được Init => Request lại
        if (!TSingleton<PVPRandomModeController>.Instance.IsInitialize)
        {
            Singleton<WaitScene>.Instance.ShowLoading();
            Singleton<BraroTo.RequestMananger>.Instance.ReadPvPRandomInfoBehaviour.Request(
                (bool isPvPRandom, bool isRadomPlaying, long remainTime) =>
                {
                    Singleton<WaitScene>.Instance.HideLoading();
                    TSingleton<PVPRandomModeController>.Instance.Init(isRadomPlaying, remainTime);
                    ItemManager.isHome = false;
                    Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                }
            );
        }
        else
        {
            ItemManager.isHome = false;
            Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
        }
    }

    /// <summary>
    /// Closes chat before loading the level selection scene.
    /// </summary>
    private void ClickSingleplayer()
    {
        ChatHandler.Instance.Disconnected();
        ItemManager.isHome = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
    }

    private void ClickCard()
    {
        ItemManager.isHome = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Random.Range with int bounds gives 0 to 9.
        ItemManager.cardRecommend = UnityEngine.Random.Range(0, 10);
        Singleton<WaitScene>.Instance.LoadScene("Card");
    }

    /// <summary>
    /// Hides the avatar frame and opens the spin popup.
    /// </summary>
    private void ClickSpin()
    {
        CheckShowAvatar(false);
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<SpinController>.Instance.Show();
    }

    #region avatar handle

    /// <summary>
    /// Both objects are optional. Whichever is assigned is set, with backObj always opposite to
    /// avatarFrame.
    /// </summary>
    public void CheckShowAvatar(bool isShow)
    {
        if (backObj != null)
        {
            backObj.SetActive(!isShow);
        }

        if (avatarFrame != null)
        {
            avatarFrame.SetActive(isShow);
        }
    }

    /// <summary>
    /// Only when Facebook reports a login. The stored user object is kept in the user field, and
    /// its k value is passed to the avatar download for imgAvatar.
    /// </summary>
    private void SetAvatarFB()
    {
        if (FB.IsLoggedIn)
        {
            user = GAMESTATE.Us;
            FBAvatarDownloader.Instance.DownloadAvatar(imgAvatar, user.k);
        }
    }

    /// <summary>
    /// The add-crystal button shows an AdMob interstitial.
    /// </summary>
    private void ChangeCrystal()
    {
        TSingleton<AdmobManager>.Instance.ShowInterstitial();
    }

    /// <summary>
    /// Replaced with GAMESTATE.Us by SetAvatarFB and ClickAvatar.
    /// </summary>
    private User user = new User();

    /// <summary>
    /// Opens the friend leaderboard popup with the player's own user data and current avatar
    /// sprite, passing "--" for both text values.
    /// </summary>
    private void ClickAvatar()
    {
        user = GAMESTATE.Us;
        Debug.Log(user.listSpaceShip);
        Debug.Log(user.listCard);
        SingletonPopup<UIFriendLeaderboard>.Instance.Show(user, imgAvatar.sprite, true, "--", "--");
    }

    #endregion avatar handle

    #region Best Sale handle

    /// <summary>
    /// Opens the best-sale popup for the pack chosen by the best-sale check.
    /// </summary>
    private void ClickBestSale()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIBestSale>.Instance.Show(ItemManager.packBestSaling);
    }

    /// <summary>
    /// The first time a pack is shown, a timestamp 20 days from the Google-sourced UTC time is
    /// saved and SaveDaySale is set. CheckBestSalePack clears that flag whenever it chooses a pack,
    /// so the next show writes a fresh 20-day window. The date check below uses local device time,
    /// not the Google-sourced time.
    /// </summary>
    private void ShowBestSale(int targetPack)
    {
        //Fix ngày đầu chỉ được đợt sale đầu thôi
        if (PlayerPrefs.GetInt("SaveDaySale" + targetPack, 0) == 0)
        {
            Singleton<ItemManager>.Instance.WriteTimestamp("TimeBestSale" + targetPack, TimeFromToGoogle.Instance.UtcNow().AddDays(20));
            PlayerPrefs.SetInt("SaveDaySale" + targetPack, 1);
        }

        if (DateTime.Now.DayOfYear >= 326 && DateTime.Now.DayOfYear <= 329)
        {
            objBestSaleFriday.SetActive(true);
        }
        else
        {
            // Packs 1 and 7 to 10 share the crystal banner. Pack 4 also swaps the ship image to
            // index 5 and gives the upgrade button its sale sprite.
            switch (targetPack)
            {
                case 1:
                    objBestSaleCrystal.SetActive(true);
                    break;
                case 2:
                    objBestSaleGold.SetActive(true);
                    break;
                case 3:
                    objBestSaleTicket.SetActive(true);
                    break;
                case 4:
                    objBestSaleTerminator.SetActive(true);
                    imgShipSale.sprite = listShipSale[5];
                    btnUpgrade.GetComponent<Image>().sprite = sprButtonSale;
                    break;
                case 5:
                    objBestSaleEpic.SetActive(true);
                    break;
                case 6:
                    objBestSaleBall.SetActive(true);
                    break;
                case 7:
                    objBestSaleCrystal.SetActive(true);
                    break;
                case 8:
                    objBestSaleCrystal.SetActive(true);
                    break;
                case 9:
                    objBestSaleCrystal.SetActive(true);
                    break;
                case 10:
                    objBestSaleCrystal.SetActive(true);
                    break;
            }
        }

        // The best-sale button replaces the first-time button. A new click listener is added on
        // each call.
        btnFirsttime.gameObject.SetActive(false);
        btnBestSale.gameObject.SetActive(true);

        btnBestSale.onClick.AddListener(() =>
        {
            ClickBestSale();
        });
    }

    /// <summary>
    /// Waits half a second, then shows a "Done!" confirmation.
    /// </summary>
    private IEnumerator ShowDone()
    {
        yield return new WaitForSeconds(0.5f);

        SingletonPopup<DialogConfirm>.Instance.Show("Done!", null, null, string.Empty);
    }

    #endregion Best Sale handle

    /// <summary>
    /// Success chains the country leaderboard request. Failure only hides the wait popup.
    /// </summary>
    private void OnResultGlobal(bool resuft)
    {
        if (resuft)
        {
            dataLeaderBoardCountry.RequestLeaderBoardCountry(OnResultCountry, OnError);
        }
        else
        {            
            SingletonPopup<UIWating>.Instance.Hide();
            return;
        }
    }

    /// <summary>
    /// Shared error handler for both leaderboard requests. It hides the wait popup and passes the
    /// error text to it.
    /// </summary>
    private void OnError(string error)
    {
        SingletonPopup<UIWating>.Instance.Hide(error);
    }

    /// <summary>
    /// The leaderboard scene loads only after both requests succeed. A failure hides the wait popup
    /// and stays on the home screen.
    /// </summary>
    private void OnResultCountry(bool resuft)
    {
        if (resuft)
        {
            SingletonPopup<UIWating>.Instance.Hide();
            Singleton<WaitScene>.Instance.LoadScene("NewLeaderBoard");
        }
        else
        {
            SingletonPopup<UIWating>.Instance.Hide();
            return;
        }
    }

    /// <summary>
    /// Checks packs 1 to 5 in order. For each pack, days left is that pack's "TimeBestSale" day of
    /// year minus today's, floored at 0. A missing timestamp defaults to now and gives 0. With 2 to
    /// 19 days left the pack is skipped and the next one is tried. Otherwise it is chosen:
    /// packBestSaling is set and its SaveDaySale flag is cleared. For example, a timestamp on day
    /// 100 and today 95 gives 5, so the pack is skipped, while today 99 gives 1, so it is chosen.
    /// Only days of the year are compared, so a timestamp in the next year counts as a large
    /// negative and becomes 0.
    /// </summary>
    private void CheckBestSalePack(int targetPack)
    {
        if (targetPack == 1)
        {
            countCheck++;
            timeBestSale = Singleton<ItemManager>.Instance.ReadTimestamp("TimeBestSale" + targetPack, TimeFromToGoogle.Instance.UtcNow().AddDays(0));
            int day = timeBestSale.DayOfYear - TimeFromToGoogle.Instance.UtcNow().DayOfYear;
            Debug.Log(day + " " + TimeFromToGoogle.Instance.UtcNow().DayOfYear);

            if (day < 0)
            {
                day = 0;
            }
            // Pack 1 is also skipped when the crystal check for 1500 passes. When pack 1 is
            // chosen, the player's in-app group changes it to 7, 1, 10 or 9. An unmatched group
            // keeps 1. None of these values match the checks below, so the choice stands.
            if ((day < timeCheckPack && day >= 2) || Singleton<GoldInapp>.Instance.CheckCrystal(1500))
            {
                targetPack++;
                Debug.Log(targetPack);
            }
            else
            {
                switch (Singleton<ItemManager>.Instance.GetGroupUserInapp())
                {
                    case (int)Inapp2Group.Group1:
                        targetPack = 7;
                        break;
                    
                    case (int)Inapp2Group.Group2:
                        targetPack = 1;
                        break;
                    
                    case (int)Inapp2Group.Group3:
                        targetPack = 10;
                        break;
                    
                    case (int)Inapp2Group.Group4:
                        targetPack = 9;
                        break;
                }
                ItemManager.packBestSaling = targetPack;
                PlayerPrefs.SetInt("SaveDaySale" + targetPack, 0); //Fix ngày đầu chỉ được đợt sale đầu thôi
            }
        }
        // Pack 2 is never checked and always moves on to pack 3.
        if (targetPack == 2)
        {
            targetPack++;
        }
        if (targetPack == 3)
        {
            countCheck++;
            timeBestSale = Singleton<ItemManager>.Instance.ReadTimestamp("TimeBestSale" + targetPack, TimeFromToGoogle.Instance.UtcNow().AddDays(0));
            int day = timeBestSale.DayOfYear - TimeFromToGoogle.Instance.UtcNow().DayOfYear;
            Debug.Log(day + " " + TimeFromToGoogle.Instance.UtcNow().DayOfYear);

            if (day < 0)
            {
                day = 0;
            }
            if (day < timeCheckPack && day >= 2)
            {
                targetPack++;
                Debug.Log(targetPack);
            }
            else
            {
                ItemManager.packBestSaling = targetPack;
                PlayerPrefs.SetInt("SaveDaySale" + targetPack, 0); //Fix ngày đầu chỉ được đợt sale đầu thôi
            }
        }
        if (targetPack == 4)
        {
            countCheck++;
            timeBestSale = Singleton<ItemManager>.Instance.ReadTimestamp("TimeBestSale" + targetPack, TimeFromToGoogle.Instance.UtcNow().AddDays(0));
            int day = timeBestSale.DayOfYear - TimeFromToGoogle.Instance.UtcNow().DayOfYear;
            Debug.Log(day + " " + TimeFromToGoogle.Instance.UtcNow().DayOfYear);

            if (day < 0)
            {
                day = 0;
            }
            // Pack 4 is also skipped when the stored value for ship 9 is 1.
            if ((day < timeCheckPack && day >= 2) || DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(9), 0) == 1)
            {
                targetPack++;
                Debug.Log(targetPack);
            }
            else
            {
                ItemManager.packBestSaling = targetPack;
                PlayerPrefs.SetInt("SaveDaySale" + targetPack, 0); //Fix ngày đầu chỉ được đợt sale đầu thôi
            }
        }
        if (targetPack == 5)
        {
            countCheck++;
            timeBestSale = Singleton<ItemManager>.Instance.ReadTimestamp("TimeBestSale" + targetPack, TimeFromToGoogle.Instance.UtcNow().AddDays(0));
            int day = timeBestSale.DayOfYear - TimeFromToGoogle.Instance.UtcNow().DayOfYear;
            Debug.Log(day + " " + TimeFromToGoogle.Instance.UtcNow().DayOfYear);

            if (day < 0)
            {

                day = 0;
            }
            // When pack 5 is skipped as well, the check wraps to pack 1. countCheck goes up once
            // for each pack checked (pack 2 is not counted), so a full pass adds 4. The recursive
            // pass only runs while the total is at most 4. If every pack is skipped, the second
            // pass ends with packBestSaling = 1. countCheck is never reset in this class, so later
            // calls on the same instance do not recurse.
            if (day < timeCheckPack && day >= 2)
            {
                targetPack = 1;
                Debug.Log(targetPack);
                if (countCheck <= 4)
                {
                    CheckBestSalePack(targetPack);
                }
                else
                {
                    ItemManager.packBestSaling = targetPack;
                    Debug.Log("End:" + targetPack);
                }
            }
            else
            {
                PlayerPrefs.SetInt("SaveDaySale" + targetPack, 0); //Fix ngày đầu chỉ được đợt sale đầu thôi
                ItemManager.packBestSaling = targetPack;
            }
        }
    }

    /// <summary>
    /// Scratch value that holds the timestamp of the pack being checked.
    /// </summary>
    private DateTime timeBestSale;
    private TimeSpan countTimeBestSale;
    /// <summary>
    /// Used both as a level gate (clan access and the clan recommendation) and as the upper bound
    /// of the skip window in CheckBestSalePack.
    /// </summary>
    public const int timeCheckPack = 20;
    /// <summary>
    /// ClickStartpack accepts only stored sale items from 0 up to, but not including, this value.
    /// </summary>
    private const int maxPackSale = 18;
    int sizeSale = 18;
    int countCheck;

    #region test pack

    /// <summary>
    /// Sets "DayTotalPlay" to 19, then runs 20 iterations (i from 20 to 39). Each one writes back
    /// one more than GetDayTotalPlay and shows a random sale pack while its show count is under 3.
    /// Packs that have reached 3 shows are logged as errors. It changes real PlayerPrefs and show
    /// counts.
    /// </summary>
    private void TestPackSale()
    {
        PlayerPrefs.SetInt("DayTotalPlay", 19);
        for (int i = timeCheckPack; i < 40; i++)
        {
            PlayerPrefs.SetInt("DayTotalPlay", Singleton<ItemManager>.Instance.GetDayTotalPlay() + 1);
            ItemManager.showedPack = Singleton<ItemManager>.Instance.GetSalePackRandom();

            if (Singleton<ItemManager>.Instance.GetCountSaleShow((int)ItemManager.showedPack) < 3)
            {
                SingletonPopup<DialogSaleItem>.Instance.ShowRandom(() =>
                  {
                  }, true);

                if (ItemManager.showedPack != SalePackType.X2InappCrystal)
                {
                    Singleton<ItemManager>.Instance.SetCountSaleShow((int)ItemManager.showedPack);
                }
            }
            else
            {
                Debug.LogError("Sale day:" + Singleton<ItemManager>.Instance.GetDayTotalPlay() + " -- Disable:" + ItemManager.showedPack);
            }
        }
    }

    /// <summary>
    /// Same loop over 100 days starting from 0, but it uses the not-sale show counts and passes
    /// false to ShowRandom.
    /// </summary>
    private void TestPackNotSale()
    {
        PlayerPrefs.SetInt("DayTotalPlay", 0);
        for (int i = 0; i < 100; i++)
        {
            PlayerPrefs.SetInt("DayTotalPlay", Singleton<ItemManager>.Instance.GetDayTotalPlay() + 1);
            ItemManager.showedPack = Singleton<ItemManager>.Instance.GetSalePackRandom();

            if (Singleton<ItemManager>.Instance.GetCountNotSaleShow((int)ItemManager.showedPack) < 3)
            {
                SingletonPopup<DialogSaleItem>.Instance.ShowRandom(() =>
                  {
                  }, false);

                if (ItemManager.showedPack != SalePackType.X2InappCrystal)
                {
                    Singleton<ItemManager>.Instance.SetCountNotSaleShow((int)ItemManager.showedPack);
                }
            }
            else
            {
                Debug.LogError("Sale day:" + Singleton<ItemManager>.Instance.GetDayTotalPlay() + " -- Disable:" + ItemManager.showedPack);
            }
        }
    }

    #endregion test pack

    #region Try Now Boom

    /// <summary>
    /// Sets up a bomb try-out: bomb bullets, level scene 0, and fixed start and try ships, then
    /// loads the "Loading" scene. Unlike the other scene loads, it does not clear isHome.
    /// </summary>
    public void ClickTryNowBomb()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.activeBoom = true;
        ItemManager.typeActiveBomb = (int)BulletType.Bomb;
        GameManager.levelScene = 0;
        ItemManager.startShip = (int)ShipType.AMG077;
        ItemManager.shipTryNow = (int)ShipType.Cobrayle;
        Singleton<WaitScene>.Instance.LoadScene("Loading");
    }

    #endregion Try Now Boom
}
