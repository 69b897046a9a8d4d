/*
 * Shows the daily gold progress bars and four tiered claim buttons, and pays out each tier once.
 * Start reads the per-mode gold counters from DailyTaskManager into fill bars and works out how
 * many 1000-gold tiers the combined total has reached. Each reached tier is shown as done if its
 * PlayerPrefs flag is 1, or is enabled and wired to its click handler if not. A handler marks its
 * tier claimed, swaps the art, grants gold (doubled when vip is above 9), saves the claim count
 * and logs an analytics event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DailyTaskView : MonoBehaviour
{
    [Header("PROGRESS DAILY")]
    public Image viewCampaign;
    public Image viewBoss;
    public Image viewEndless;
    public Image viewPVP;

    [Header("RESULT DAILY")]
    public Image viewAllCollection;
    public Button btn1000;
    public Button btn2000;
    public Button btn3000;
    public Button btn4000;

    public Text txtClaim1, txtClaim2, txtClaim3, txtClaim4;

    public Sprite sprEnable;
    public Sprite sprDisable;

    public List<GameObject> listVip;
    /// <summary>
    /// One guard per tier, set on the first click so repeated clicks in this view pay once; only
    /// the PlayerPrefs flags carry a claim over to the next Start.
    /// </summary>
    bool click1, click2, click3, click4;

    private void Start()
    {
        // Each mode bar fills toward 1000 gold, and Unity clamps fillAmount to 0–1, so 250 shows a
        // quarter and 1500 shows full.
        viewCampaign.fillAmount = DailyTaskManager.goldCampaign / 1000f;
        viewBoss.fillAmount = DailyTaskManager.goldBoss / 1000f;
        viewEndless.fillAmount = DailyTaskManager.goldEndless / 1000f;
        viewPVP.fillAmount = DailyTaskManager.goldPVP / 1000f;

        // The overall bar's target of 4000 is the sum of the four 1000-gold mode targets.
        viewAllCollection.fillAmount = DailyTaskManager.GetAllGoldMake() / 4000f;

        // Vip above 9 reveals every object in listVip, the same threshold that doubles the rewards
        // below.
        if (ItemManager.vip > 9)
        {
            for (int i = 0; i < listVip.Count; i++)
            {
                listVip[i].SetActive(true);
            }
        }

        // Every label starts as the claim text, and tiers not yet reached get no listener from
        // this method.
        txtClaim1.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        txtClaim2.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        txtClaim3.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        txtClaim4.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);


        // Integer division gives the number of reached tiers: 2500 gives 2 and unlocks the first
        // two buttons, while 999 gives 0 and wires none.
        int maxAllGold = DailyTaskManager.GetAllGoldMake() / 1000;

        if (maxAllGold >= 1)
        {
            // A stored 1 means this tier was claimed earlier, so it shows done without a listener;
            // otherwise the listener is added once per Start.
            if(PlayerPrefs.GetInt("ClickOne", 0) == 1)
            {
				btn1000.GetComponent<Image>().sprite = sprDisable;
                txtClaim1.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
            else
            {
                txtClaim1.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
				btn1000.GetComponent<Image>().sprite = sprEnable;
				btn1000.onClick.AddListener(() => Btn1000ClickListen());
			}
        }

        if (maxAllGold >= 2)
        {
            if (PlayerPrefs.GetInt("ClickTwo", 0) == 1)
            {
                btn2000.GetComponent<Image>().sprite = sprDisable;
                txtClaim2.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
            else
            {
                txtClaim2.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
                btn2000.GetComponent<Image>().sprite = sprEnable;
                btn2000.onClick.AddListener(() => Btn2000ClickListen());
            }
        }

        if (maxAllGold >= 3)
        {
            if (PlayerPrefs.GetInt("ClickThree", 0) == 1)
            {
                btn3000.GetComponent<Image>().sprite = sprDisable;
                txtClaim3.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
            else
            {
                txtClaim3.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
                btn3000.GetComponent<Image>().sprite = sprEnable;
                btn3000.onClick.AddListener(() => Btn3000ClickListen());
            }
        }

        // This tier checks == rather than >=, so it is wired only when the integer tier count is
        // exactly 4, which is a total from 4000 to 4999.
        if (maxAllGold == 4)
        {
            if (PlayerPrefs.GetInt("ClickFour", 0) == 1)
            {
                btn4000.GetComponent<Image>().sprite = sprDisable;
                txtClaim4.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
            else
            {
                txtClaim4.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
                btn4000.GetComponent<Image>().sprite = sprEnable;
                btn4000.onClick.AddListener(() => Btn4000ClickListen());
            }
        }
    }
    /// <summary>
    /// First tier: 500 gold, plus another 500 when vip is above 9. Writing ClickOne as 1 makes the
    /// next Start show this tier as done.
    /// </summary>
    public void Btn1000ClickListen()
    {
        if (click1) return;

        click1 = true;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        PlayerPrefs.SetInt("ClickOne", 1);
        txtClaim1.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
        btn1000.GetComponent<Image>().sprite = sprDisable;
        Singleton<GoldInapp>.Instance.UpdateGold(500, CollectGold.DailyQuest);
        if (ItemManager.vip > 9)
        {
            Singleton<GoldInapp>.Instance.UpdateGold(500, CollectGold.DailyQuest);
        }
        // coutMake counts claims across all tiers and is saved under CoutMake after each
        // increment.
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
        // The event's Value is the tier number, 1 to 4 across the four handlers.
        Firebase.Analytics.FirebaseAnalytics.LogEvent("DailyTask", "Value", 1);
    }
    /// <summary>
    /// Same flow as the first tier with 1000 gold, or 2000 when vip is above 9.
    /// </summary>
    public void Btn2000ClickListen()
    {
        if (click2) return;

        click2 = true;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        PlayerPrefs.SetInt("ClickTwo", 1);
        txtClaim2.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
        btn2000.GetComponent<Image>().sprite = sprDisable;
        Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.DailyQuest);
        if (ItemManager.vip > 9)
        {
            Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.DailyQuest);
        }
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("DailyTask", "Value", 2);
    }
    /// <summary>
    /// Same flow with 2000 gold, or 4000 when vip is above 9.
    /// </summary>
    public void Btn3000ClickListen()
    {
        if (click3) return;

        click3 = true;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        PlayerPrefs.SetInt("ClickThree", 1);
        txtClaim3.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
        btn3000.GetComponent<Image>().sprite = sprDisable;
        Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.DailyQuest);
        if (ItemManager.vip > 9)
        {
            Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.DailyQuest);
        }
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("DailyTask", "Value", 3);
    }
    /// <summary>
    /// The top tier also grants one crystal to every player; vip above 9 adds 3000 gold and a
    /// second crystal, for 6000 gold and 2 crystals in total.
    /// </summary>
    public void Btn4000ClickListen()
    {
        if (click4) return;

        click4 = true;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        PlayerPrefs.SetInt("ClickFour", 1);
        txtClaim4.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done);
        btn4000.GetComponent<Image>().sprite = sprDisable;
        Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.DailyQuest);
        if (ItemManager.vip > 9)
        {
            Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.DailyQuest);
            Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.DailyQuest);
        }
        Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.DailyQuest);
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("DailyTask", "Value", 4);
    }
}
