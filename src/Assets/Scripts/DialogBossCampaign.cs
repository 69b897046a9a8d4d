/*
 * Result panel at the end of a boss fight. Start picks victory or defeat music from isWin. Each
 * enable darkens the gameplay background and shows the time bonus. On a win it also works out the
 * gold reward, records it in the daily task and quest counters and adds it to the wallet half a
 * second later. A win or loss analytics event carries the scene and difficulty. One second after
 * enable the back button is flagged, and disabling hides the panel parts and the floating ads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ABIPlugins;

public class DialogBossCampaign : MonoBehaviour
{
    public Text time;
    public Text gold;
    public GameObject timeObj;
    public GameObject goldObj;
    public GameObject ui;
    public bool isWin;
    bool checkRLC;
    void Start()
    {
        if (isWin)
        {
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT);
        }
    }
    void OnEnable()
    {
        UIGameplay.instance.bgDark.SetActive(true);
        ShowTime();
        ShowGold();
        StartCoroutine(ShowUi());

        if (DecodeData.Get (GAMESTATE.LEVEL, 0) > 3) {
            CrossAdsManager.Instance.ShowFloatAds ();
        }
    }
    void OnDisable()
    {
        HiddenAll();
        CrossAdsManager.Instance.HideFloatAds ();
    }
    IEnumerator ShowGold(int goldUp)
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<GoldInapp>.Instance.UpdateGold(goldUp, CollectGold.Campaign);
    }
    void ShowTime()
    {
        timeObj.SetActive(true);
        time.text = Singleton<TimeController>.Instance.timebonus.ToString();
    }

    void ShowGold()
    {
        goldObj.SetActive(true);
        if (isWin)
        {
            UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.GOLD);
            // StarBoss plus the scene number holds a count that goes up by one for each win at a
            // difficulty above it; for example, a stored 1 with difficulty 3 becomes 2 and pays
            // with 1 as the second argument, and otherwise the payout uses 10.
            int starBoss = PlayerPrefs.GetInt("StarBoss" + GameManager.levelScene, 0);
            int goldUp = 0;
            // Integer division of the scene index by 4 (scene 9 gives 3), with the difficulty
            // passed as zero-based.
            int level = GameManager.levelScene / 4;
            int inputLevelBossSave = GameManager.difficultLevelBoss - 1;
            EndGameGoldManager endgameManager = new EndGameGoldManager();
            if (starBoss < GameManager.difficultLevelBoss)
            {
                starBoss += 1;
                PlayerPrefs.SetInt("StarBoss" + GameManager.levelScene, starBoss);
                goldUp = endgameManager.LevelBossToGoldReward(level, 1, inputLevelBossSave);
            }
            else
            {
                goldUp = endgameManager.LevelBossToGoldReward(level, 10, inputLevelBossSave);
            }

            // x2Gold doubles the single figure used for the label, both counters and the payout.
            if(PlayerPrefs.GetInt("x2Gold") == 1) {
                goldUp = goldUp * 2;
            }

            gold.text = "+" + goldUp.ToString("n0");

            // The gold goes into the third of the four DailyTaskManager arguments.
            DailyTaskManager.UpdateData(0, 0, goldUp, 0);

            StartCoroutine(ShowGold(goldUp));

            DailyQuestManager.UpdateData(goldUp, TypeDailyQuest.BOSS, 8);


            // Difficulties 1 to 3 each add one to a different entry; any other value adds nothing.
            switch (GameManager.difficultLevelBoss)
            {
                 case 1:
				    DailyQuestManager.UpdateData(1, TypeDailyQuest.BOSS, 9);
				    break;
			    case 2:
 				    DailyQuestManager.UpdateData(1, TypeDailyQuest.BOSS, 10);
				    break;
			    case 3:
 				    DailyQuestManager.UpdateData(1, TypeDailyQuest.BOSS, 11);
 				    break;
            }
 
 
            Firebase.Analytics.FirebaseAnalytics.LogEvent ("Boss_W", "Android" + GameManager.levelScene + "-" +  GameManager.difficultLevelBoss, null);

        }
        else
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent ("Boss_L", "Android" + GameManager.levelScene + "-" +  GameManager.difficultLevelBoss, null);
        }
    }
    IEnumerator ShowUi()
    {
        yield return new WaitForSeconds(1);
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
    }
    public void HiddenAll()
    {
        UIGameplay.instance.bgDark.SetActive(false);
        ui.SetActive(false);
        goldObj.SetActive(false);
        timeObj.SetActive(false);
    }
}
