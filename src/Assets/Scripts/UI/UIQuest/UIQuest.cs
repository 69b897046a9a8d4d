/*
 * Switches between the daily-task and achievement tabs and toggles a badge for each. Start wires
 * the tab buttons and evaluates both badges, and on iPad it enlarges the cells of two grid
 * layouts. UIDailyQuest calls CheckNotiDailyQuest through the static instance after each claim.
 */
using DG.Tweening;
using Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIQuest : MonoBehaviour
{
    public static UIQuest instance;

    public GridLayoutGroup rectListButton;
    public GridLayoutGroup rectListTop;
    public Button btnDailyTask, btnAchievement;
    public Sprite sprEnable, sprDisable;
    public GameObject panelDailyTask, panelAchievement;
    public GameObject notiDailyQuest, notiAchievement;

    public void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        btnDailyTask.onClick.AddListener(ClickDailyTask);
        btnAchievement.onClick.AddListener(ClickAchievement);
        CheckNotiAchievement();
        CheckNotiDailyQuest();

        if(ItemManager.isIpad)
        {
            rectListButton.cellSize = new Vector2(494, 97);
            rectListTop.cellSize = new Vector2(170, 32);
        }
    }


    private void ClickDailyTask()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        panelDailyTask.SetActive(true);
        panelAchievement.SetActive(false);
        btnDailyTask.GetComponent<Image>().sprite = sprEnable;
        btnAchievement.GetComponent<Image>().sprite = sprDisable;
    }

    private void ClickAchievement()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        panelDailyTask.SetActive(false);
        panelAchievement.SetActive(true);
        btnAchievement.GetComponent<Image>().sprite = sprEnable;
        btnDailyTask.GetComponent<Image>().sprite = sprDisable;
    }

    public void CheckNotiDailyQuest()
    {
        if (DailyQuestManager.GetNotifiCation())
            notiDailyQuest.SetActive(true);
        else
            notiDailyQuest.SetActive(false);
    }

    public void CheckNotiAchievement()
    {
        // Ids and maxima hold six entries per achievement, one per tier, while dataStatus holds
        // one current value per achievement.
        object[] getNumMax = Singleton<AchivermentManager>.Instance.GetNumMax().ToArray();
        int[] dataStatus = Singleton<AchivermentManager>.Instance.DataPerform();
        object[] getNumIds = Singleton<AchivermentManager>.Instance.GetIds().ToArray();
        for (int i = 0; i < SyncDataUtil.MAX_ACHIVEMENT; i++)
        {
            // The tier reached is stored under the group's first id; 6 means every tier is done,
            // and the achievement is skipped.
            int statusPref = PlayerPrefs.GetInt(getNumIds[i * 6].ToString(), 0);
            if(statusPref < 6)
            {
                // For example, achievement 2 at tier 3 reads getNumMax[15].
                int numMax = System.Convert.ToInt32(getNumMax[i * 6 + statusPref]);
                bool isShowCheck = false;
                if (dataStatus[i] >= numMax)
                {
                    isShowCheck = true;
                }
                else if (dataStatus[i] <= -1)
                {
                    int valueStarBoss = PlayerPrefs.GetInt("StarBoss" + numMax * 4, 0);
                    if (valueStarBoss >= (dataStatus[i] * -1))
                    {
                        isShowCheck = true;
                    }
                }

                // The first achievement that qualifies shows the badge and stops the scan; each
                // one that doesn't hides it, so if every achievement is at tier 6 the badge is
                // left as it was.
                if (isShowCheck)
                {
                    notiAchievement.SetActive(true);
                    return;
                }
                else
                    notiAchievement.SetActive(false);
            }
        }
    }
}
