/*
 * Fills the campaign end-of-level screen and drives what follows it. OnEnable, which runs on each
 * activation, fills the mode, level, time and gold labels, asks for a ship recommendation and
 * starts WaitShowUI. Start runs once after the first enable and handles win or loss music, quest,
 * achievement and analytics updates and the share button on a first boss win. After a 0.4 second
 * delay WaitShowUI shows the panel, may show a ship recommendation popup for certain boss levels,
 * and from saved level 4 or any harder difficulty opens the double gold offer. OnDisable resets
 * the labels and hides the panels.
 */
using ABIPlugins;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIEndgameController : Singleton<UIEndgameController>
{
    public Text txtTime;
    public Text txtGold, txtGoldBoss, txtTotalGold, txtMode, txtLevel;
    public GameObject ui;
    public TimeController time;
    /// <summary>
    /// Read by both Start and OnEnable to pick the win or loss path and the recommendation.
    /// </summary>
    public bool isWin;
    public Button btnShare;

    /// <summary>
    /// Unity calls Start once, after the first OnEnable, so this logic does not repeat on later
    /// activations.
    /// </summary>
    void Start()
    {
        if (isWin)
        {
            // On a first boss win the share button is enabled here, after OnEnable has made its
            // own choice for it.
            if (GameManager.Instance.firstWinLevelBoss)
            {
                ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
                btnShare.gameObject.SetActive(true);
                btnShare.onClick.AddListener(() =>
                {
                    ShareAction();
                });
            }
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2, false);
            if (TSingleton<GameContext>.Instance.isTutorial)
            {
                // The tutorial leaves only the home button, moved into the Next button's place.
                UIGameplay.instance.btnHomeWin.transform.position = UIGameplay.instance.btnNext.transform.position;
                UIGameplay.instance.btnNext.gameObject.SetActive(false);
                UIGameplay.instance.btnReplayWin.gameObject.SetActive(false);
            }
            else
            {
                DailyQuestManager.UpdateData(1, TypeDailyQuest.CAMPAIN, 2);
                AchivermentManager.timesVictoryCampaign += 1;
                Singleton<AchivermentManager>.Instance.UpdateData();
            }
            // The gold animation plays only when something was earned.
            if (GameManager.goldMake > 0)
            {
                UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.GOLD);
            }
            // Track when players first clear level 3
            if (GameManager.levelScene == 3 && PlayerPrefs.GetInt("TrackLevelWin3", 0) == 0)
            {
                SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Level_Win3");
                PlayerPrefs.SetInt("TrackLevelWin3", 1);
            }
            // The ship type index is sent one-based.
            Singleton<AnalysticManager>.Instance.UseSpaceshipWinCampaign(GameManager.levelScene, PlayerController.Instance.typeBull + 1);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT, false);
            Singleton<AnalysticManager>.Instance.UseSpaceshipLoseCampaign(GameManager.levelScene, PlayerController.Instance.typeBull + 1);
        }
        // The wave reached is reported to the daily quest on both win and loss.
        DailyQuestManager.UpdateData(SingletonGame<LevelManager>.Instance.GetWave(), TypeDailyQuest.CAMPAIN, 3);
    }

    /// <summary>
    /// Plays the click sound and shares a screenshot with a fixed text.
    /// </summary>
    void ShareAction()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Singleton<Share>.Instance.ShareScreenshotWithText(" Hey, This is my game progress in Alien Shooter " + "\nhttp://game-news.example/progress.html");
    }

    /// <summary>
    /// Runs on every activation, before Start on the first one.
    /// </summary>
    void OnEnable()
    {
        UIGameplay.instance.bgDark.SetActive(true);
        // Difficulty 0, 1 and 2 map to localized names; other values leave the mode label
        // unchanged.
        switch (GameManager.difficultLevelCampaign)
        {
            case 0:
                txtMode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_medium);
                break;
            case 1:
                txtMode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_hard);
                break;
            case 2:
                txtMode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_crazy_mode);
                break;
        }
        txtLevel.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_level) + " " + GameManager.levelScene.ToString();
        ShowTime();
        ShowGold();
        ShowGoldBossKill();
        ShowGoldTotal();

        // The delayed panel display and the double gold check run 0.4 seconds later in WaitShowUI.
        StartCoroutine(WaitShowUI());
        if (!TSingleton<GameContext>.Instance.isTutorial)
        {
            // The recommender uses the level, difficulty, starting ship and the outcome.
            ShipType typeRecommend = TSingleton<ShipRecommender>.Instance.GetRecommendShip(GameManager.levelScene, (GameMode)GameManager.difficultLevelCampaign, ItemManager.startShip, isWin);
            Debug.Log("typeRecommend:" + typeRecommend);
            // With no recommendation and saved level above 3, float ads are shown and the share
            // button appears only after a loss.
            if (typeRecommend == ShipType.NoThing)
            {
                if (DecodeData.Get(GAMESTATE.LEVEL, 0) > 3)
                {
                    ABIPlugins.Singleton<CrossAdsManager>.Instance.ShowFloatAds();
                    if (isWin)
                    {
                        btnShare.gameObject.SetActive(false);
                    }
                    else
                    {
                        btnShare.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // A recommendation hides the ads, shows its panel and stores the ship for
                // WaitShowUI's popup check.
                ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
                UIGameplay.instance.uiRecommend.ShowRecommend((int)typeRecommend);
                ItemManager.shipRecommend = (int)typeRecommend;
            }
        }
    }

    void OnDisable()
    {
        DeactiveAll();
        ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
    }

    /// <summary>
    /// Resets the labels to "0" so the next activation does not briefly show old values.
    /// </summary>
    void DeactiveAll()
    {
        txtTime.text = "0";
        txtGold.text = "0";
        txtGoldBoss.text = "0";
        txtTotalGold.text = "0";
        ui.SetActive(false);
        UIGameplay.instance.uiRecommend.panelRecommend.SetActive(false);
        UIGameplay.instance.bgDark.SetActive(false);
    }

    void ShowTime()
    {
        txtTime.text = time.timebonus.ToString();
    }

    void ShowGold()
    {
        if (!TSingleton<GameContext>.Instance.isTutorial)
        {
            DailyQuestManager.UpdateData(GameManager.goldMake, TypeDailyQuest.CAMPAIN, 1);
        }

        // Splits the total: example, 3000 total with 1000 from bosses shows 2000 here; when boss
        // gold is not smaller, the whole total is shown.
        if (GameManager.goldMake > GameManager.goldBossMake)
        {
            txtGold.text = (GameManager.goldMake - GameManager.goldBossMake).ToString("n0");
        }
        else
        {
            txtGold.text = GameManager.goldMake.ToString("n0");
        }
    }

    void ShowGoldBossKill()
    {
        txtGoldBoss.text = GameManager.goldBossMake.ToString("n0");
    }

    /// <summary>
    /// With the "x2Gold" preference set, half the total is shown first and AutoDoubleGold runs two
    /// seconds later; integer division makes 3001 show 1500.
    /// </summary>
    void ShowGoldTotal()
    {
        if (PlayerPrefs.GetInt("x2Gold") == 1)
        {
            txtTotalGold.text = (GameManager.goldMake / 2).ToString("n0");
            // Invoke finds the method by name, so renaming AutoDoubleGold breaks this call.
            Invoke("AutoDoubleGold", 2);
        }
        else
        {
            txtTotalGold.text = GameManager.goldMake.ToString("n0");
        }
    }

    void AutoDoubleGold()
    {
        Singleton<GoldDoubleView>.Instance.AutoRunDouble();
    }

    /// <summary>
    /// Scene level 0 hides the panel; other levels show it and may show the recommendation popup.
    /// </summary>
    IEnumerator WaitShowUI()
    {
        yield return new WaitForSeconds(0.4f);
        if (GameManager.levelScene == 0)
        {
            ui.SetActive(false);
        }
        else
        {
            ui.SetActive(true);
            // These boss levels overwrite shipRecommend; other levels keep whatever value OnEnable
            // or earlier code stored.
            if (ItemManager.checkDrop) //check show popup
            {
                Debug.Log("CheckDrop");
                if (GameManager.levelScene == 9) //level boss 9
                {
                    ItemManager.shipRecommend = (int)ShipType.ZigZagShip;
                }
                else if (GameManager.levelScene == 15) //level boss 15 shield
                {
                    ItemManager.shipRecommend = (int)ShipType.FlameShip;
                }
                else if (GameManager.levelScene == 25) //level boss 25 shield
                {
                    ItemManager.shipRecommend = (int)ShipType.BatterBaseGun;
                }
                else if (GameManager.levelScene == 35) //level boss 35
                {
                    ItemManager.shipRecommend = (int)ShipType.BatterBossGun;
                }
                else if (GameManager.levelScene == 50) //level boss 50
                {
                    ItemManager.shipRecommend = (int)ShipType.StealthShip;
                }
                else if (GameManager.levelScene == 65) //level boss 65
                {
                    ItemManager.shipRecommend = (int)ShipType.MechaShip;
                }
                else if (GameManager.levelScene == 80) //level boss 80
                {
                    ItemManager.shipRecommend = (int)ShipType.StealthShipMK2;
                }
                Debug.Log(ItemManager.shipRecommend);
                // Each ship is offered at most once, tracked by a "ShipRecommendNew" key per ship
                // type, and only when the store popup check allows it.
                if (ItemManager.shipRecommend != 0 && PlayerPrefs.GetInt("ShipRecommendNew" + ItemManager.shipRecommend, 0) == 0
                    && Singleton<ItemManager>.Instance.CheckShowPopupInapp())
                {
                    ItemManager.isRecommendShowFirst = true;
                    // Range with 101 exclusive gives 0..100, so the popup shows when the roll is
                    // at or below rateRecommendPopup and the ship's saved value is 0.
                    int random = Random.Range(0, 101);
                    if (random <= ItemManager.rateRecommendPopup && DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(ItemManager.shipRecommend), 0) == 0)
                    {
                        SingletonPopup<UIRecommnedGun>.Instance.Show(global::TypeRecommend.SHIP);
                        Debug.Log("Show Recommend");
                        PlayerPrefs.SetInt("ShipRecommendNew" + ItemManager.shipRecommend, 1);
                    }
                }
            }
        }

        // The double gold offer starts from saved level 4 on the first difficulty, and at any
        // level on harder ones.
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 4 || GameManager.difficultLevelCampaign != 0)
        {
            UIGameplay.instance.uiDoubleGold.Show();
        }
        // Set last, after the delay and any popup or offer have been opened.
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
    }
}
