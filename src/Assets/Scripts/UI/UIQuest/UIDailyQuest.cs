/*
 * Drives the daily-quest panel: up to six quest rows plus three milestone rewards at steps 1, 3
 * and 5, which unlock as rows get claimed. Each row's state is kept in PlayerPrefs under
 * PREF_CLAIM_ITEM_QUEST plus the row number (1–6): 0 means in progress and the button jumps to a
 * scene, 1 means ready to claim, and 2 means claimed. Each milestone is kept under
 * PREF_CLAIM_DAILY_QUEST plus its step, where 1 means claimed. Start runs
 * DailyQuestManager.CheckTimePlay and then LoadDataToUI. That method pairs the quest ids from
 * DailyQuestManager with definitions from LoadDataJson and ends in CheckComplete, which redraws
 * the milestone bar. Claims change the prefs and the UI in place, then ask UIQuest to refresh its
 * badge.
 */
using System;
using DG.Tweening;
using Localization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using UnityEngine.SceneManagement;

public class UIDailyQuest : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last UIDailyQuest to wake is the one other classes reach.
    /// </summary>
    public static UIDailyQuest instance;
    /// <summary>
    /// Rows in the order campaign, boss, endless, pvp, other, social, matching indexQuest;
    /// LoadDataToUI indexes indexQuest by row, so this list must have at most six entries.
    /// </summary>
    public List<QuestItem> listQuest;

    /// <summary>
    /// Button sprites for the three row and milestone states: go, claim and done.
    /// </summary>
    public Sprite sprBtnGo, sprBtnClaim, sprBtnDone;
    public Button btnClaimStep1, btnClaimStep3, btnClaimStep5;
    public Text txtClaimStep1, txtClaimStep3, txtClaimStep5;
    /// <summary>
    /// Editor values show the normal rewards; Start overwrites them for VIP players so they match
    /// the doubled grants in ShowRewardDailyQuest.
    /// </summary>
    public Text txtGoldReward1, txtGoldReward3, txtGoldReward5, txtCrystalReward3, txtCrystalReward5;

    public GameObject vip;

    public Text txtQuestComplete;
    /// <summary>
    /// Progress markers for claimed rows; CheckComplete touches indexes 0 to 4, so at least five
    /// are needed.
    /// </summary>
    public List<GameObject> questCompleted;

    /// <summary>
    /// Quest definitions indexed by quest id minus one.
    /// </summary>
    private List<DailyQuest> dailyQuest;
    private List<int> indexQuest;
    /// <summary>
    /// Scene code per row, taken from each definition's go field and passed to GoToScene when a row
    /// in state 0 is clicked.
    /// </summary>
    public List<int> goScene;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Above VIP level 9 every milestone is granted twice, so the labels show 1000 and 3000
        // gold instead of 500 and 1500.
        if (ItemManager.vip > 9)
        {
            vip.SetActive(true);
            txtGoldReward1.text = "1000";
            txtGoldReward3.text = "3000";
            txtGoldReward5.text = "2";
            txtCrystalReward3.text = "2";
            txtCrystalReward5.text = "2";
        }
        DailyQuestManager.instance.CheckTimePlay();
        LoadDataToUI();
    }

    public void LoadDataToUI()
    {
        // Quest ids are 1-based: an id of 5 reads dailyQuest[4].
        dailyQuest = LoadDataJson.instance.listDailyQuest;

        indexQuest = new List<int>();
        goScene = new List<int>();

        indexQuest.Add(DailyQuestManager.campain_Quest);
        indexQuest.Add(DailyQuestManager.boss_Quest);
        indexQuest.Add(DailyQuestManager.endless_Quest);
        indexQuest.Add(DailyQuestManager.pvp_Quest);
        indexQuest.Add(DailyQuestManager.other_Quest);
        indexQuest.Add(DailyQuestManager.social_Quest);

        for (int i = 0; i < listQuest.Count; i++)
        {
            goScene.Add(dailyQuest[indexQuest[i] - 1].go);
            // The first five rows pass require, formatted with "n0", as an argument to the
            // localized text, for example 1500 becomes "1,500" under an English culture; the
            // social row uses the name alone.
            if (i < 5)
            {
                listQuest[i].txtNameQuest.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(dailyQuest[indexQuest[i] - 1].name, dailyQuest[indexQuest[i] - 1].require.ToString("n0"));
            }
            else
            {
                listQuest[i].txtNameQuest.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(dailyQuest[indexQuest[i] - 1].name);
            }

            // A missing pref reads as 0, so a fresh day shows every row as Go with live progress;
            // a value other than 0, 1 or 2 leaves the row as set in the editor.
            switch (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + (i + 1).ToString()))
            {
                case 0:
                    listQuest[i].btnClaim.GetComponent<Image>().sprite = sprBtnGo;
                    listQuest[i].btnClaim.interactable = true;
                    listQuest[i].txtClaim.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_go);
                    // Row i maps to quest type i + 1 in GetProgressByQuest.
                    listQuest[i].imgProgress.fillAmount = GetProgressByQuest(i + 1);
                    break;
                case 1:
                    listQuest[i].btnClaim.GetComponent<Image>().sprite = sprBtnClaim;
                    listQuest[i].btnClaim.interactable = true;
                    listQuest[i].txtClaim.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
                    listQuest[i].imgProgress.fillAmount = 1;
                    listQuest[i].animClaim.enabled = true;
                    break;
                case 2:
                    listQuest[i].btnClaim.GetComponent<Image>().sprite = sprBtnDone;
                    listQuest[i].btnClaim.interactable = false;
                    listQuest[i].txtClaim.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                    listQuest[i].imgProgress.fillAmount = 1;
                    break;

            }
        }
        // Runs last because it counts rows claimed, which the switch above has just drawn.
        CheckComplete();
    }

    /// <summary>
    /// Divides the category's counter by the chosen quest's require, for example boss_Value 3
    /// against require 5 gives 0.6. A counter above require gives more than 1, which
    /// Image.fillAmount clamps. Any type outside 1–6 returns 0.
    /// </summary>
    private float GetProgressByQuest(int indexTypeQuest)
    {
        float progress = 0;
        switch (indexTypeQuest)
        {
            case 1:
                progress = (float)DailyQuestManager.campain_Value / (float)dailyQuest[DailyQuestManager.campain_Quest - 1].require;
                break;
            case 2:
                progress = (float)DailyQuestManager.boss_Value / (float)dailyQuest[DailyQuestManager.boss_Quest - 1].require;
                break;
            case 3:
                progress = (float)DailyQuestManager.endless_Value / (float)dailyQuest[DailyQuestManager.endless_Quest - 1].require;
                break;
            case 4:
                progress = (float)DailyQuestManager.pvp_Value / (float)dailyQuest[DailyQuestManager.pvp_Quest - 1].require;
                break;
            case 5:
                // Quest id 32 keeps its counter in a unit 60 times finer than require, so a
                // counter of 1800 becomes 30 and gives 1.0 against a require of 30.
                if(DailyQuestManager.other_Quest == 32)
                {
                    float time = (DailyQuestManager.other_Value / 60f);
                    progress = time / dailyQuest[DailyQuestManager.other_Quest - 1].require;
                }
                else
                {
                    progress = (float)DailyQuestManager.other_Value / (float)dailyQuest[DailyQuestManager.other_Quest - 1].require;
                }
                break;
            case 6:
                progress = (float)DailyQuestManager.social_Value / (float)dailyQuest[DailyQuestManager.social_Quest - 1].require;
                break;
        }
        return progress;
    }

    /// <summary>
    /// index is the 1-based row number. State 0 navigates, state 1 claims, and state 2 has no case
    /// and does nothing.
    /// </summary>
    public void ClickClaimItemQuest(int index)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        switch (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + index.ToString(), 0))
        {
            case 0:
                GoToScene(goScene[index-1]);
                break;
            case 1:
                // The pref is set to 2 before CheckComplete runs, so the milestone count includes
                // this row.
                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + index.ToString(), 2);
                listQuest[index - 1].animClaim.enabled = false;
                listQuest[index - 1].btnClaim.interactable = false;
                listQuest[index - 1].btnClaim.GetComponent<Image>().sprite = sprBtnDone;
                listQuest[index - 1].txtClaim.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                // Every row grants the same 500 gold, whatever its quest.
                ShowRewardItemDaily();

                Singleton<DungRequestBehaviour>.Instance.ContributeClanPoint(ClanPointSupply.DailyQuest, 100);

                // Analytics receives the quest id held for the row's category, not the row number.
                switch (index)
                {
                    case 1:
                        Singleton<AnalysticManager>.Instance.DailyTaskDone(DailyQuestManager.campain_Quest);
                        break;
                    case 2:
                        Singleton<AnalysticManager>.Instance.DailyTaskDone(DailyQuestManager.boss_Quest);
                        break;
                    case 3:
                        Singleton<AnalysticManager>.Instance.DailyTaskDone(DailyQuestManager.endless_Quest);
                        break;
                    case 4:
                        Singleton<AnalysticManager>.Instance.DailyTaskDone(DailyQuestManager.pvp_Quest);
                        break;
                    case 5:
                        Singleton<AnalysticManager>.Instance.DailyTaskDone(DailyQuestManager.other_Quest);
                        break;
                    case 6:
                        Singleton<AnalysticManager>.Instance.DailyTaskDone(DailyQuestManager.social_Quest);
                        break;
                }
                CheckComplete();
                // Relies on UIQuest.instance being alive in the same scene.
                UIQuest.instance.CheckNotiDailyQuest();
                break;
        }

    }

    private void ShowRewardItemDaily()
    {
        Singleton<GoldInapp>.Instance.UpdateGold(500, CollectGold.DailyQuest);
        UIRewardAll.instance.ShowGold(500);
    }

    IEnumerator WaitShowReward()
    {
        // Delays the per-quest reward by 0.1 seconds.
        yield return new WaitForSeconds(0.1f);
        ShowRewardItemDaily();
    }

    /// <summary>
    /// Codes come from quest data. Several set a static DailyQuestManager flag before loading a
    /// scene; the flag, being static, survives the scene load. Codes outside 1–21 do nothing.
    /// </summary>
    private void GoToScene(int scene)
    {
        switch (scene)
        {
            case 1:
                Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                break;
            case 2://boss
                DailyQuestManager.isGoBoss = true;
                Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                break;
            case 3://endless
                DailyQuestManager.isGoEndless = true;
                Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                break;
            case 4:
                Singleton<WaitScene>.Instance.LoadScene("EndlessChose");
                break;
            case 5:
                Singleton<WaitScene>.Instance.LoadScene("Upgrade");
                break;
            case 6://spin
                DailyQuestManager.isGoSpin = true;
                Singleton<WaitScene>.Instance.LoadScene("Home");
                break;
            case 7:
                // The social codes 7, 16, 17, 18, 19 and 21 credit the social counter with
                // UpdateData(1, SOCIAL, id) when the link is opened, not after any action on the
                // other side.
                DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 34);
                // Opens the app's own URL scheme when its package is installed, otherwise the web
                // page.
                if (checkPackageAppIsPresent("com.facebook.katana"))
                    Application.OpenURL("fb://page/000000000000000");
                else
                    Application.OpenURL("https://www.facebook.com/page/000000000000000");
                // Records in PlayerPrefs that this link was opened.
                PlayerPrefs.SetInt("LikeFacebookFanpage", 1);
                break;
            case 8:
                DailyQuestManager.isGoInvite = true;
                Singleton<WaitScene>.Instance.LoadScene("Home");
                break;
            case 9:
                DailyQuestManager.isGoVideo = true;
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
                break;
            case 10:
                DailyQuestManager.isGoChest = true;
                Singleton<WaitScene>.Instance.LoadScene("Home");
                break;
            case 11:
                SingletonPopup<DialogInapp>.Instance.Show(3, true);
                break;
            case 12:
                DailyQuestManager.isGoMiniship = true;
                Singleton<WaitScene>.Instance.LoadScene("Upgrade");
                break;
            case 13:
                Singleton<WaitScene>.Instance.LoadScene("Home");
                break;
            case 14:
                DailyQuestManager.isGoBossWorld = true;
                Singleton<WaitScene>.Instance.LoadScene("Home");
                break;
            case 15:
                DailyQuestManager.isGoChat = true;
                Singleton<WaitScene>.Instance.LoadScene("Home");
                break;
            case 16:
                DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 41);
                if (checkPackageAppIsPresent("com.facebook.katana"))
                    Application.OpenURL("fb://group/000000000000001");
                else
                    Application.OpenURL("https://www.facebook.com/groups/000000000000001");
                PlayerPrefs.SetInt("JoinFacebookGroup", 1);
                break;
            case 17:
                DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 43);
                Application.OpenURL("market://details?id=com.example.game");
                PlayerPrefs.SetInt("RateGameStore", 1);
                break;
            case 18:
                DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 42);
                Application.OpenURL("https://www.youtube.com/channel/UC0000000000000000000000");
                PlayerPrefs.SetInt("SubcribeYoutube", 1);
                break;
            case 19:
                SingletonPopup<MoreAdsControllerPopup>.Instance.Show();
                DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 44);
                break;
            case 20:
                // With a saved currentID, restores the user id and name, disconnects chat and
                // re-initialises the clan; without one, it asks for a name first.
                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("currentID")))
                {
                    GAMESTATE.user_id = PlayerPrefs.GetString("currentID");
                    GAMESTATE.name = PlayerPrefs.GetString("NameUser", string.Empty);
                    ChatHandler.Instance.Disconnected();
                    Singleton<DungRequestBehaviour>.Instance.InitClan();
                }
                else
                    SingletonPopup<UIInputName>.Instance.Show(null);
                break;
            case 21:
                StartCoroutine(OpenTwitter());
                PlayerPrefs.SetInt("FollowTwitter", 1);
                DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 45);
                break;
        }
    }

    /// <summary>
    /// Tries the app URL first and waits one second. If OnApplicationPause fired in that time, the
    /// app is taken to have opened and the web fallback is skipped; otherwise the web page opens.
    /// </summary>
    IEnumerator OpenTwitter()
    {
        mIsAppLeft = false;
        Application.OpenURL("twitter:///user?screen_name=ExampleGamePage");//open page twitter in app
        yield return new WaitForSeconds(1f);
        if (mIsAppLeft)
            mIsAppLeft = false;
        else
            Application.OpenURL("http://www.twitter.com/ExampleGamePage");
    }

    /// <summary>
    /// Cleared at the start of OpenTwitter and raised by OnApplicationPause; only OpenTwitter reads
    /// it.
    /// </summary>
    private bool mIsAppLeft;
    void OnApplicationPause(bool inIsPause)
    {
        // Raised on both pausing and resuming, since the argument is ignored.
        mIsAppLeft = true;
    }

    /// <summary>
    /// Uses Android JNI through UnityPlayer's current activity to walk the installed packages and
    /// return true on the first exact packageName match, so it needs the Android runtime.
    /// </summary>
    private bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

        int num = appList.Call<int>("size");
        for (int i = 0; i < num; i++)
        {
            AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
            string packageNew = appInfo.Get<string>("packageName");
            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// step is 1, 3 or 5. The reward is granted at once. For eligible steps, Random.Range(0, 100)
    /// returns 0–99, so a rate_DailyTask_X2Reward of 30 offers the doubling video 30% of the time.
    /// The video path grants the whole step reward a second time under the X2 sources. Repeat
    /// claims are only blocked by the button state set in ShowRewardDailyQuest.
    /// </summary>
    public void ClickClaimDailyQuest(int step)
    {
        ShowRewardDailyQuest(step);
        if (CheckShowButtonX2Reward(step))
        {
            int rate = UnityEngine.Random.Range(0, 100);
            if (rate < ItemManager.rate_DailyTask_X2Reward)
            {
                UIRewardAll.instance.ShowVideoX2(WaitShowReward2(step));
            }
        }
        UIQuest.instance.CheckNotiDailyQuest();
    }

    /// <summary>
    /// VIP players, as read by DecodeData, and step 1 never get the offer; steps 3 and 5 get it
    /// only when their on_off setting equals 1.
    /// </summary>
    bool CheckShowButtonX2Reward(int step)
    {
        if (DecodeData.Get(GAMESTATE.VIP, 0) > 0)
        {
            return false;
        }
        if (step == 1)
        {
            return false;
        }
        if (step == 3)
        {
            if (ItemManager.on_off_DailyTask_X2Reward_Task3 == 1)
                return true;
        }
        if (step == 5)
        {
            if (ItemManager.on_off_DailyTask_X2Reward_Task5 == 1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the second grant 0.1 seconds after the video completes.
    /// </summary>
    IEnumerator WaitShowReward2(int step)
    {
        yield return new WaitForSeconds(0.1f);
        ShowRewardDailyQuest(step, true);
    }

    /// <summary>
    /// Step 1 gives 500 gold, step 3 gives 1500 gold and 1 crystal, and step 5 gives one normal
    /// chest and 1 crystal. Above VIP 9 each grant is repeated and the popup shows doubled amounts.
    /// Other steps do nothing. The starting sources are overwritten in both branches.
    /// </summary>
    private void ShowRewardDailyQuest(int step, bool isX2Reward = false)
    {
        CollectGold collectGold = CollectGold.Campaign;
        CollectCrystal collectCrystal = CollectCrystal.Achievement;
        if (isX2Reward)
        {
            collectGold = CollectGold.DailyQuestX2;
            collectCrystal = CollectCrystal.DailyQuestX2;
        }
        else
        {
            collectGold = CollectGold.DailyQuest;
            collectCrystal = CollectCrystal.DailyQuest;
        }
        switch (step)
        {
            case 1:
                Singleton<GoldInapp>.Instance.UpdateGold(500, collectGold);
                if (ItemManager.vip > 9)
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(500, collectGold);
                    UIRewardAll.instance.ShowGold(1000);
                }
                else
                {
                    UIRewardAll.instance.ShowGold(500);
                }
                // Marks the milestone claimed so CheckComplete shows it as Done on later
                // refreshes.
                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 1);
                btnClaimStep1.interactable = false;
                btnClaimStep1.GetComponent<Image>().sprite = sprBtnDone;
                txtClaimStep1.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                break;
            case 3:
                Singleton<GoldInapp>.Instance.UpdateGold(1500, collectGold);
                Singleton<GoldInapp>.Instance.UpdateCrystal(1, collectCrystal);
                if (ItemManager.vip > 9)
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(1500, collectGold);
                    Singleton<GoldInapp>.Instance.UpdateCrystal(1, collectCrystal);
                    int[] itemType3Vip = { (int)Global.ItemType.Gold, (int)Global.ItemType.CrystalWoFund };
                    int[] valueType3Vip = { 1500 * 2, 1 * 2 };
                    UIRewardAll.instance.ShowItem(itemType3Vip, valueType3Vip);
                }
                else
                {
                    int[] itemType3 = { (int)Global.ItemType.Gold, (int)Global.ItemType.CrystalWoFund };
                    int[] valueType3 = { 1500, 1 };
                    UIRewardAll.instance.ShowItem(itemType3, valueType3);
                }
                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 1);
                btnClaimStep3.interactable = false;
                btnClaimStep3.GetComponent<Image>().sprite = sprBtnDone;
                txtClaimStep3.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                break;

            case 5:
                Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.DailyQuest);
                Singleton<GoldInapp>.Instance.UpdateCrystal(1, collectCrystal);
                if (ItemManager.vip > 9)
                {
                    Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.DailyQuest);
                    Singleton<GoldInapp>.Instance.UpdateCrystal(1, collectCrystal);
                    int[] itemType5Vip = { (int)Global.ItemType.Chest_JunkBox, (int)Global.ItemType.CrystalWoFund };
                    int[] valueType5Vip = { 1 * 2, 1 * 2 };
                    UIRewardAll.instance.ShowItem(itemType5Vip, valueType5Vip);
                }
                else
                {
                    int[] itemType5 = { (int)Global.ItemType.Chest_JunkBox, (int)Global.ItemType.CrystalWoFund };
                    int[] valueType5 = { 1, 1 };
                    UIRewardAll.instance.ShowItem(itemType5, valueType5);
                }
                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 1);
                btnClaimStep5.interactable = false;
                btnClaimStep5.GetComponent<Image>().sprite = sprBtnDone;
                txtClaimStep5.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                break;

        }
    }

    /// <summary>
    /// Counts rows 1 to 6 whose state is above 1, meaning claimed.
    /// </summary>
    private int CountQuestDone()
    {
        int count = 0;
        for (int i = 1; i <= 6; i++)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString()) > 1)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// With no claims, marker 0 animates. With 5 or more, markers 0–4 are solid and still. For a
    /// count n of 1–4, markers 0 to n−1 turn solid and marker n animates; for example with 2, each
    /// pass makes marker i−1 solid and marker i animating, so markers 0 and 1 end solid and marker
    /// 2 animates.
    /// </summary>
    private void CheckComplete()
    {
        // Appends the count, for example "... 3".
        txtQuestComplete.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_quest_completed) + " " + CountQuestDone().ToString();

        if (CountQuestDone() == 0)
        {
            questCompleted[0].SetActive(true);
            questCompleted[0].GetComponent<Animator>().enabled = true;
        }
        else if(CountQuestDone() >= 5)
        {
            for (int i = 0; i < 5; i++)
            {
                questCompleted[i].SetActive(true);
                questCompleted[i].GetComponent<Animator>().enabled = false;
                questCompleted[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            for (int i = 1; i <= CountQuestDone(); i++)
            {
                questCompleted[i - 1].SetActive(true);
                questCompleted[i - 1].GetComponent<Animator>().enabled = false;
                questCompleted[i - 1].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                questCompleted[i].SetActive(true);
                questCompleted[i].GetComponent<Animator>().enabled = true;
            }
        }
        // Every milestone label resets to Claim. A milestone below its threshold keeps its button
        // state from before; one at or past its threshold becomes claimable, or Done if its pref
        // is already set.
        txtClaimStep1.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        txtClaimStep3.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        txtClaimStep5.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        if (CountQuestDone() >= 1)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 0) == 0)
            {
                btnClaimStep1.interactable = true;
                btnClaimStep1.GetComponent<Image>().sprite = sprBtnClaim;
                btnClaimStep1.GetComponent<Animator>().enabled = true;
            }
            else
            {
                btnClaimStep1.interactable = false;
                txtClaimStep1.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }

        if (CountQuestDone() >= 3)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 0) == 0)
            {
                btnClaimStep3.interactable = true;
                btnClaimStep3.GetComponent<Image>().sprite = sprBtnClaim;
                btnClaimStep3.GetComponent<Animator>().enabled = true;
            }
            else
            {
                btnClaimStep3.interactable = false;
                txtClaimStep3.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }

        if (CountQuestDone() >= 5)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 0) == 0)
            {
                btnClaimStep5.interactable = true;
                btnClaimStep5.GetComponent<Image>().sprite = sprBtnClaim;
                btnClaimStep5.GetComponent<Animator>().enabled = true;
            }
            else
            {
                btnClaimStep5.interactable = false;
                txtClaimStep5.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }
    }
}
