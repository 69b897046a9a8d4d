/*
 * Runs a 28-day daily gift calendar popup. Start fills in the VIP panels and picks which day-28
 * prize to preview. Show greys out the claimed days and, in claim mode, enables the day that can
 * be claimed. ClickGetDailyGift accepts only the click on index HomeController.dayReturn - 1,
 * since dayReturn counts from 1 here. It grants the VIP daily bonuses, updates the ItemManager
 * counters and tracking, then calls ShowReward for the day's prize and may offer a video-doubled
 * repeat through UIRewardAll. The multiplier x2GiftVip9 is set in ClickGetDailyGift and read by
 * ShowReward, so the claim must come first. The static ItemManager flags set here are cleared on
 * disable or destroy.
 */
using ABIPlugins;
using Firebase.Analytics;
using Localization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyGiftNew : SingletonPopup<UIDailyGiftNew>
{
    public Image[] listDayBg;
    public Sprite sprReceived;

    public GameObject vipObj;
    public List<GameObject> contentV9;
    public GameObject contentV1;
    public GameObject contentV2;
    public GameObject contentV4;
    public GameObject contentV7;
    public GameObject contentV8;
    /// <summary>
    /// The badge image showing the player's VIP level.
    /// </summary>
    public ImageChange showVip;
    /// <summary>
    /// When true, Update refreshes the badge as soon as ItemManager.vip changes while the popup is
    /// open.
    /// </summary>
    public bool isLocalVip = false;


    /// <summary>
    /// Start activates exactly one of these day-28 previews, using the same priority order as case
    /// 27 in ShowReward.
    /// </summary>
    [Header("Gift28")]
    public GameObject skinShip1;
    public GameObject cardSlowEnemy;
    public GameObject cardSlowBullet;
    public GameObject cardBombDamage;
    public GameObject crystal10;
    /// <summary>
    /// One overlay per day, indexed 0..27 by Show, so it needs 28 entries.
    /// </summary>
    public List<GameObject> listBgBlack;

    [Header("Reward Gift")]
    public List<Sprite> listSprReward;
    public GameObject panelReward;
    public Text txtReward;
    public Image iconReward;
    public GameObject rewardCardSlowEnemy;
    public GameObject rewardCardSlowBullet;
    public GameObject rewardCardBombDamage;
    public GameObject rewardSkinShip1;




    /// <summary>
    /// The VIP level the badge last showed; Update compares it with ItemManager.vip.
    /// </summary>
    private int x = 0;
    /// <summary>
    /// Set to 2 at vip above 8, otherwise 1. Every amount in ShowReward is multiplied by it.
    /// </summary>
    private int x2GiftVip9;
    /// <summary>
    /// Makes the claim a one-time action per popup instance.
    /// </summary>
    private bool isGot = false;
    private void Start()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
        // Each VIP panel appears at the same threshold as its bonus in ClickGetDailyGift. For
        // example, vip 5 shows contentV1, contentV2 and contentV4.
        if (ItemManager.vip > 0)
        {
            vipObj.SetActive(true);
            showVip.ChangeImage(ItemManager.vip);
            showVip.GetComponent<Image>().SetNativeSize();
            x = ItemManager.vip;

            contentV1.SetActive(true);
            if (ItemManager.vip > 1)
            {
                contentV2.SetActive(true);
            }
            if (ItemManager.vip > 3)
            {
                contentV4.SetActive(true);
            }
            if (ItemManager.vip > 6)
            {
                contentV7.SetActive(true);
            }
            if (ItemManager.vip > 7)
            {
                contentV8.SetActive(true);
            }
            if (ItemManager.vip > 8)
            {
                // Only the first 27 entries are switched on, so contentV9 must hold at least 27.
                for (int i = 0; i < 27; i++)
                    contentV9[i].SetActive(true);
            }
        }

        // The preview goes to the skin if skins 11, 12 and 13 are all unowned. Otherwise it goes
        // to the first card not yet owned, and the crystal pack is the fallback.
        if (DecodeData.Get(GAMESTATE.SKIN + 11, 0) == 0 && DecodeData.Get(GAMESTATE.SKIN + 12, 0) == 0 &&
            DecodeData.Get(GAMESTATE.SKIN + 13, 0) == 0)
        {
            skinShip1.SetActive(true);
        }
        else if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) < 1)
        {
            cardSlowEnemy.SetActive(true);
        }
        else if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 1)
        {
            cardSlowBullet.SetActive(true);
        }
        else if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) < 1)
        {
            cardBombDamage.SetActive(true);
        }
        else
        {
            crystal10.SetActive(true);
        }
    }
    void Update()
    {
        // The check is skipped unless isLocalVip is true.
        if (x != ItemManager.vip && isLocalVip)
        {
            showVip.ChangeImage(ItemManager.vip);
            x = ItemManager.vip;
        }
    }

    /// <summary>
    /// In claim mode (isShowClose false) the claimable index is dayReturn - 1. In view mode it is
    /// dayReturn itself and no day is enabled. For example, with dayReturn 5 in claim mode, days 0
    /// to 3 are greyed and day 4 is clickable and animated. In view mode days 0 to 4 are greyed.
    /// </summary>
    public void Show(int dayReturn, bool isShowClose)
    {
        //isShowClose = true: 
        //      chi tac dung check background cac ngay da nhan
        //      bi chan tinh nang reward all item khi tat ngay

        int checkValueBG = 0;
        if (!isShowClose)
        {
            ItemManager.isShowDailyGift = true;
            checkValueBG = dayReturn - 1;

            //khi active panel, Rewardall cho phep xet dk mo show item
            UIRewardAll.instance.isAllowShowSub = true;
            //set thoi gian nhan crystal
            Singleton<ItemManager>.Instance.SetTimeReceiveCrystal(0);
        }
        else
        {
            checkValueBG = dayReturn;
            UIRewardAll.instance.isAllowShowSub = false;
        }

        // listBgBlack and listDayBg must both hold 28 entries.
        for (int j = 0; j < 28; j++)
        {
            //set lai background cac ngay da nhan
            //checkValueBG: cho biet ngay nao da nhan
            if (j < checkValueBG)
            {
                listBgBlack[j].SetActive(true);
                listDayBg[j].GetComponent<Button>().interactable = false;
            }

            //reset lai trang thai ngay bat dau choi
            if (j == checkValueBG && !isShowClose)
            {
                listDayBg[j].GetComponent<Button>().interactable = true;
                listDayBg[j].gameObject.GetComponent<Animator>().enabled = true;
            }

        }
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
        // The popup's own Show overload runs only after the day slots are set.
        Show(null, true);
    }
    //click nhan qua
    public void ClickGetDailyGift(int index)
    {
        //gioi han ban nhan qua
        if (index != (HomeController.dayReturn - 1))
            return;

        // The flag is set before any grant, so a second tap after a valid claim returns at once.
        if (isGot) return;
        isGot = true;

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_SUCCESS);
        // Both this slot and the grant below use dayReturn - 1, the same index the guard above
        // checked.
        listDayBg[HomeController.dayReturn - 1].gameObject.GetComponent<Animator>().enabled = false;
        listDayBg[HomeController.dayReturn - 1].sprite = sprReceived;

        //dat lai thoi gian nhan crystal
        Singleton<ItemManager>.Instance.SetTimeReceiveCrystal(0);
        // This call comes before the GetDayTotalPlay check below, so that check sees the value
        // after this call.
        Singleton<ItemManager>.Instance.SetDayTotalPlay();
        //tang so ngay choi theo ngay
        Singleton<ItemManager>.Instance.SetSessionOnDay();

        //xac dinhgoi chest mini dua vao ngay choi
        if (Singleton<ItemManager>.Instance.GetDayTotalPlay() <= 1)
        {
            // The chosen pack is saved together with the day of year from TimeFromToGoogle rather
            // than the device clock.
            ItemManager.showedPack = Singleton<ItemManager>.Instance.GetSalePackRandom();
            PlayerPrefs.SetInt("ItemSale", (int)ItemManager.showedPack);
            PlayerPrefs.SetInt("TimeSale", Singleton<TimeFromToGoogle>.Instance.Now().DayOfYear);
        }

        // The lucky counter and the click counters for skins 1 to 10 are reset to zero on every
        // claim.
        Singleton<ItemManager>.Instance.SetCollectLucky(0);
        for (int i = 1; i <= 10; i++)
        {
            Singleton<ItemManager>.Instance.SetClickSkin(i, 0);
        }

        // The VIP tiers stack. Above 0 gives 1000 gold and a spin, above 1 a normal chest, above 3
        // a crystal, above 6 a miniship ticket, above 7 an epic chest, and 11 or more the clan
        // benefit. For example, vip 8 gets everything up to the epic chest, with a multiplier of
        // 1.
        if (ItemManager.vip > 0)
        {
            GoldInapp.Instance.UpdateGold(1000, CollectGold.VIPdailyreward);
            PlayerPrefs.SetInt("NumSpin", PlayerPrefs.GetInt("NumSpin", 0) + 1);
        }

        if (ItemManager.vip > 1)
        {
            Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.DailyVipReward);
        }
        if (ItemManager.vip > 3)
        {
            GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.VIPdailyReward);
        }
        if (ItemManager.vip > 6)
        {
            Singleton<ItemManager>.Instance.SetTicketMiniship(1);
        }
        if (ItemManager.vip > 7)
        {
            Singleton<ItemManager>.Instance.AddEpicChest(1, CollectChest.DailyVipReward);
        }
        if (ItemManager.vip > 8)
        {
            // For example, day index 8 at vip 9 gives 2000 × 2 = 4000 gold.
            x2GiftVip9 = 2;
        }
        else
        {
            x2GiftVip9 = 1;
        }
        if (ItemManager.vip>=11)
        {
            DungRequestBehaviour.Instance.VipBenefitClan(ItemManager.vip);
        }

        Singleton<AnalysticManager>.Instance.DailyGift(HomeController.dayReturn);
        // The PlayerPrefs flags make each AppsFlyer event fire at most once per install.
        if (HomeController.dayReturn == 3 && PlayerPrefs.GetInt("TrackDaily3", 0) == 0)
        {
            FBManager.Instance.AppsFlyerTrackEvent("Daily_Gift3");
            PlayerPrefs.SetInt("TrackDaily3", 1);
        }

        if (HomeController.dayReturn == 7 && PlayerPrefs.GetInt("TrackDaily7", 0) == 0)
        {
            FBManager.Instance.AppsFlyerTrackEvent("Daily_Gift7");
            PlayerPrefs.SetInt("TrackDaily7", 1);
        }

        if (HomeController.dayReturn >= 3)
        {
            PlayerPrefs.SetInt("Pass3Days", 1);
        }

        // The prize is granted before the X2 offer, so the doubled version is always a second,
        // separate grant.
        ShowReward(HomeController.dayReturn - 1);
        //kiem tra hien thi nut X2Reward
        if (CheckShowButtonX2Reward())
        {
            //random ti le cho phep hien nut X2 cho ng dung
            int rate = Random.Range(0, 100);
            // Random.Range with ints returns 0..99. A rate_DailyGift_X2Reward of 30 therefore
            // shows the button on about 30 of 100 claims.
            if (rate < ItemManager.rate_DailyGift_X2Reward)
                UIRewardAll.instance.ShowVideoX2(WaitShowReward());
        }
    }

    /// <summary>
    /// The button is hidden for VIP players and for the last day, index 27. If the hot item switch
    /// is on, it shows on any other day. Otherwise it is hidden on dayReturn 4, 7, 14, 21, 22, 25
    /// and 27. For example, dayReturn 5 for a non-VIP player with the switch off returns true.
    /// </summary>
    private bool CheckShowButtonX2Reward()
    {
        //kiem tra vip nguoi choi
        if (DecodeData.Get(GAMESTATE.VIP, 0) > 0)
        {
            return false;
        }
        //check ngay gioi hant nhan qua,mac dinh 27
        if (((HomeController.dayReturn - 1) >= 27))
            return false;

        //neu cho phep do ngay nao cung dc
        if (ItemManager.on_off_DailyGift_X2Reward_HotItem == 1)
        {
            return true;
        }

        if (HomeController.dayReturn == 4 || HomeController.dayReturn == 7 || HomeController.dayReturn == 14 ||
            HomeController.dayReturn == 21 || HomeController.dayReturn == 22 || HomeController.dayReturn == 25 ||
            HomeController.dayReturn == 27)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public void ShowPopupInapp()
    {
        // Only days before 28 hide the popup here, because day 28 closes itself through WaitHide.
        // ShowRewardSubscription runs either way.
        if (HomeController.dayReturn < 28)
            Hide(delegate
            {
                MGDebug.Log(DevId.Quarelix, "HomeController.dayReturn:" + HomeController.dayReturn);
                FirebaseAnalytics.LogEvent("DailyGift", "Value", HomeController.dayReturn);
                //ngay thu1 khong hien popup
                if (HomeController.dayReturn == 1)
                {
                    return;
                }

                // No pack popup follows when isBestSale is set.
                if (GAMESTATE.isBestSale) return;

                MGDebug.Log(DevId.Quarelix, "dayReturnGift:" + HomeController.dayReturn);

                //check_vip_for_starterpack: false goi starterpack neu ngoan khong vip
                if (ItemManager.check_vip_for_starterpack == 0)
                {
                    // With the switch at 0, a sale pack is shown once total play days exceed
                    // day_starterpack × 4 and the starter pack has been bought. For example, a
                    // day_starterpack of 3 needs more than 12 days. Otherwise the starter pack
                    // recommendation is shown if CheckShowPopupInapp allows it.
                    if (Singleton<ItemManager>.Instance.GetDayTotalPlay() > ItemManager.day_starterpack * 4
                        && PlayerPrefs.GetInt(GAMESTATE.STARTER_PACK_BUYED, 0) == 1)
                    {
                        HomeController.Instance.ActiveSalePack(false);
                    }
                    else
                    {
                        //ghi nho dang la goi starer hay sales
                        int dayTotalStarterPack = Singleton<ItemManager>.Instance.GetStarterPackOnDay();
                        if (Singleton<ItemManager>.Instance.CheckShowPopupInapp())
                        {
                            SingletonPopup<UIRecommendStartpack>.Instance.Show(dayTotalStarterPack);
                        }
                    }
                }
                else
                {
                    // In the other branch the second condition becomes having any VIP level
                    // instead of having bought the starter pack.
                    if (Singleton<ItemManager>.Instance.GetDayTotalPlay() > ItemManager.day_starterpack * 4 && DecodeData.Get(GAMESTATE.VIP, 0) != 0)
                    {
                        HomeController.Instance.ActiveSalePack(false);
                    }
                    else
                    {
                        //ghi nho dang la goi starer hay sales
                        int dayTotalStarterPack = Singleton<ItemManager>.Instance.GetStarterPackOnDay();
                        if (Singleton<ItemManager>.Instance.CheckShowPopupInapp())
                        {
                            SingletonPopup<UIRecommendStartpack>.Instance.Show(dayTotalStarterPack);
                        }
                    }
                }
            });
        UIRewardAll.instance.ShowRewardSubscription();
    }

    /// <summary>
    /// day is the zero-based index 0..27, and any other value grants nothing. The collect sources
    /// only tag where the gold or crystals came from, normal or X2.
    /// </summary>
    private void ShowReward(int day, bool isX2Reward = false)
    {
        ItemManager.isRewardDailyGift = true;

        // These starting values are always replaced by one of the two branches below.
        CollectGold collectGold = CollectGold.Campaign;
        CollectCrystal collectCrystal = CollectCrystal.Achievement;
        if (isX2Reward)
        {
            //day reward tu video
            collectGold = CollectGold.DailyGiftX2;
            collectCrystal = CollectCrystal.DailyGiftX2;
        }
        else
        {
            //default: dailygift
            collectGold = CollectGold.DailyGift;
            collectCrystal = CollectCrystal.DailyGift;
        }

        switch (day)
        {
            case 0:
                GoldInapp.Instance.UpdateGold(1000 * x2GiftVip9, collectGold);
                // The first array is the item code passed to ShowItem and the second the amount
                // shown. Each amount uses the same expression as the grant, so the display matches
                // what was given.
                int[] value = { 1 };
                int[] amount = { 1000 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value, amount);
                break;
            case 1:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day2", "parameter", 0);
                ItemManager.numPower += 3 * x2GiftVip9;
                ItemManager.Instance.UpdateNumPower();
                int[] value2 = { 3 };
                int[] amount2 = { 3 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value2, amount2);
                break;
            case 2:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day3", "parameter", 0);
                ItemManager.numSuper += 2 * x2GiftVip9;
                ItemManager.Instance.UpdateNumSuper();
                int[] value3 = { 4 };
                int[] amount3 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value3, amount3);
                break;
            case 3:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day4", "parameter", 0);
                GoldInapp.Instance.UpdateCrystal(1 * x2GiftVip9, collectCrystal);
                int[] value4 = { 2 };
                int[] amount4 = { 1 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value4, amount4);
                break;
            case 4:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day5", "parameter", 0);
                // Spaceship counts are kept directly in PlayerPrefs under a key for each ship.
                PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 2 * x2GiftVip9);
                int[] value5 = { 10 };
                int[] amount5 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value5, amount5);
                break;
            case 5:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day6", "parameter", 0);
                ItemManager.numShield += 1 * x2GiftVip9;
                ItemManager.Instance.UpdateNumShield();
                int[] value6 = { 5 };
                int[] amount6 = { 1 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value6, amount6);
                break;
            case 6:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day7", "parameter", 0);
                GoldInapp.Instance.UpdateCrystal(2 * x2GiftVip9, collectCrystal);
                int[] value7 = { 2 };
                int[] amount7 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value7, amount7);
                break;
            case 7:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day8", "parameter", 0);
                PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 2 * x2GiftVip9);
                int[] value8 = { 11 };
                int[] amount8 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value8, amount8);
                break;
            case 8:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day9", "parameter", 0);
                GoldInapp.Instance.UpdateGold(2000 * x2GiftVip9, collectGold);
                int[] value9 = { 1 };
                int[] amount9 = { 2000 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value9, amount9);
                break;
            case 9:
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Gift_Day10", "parameter", 0);
                ItemManager.numBoom += 1 * x2GiftVip9;
                ItemManager.Instance.UpdateNumBoom();
                int[] value10 = { 7 };
                int[] amount10 = { 1 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value10, amount10);
                break;
            case 10:
                ItemManager.numLife += 1 * x2GiftVip9;
                ItemManager.Instance.UpdateNumLife();
                int[] value11 = { 6 };
                int[] amount11 = { 1 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value11, amount11);
                break;
            case 11:
                PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 2 * x2GiftVip9);
                int[] value12 = { 12 };
                int[] amount12 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value12, amount12);
                break;
            case 12:
                ItemManager.numSuper += 3 * x2GiftVip9;
                ItemManager.Instance.UpdateNumSuper();
                int[] value13 = { 4 };
                int[] amount13 = { 3 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value13, amount13);
                break;
            case 13:
                GoldInapp.Instance.UpdateCrystal(2 * x2GiftVip9, collectCrystal);
                int[] value14 = { 2 };
                int[] amount14 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value14, amount14);
                break;
            case 14:
                ItemManager.numShield += 2 * x2GiftVip9;
                ItemManager.Instance.UpdateNumShield();
                int[] value15 = { 5 };
                int[] amount15 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value15, amount15);
                break;
            case 15:
                GoldInapp.Instance.UpdateGold(3000 * x2GiftVip9, collectGold);
                int[] value16 = { 1 };
                int[] amount16 = { 3000 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value16, amount16);
                break;
            case 16:
                PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 2 * x2GiftVip9);
                int[] value17 = { 13 };
                int[] amount17 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value17, amount17);
                break;
            case 17:
                ItemManager.numBoom += 2 * x2GiftVip9;
                ItemManager.Instance.UpdateNumBoom();
                int[] value18 = { 7 };
                int[] amount18 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value18, amount18);
                break;
            case 18:
                ItemManager.numLife += 2 * x2GiftVip9;
                ItemManager.Instance.UpdateNumLife();
                int[] value19 = { 6 };
                int[] amount19 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value19, amount19);
                break;
            case 19:
                PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) + 2 * x2GiftVip9);
                int[] value20 = { 14 };
                int[] amount20 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value20, amount20);
                break;
            case 20:
                GoldInapp.Instance.UpdateCrystal(3 * x2GiftVip9, collectCrystal);
                int[] value21 = { 2 };
                int[] amount21 = { 3 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value21, amount21);
                break;
            case 21:
                // Chests go through ItemManager, tagged with the DailyGift chest source.
                Singleton<ItemManager>.Instance.AddNormalChest(2 * x2GiftVip9, CollectChest.DailyGift);
                int[] value22 = { 24 };
                int[] amount22 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value22, amount22);
                break;
            case 22:
                PlayerPrefs.SetInt("NumSpaceship9", PlayerPrefs.GetInt("NumSpaceship9", 0) + 2 * x2GiftVip9);
                int[] value23 = { 15 };
                int[] amount23 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value23, amount23);
                break;
            case 23:
                GoldInapp.Instance.UpdateGold(5000 * x2GiftVip9, collectGold);
                int[] value24 = { 1 };
                int[] amount24 = { 5000 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value24, amount24);
                break;
            case 24:
                GoldInapp.Instance.UpdateCrystal(4 * x2GiftVip9, collectCrystal);
                int[] value25 = { 2 };
                int[] amount25 = { 4 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value25, amount25);
                break;
            case 25:
                PlayerPrefs.SetInt("NumSpaceship10", PlayerPrefs.GetInt("NumSpaceship10", 0) + 2 * x2GiftVip9);
                int[] value26 = { 16 };
                int[] amount26 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value26, amount26);
                break;
            case 26:
                Singleton<ItemManager>.Instance.AddEpicChest(2 * x2GiftVip9, CollectChest.DailyGift);
                int[] value27 = { 25 };
                int[] amount27 = { 2 * x2GiftVip9 };
                UIRewardAll.instance.ShowItem(value27, amount27);
                break;
            case 27:
                // Grants the first item not yet owned: skin 11, then the three cards, then 10
                // crystals times the multiplier. The item is marked owned in DecodeData, and the
                // result is shown on panelReward rather than through UIRewardAll.
                if (DecodeData.Get(GAMESTATE.SKIN + 11, 0) == 0)
                {
                    DecodeData.Set(GAMESTATE.SKIN + 11, 1);
                    iconReward.gameObject.SetActive(false);
                    rewardSkinShip1.SetActive(true);
                    SetTextReward("Pulse Blast Gain");
                }
                else if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_ENEMY, 1);
                    iconReward.gameObject.SetActive(false);
                    rewardCardSlowEnemy.SetActive(true);
                    SetTextReward(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_slowdown_bronze));
                }
                else if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, 1);
                    iconReward.gameObject.SetActive(false);
                    rewardCardSlowBullet.SetActive(true);
                    SetTextReward(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_bullet_slow_bronze));
                }
                else if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_BOMB_DAME, 1);
                    iconReward.gameObject.SetActive(false);
                    rewardCardBombDamage.SetActive(true);
                    SetTextReward(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_bombDamage_bronze));
                }
                else
                {
                    GoldInapp.Instance.UpdateCrystal(10 * x2GiftVip9, collectCrystal);
                    // Index 3 of listSprReward is the icon for the crystal fallback.
                    iconReward.sprite = listSprReward[3];
                    SetTextReward(10 * x2GiftVip9);
                }
                // Only this day closes the popup from inside ShowReward.
                StartCoroutine(WaitHide());
                break;
        }
    }

    IEnumerator WaitShowReward()
    {
        // The doubled grant is delayed by a tenth of a second before it runs.
        yield return new WaitForSeconds(0.1f);
        ShowReward(HomeController.dayReturn - 1, true);
    }
    /// <summary>
    /// The int version appends " x" and the count, for example " x20" at vip 9.
    /// </summary>
    void SetTextReward(int value)
    {
        txtReward.text = LocalizationManager.Instance.GetLocalizedValue("msg_") + " x" + value.ToString();
    }
    /// <summary>
    /// The string version appends a space and the item name.
    /// </summary>
    void SetTextReward(string strValue)
    {
        txtReward.text = LocalizationManager.Instance.GetLocalizedValue("msg_") + " " + strValue.ToString();
    }
    /// <summary>
    /// The panel stays up 2.5 s, then after a further 0.2 s the popup hides, about 2.7 s in total.
    /// </summary>
    IEnumerator WaitHide()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        panelReward.SetActive(true);
        iconReward.SetNativeSize();
        yield return new WaitForSeconds(2.5f);
        panelReward.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Hide(delegate
        {
            HomeController.Instance.ActiveSalePack(false);
            FirebaseAnalytics.LogEvent("DailyGift", "Value", HomeController.dayReturn);
        });
    }

    /// <summary>
    /// Clears the flags set in Show and ShowReward so they do not outlive the popup.
    /// </summary>
    private void OnDestroy()
    {
        ItemManager.isShowDailyGift = false;
        ItemManager.isRewardDailyGift = false;
    }

    private void OnDisable()
    {
        // Disabling clears the same flags, since the popup may be hidden without being destroyed.
        ItemManager.isShowDailyGift = false;
        ItemManager.isRewardDailyGift = false;
    }
}
