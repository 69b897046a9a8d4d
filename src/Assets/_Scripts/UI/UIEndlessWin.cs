/*
 * Runs the endless-mode victory screen when its object is enabled. It plays victory music, sets
 * the win flags, looks up a milestone reward and shows only that reward's icon group and amount.
 * It then splits the run's gold into wave and boss parts, feeds the daily quests, and credits both
 * the reward and the gold. ShowGoldTotal fills in the total, and the claim button resets the
 * SaveGameNew preference and loads the ChoseLevel scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Firebase.Analytics;

public class UIEndlessWin : MonoBehaviour
{
    public Button claimBtn;
    [Header("Order array by EndlessRewardType")]
    public GameObject[] groupReward;
    [Header("Order array by EndlessRewardType")]
    public Text[] rewardQualityTexts;
    public Text goldWave, goldBoss, txtTotalGold;
    private EndlessRewardInfo rewardInfo;
    private void OnEnable()
    {
        Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2);
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
        GameManager.Instance.isWinEndless = true;

        claimBtn.onClick.AddListener(OnNextClick);
        // Two is taken off the saved milestone in all: a saved milestone of 5 gives rewardIndex 4,
        // and the reward info is read at index 3.
        int rewardIndex = EndlessLevelGenerator.GetSaveMileStone - 1;
        rewardInfo = Singleton<EndlessLevelGenerator>.Instance.GetRewardInfo(rewardIndex - 1);
        // Every entry is hidden and given the same amount text, such as x1,000 for a quality of
        // 1000. The loop runs over rewardQualityTexts, so groupReward needs at least as many
        // entries.
        for (int i = 0; i < rewardQualityTexts.Length; i++)
        {
            rewardQualityTexts[i].gameObject.SetActive(false);
            rewardQualityTexts[i].text = "x" + rewardInfo.quality.ToString("n0");
            groupReward[i].SetActive(false);
        }
        // The enum value cast to int picks the one group and text that are shown again.
        groupReward[(int)rewardInfo.type].SetActive(true);
        rewardQualityTexts[(int)rewardInfo.type].gameObject.SetActive(true);

        EndGameGoldManager endGameGoldManager = new EndGameGoldManager();
        ArrayList passedBosses = Singleton<EndlessLevelGenerator>.Instance.PassedBosses;
        int goldBossMake = GameManager.goldBossMake;
        int wave = SingletonGame<LevelManager>.Instance.GetWave();
        // Wave gold is what remains of the run's total after boss gold: 1200 made with 300 from
        // bosses shows 900.
        int goldWaveMake = GameManager.goldMake - GameManager.goldBossMake;
        goldWave.text = goldWaveMake.ToString("n0");
        goldBoss.text = goldBossMake.ToString("n0");
        DailyQuestManager.UpdateData(GameManager.goldMake, TypeDailyQuest.ENDLESS, 15);
        DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, 16);
        if (rewardInfo.type == EndlessRewardType.Crystal)
            Singleton<GoldInapp>.Instance.UpdateCrystal(rewardInfo.quality, CollectCrystal.Endless);
        else if (rewardInfo.type == EndlessRewardType.Gold)
            Singleton<GoldInapp>.Instance.UpdateGold(rewardInfo.quality, CollectGold.Endless);
        else if (rewardInfo.type == EndlessRewardType.Epic)
            Singleton<ItemManager>.Instance.AddEpicChest(rewardInfo.quality, CollectChest.Endless);
        else if (rewardInfo.type == EndlessRewardType.Normal)
            Singleton<ItemManager>.Instance.AddNormalChest(rewardInfo.quality, CollectChest.Endless);
        // The run's gold is credited on top of the milestone reward, whatever the reward's type.
        Singleton<GoldInapp>.Instance.UpdateGold(GameManager.goldMake, CollectGold.Endless);
        UIGameplay.instance.uiDoubleGold.Show();
        ShowGoldTotal();

    }

    private void ShowGoldTotal()
    {
        // When the preference is 1, the total shows half, using integer division (1001 shows 500).
        // AutoDoubleGold is then called by its string name after two seconds, so renaming that
        // method breaks the call.
        if (PlayerPrefs.GetInt("x2Gold") == 1)
        {
            txtTotalGold.text = (GameManager.goldMake / 2).ToString("n0");
            Invoke("AutoDoubleGold", 2f);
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

    private void OnNextClick()
    {
        PlayerPrefs.SetInt("SaveGameNew", 0);
        DailyQuestManager.isGoEndless = true;
        Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
    }

    private void OnDisable()
    {
        PlayerPrefs.SetInt("SaveGameNew", 0);
    }
}
