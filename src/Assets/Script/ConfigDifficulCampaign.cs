/*
 * Lets the player step through three difficulty choices (0 to 2) for the current campaign level,
 * showing the gold reward and any star requirement. The level starts only if the choice is
 * unlocked and enough stars are collected. Stars are counted once in Start, OnEnable selects the
 * highest cleared difficulty and refreshes the UI, and the buttons move the selection and store it
 * in GameManager.difficultLevelCampaign.
 */
using Localization;
using UnityEngine;

public class ConfigDifficulCampaign : MonoBehaviour
{
    public EventClickButton next, back,startGame;
    public TextMesh awardGold, starRequire;
    private int index = 0;
    private int coutStar = 0;

    private void Start()
    {
        next.OnClickButton += ClickNext;
        back.OnClickButton += ClickBack;
        startGame.OnClickButton += ClickStartGame;
        coutStar = 0;
        // The star total is the sum of the stored pass values of every level up to the one
        // reached; Unity calls OnEnable before Start, so the first UpdateUI sees a total of 0.
        for (int i = 1; i <= DecodeData.Get(GAMESTATE.LEVEL, 1); i++)
        {
            coutStar += DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + i, 1);
        }
    }

    private void OnEnable()
    {
        int level = GameManager.levelScene;
        int passCamp = DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + level, 1);
        // Preselects the highest difficulty already reached, capped at 2.
        index = passCamp;
        if (index > 2)
        {
            index = 2;
        }

        UpdateUI();
    }

    private void ClickStartGame()
    {
        int level = GameManager.levelScene;
        int levelKep = DecodeData.Get(GAMESTATE.LEVEL, 0);
        int passCamp = DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + level, 1);
        if (index == 2 && passCamp < 2)
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_hard_mode_first),
                null, null, string.Empty);
            return;
        }
        else if (index == 1 && passCamp < 1)
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_pass_medium"),
                null, null, string.Empty);
            return;
        }
        // Stars needed grow with level and difficulty: level 10 needs (10/6 + 1 + 0) * 10 = 20 at
        // index 1 and (10/4 + 1 + 1) * 10 = 40 at index 2. Index 0 has no requirement.
        int starAmount = (level / (8 - index * 2) + 1 + index / 2)*10;
        if (coutStar < starAmount && index != 0)
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_star),
                null, null, string.Empty);
            return;
        }

        DialogItemManager.check = true;
        Singleton<WaitScene>.Instance.LoadScene("Loading");
    }

    private void ClickBack()
    {
        index--;
        UpdateUI();
    }

    private void ClickNext()
    {
        index++;
        UpdateUI();
    }

    private void UpdateUI()
    {
        next.gameObject.SetActive(true);
        back.gameObject.SetActive(true);
        if (index == 0)
        {
            back.gameObject.SetActive(false);
        }
        else if (index == 2)
        {
            next.gameObject.SetActive(false);
        }

        GetComponent<ImageChange>().ChangeImage(index);
        GameManager.difficultLevelCampaign = index;
        int level = GameManager.levelScene;
        int levelKep = DecodeData.Get(GAMESTATE.LEVEL, 0);
        int passCamp = DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + level, 1);

        // Level 5 at index 2 pays 1400 * 1.5 = 2100, and a tenth of that (210) once that
        // difficulty is already cleared.
        int numGetGold = 1000 + (level - 1)*100;
        numGetGold = (int)(numGetGold * (1f + index * 0.25f));
        if (passCamp > index)
        {
            numGetGold /= 10;
        }

        awardGold.text = numGetGold +"";
        int starAmount = (level / (8 - index * 2) + 1 + index / 2)*10;
        if (coutStar < starAmount && index != 0)
        {
           starRequire.gameObject.SetActive(true);
           starRequire.text = starAmount+"";
        }
        else
        {
            starRequire.gameObject.SetActive(false);
        }
    }
}
