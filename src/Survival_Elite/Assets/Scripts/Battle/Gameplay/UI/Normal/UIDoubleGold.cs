/*
 * Picks and runs at most one rewarded-video offer on the end-of-game screen, based on the gold
 * earned this run (GameManager.goldMake) compared with a base reward derived from the saved level.
 * Show decides between an offer to double the run's gold, a capped gold bonus and a random crystal
 * or gold bonus; each offer wires a button whose click handler plays a video and passes a
 * completion coroutine. Every completion coroutine credits the reward and calls SetTime, which
 * stores the "CountDownDoubleGold" timestamp that Show reads before offering the random bonus
 * again. The static ItemManager.checkWatchVideoBonus flag and the skip counter tie Show, the gold
 * completion paths and CheckTurnDontWatchVideo together.
 */
using ABIPlugins;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDoubleGold : MonoBehaviour
{
    #region Field
    
    public Text txtDoubleGold, txtBonusGold;
    public GameObject objCrystal;
    public GameObject objGold;
    public Button btnDouble;
    public Button btnBonus;

    /// <summary>
    /// Serves two roles: runs earning at least this much get the capped bonus offer instead of the
    /// double offer, and the bonus payout is clamped to it in GetGoldBonus.
    /// </summary>
    private int maxBonus = 5000;
    /// <summary>
    /// Level-based base reward, recomputed by GetBaseGold on every Show; it is both the bar
    /// goldMake is compared against and the amount paid by the gold bonus.
    /// </summary>
    private int gold;
    private DateTime timeResetVideo;
    private TimeSpan timeRemain;
    /// <summary>
    /// Cooldown in seconds that SetTime adds after any watched reward; 600 seconds is ten minutes
    /// before the random bonus may appear again.
    /// </summary>
    private int secondReset = 600;
    /// <summary>
    /// Exclusive upper bound on the 0..99 roll that selects the gold bonus; rolls below 10 are
    /// reserved for the crystal offer.
    /// </summary>
    private float percentShowGold = 100;

    #endregion

    #region API

    /// <summary>
    /// Must run after goldMake holds the final run total, since every branch compares it with gold;
    /// the branches are exclusive, so at most one button is enabled per call.
    /// </summary>
    public void Show()
    {
        // Tutorial runs never get a video offer.
        if (TSingleton<GameContext>.Instance.isTutorial) return;

        // Computes gold first; every comparison below depends on it.
        GetBaseGold();

        MGDebug.Log(DevId.Hiep, "Time.realtimeSinceStartup:" + Time.realtimeSinceStartup);

        // A low-earning run shows nothing until the game has been running longer than the
        // first-video cooldown, measured in real seconds since startup.
        if (GameManager.goldMake <= gold && Time.realtimeSinceStartup < ItemManager.cooldown_First_VideoBonus) return;
        // Example: with gold 1200, a run earning 3000 lands here (above the base, below 5000) and
        // gets the double offer; a run earning 6000 falls to the capped bonus branch.
        if (GameManager.goldMake > gold && GameManager.goldMake < maxBonus)
        {
            //ShowDouble
            Singleton<AnalysticManager>.Instance.ShowDoubleGold();
            this.GetGoldDouble();
            btnDouble.gameObject.SetActive(true);
            Singleton<AnalysticManager>.Instance.VideoPopupShow("DoubleGold");
            btnDouble.onClick.AddListener(() =>
            {
                ClickDoubleGold();
            });
        }
        else if (GameManager.goldMake >= maxBonus)
        {
            // The payout here is gold capped at maxBonus, not goldMake.
            objGold.SetActive(true);
            this.GetGoldBonus();
            Singleton<AnalysticManager>.Instance.ShowBonus("Max");
            Singleton<AnalysticManager>.Instance.VideoPopupShow("BonusGoldMax");
            btnBonus.gameObject.SetActive(true);
            btnBonus.onClick.AddListener(() =>
            {
                ClickBonusGold();
            });
        }
        else
        {
            #region BonusVideo

            // Each recorded skipped gold offer lowers the chance of the gold bonus, with a floor
            // of 10. Example: if the offset were 15 and two offers were skipped, 100 - 30 gives
            // 70, so rolls 10..69 offer gold; at the floor of 10 the gold range 10..9 is empty.
            percentShowGold = 100 - ItemManager.offset_percent_gold_revive * Singleton<ItemManager>.Instance.GetTurnDontWatchVideo();
            if (percentShowGold < 10)
                percentShowGold = 10;

            // The current time is passed as the second argument, so when that value comes back the
            // remaining time is about zero and the offer is allowed.
            timeResetVideo = Singleton<ItemManager>.Instance.ReadTimestamp("CountDownDoubleGold", Singleton<TimeFromToGoogle>.Instance.Now());
            timeRemain = timeResetVideo - Singleton<TimeFromToGoogle>.Instance.Now();
            if (timeRemain.TotalSeconds <= 0)
            {
                // Integer Range excludes the upper bound, so id is 0..99 and each value is one
                // percent.
                int id = UnityEngine.Random.Range(0, 100);
                // Rolls 0..9 offer a crystal, but only while the count of crystals already
                // received from this video is below the cap.
                if (id < 10 && Singleton<ItemManager>.Instance.GetTimeReceiveCrystal() < ItemManager.max_crystal_bonus_video)
                {
                    objCrystal.SetActive(true);
                    btnBonus.gameObject.SetActive(true);
                    Singleton<AnalysticManager>.Instance.VideoPopupShow("BonusCrystal");
                    btnBonus.onClick.AddListener(() =>
                    {
                        ClickBonusCrystal();
                    });
                }
                else if (id >= 10 && id < percentShowGold && GameManager.goldMake <= gold)
                {
                    objGold.SetActive(true);
                    // Marks a gold bonus as shown but not yet watched; the completion coroutine
                    // sets 2, and CheckTurnDontWatchVideo treats a remaining 1 as a skip.
                    ItemManager.checkWatchVideoBonus = 1;
                    GetGoldBonus();
                    if (GameManager.goldMake <= gold)
                    {
                        Singleton<AnalysticManager>.Instance.ShowBonus("Min");
                        Singleton<AnalysticManager>.Instance.VideoPopupShow("BonusGoldMin");
                    }
                    btnBonus.gameObject.SetActive(true);
                    btnBonus.onClick.AddListener(() =>
                    {
                        ClickBonusGold();
                    });
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Derives the base reward from the saved level: the level reward times five, then rounded down
    /// to a multiple of 100.
    /// </summary>
    void GetBaseGold()
    {
        EndGameGoldManager endManager = new EndGameGoldManager();

        gold = endManager.LevelToGoldReward(DecodeData.Get(GAMESTATE.LEVEL, 0), 0, 10) * 5;
        // Integer division truncates, so 1235 becomes 12 * 100 = 1200.
        gold = (gold / 100) * 100;
    }

    #endregion

    #region Local

    /// <summary>
    /// The label shows goldMake itself, since the double reward credits that same amount once more.
    /// </summary>
    void GetGoldDouble()
    {
        if (GameManager.goldMake <= gold)
        {
            GameManager.goldMake = gold;// Vì đã dùng ADS không thể tăng nên thêm nếu bé hơn Gold giới hạn thì thêm vào
        }
        txtDoubleGold.text = "+" + GameManager.goldMake.ToString("n0");
    }

    /// <summary>
    /// Clamps gold to maxBonus before display, so BonusGoldDone pays the clamped value.
    /// </summary>
    void GetGoldBonus()
    {
        if (gold >= maxBonus)
        {
            gold = maxBonus;
        }
        MGDebug.Log(DevId.Hiep, "gold:" + gold);
        txtBonusGold.text = gold.ToString("n0");
    }

    /// <summary>
    /// Calling DoubleGoldDone() only builds the iterator; none of its body runs until whatever
    /// receives it starts iterating, so the reward is credited only through ShowVideo.
    /// </summary>
    void ClickDoubleGold()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Singleton<AnalysticManager>.Instance.ClickDoubleGold();
        Singleton<ItemManager>.Instance.SetCountClickVideoReward();
        Singleton<AnalysticManager>.Instance.VideoPopupClick("DoubleGold");

        TSingleton<AdmobManager>.Instance.ShowVideo(DoubleGoldDone());
    }

    void ClickBonusGold()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Singleton<AnalysticManager>.Instance.ClickBonus(string.Empty);
        Singleton<ItemManager>.Instance.SetCountClickVideoReward();

        // The analytics label is chosen after the video call with the same goldMake tests
        // BonusGoldDone repeats.
        TSingleton<AdmobManager>.Instance.ShowVideo(BonusGoldDone());
        if (GameManager.goldMake >= maxBonus)
        {
            Singleton<AnalysticManager>.Instance.VideoPopupClick("BonusGoldMax");
        }
        else if (GameManager.goldMake <= gold)
        {
            Singleton<AnalysticManager>.Instance.VideoPopupClick("BonusGoldMin");
        }
    }

    void ClickBonusCrystal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Singleton<AnalysticManager>.Instance.ClickBonusCrystal();
        Singleton<ItemManager>.Instance.SetCountClickVideoReward();
        TSingleton<AdmobManager>.Instance.ShowVideo(BonusCrystalDone());
        Singleton<AnalysticManager>.Instance.VideoPopupClick("BonusCrystal");
    }

    /// <summary>
    /// Completion path for the capped and random gold bonuses: reports which variant was watched,
    /// waits 0.1 seconds, then hides the button and credits gold.
    /// </summary>
    IEnumerator BonusGoldDone()
    {
        if (GameManager.goldMake >= maxBonus)
        {
            Singleton<AnalysticManager>.Instance.VideoWatched("BonusGoldMax");
        }
        else if (GameManager.goldMake <= gold)
        {
            Singleton<AnalysticManager>.Instance.VideoWatched("BonusGoldMin");
        }
        else
        {
            Singleton<AnalysticManager>.Instance.VideoWatched("BonusGold");
        }
        yield return new WaitForSeconds(0.1f);
        btnBonus.gameObject.SetActive(false);
        UIRewardAll.instance.ShowGold(gold, false);
        // Credits gold, the level-based value already clamped by GetGoldBonus, not goldMake.
        Singleton<GoldInapp>.Instance.UpdateGold(gold, CollectGold.WatchVideoBonus);
        // Starts the ten-minute cooldown that Show checks before offering the random bonus.
        SetTime();
        #region BonusVideo
        // A watched offer sets the flag to 2 so CheckTurnDontWatchVideo leaves the skip count
        // alone, and resetting the count restores percentShowGold to 100.
        ItemManager.checkWatchVideoBonus = 2;
        Singleton<ItemManager>.Instance.SetTurnDontWatchVideo(0);
        #endregion
    }

    /// <summary>
    /// Completion path for the crystal offer: credits one crystal and raises the received count
    /// that Show checks against the crystal cap.
    /// </summary>
    IEnumerator BonusCrystalDone()
    {
        Singleton<AnalysticManager>.Instance.VideoWatched("BonusCrystal");
        yield return new WaitForSeconds(0.1f);
        btnBonus.gameObject.SetActive(false);
        UIRewardAll.instance.ShowCrystal(1, false);
        Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.VideoReward);
        // Unlike the gold paths, this leaves the skip counter and checkWatchVideoBonus unchanged.
        Singleton<ItemManager>.Instance.SetTimeReceiveCrystal(Singleton<ItemManager>.Instance.GetTimeReceiveCrystal() + 1);
        SetTime();
    }

    /// <summary>
    /// Completion path for the double offer; the zero-second wait still defers the rest of the body
    /// to a later frame.
    /// </summary>
    IEnumerator DoubleGoldDone()
    {
        yield return new WaitForSeconds(0f);
        Singleton<AnalysticManager>.Instance.VideoWatched("DoubleGold");
        btnDouble.gameObject.SetActive(false);
        // Adds goldMake again on top of what the run already earned, which is what doubles it;
        // RunDouble plays the matching view.
        Singleton<GoldInapp>.Instance.UpdateGold(GameManager.goldMake, CollectGold.WatchVideoX2);
        Singleton<GoldDoubleView>.Instance.RunDouble();
        Dictionary<string, object> param = new Dictionary<string, object>();
        param["fb_content_id"] = "x2 Coin";
        SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", GameManager.goldMake, param);
        SetTime();
        #region BonusVideo
        ItemManager.checkWatchVideoBonus = 2;
        Singleton<ItemManager>.Instance.SetTurnDontWatchVideo(0);
        #endregion
    }

    /// <summary>
    /// Stores now plus secondReset under the same key Show reads, so all three rewards share one
    /// cooldown.
    /// </summary>
    void SetTime()
    {
        timeResetVideo = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(secondReset);
        Singleton<ItemManager>.Instance.WriteTimestamp("CountDownDoubleGold", timeResetVideo);
    }

    /// <summary>
    /// Records a skipped gold bonus: the flag is still 1 only when Show offered gold and no gold
    /// completion ran. It sets the skip count to 1 and clears the flag, so one call records one
    /// skip.
    /// </summary>
    public void CheckTurnDontWatchVideo()
    {
        #region BonusVideo
        if (ItemManager.checkWatchVideoBonus == 1 && GameManager.goldMake <= gold)
        {
            Singleton<ItemManager>.Instance.SetTurnDontWatchVideo(1);
            ItemManager.checkWatchVideoBonus = 0;
        }
        #endregion
    }

    #endregion
}
