/*
 * Drives the event menu scene. On enable it reads the event's stored level and coin balance, picks
 * the level-progress panel or the end-of-event gift panel, and fills the main panel. Buttons
 * switch among four panels (main, leaderboard, exchange and purchase), and gamestatus records
 * which one is open so that Back, which Escape also fires, either returns to main or leaves for
 * the Home scene. The coin balance is stored in DecodeData under "coin" plus the event name, and
 * purchases, exchanges and the free-coin video mirror it into Acoin and framecoin. Watching the
 * free-coin video starts a 300-second cooldown, saved as a timestamp in PlayerPrefs, which Update
 * counts down on the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Linq;
using ABIPlugins;
using Localization;


public class Manager : Singleton<Manager>
{
    /// <summary>
    /// Records which panel is showing; Back branches on it.
    /// </summary>
    enum GameStatus
    {
        Main,
        LeaderBoard,
        Exchange,
        Iap
    }
	
    /// <summary>
    /// For level CurrentLevel, index CurrentLevel - 1 is read: x is shown as the level reward and y
    /// as the wave reward.
    /// </summary>
    public Vector2[] ListAward = new Vector2[15];
    private GameStatus gamestatus;
    public GameObject Main;
    public GameObject Exchange;
    public GameObject Leadboard;
    public GameObject Levelframe;
    public GameObject GiveGift;
    public GameObject Iap;
    public Text framecoin;
    public Text GiftCoin;
    public Text GifCrystal;
    /// <summary>
    /// Store product ids; index i pairs with pricepack[i] in OnpenIap and with the coin amounts
    /// listed in inappp.
    /// </summary>
    string[] skuPack = { "ecoin199", "ecoin499", "ecoin999", "ecoin1999", "ecoin4999" };
    public Text[] pricepack;
    /// <summary>
    /// Rank-based end-of-event gold, indexed by rank - 1 for ranks 1 to 20; rank 1 gets 100000 and
    /// rank 12 gets goldReward[11] = 5000.
    /// </summary>
    int[] goldReward = {100000, 50000, 30000, 20000, 15000,  10000, 9000, 8000, 7000,  6000,5000, 5000, 4000, 4000, 3000,  3000, 2000, 2000, 1000, 1000};
    /// <summary>
    /// Crystal counterpart of goldReward with the same indexing; rank 12 gets crystalReward[11] =
    /// 5.
    /// </summary>
    int[] crystalReward = {100, 50, 30, 20, 15, 10, 9, 8, 7, 6, 5, 5, 4, 4, 3, 3, 2, 2, 1, 1};
    /// <summary>
    /// Cooldown in seconds between free-coin videos; FreeGoldDone adds it to the current time.
    /// </summary>
    int timeResetVideo = 300;
    /// <summary>
    /// Text form of the stored event level, "0" when none is saved, shown on the player's own
    /// leaderboard row.
    /// </summary>
    string levelevent;
    /// <summary>
    /// In-memory event coin balance; most writers also save it under "coin" + GAMESTATE.nameEvent
    /// and copy it to framecoin.
    /// </summary>
    public int Acoin;
    private int CurrentLevel;
    public Text Title;
    GameObject soundclick;
    public Image levelframe;
    public Text ProcessGame;
    public Text RewardLevel;
    public Text RewardWave;
    public GameObject fxEvent;
    public TopEvent[] topeventleader;
    public TopEvent[] topeventMain = new TopEvent[3];
    public TopEvent user;
    public ExchangeAward[] exchange;
    [Header("Free Event Coin")]
    public Text txtFreeGold;
    public Button btnFreeCoin;
    public Text txtCountTime;
    /// <summary>
    /// Time the next free-coin video unlocks; countDownVideo is this minus the current time.
    /// </summary>
    DateTime timeRemainVideo;
    TimeSpan countDownVideo;
    /// <summary>
    /// Set once the countdown has ended and the button was enabled, so Update stops recomputing;
    /// FreeGoldDone clears it for the next cooldown.
    /// </summary>
    bool isSetFreeGold;

    DateTime timeWaittingQuest;
    TimeSpan countWaitting;
    static Action<bool> bbt;

    void OnEnable()
    {
        CrossAdsManager.Instance.HideFloatAds();
        // The level defaults to 0 here, but to 1 in MainEnable and StartEventGame.
        levelevent = DecodeData.Get("Level" + GAMESTATE.nameEvent, 0).ToString();
        Acoin = DecodeData.Get("coin" + GAMESTATE.nameEvent, 0);
        Debug.Log(TimeEvent.status + "sTatus" + GAMESTATE.CheckClamGive);

        // Status 2 shows level progress and status 3 shows the gift panel; any other value leaves
        // both panels as they were.
        if (TimeEvent.status == 2)
        {
            GiveGift.SetActive(false);
            Levelframe.SetActive(true);
        }
        else if (TimeEvent.status == 3)
        {
            GiveGift.SetActive(true);
            Levelframe.SetActive(false);
            // 0 shows only a message with no amounts, 1 shows the rank's gold and crystal amounts,
            // and 2 is the value ClamGiveEvent writes after paying them out.
            int l = GAMESTATE.CheckClamGive;
            if (l == 0)
            {
                GifCrystal.gameObject.SetActive(false);
                GiftCoin.gameObject.SetActive(false);
                Title.text = LocalizationManager.Instance.GetLocalizedValue("ev_goodluck");
            }
            else if (l == 1)
            {
                Debug.Log(GAMESTATE.rank + "");
                // Rank is 1-based; rank 3 reads goldReward[2] = 30000 and crystalReward[2] = 30.
                GiftCoin.text = goldReward[GAMESTATE.rank - 1] + "";
                GifCrystal.text = crystalReward[GAMESTATE.rank - 1] + "";
                Title.text = LocalizationManager.Instance.GetLocalizedValue("title_reward");
            }
            else if (l == 2)
            {
                GifCrystal.gameObject.SetActive(false);
                GiftCoin.gameObject.SetActive(false);
                Title.text = LocalizationManager.Instance.GetLocalizedValue("ev_givegift");
            }
        }
        // The main panel is filled last so it shows the Acoin just loaded.
        MainEnable();
    }

    void Start()
    {
        SoundManager.instance.PlayMenuMusicBg();
        // Refreshes ItemManager.isQuestAvaiable from the stored quest wait time.
        CheckAvaiableQuest();
        txtFreeGold.text = LocalizationManager.Instance.GetLocalizedValue("txt_get_candy_ingame", LocalizationManager.Instance.GetLocalizedValue("btn_free"));
        if (GameObject.Find("SoundClick") != null)
        {
            soundclick = GameObject.Find("SoundClick");
        }
        int acoin = DecodeData.Get("coin" + GAMESTATE.nameEvent, 0);
        int lv = DecodeData.Get("Level" + GAMESTATE.nameEvent, 0);

        // Sends the stored coin and level through the push-event request; the level defaults to 0
        // here.
        DungRequestBehaviour.mPushEvent.Requestt(acoin, lv);


        // With no saved cooldown, ReadTimestamp returns now, so countDownVideo comes out at or
        // just below zero and the button is enabled below.
        UpdateTime();
        btnFreeCoin.interactable = false;

        if (countDownVideo.TotalSeconds <= 0)
        {
            txtCountTime.text = string.Empty;
            btnFreeCoin.interactable = true;
        }
    }

    public void Back()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // From main, leave for Home. From any other panel, hide it, show main and the effect
        // object, and set the status back to Main without refilling the main panel.
        if (gamestatus == GameStatus.Main)
        {

            Singleton<WaitScene>.Instance.LoadScene("Home");
        }
        else if (gamestatus == GameStatus.Exchange)
        {
            gamestatus = GameStatus.Main;
            // Re-reads the balance from storage, replacing whatever reload last put in Acoin;
            // framecoin is not refreshed here.
            Acoin = DecodeData.Get("coin" + GAMESTATE.nameEvent, 0);
            Main.SetActive(true);
            Exchange.SetActive(false);
            fxEvent.SetActive(true);
        }
        else if (gamestatus == GameStatus.LeaderBoard)
        {
            gamestatus = GameStatus.Main;
            Leadboard.SetActive(false);
            fxEvent.SetActive(true);
            Main.SetActive(true);
        }

        else if (gamestatus == GameStatus.Iap)
        {
            gamestatus = GameStatus.Main;
            Iap.SetActive(false);
            Main.SetActive(true);
            fxEvent.SetActive(true);

        }
    }

    void Update()
    {
        // Escape, which Unity also raises for the Android back button, acts like Back.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Back();
        }

        // While the cooldown runs, the remaining time is recomputed each frame and shown as
        // hh:mm:ss; for example, 125 seconds left shows 00:02:05.
        if (!isSetFreeGold && countDownVideo.TotalSeconds > 0)
        {
            countDownVideo = timeRemainVideo - TimeFromToGoogle.Instance.Now();
            txtCountTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countDownVideo.Hours, countDownVideo.Minutes, countDownVideo.Seconds);
        }
        else
        {
            // Once time runs out, or isSetFreeGold is already set, this branch runs every frame,
            // keeping the button enabled and the label blank.
            btnFreeCoin.interactable = true;
            txtCountTime.text = string.Empty;
            isSetFreeGold = true;
        }
    }

    public void ClamGiveEvent()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Hides the amounts and writes CheckClamGive 2, so OnEnable shows the claimed state next
        // time.
        GifCrystal.gameObject.SetActive(false);
        GiftCoin.gameObject.SetActive(false);
        Title.text = LocalizationManager.Instance.GetLocalizedValue("ev_givegift");
        GAMESTATE.CheckClamGive = 2;
        // The request's callback is empty, so the gold and crystal below are credited at once
        // without waiting for its result.
        DungRequestBehaviour.clamAwardEvent.RequestAwardEvent((bool callback) =>
        {
        });

        // Uses the same rank - 1 indexing as OnEnable.
        Singleton<GoldInapp>.Instance.UpdateGold(goldReward[GAMESTATE.rank - 1], CollectGold.Event);
        Singleton<GoldInapp>.Instance.UpdateCrystal(crystalReward[GAMESTATE.rank - 1], CollectCrystal.Event);
    }

    public void OnpenIap()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        gamestatus = GameStatus.Iap;
        Main.SetActive(false);
        Exchange.SetActive(false);
        Leadboard.SetActive(false);
        Iap.SetActive(true);
        fxEvent.SetActive(false);
        // Loops over pricepack while indexing skuPack, so pricepack must not be longer than
        // skuPack; a null price leaves that label's current text.
        for (int i = 0; i < pricepack.Length; i++)
        {
            if (InAppManager.Instance.GetPrice(skuPack[i]) != null)
            {
                pricepack[i].text = InAppManager.Instance.GetPrice(skuPack[i]);
            }
        }
    }


    /// <summary>
    /// Maps a coin amount to its product; for example, 2000 buys "ecoin499". An amount not listed
    /// returns right after the click sound.
    /// </summary>
    public void inappp(int acoin)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        string packnname;
        Text price;
        switch (acoin)
        {

            case 400:
                packnname = "ecoin199";
                price = pricepack[0];
                break;
            case 2000:
                packnname = "ecoin499";
                price = pricepack[1];
                break;
            case 5000:
                packnname = "ecoin999";
                price = pricepack[2];
                break;
            case 12000:
                packnname = "ecoin1999";
                price = pricepack[3];
                break;
            case 40000:
                packnname = "ecoin4999";
                price = pricepack[4];
                break;
            default: return;
        }
        // Without a network connection, shows the check-internet popup and skips the purchase.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet));
            return;
        }
        Singleton<InAppManager>.Instance.PurchaseProduct(packnname, 100, IapStatus.Event, (PurchaseCallBack succsess) =>
        {
            if (succsess.success)
            {
                // Adds the purchased coins to the stored balance rather than to the in-memory
                // Acoin, then saves and displays the sum.
                Acoin = DecodeData.Get("coin" + GAMESTATE.nameEvent, 0) + acoin;
                DecodeData.Set("coin" + GAMESTATE.nameEvent, Acoin);
                framecoin.text = Acoin.ToString();
                FirebaseAnalytics.LogEvent("IappEvent" + packnname, "Play_Event", 0);
            }
            else
            {
                // A user cancel closes silently; any other failure shows the payment-failed popup.
                if (succsess.cancel)
                {
                    return;
                }
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
            }
        }
        , true);
    }

    /// <summary>
    /// Sets the "CheckEvent" flag in PlayerPrefs and clears GAMESTATE.awardevent; no panel changes
    /// here.
    /// </summary>
    public void ButtonGiveGift()
    {
        PlayerPrefs.SetInt("CheckEvent", 1);
        GAMESTATE.awardevent = null;
    }

    public void MainEnable()
    {
        framecoin.text = Acoin.ToString();
        gamestatus = GameStatus.Main;
        // The level defaults to 1 and is capped at 20. A stored 25 gives fill 1, "20/20" and
        // ListAward[19]; a stored 5 gives fill 0.25 and ListAward[4].
        CurrentLevel = DecodeData.Get("Level" + GAMESTATE.nameEvent, 1);
        if (CurrentLevel > 20)
        {
            CurrentLevel = 20;
        }
        levelframe.fillAmount = CurrentLevel / 20f;
        ProcessGame.text = CurrentLevel.ToString() + "/" + "20";
        RewardLevel.text = ListAward[CurrentLevel - 1].x.ToString();
        RewardWave.text = ListAward[CurrentLevel - 1].y.ToString();
        Debug.Log(GAMESTATE.EV.Count);
        // Shows up to three top-player slots, one per entry in GAMESTATE.EV; slots beyond the
        // count keep their current state.
        for (var i = 0; i < 3; i++)
        {
            if (i < GAMESTATE.EV.Count)
                topeventMain[i].gameObject.SetActive(true);
        }
    }

    public void StartEventGame()
    {
        // If DownloadAll returns true, the method stops and the callback re-enters StartEventGame
        // when it reports success; on false it goes on to load the level.
        if (MGLoadBundle.DownloadAll((bool success) => { 
            if (success) { 
                StartEventGame(); 
            } 
        }))
        {
            return;
        }
        Singleton<AnalysticManager>.Instance.PlayEvent(CurrentLevel);
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GameManager.levelScene = DecodeData.Get("Level" + GAMESTATE.nameEvent, 1);
        Singleton<WaitScene>.Instance.LoadScene("LoadingEvent");
    }

    /// <summary>
    /// Each panel button hides the other panels, sets gamestatus for Back, fills its own panel and
    /// hides the effect object.
    /// </summary>
    public void ButtonLeaderBoard()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        gamestatus = GameStatus.LeaderBoard;
        Leadboard.SetActive(true);
        Main.SetActive(false);
        Exchange.SetActive(false);
        Iap.SetActive(false);
        LeaderBoardEnable();
        fxEvent.SetActive(false);
    }

    public void ButtonExchange()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        gamestatus = GameStatus.Exchange;
        Leadboard.SetActive(false);
        Main.SetActive(false);
        Iap.SetActive(false);
        Exchange.SetActive(true);
        ExchangeEnable();
        fxEvent.SetActive(false);
    }

    public void LeaderBoardEnable()
    {
        var count2 = GAMESTATE.EV.Count;
        // Enables the first min(50, EV.Count) rows, so topeventleader needs at least that many
        // entries; rows past the count keep their current state.
        for (int i = 0; i < 50; i++)
        {
            if (i < count2)
            {
                topeventleader[i].gameObject.SetActive(true);
            }
            else
            {
                continue;
            }
        }
        user.Name.text = GAMESTATE.name;
        user.Acoin.text = Acoin.ToString();
        user.Level.text = levelevent;
        // Loads the player's avatar into their own row by user id.
        FBAvatarDownloader.Instance.DownloadAvatar(user.Avatar, GAMESTATE.user_id);
    }

    public void ExchangeEnable()
    {
        Debug.Log(Acoin);
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // reload below sets the same currentAcoin again and then refreshes each entry.
        for (int i = 0; i < exchange.Length; i++)
        {
            exchange[i].currentAcoin = Acoin;
        }
        reload(Acoin);
    }

    public void reload(int Acoin)
    {
        // The parameter shadows the field; this.Acoin takes the new balance, which is not saved to
        // storage here.
        this.Acoin = Acoin;
        framecoin.text = Acoin.ToString();
        for (int i = 0; i < exchange.Length; i++)
        {
            exchange[i].currentAcoin = Acoin;
            exchange[i].review();
        }
    }

    public void UpdateEventCoin(int acoin)
    {
        // Adds a delta to the in-memory balance; for example, Acoin 40 plus acoin 10 saves and
        // shows 50. Unlike inappp and FreeGoldDone, it does not re-read storage first.
        Acoin += acoin;
        DecodeData.Set("coin" + GAMESTATE.nameEvent, Acoin);
        framecoin.text = Acoin.ToString();
    }

    public void CheckAvaiableQuest()
    {
        timeWaittingQuest = ItemManager.Instance.ReadTimestamp("TimeWaittingQuest", TimeFromToGoogle.Instance.Now());
        countWaitting = timeWaittingQuest - TimeFromToGoogle.Instance.Now();
        // A stored time still in the future means the quest is waiting, so it is marked
        // unavailable; otherwise it is available.
        if (countWaitting.TotalSeconds > 0)
        {
            ItemManager.isQuestAvaiable = false;
        }
        else
        {
            ItemManager.isQuestAvaiable = true;
        }
    }

    public void ClickTryNowBomb()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.isTryNowEvent = true;
        ItemManager.activeBoom = true;
        ItemManager.typeActiveBomb = 1;
        GameManager.levelScene = 0;
        ItemManager.startShip = 0;
        ItemManager.shipTryNow = 1;
        Singleton<WaitScene>.Instance.LoadScene("Loading");
    }

    private void UpdateTime()
    {
        timeRemainVideo = ReadTimestamp("CountDownFreeEvent", TimeFromToGoogle.Instance.Now());
        countDownVideo = timeRemainVideo - TimeFromToGoogle.Instance.Now();
    }

    DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // Timestamps are stored as the string form of DateTime.ToBinary; a missing key reads as
        // "0" and returns defaultValue.
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (temp == 0)
            return defaultValue;
        DateTime result = DateTime.FromBinary(temp);
        return result;
    }

    void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    public void ClickFreeGold()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<AnalysticManager>.Instance.VideoPopupClick("FreeCoin");

        // The coroutine object is handed to ShowVideo, which decides when it runs.
        AdmobManager.Instance.ShowVideo(FreeGoldDone());
    }

    IEnumerator FreeGoldDone()
    {
        yield return new WaitForSeconds(0.2f);
        Singleton<AnalysticManager>.Instance.VideoWatched("FreeCoin");
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_START);
        // Starts the 300-second cooldown from now and saves it so it outlasts the scene; clearing
        // isSetFreeGold lets Update count it down.
        timeRemainVideo = TimeFromToGoogle.Instance.Now().AddSeconds(timeResetVideo);
        WriteTimestamp("CountDownFreeEvent", timeRemainVideo);
        isSetFreeGold = false;

        // Recomputes countDownVideo so that Update's check sees a positive value.
        UpdateTime();
        DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 37);
        // Integer Range excludes its maximum, so the reward is 5 to 10 coins.
        int coinRandom = UnityEngine.Random.Range(5, 11);
        btnFreeCoin.interactable = false;

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        // Adds to the stored balance, then mirrors the sum in Acoin and framecoin.
        int coinCurrent = DecodeData.Get("coin" + GAMESTATE.nameEvent, 0) + coinRandom;
        Acoin = coinCurrent;

        DecodeData.Set("coin" + GAMESTATE.nameEvent, coinCurrent);
        framecoin.text = coinCurrent.ToString();

        // Shows the reward popup with one item and the amount won.
        int[] listItem3 = { 26 };
        int[] listItemValue3 = { coinRandom };
        UIRewardAll.instance.ShowItem(listItem3, listItemValue3, false, false, 0, null, 0);
    }
}
