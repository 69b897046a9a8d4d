/*
 * Shows the result panel at the end of an event level and credits the level's coins. When enabled,
 * it fills the time, coin, bonus and total texts, adds the total to the event's stored coin count,
 * sends that count with the event level in a request, and then requests the top list. Start plays
 * victory or defeat music and logs the end-game event. Disabling clears the texts and hides the
 * overlays and float ads.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class DialogEventGAme : MonoBehaviour
{
    public Text time, eventCoin, bonus, total;
    public bool isWin;
    public GameObject ui;
    public TimeController timeC;
    bool checkRLC;
    /// <summary>
    /// Indexed by levelScene minus one, so level 1 pays 100 and level 20 pays 3000. A levelScene
    /// outside 1 to 20 would index outside the array.
    /// </summary>
    int[] eventCoinAward = new int[] { 100, 150, 200, 250, 300,
    400,500,600,750,900,1050,
    1200,1400,1600,1800,2000,
    2250,2500,2750,3000 };
    private void Start()
    {
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
        if (!isWin)
        {
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT, false);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2, false);
            UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.GOLD);
        }
        Singleton<AnalysticManager>.Instance.EndGameEvent(isWin, GameManager.levelScene);
    }
    void OnEnable()
    {
        // The per-event JoinEvent flag makes only the first join of each event count toward the
        // achievement.
        if (PlayerPrefs.GetInt("JoinEvent" + GAMESTATE.nameEvent, 0) == 0)
        {
            AchivermentManager.timeJoinEvent++;
            Singleton<AchivermentManager>.Instance.UpdateData();
            PlayerPrefs.SetInt("JoinEvent" + GAMESTATE.nameEvent, 1);
        }
        UIGameplay.instance.bgDark.SetActive(true);
        ShowTime();
        ShowGold();
        ShowGoldBossKill();
        ShowGoldTotal();
        StartCoroutine(ShowUI());
        
        // Float ads appear only on a win once the saved overall level is above 3.
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) > 3 && isWin) {
            CrossAdsManager.Instance.ShowFloatAds();
        }
    }
    private void OnDisable()
    {
        DeactiveAll();
         CrossAdsManager.Instance.HideFloatAds();
    }
    private void DeactiveAll()
    {
        UIGameplay.instance.bgDark.SetActive(false);
        time.text = string.Empty;
        eventCoin.text = string.Empty;
        bonus.text = string.Empty;
        total.text = string.Empty;
        UIGameplay.instance.BotContent.SetActive(false);
    }
    void ShowTime()
    {
        time.text = timeC.timebonus + string.Empty;
    }
    void ShowGold()
    {
        eventCoin.text = GameManager.goldMake.ToString("n0");
    }
    void ShowGoldBossKill()
    {
        if (isWin) // bonus gold kill boss;
        {
            // Until the event's PassAll flag is set, every win shows the award. Afterwards it
            // shows once more and then the FirstTimeBonus flag hides it.
            if (PlayerPrefs.GetInt("PassAll" + GAMESTATE.nameEvent, 0) == 0)
            {
                bonus.text = eventCoinAward[GameManager.levelScene - 1].ToString("n0");
            }
            else if (PlayerPrefs.GetInt("PassAll" + GAMESTATE.nameEvent + "FirstTimeBonus", 0) == 0)
            {
                bonus.text = eventCoinAward[GameManager.levelScene - 1].ToString("n0");
                if (PlayerPrefs.GetInt("PassAll" + GAMESTATE.nameEvent + "FirstTimeBonus", 0) == 0)
                {
                    PlayerPrefs.SetInt("PassAll" + GAMESTATE.nameEvent + "FirstTimeBonus", 1);
                }
            }
        }
        else
        {
            bonus.text = "0";
        }
    }
    void ShowGoldTotal()
    {
        // For example, goldMake 1200 and a win on level 3 before PassAll gives 1200 + 200 = 1400,
        // which is shown and added to the stored coins.
        int tocong = GameManager.goldMake;
        if (isWin) // bonus gold kill boss;
        {
            if (PlayerPrefs.GetInt("PassAll" + GAMESTATE.nameEvent, 0) == 0)
            {
                tocong += eventCoinAward[GameManager.levelScene - 1];
            }
            else if (PlayerPrefs.GetInt("PassAll" + GAMESTATE.nameEvent + "FirstTime", 0) == 0)
            {
                tocong += eventCoinAward[GameManager.levelScene - 1];
                PlayerPrefs.SetInt("PassAll" + GAMESTATE.nameEvent + "FirstTime", 1);
            }
        }
        total.text = tocong.ToString("n0");
        // This runs on every OnEnable, so each enable adds the total to the stored coins again.
        DecodeData.Set("coin" + GAMESTATE.nameEvent, DecodeData.Get("coin" + GAMESTATE.nameEvent, 0) + tocong);
        int coincheck = DecodeData.Get("coin" + GAMESTATE.nameEvent, 0);
        int levelcheck = DecodeData.Get("Level" + GAMESTATE.nameEvent, 0);
        // Sends the cumulative event coins, not just this level's earnings.
        DungRequestBehaviour.mPushEvent.Requestt(coincheck, levelcheck);
        DungRequestBehaviour.mGetTopEvent.Request();
    }
    IEnumerator ShowUI()
    {
        // Sets endGameSuccess again one second after the panel opens.
        yield return new WaitForSeconds(1f);
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
    }

}
