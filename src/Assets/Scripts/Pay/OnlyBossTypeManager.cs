/*
 * Drives the boss-selection screen. It pages through the bossListView previews with next and back
 * buttons, sliding the new preview in with DOTween and hiding the old one. It also shows the boss
 * number, stars, chest reward and crystal counts read from PlayerPrefs. Previews kept in asset
 * bundles stay null until MGLoadBundle loads them; AssignBundledPrefabs fills those slots and
 * re-enters ChangeBossView. The checkClick flag blocks new view changes until the current one
 * settles. The Easy, Medium and Hard handlers launch the "LoadingBoss" scene once the shown boss's
 * unlock conditions hold.
 */
using DG.Tweening;
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class OnlyBossTypeManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    public static OnlyBossTypeManager instance;
    public UIRewardBoss uiRewardBoss;

    public Text txtLevelBoss;
    public GameObject[] stars;
    public Button next;
    public Button back;
    /// <summary>
    /// A slot can be null when its preview lives in a bundle that has not been loaded yet.
    /// </summary>
    public CheckBoss[] bossListView;
    public Text[] txtCurrentCrystal;
    /// <summary>
    /// Zero-based index of the shown boss; UpdateStar treats index n as boss level 4*(n+1), so
    /// index 2 is level 12.
    /// </summary>
    public int indexBossView = 0;
    /// <summary>
    /// Busy flag. It is set when a view change starts and cleared when the old preview is hidden,
    /// on the snap path, or before the bundle prompt. Clicks that arrive meanwhile are dropped.
    /// </summary>
    bool checkClick;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        next.onClick.AddListener(HandleEventManagerOnClickNext);
        back.onClick.AddListener(HandleEventManagerOnClickBack);
        // A change of 0 with isStart hides every preview and picks the starting index from
        // lvBossSee.
        ChangeBossView(0, true, true);
    }

    public void ChangeBossView(int change, bool isNext = true, bool isStart = false)
    {
        if (checkClick)
            return;
        checkClick = true;
        if (isStart)
        {
            for (int i = 0; i < bossListView.Length; i++)
            {
                if(bossListView[i] != null)
                    bossListView[i].gameObject.SetActive(false);
            }
            // For example, lvBossSee 12 gives index 2, while lvBossSee 3 gives -1, which is raised
            // to 0.
            indexBossView = ItemManager.lvBossSee / 4 - 1;
            if (indexBossView < 0)
            {
                indexBossView = 0;
            }
        }

        // A result of -1 means the boss is not bundled; a non-negative bundle with a null slot
        // means the preview must be loaded before the view can move.
        int bundleIndex = MGLoadBundle.GetBundleIndexByBoss(indexBossView + change);
        Debug.Log("Calc bundleIndex: " + bundleIndex + "; bossIndex: " + (indexBossView + change));
        if (bundleIndex > -1 && bossListView[indexBossView + change] == null)
        {
            // Released before the prompt so that the later re-entry from AssignBundledPrefabs or
            // FallbackToSafeIndex is not rejected by the busy check.
            checkClick = false;
            // the boss preview is in a bundle that is not loaded yet
            if (!MGLoadBundle.instance.ShowPopUpQuestion(success =>
                {
                    if (success)
                    {
                        AssignBundledPrefabs(change, bundleIndex);
                    }
                    else
                    {
                        FallbackToSafeIndex();
                    }
                }, "pack" + bundleIndex))
            {
                // When ShowPopUpQuestion returns false, the prefabs are requested straight away
                // instead of through the callback.
                AssignBundledPrefabs(change, bundleIndex);
            }
            // The index is left unchanged here; the re-entry performs the move once the slot is
            // filled.
            return;
        }

        indexBossView += change;
        txtLevelBoss.text = (indexBossView + 1).ToString();
        if (indexBossView > bossListView.Length - 1)
            indexBossView = bossListView.Length - 1;

        // Both buttons are shown first, then back is hidden on the first boss and next on the
        // last, so paging cannot leave the array.
        back.gameObject.SetActive(true);
        next.gameObject.SetActive(true);
        if (indexBossView == 0)
            back.gameObject.SetActive(false);
        if (indexBossView == bossListView.Length - 1)
            next.gameObject.SetActive(false);
        // A change of 0 is handled like the start call: the preview snaps to x 0 without a slide.
        UpdateListBoss(isStart || change == 0, isNext);

        UpdateStar();
        // Each counter reads the key "CrystalDrop" + (i+1) + lvBoss; for example, the second
        // crystal of level 12 is "CrystalDrop212". The value is shown over maxValueCr for this
        // index.
        for (int i = 0; i < 3; i++)
        {
            Debug.Log("Max Crystal" + SyncDataUtil.maxValueCr[indexBossView]);
            if (PlayerPrefs.GetInt("CrystalDrop" + (i + 1).ToString() + "" + bossListView[indexBossView].lvBoss.ToString(), 0) > SyncDataUtil.maxValueCr[indexBossView])
            {
                txtCurrentCrystal[i].text = PlayerPrefs.GetInt("CrystalDrop" + (i + 1).ToString() + "" + bossListView[indexBossView].lvBoss.ToString(), 0) + "/" + SyncDataUtil.maxValueCr[indexBossView];
            }
            else
            {
                txtCurrentCrystal[i].text = PlayerPrefs.GetInt("CrystalDrop" + (i + 1).ToString() + "" + bossListView[indexBossView].lvBoss.ToString(), 0) + "/" + SyncDataUtil.maxValueCr[indexBossView];
            }
        }
    }

    /// <summary>
    /// On the snap path, the preview goes to x 0 and the lock is released at once. Otherwise it
    /// starts 4 units right (next) or left (back) and tweens to 0 over 0.5 s. A zero-length tween
    /// on the preview just left then runs EndMoveBoss or EndMoveBoss2 to hide it and release the
    /// lock.
    /// </summary>
    void UpdateListBoss(bool isStart, bool isNext)
    {
        if (isStart)
        {
            Vector3 pos = bossListView[indexBossView].transform.localPosition;
            pos.x = 0;
            bossListView[indexBossView].transform.localPosition = pos;
            bossListView[indexBossView].gameObject.SetActive(true);
            checkClick = false;
        }
        else
        {
            if (isNext)
            {
                Vector3 pos = bossListView[indexBossView].transform.localPosition;
                pos.x = 4;
                bossListView[indexBossView].transform.localPosition = pos;
                bossListView[indexBossView].gameObject.SetActive(true);
                bossListView[indexBossView].transform.DOLocalMoveX(0, 0.5f);
                // After a next move the index is at least 1, so index - 1 is the preview just
                // left.
                bossListView[indexBossView - 1].transform.DOLocalMoveX(0, 0f).OnComplete(EndMoveBoss);
            }
            else
            {
                Vector3 pos = bossListView[indexBossView].transform.localPosition;
                pos.x = -4;
                bossListView[indexBossView].transform.localPosition = pos;
                bossListView[indexBossView].gameObject.SetActive(true);
                bossListView[indexBossView].transform.DOLocalMoveX(0, 0.5f);
                // After a back move, index + 1 is the old index, so that slot is filled.
                bossListView[indexBossView + 1].transform.DOLocalMoveX(0, 0f).OnComplete(EndMoveBoss2);
            }
        }
    }

    void EndMoveBoss()
    {
        bossListView[indexBossView - 1].gameObject.SetActive(false);
        checkClick = false;
    }

    void EndMoveBoss2()
    {
        bossListView[indexBossView + 1].gameObject.SetActive(false);
        checkClick = false;
    }

    void UpdateStar()
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);

            // The star key uses the boss level: index 2 reads "StarBoss12", and the first
            // starCount of the three star objects are lit.
            int ind = 4 * (indexBossView + 1);
            string starIndex = "StarBoss" + ind;
            int starCount = PlayerPrefs.GetInt(starIndex, 0);
            if (starCount > i)
            {
                stars[i].SetActive(true);
            }
            int indexDecode = indexBossView;
            // The chest key index is remapped for some levels. Levels 76 to 120 use index - 1
            // (index 18, level 76, uses 17), level 72 uses 1000, and the rest use the index as is.
            if (ind > 72 && ind <= 120)
            {
                indexDecode = indexDecode - 1;
            }else if (ind == 72)
            {
                indexDecode = 1000;
            }
            Debug.Log("typeLOL" + indexDecode.ToString());
            // A stored 0 means the chest is unclaimed: the reward panel is shown and filled for
            // this index and star count; otherwise it is hidden.
            if (PlayerPrefs.GetInt(GAMESTATE.CLAIM_CHEST_BOSS + indexDecode, 0) == 0)
            {
                uiRewardBoss.objReward.SetActive(true);
                Debug.Log("indexBossView" + indexDecode);
                uiRewardBoss.CheckRewardBoss(indexDecode, starCount);
            }
            else
            {
                uiRewardBoss.objReward.SetActive(false);
            }
        }
    }

    void HandleEventManagerOnClickNext()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        ChangeBossView(1);
    }

    void HandleEventManagerOnClickBack()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // isNext false makes the new preview slide in from the left.
        ChangeBossView(-1, false);
    }

    public void HandleEventManagerOnClickEasy()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // The quest counts as available only while the quest object is active and its timer text
        // is empty.
        if (UIChooseLevel.instance.questObject.activeInHierarchy && UIChooseLevel.instance.txtTimeQuest.text == string.Empty)
            ItemManager.isQuestAvaiable = true;
        else
            ItemManager.isQuestAvaiable = false;
        // Easy needs only that lvBossSee has reached this boss's level; otherwise a not-discovered
        // dialog opens.
        if (ItemManager.lvBossSee < bossListView[indexBossView].lvBoss)
        {
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_boss_not_discovered), null);
        }
        else
        {
            GameManager.levelScene = bossListView[indexBossView].lvBoss;
            Debug.Log("GameManager.levelScene: " + GameManager.levelScene);
            GameManager.difficultLevelBoss = (int)BossType.Easy;
            Singleton<AnalysticManager>.Instance.BossMode(TypeBossMode.Easy, GameManager.levelScene);
            Singleton<WaitScene>.Instance.LoadScene("LoadingBoss");
        }
    }

    public void HandleEventManagerOnClickMedium()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (UIChooseLevel.instance.questObject.activeInHierarchy && UIChooseLevel.instance.txtTimeQuest.text == string.Empty)
            ItemManager.isQuestAvaiable = true;
        else
            ItemManager.isQuestAvaiable = false;

        Debug.Log(ItemManager.lvBoss + " " + bossListView[indexBossView].lvBoss + "===" + ItemManager.lvBossSee + PlayerPrefs.GetInt("StarBoss" + bossListView[indexBossView].lvBoss, 0));
        // Medium also needs at least one star stored for this boss level.
        if (ItemManager.lvBossSee < bossListView[indexBossView].lvBoss || PlayerPrefs.GetInt("StarBoss" + bossListView[indexBossView].lvBoss, 0) <= 0)
        {
			SingletonPopup<DialogConfirm>.Instance.Show( LocalizationManager.Instance.GetLocalizedValue("title_pass_campaign_defeat_boss", bossListView[indexBossView].lvBoss)
				, null);
        }
        else
        {
            GameManager.levelScene = bossListView[indexBossView].lvBoss;
            Singleton<AnalysticManager>.Instance.BossMode(TypeBossMode.Medium, GameManager.levelScene);
            GameManager.difficultLevelBoss = (int)BossType.Medium;
            Singleton<WaitScene>.Instance.LoadScene("LoadingBoss");
        }
    }

    public void HandleEventManagerOnClickHard()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (UIChooseLevel.instance.questObject.activeInHierarchy && UIChooseLevel.instance.txtTimeQuest.text == string.Empty)
            ItemManager.isQuestAvaiable = true;
        else
            ItemManager.isQuestAvaiable = false;

        // Hard needs at least two stars for this boss level.
        if (PlayerPrefs.GetInt("StarBoss" + bossListView[indexBossView].lvBoss, 0) <= 1)
        {
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_defeat_boss_medium), null);
        }
        else
        {
            GameManager.levelScene = bossListView[indexBossView].lvBoss;
            Singleton<AnalysticManager>.Instance.BossMode(TypeBossMode.Hard, GameManager.levelScene);
            GameManager.difficultLevelBoss = (int)BossType.Hard;
            Singleton<WaitScene>.Instance.LoadScene("LoadingBoss");
        }
    }

    /// <summary>
    /// Loads the bundle's BundledBossPreview prefab and parents a clone beside bossListView[0], so
    /// slot 0 must already be filled. It then takes children named "Boss" + (i+1) from
    /// bundleStartBoss[bundleIndex] up to the next bundle's start, or up to the array end for the
    /// last bundle. For example, starts {0, 10, 20} with 25 slots give bundle 1 slots 10–19 and
    /// bundle 2 slots 20–24.
    /// </summary>
    private void AssignBundledPrefabs(int delta, int bundleIndex)
    {
        MGLoadBundle.instance.GetPrefab("pack" + bundleIndex, "BundledBossPreview" + bundleIndex, go =>
        {
            if (go != null)
            {
                GameObject clone = Instantiate(go);
                clone.transform.SetParent(bossListView[0].transform.parent);
                clone.transform.ZeroToParent(true, true, true);
                int nextBundleStart = (bundleIndex < MGLoadBundle.bundleStartBoss.Length - 1 ? MGLoadBundle.bundleStartBoss[bundleIndex + 1] : bossListView.Length);
                if (nextBundleStart > bossListView.Length)
                {
                    nextBundleStart = bossListView.Length;
                }
                Debug.Log("MAX LENGTH: " + nextBundleStart + "; bundleIndex: " + bundleIndex);
                for (int i = MGLoadBundle.bundleStartBoss[bundleIndex]; i < nextBundleStart; i++)
                {
                    bossListView[i] = clone.transform.Find("Boss" + (i + 1)).GetComponent<CheckBoss>();
                }
                // Every filled preview is hidden before re-entry, so only the target becomes
                // visible; a positive delta re-enters with a slide from the right.
                foreach (var boss in bossListView)
                {
                    if (boss != null)
                    {
                        boss.gameObject.SetActive(false);
                    }
                }
                ChangeBossView(delta, delta > 0);
            }
            else
            {
                FallbackToSafeIndex();
            }
        }, false);
    }

    /// <summary>
    /// Hides all previews and finds the last index before the first null slot. It clamps the
    /// lvBossSee-based index into 0..that index; for example, lvBossSee 40 gives 9, which becomes 5
    /// when only slots 0–5 are filled. It then redraws with change 0, which snaps without a slide.
    /// </summary>
    private void FallbackToSafeIndex()
    {
        int maxUnlocked = 0;
        foreach (var boss in bossListView)
        {
            if (boss != null)
            {
                boss.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < bossListView.Length; i++)
        {
            if (bossListView[i] == null)
            {
                break;
            }
            maxUnlocked = i;
        }
        indexBossView = Mathf.Clamp(ItemManager.lvBossSee / 4 - 1, 0, maxUnlocked);
        ChangeBossView(0, true);
    }
}
