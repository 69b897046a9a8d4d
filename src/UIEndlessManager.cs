/*
 * Fills the endless-mode panel with the saved milestone's progress, target, reward and points.
 * CheckProgress runs once on enable. While the final milestone is flagged as reset, it also runs
 * every 0.2 seconds for three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class UIEndlessManager : MonoBehaviour
{
    public Image progress;
    public Text startPoint;
    public Text targetPoint;
    public Text endlessPoint;
    public Text stateButtonText;
    [Header("Order array by EndlessRewardType")]
    public GameObject[] groupReward;
    [Header("Order array by EndlessRewardType")]
    public Text[] rewardQualityTexts;
    public GameObject endlessComplete;

    void OnEnable()
    {
        CheckProgress();
        var isResetFinalMilstone = EndlessLevelGenerator.IsResetFinalMilstone();

        if (isResetFinalMilstone)
        {
            // The first repeat comes 0.1 seconds after enable; StopCheck cancels the repeats at 3
            // seconds, which allows about fifteen refreshes.
            InvokeRepeating("CheckProgress", 0.1f, 0.2f);
            Invoke("StopCheck", 3f);
        }
    }

    void StopCheck()
    {
        CancelInvoke("CheckProgress");
    }

    void CheckProgress()
    {
        var mileStone = EndlessLevelGenerator.GetSaveMileStone;
        var endlessLevelGen = EndlessLevelGenerator.Instance;

        // This flag is read before the reset below runs, so the button label follows the state at
        // the start of this call.
        var boolean = EndlessLevelGenerator.IsResetFinalMilstone();

        if (endlessLevelGen.IsReachAllMileStone())
        {
            EndlessLevelGenerator.ResetFinalMileStone();
            EndlessLevelGenerator.ResetWaveIndex();
            EndlessLevelGenerator.ResetHighestWave();
            endlessLevelGen.SaveEndless();
            // The milestone is read again so the display uses the value saved after the reset.
            mileStone = EndlessLevelGenerator.GetSaveMileStone;
        }
        endlessComplete.SetActive(false);
        var prog = endlessLevelGen.GetStageProgress(mileStone);
        progress.fillAmount = endlessLevelGen.GetStageProgress(mileStone);
        startPoint.text = "0";
        targetPoint.text = endlessLevelGen.GetTargetMileStone(mileStone).ToString();
        if (!boolean)
            stateButtonText.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_stage) + " " + mileStone;
        else
            stateButtonText.text = LocalizationManager.Instance.GetLocalizedValue("pvp_button_replay");

        // The reward is looked up one below the milestone number.
        var rewardInfo = endlessLevelGen.GetRewardInfo(mileStone - 1);
        // Each entry is hidden and given the same text. Amounts under 1000 get an "x" prefix, for
        // example 250 becomes "x250", while 1500 becomes "1,500" with the culture's group
        // separator. groupReward must be at least as long as rewardQualityTexts.
        for (int i = 0; i < rewardQualityTexts.Length; i++)
        {
            rewardQualityTexts[i].gameObject.SetActive(false);
            if (rewardInfo.quality < 1000)
            {
                rewardQualityTexts[i].text = "x" + rewardInfo.quality.ToString("n0");
            }
            else
            {
                rewardQualityTexts[i].text = rewardInfo.quality.ToString("n0");
            }
            groupReward[i].SetActive(false);
        }
        // Only the entry at the reward type's index is shown, so both arrays must follow
        // EndlessRewardType order.
        groupReward[(int)rewardInfo.type].SetActive(true);
        rewardQualityTexts[(int)rewardInfo.type].gameObject.SetActive(true);
        endlessPoint.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_endless_points) + ": " + endlessLevelGen.GetTotalPoints(mileStone).ToString();
    }
}
