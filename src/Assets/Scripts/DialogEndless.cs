/*
 * Endless-mode end screen. On enable it plays defeat music, feeds the run's gold and one
 * completion into the daily quests, shows the wave, the regular and boss gold and the total, and
 * darkens the background. With x2Gold on, the total first shows half and a double animation starts
 * two seconds later. In a tournament, checkUi is set so Update waits for the tournament handler's
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;

public class DialogEndless : MonoBehaviour
{
    public Text txtGold;
    public Text txtWave;
    public Text txtBossGold;
    public GameObject obHighWave;
    int highWave;
    int wave;
    const int pointPerTime = 15;
    bool checkUi;
    public Text txtTotalGold;
	public GameObject ui;

	void OnEnable()
	{
        Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT);

		DailyQuestManager.UpdateData(GameManager.goldMake, TypeDailyQuest.ENDLESS, pointPerTime);
		DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, 16);
		// Regular gold is the total minus boss gold, or the plain total when boss gold is at least
		// as large; 500 with 200 from the boss shows 300.
		if (GameManager.goldMake > GameManager.goldBossMake)
		{
			txtGold.text = (GameManager.goldMake - GameManager.goldBossMake).ToString("n0");
		}
		else
		{
			txtGold.text = GameManager.goldMake.ToString("n0");
		}
		txtBossGold.text = GameManager.goldBossMake.ToString("0");
        int wave = SingletonGame<LevelManager>.Instance.GetWave();
		txtWave.text = wave.ToString();

		if (!GameManager.Instance.isTournament && GameManager.Instance.endless && GameManager.goldMake > 0)
		{
			UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.GOLD);
		}
		UIGameplay.instance.bgDark.SetActive(true);
        ShowUI();

        ShowGoldTotal ();

	}

    void ShowGoldTotal () {
        if (PlayerPrefs.GetInt ("x2Gold") == 1 && GameManager.goldMake > 0) {
            // Shows half the total (1000 shows 500), and AutoDoubleGold then runs the view's
            // double animation two seconds later.
            txtTotalGold.text = (GameManager.goldMake / 2).ToString ("n0");
            Invoke ("AutoDoubleGold", 2f);
        } else
            txtTotalGold.text = GameManager.goldMake.ToString ("n0");
    }

    void AutoDoubleGold () {
        GoldDoubleView.Instance.AutoRunDouble ();
    }

    void OnDisable()
    {
        DeactiveAll();
    }
    void DeactiveAll()
    {
        UIGameplay.instance.bgDark.SetActive(false);
        ui.SetActive(false);
			CrossAdsManager.Instance.HideFloatAds ();
    }
    void ShowUI()
    {
        // The double-gold UI appears from level 4 on, or at any level once the campaign difficulty
        // is not 0.
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 4 || GameManager.difficultLevelCampaign != 0)
        {
            UIGameplay.instance.uiDoubleGold.Show();
        }
		Singleton<EventBackButton>.Instance.endGameSuccess = true;
       
		// Tournament runs stop here and never show the floating ads.
		if (GameManager.Instance.isTournament)
        {
            checkUi = true;
            return;
        }
		if (DecodeData.Get (GAMESTATE.LEVEL, 0) > 3) {
			CrossAdsManager.Instance.ShowFloatAds ();
		}
    }
    void Update()
    {
        if (checkUi)
        {
            if (TournamentHandler.Instance.checkUpdate)
            {
                checkUi = false;

            }
        }
    }
}
