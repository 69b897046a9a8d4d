/*
 * Runs the results panel shown when a special-mode run ends. On Start it wires the three buttons,
 * darkens the gameplay background, fills in mission, time and ship art, then either grants a
 * reward or shows the defeat state. There are two variants, chosen by ItemManager.isSpecialSkin,
 * each with its own reward tables indexed by levelSpecial - 1. A level's first win pays from the
 * first-clear table with a per-level reward kind and then records the level as passed, so every
 * later win takes the repeat path, which always pays gold. Home and Next reload the active skin
 * indexes from PlayerPrefs before leaving; Replay does not.
 */
using System.Collections.Generic;
using DG.Tweening;
using Firebase.Analytics;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIEndSpecialMode : MonoBehaviour
{
    public Text txtTitle;
    public Text txtMission;
    public Button btnHome;
    public Button btnNext;
    public Button btnReplay;
    public Text txtTime;
    public Text txtAward;
    public Image imgAward;
    public Sprite sprGold;
    public Sprite sprCrystal;
    public Sprite sprNormal;
    public Sprite sprEpic;

    public GameObject lightDead;
    public GameObject lightStar;

    public TimeController timeController;
    public Image imgShip;
    public Image imgDarkShip;
    public List<Sprite> sprShip;

    public List<Sprite> sprShipSkin1;
    public List<Sprite> sprShipSkin2;
    public List<Sprite> sprShipSkin3;
    public List<Sprite> sprShipSkin4;
    public List<Sprite> sprShipSkin5;
    public List<Sprite> sprShipSkin6;
    public List<Sprite> sprShipSkin7;
    public List<Sprite> sprShipSkin8;
    public List<Sprite> sprShipSkin9;
    public List<Sprite> sprShipSkin10;

    /// <summary>
    /// Amount for the current award, set in Start before any ShowReward* call; those methods read
    /// it, so it must be assigned first.
    /// </summary>
    private int valueReward;

    /// <summary>
    /// First-clear amounts for the regular variant, indexed by levelSpecial - 1. Their meaning
    /// depends on the switch in Start: levels 1-3 pay 2000/3000/4000 gold, level 4 pays 1 normal
    /// chest, level 5 pays 1 crystal, level 8 pays 1 epic chest.
    /// </summary>
    private int[] rewardList = new[] {2000, 3000, 4000, 1, 1, 2, 2, 1, 3, 2};

    /// <summary>
    /// Repeat-win gold for the regular variant, always paid through ShowRewardGold; for example,
    /// replaying level 3 after passing it pays 270.
    /// </summary>
    private int[] rewardList2 = new[] {150, 210, 270, 330, 390, 450, 510, 540, 570, 600};
    /// <summary>
    /// First-clear amounts for the skin variant; levels 1-2 pay gold (3000, 4000), and the rest are
    /// chest or crystal counts, as chosen by the skin switch in Start.
    /// </summary>
    private int[] rewardListSkin = new[] {3000, 4000,1, 1, 2, 2, 1, 3, 2, 3};
    /// <summary>
    /// Repeat-win gold for the skin variant, paid after the level's skin pass flag is set.
    /// </summary>
    private int[] rewardListSkin2 = new[] {220, 310, 400, 490, 580, 670, 760, 810, 850, 900};

    private void Start()
    {
        btnHome.onClick.AddListener(ClickHome);
        btnNext.onClick.AddListener(ClickNext);
        btnReplay.onClick.AddListener(ClickReplay);

        // The dark background is switched off again in DeactiveAll when this panel is disabled.
        UIGameplay.instance.bgDark.SetActive(true);
        if(ItemManager.isSpecialSkin)
        {
            // The mission label gets an "SS" prefix in the skin variant and "S" in the regular
            // one, followed by the level number.
            txtMission.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_mission, "SS" + ItemManager.levelSpecial);
            // Only the skin variant stops the enemy bomb spawner here.
            SpawnEnemyBomb.instance.StopAction();
        }
        else
        {
            txtMission.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_mission, "S" + ItemManager.levelSpecial);
        }
        txtTime.text = timeController.timebonus.ToString();
        CheckSpriteShip();
        if (GameManager.Instance.isWinSpecialMode)
        {
            SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2, false);
            lightStar.SetActive(true);
            txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.popup_victory);
            if (ItemManager.isSpecialSkin)
            {
                // A pass value of 0 means this skin level has not been won before, so it takes the
                // first-clear path. The flag is set only after the reward is granted, so the next
                // win on this level falls through to the repeat branch.
                if(ItemManager.Instance.GetPassSkinSpecial(ItemManager.levelSpecial)==0)
                {
                    // levelSpecial must be 1 to 10, or this index throws before the switch runs.
                    valueReward = rewardListSkin[ItemManager.levelSpecial-1];
                    // The win is logged only on a first clear; the first argument is 1 for the
                    // skin variant and 0 for the regular one.
                    AnalysticManager.Instance.WinSpecial(1, ItemManager.levelSpecial);
                    // Picks the reward kind for this level; each ShowReward* call both displays
                    // and grants valueReward. The defeat switch below must use the same mapping.
                    switch(ItemManager.levelSpecial)
                    {
                        case 1:
                            ShowRewardGold();
                        break;
                        case 2:
                            ShowRewardGold();
                        break;
                        case 3:
                            ShowRewardNormal();
                        break;
                        case 4:
                            ShowRewardCrystal();
                        break;
                        case 5:
                            ShowRewardNormal();
                        break;
                        case 6:
                            ShowRewardCrystal();
                        break;
                        case 7:
                            ShowRewardEpic();
                        break;
                        case 8:
                            ShowRewardCrystal();
                        break;
                        case 9:
                            ShowRewardEpic();
                        break;
                        case 10:
                            ShowRewardEpic();
                        break;
                    }
                    ItemManager.Instance.SetPassSkinSpecial(ItemManager.levelSpecial);
                }
                else
                {
                    // A repeat win always pays gold, whatever kind the first clear paid.
                    valueReward = rewardListSkin2[ItemManager.levelSpecial - 1];
                    ShowRewardGold();
                }
                
                // Counts of 5 or less (chests, crystals) get an "x" prefix, so 2 shows as "x2",
                // while larger gold amounts show with group separators, such as 3000 as "3,000" in
                // English cultures. Every repeat amount is at least 150, so repeats always show
                // without the prefix.
                if(valueReward>5)
                {
                    txtAward.text = valueReward.ToString("n0");
                }
                else
                {
                    txtAward.text = "x" + valueReward.ToString("n0");
                }
            }
            else
            {
                // Same first-clear check as the skin branch, using the regular pass flag, which
                // SetPassLevelSpecial sets after granting.
                if(ItemManager.Instance.GetPassLevelSpecial(ItemManager.levelSpecial)==0)
                {
                    valueReward = rewardList[ItemManager.levelSpecial-1];

                    AnalysticManager.Instance.WinSpecial(0, ItemManager.levelSpecial);
                    // The regular mapping differs from the skin one: levels 1-3 are gold, and, for
                    // example, level 4 pays a normal chest here but crystals in the skin variant.
                    switch(ItemManager.levelSpecial)
                    {
                        case 1:
                            ShowRewardGold();
                        break;
                        case 2:
                            ShowRewardGold();
                        break;
                        case 3:
                            ShowRewardGold();
                        break;
                        case 4:
                            ShowRewardNormal();
                        break;
                        case 5:
                            ShowRewardCrystal();
                        break;
                        case 6:
                            ShowRewardNormal();
                        break;
                        case 7:
                            ShowRewardCrystal();
                        break;
                        case 8:
                            ShowRewardEpic();
                        break;
                        case 9:
                            ShowRewardCrystal();
                        break;
                        case 10:
                            ShowRewardEpic();
                        break;
                    }
                    ItemManager.Instance.SetPassLevelSpecial(ItemManager.levelSpecial);
                }
                else
                {
                    valueReward = rewardList2[ItemManager.levelSpecial - 1];
                    ShowRewardGold();
                }
                
                if(valueReward>5)
                {
                    txtAward.text = valueReward.ToString("n0");
                }
                else
                {
                    txtAward.text = "x" + valueReward.ToString("n0");
                }
                    
            }
            
        }
        else
        {
            SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT, false);
            lightDead.SetActive(true);
            txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_defeated);
            // On defeat nothing is granted and no pass flag changes; the panel only shows 0 next
            // to the icon of the reward kind this level's first clear would give.
            txtAward.text = "0";
            if (ItemManager.isSpecialSkin)
            {
                AnalysticManager.Instance.LoseSpecial(1, ItemManager.levelSpecial);
                // Mirrors the skin first-clear switch so the icon matches the reward the player
                // missed.
                switch(ItemManager.levelSpecial)
                {
                    case 1:
                        imgAward.sprite = sprGold;
                    break;
                    case 2:
                        imgAward.sprite = sprGold;
                    break;
                    case 3:
                        imgAward.sprite = sprNormal;
                    break;
                    case 4:
                        imgAward.sprite = sprCrystal;
                    break;
                    case 5:
                        imgAward.sprite = sprNormal;
                    break;
                    case 6:
                        imgAward.sprite = sprCrystal;
                    break;
                    case 7:
                        imgAward.sprite = sprEpic;
                    break;
                    case 8:
                        imgAward.sprite = sprCrystal;
                    break;
                    case 9:
                        imgAward.sprite = sprEpic;
                    break;
                    case 10:
                        imgAward.sprite = sprEpic;
                    break;
                }
            }
            else
            {
                AnalysticManager.Instance.LoseSpecial(0, ItemManager.levelSpecial);
                // Mirrors the regular first-clear switch.
                switch(ItemManager.levelSpecial)
                {
                    case 1:
                        imgAward.sprite = sprGold;
                    break;
                    case 2:
                        imgAward.sprite = sprGold;
                    break;
                    case 3:
                        imgAward.sprite = sprGold;
                    break;
                    case 4:
                        imgAward.sprite = sprNormal;
                    break;
                    case 5:
                        imgAward.sprite = sprCrystal;
                    break;
                    case 6:
                        imgAward.sprite = sprNormal;
                    break;
                    case 7:
                        imgAward.sprite = sprCrystal;
                    break;
                    case 8:
                        imgAward.sprite = sprEpic;
                    break;
                    case 9:
                        imgAward.sprite = sprCrystal;
                    break;
                    case 10:
                        imgAward.sprite = sprEpic;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the same sprite on the normal and dark ship images. In the skin variant each level has
    /// its own sprite list, indexed by that level's active skin index minus one, so the index is
    /// treated as 1-based; the regular variant picks from sprShip by level.
    /// </summary>
    private void CheckSpriteShip()
    {
        if (ItemManager.isSpecialSkin)
        {
            switch (ItemManager.levelSpecial)
            {
                case 1:
                    imgShip.sprite = sprShipSkin1[ItemManager.indexSkinSpaceship1 - 1];
                    imgDarkShip.sprite = sprShipSkin1[ItemManager.indexSkinSpaceship1 - 1];
                    break;
                case 2:
                    imgShip.sprite = sprShipSkin2[ItemManager.indexSkinSpaceship2 - 1];
                    imgDarkShip.sprite = sprShipSkin2[ItemManager.indexSkinSpaceship2 - 1];
                    break;
                case 3:
                    imgShip.sprite = sprShipSkin3[ItemManager.indexSkinSpaceship3 - 1];
                    imgDarkShip.sprite = sprShipSkin3[ItemManager.indexSkinSpaceship3 - 1];
                    break;
                case 4:
                    imgShip.sprite = sprShipSkin4[ItemManager.indexSkinSpaceship4 - 1];
                    imgDarkShip.sprite = sprShipSkin4[ItemManager.indexSkinSpaceship4 - 1];
                    break;
                case 5:
                    imgShip.sprite = sprShipSkin5[ItemManager.indexSkinSpaceship5 - 1];
                    imgDarkShip.sprite = sprShipSkin5[ItemManager.indexSkinSpaceship5 - 1];
                    break;
                case 6:
                    imgShip.sprite = sprShipSkin6[ItemManager.indexSkinSpaceship6 - 1];
                    imgDarkShip.sprite = sprShipSkin6[ItemManager.indexSkinSpaceship6 - 1];
                    break;
                case 7:
                    imgShip.sprite = sprShipSkin7[ItemManager.indexSkinSpaceship7 - 1];
                    imgDarkShip.sprite = sprShipSkin7[ItemManager.indexSkinSpaceship7 - 1];
                    break;
                case 8:
                    imgShip.sprite = sprShipSkin8[ItemManager.indexSkinSpaceship8 - 1];
                    imgDarkShip.sprite = sprShipSkin8[ItemManager.indexSkinSpaceship8 - 1];
                    break;
                case 9:
                    imgShip.sprite = sprShipSkin9[ItemManager.indexSkinSpaceship9 - 1];
                    imgDarkShip.sprite = sprShipSkin9[ItemManager.indexSkinSpaceship9 - 1];
                    break;
                case 10:
                    imgShip.sprite = sprShipSkin10[ItemManager.indexSkinSpaceship10 - 1];
                    imgDarkShip.sprite = sprShipSkin10[ItemManager.indexSkinSpaceship10 - 1];
                    break;
            }
        }
        else
        {
            imgShip.sprite = sprShip[ItemManager.levelSpecial-1];
            imgDarkShip.sprite = sprShip[ItemManager.levelSpecial-1];
        }
    }

    /// <summary>
    /// Cleanup runs from OnDisable, so it happens however the panel is closed.
    /// </summary>
    private void OnDisable()
    {
        DeactiveAll();
    }

    private void DeactiveAll()
    {
        UIGameplay.instance.bgDark.SetActive(false);
        // Also hides the floating cross-promotion ads.
        ABIPlugins.CrossAdsManager.Instance.HideFloatAds();
    }

    private void ClickHome()
    {
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_CLICK);
        // The skin indexes are refreshed before going home, so the next screen reads the saved
        // active skins rather than the values used for this run's ship art.
        UpdateSkin();
        UIGameplay.instance.ClickHome();
    }

    private void ClickNext()
    {
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_CLICK);
        // Same refresh before going to the next level.
        UpdateSkin();
        UIGameplay.instance.ClickNextLevel();
    }

    private void ClickReplay()
    {
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_CLICK);
        // Replay skips UpdateSkin and keeps the current in-memory skin indexes.
        UIGameplay.instance.ClickReplayLose();
    }

    /// <summary>
    /// Reloads all ten static skin indexes from PlayerPrefs keys "SkinActive1" to "SkinActive10",
    /// falling back to 0 when a key is missing.
    /// </summary>
    private void UpdateSkin()
    {
        ItemManager.indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive" + 1, 0);
        ItemManager.indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive" + 2, 0);
        ItemManager.indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive" + 3, 0);
        ItemManager.indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive" + 4, 0);
        ItemManager.indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive" + 5, 0);
        ItemManager.indexSkinSpaceship6 = PlayerPrefs.GetInt("SkinActive" + 6, 0);
        ItemManager.indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive" + 7, 0);
        ItemManager.indexSkinSpaceship8 = PlayerPrefs.GetInt("SkinActive" + 8, 0);
        ItemManager.indexSkinSpaceship9 = PlayerPrefs.GetInt("SkinActive" + 9, 0);
        ItemManager.indexSkinSpaceship10 = PlayerPrefs.GetInt("SkinActive" + 10, 0);
    }

    /// <summary>
    /// Shows the gold popup, sets the award icon and adds valueReward gold with the special-mode
    /// source.
    /// </summary>
    private void ShowRewardGold()
    {
        UIRewardAll.instance.ShowGold(valueReward,false);
        imgAward.sprite = sprGold;
        GoldInapp.Instance.UpdateGold(valueReward,CollectGold.SpecialMode);
    }
    private void ShowRewardCrystal()
    {
        // Crystal counterpart of ShowRewardGold, crediting valueReward crystals.
        UIRewardAll.instance.ShowCrystal(valueReward,false);
        imgAward.sprite = sprCrystal;
        GoldInapp.Instance.UpdateCrystal(valueReward,CollectCrystal.SpecialMode);
    }
    private void ShowRewardNormal()
    {
        // ShowItem takes parallel arrays, here one item id (24) paired with one count
        // (valueReward).
        int[] list = {24};
        int[] value = {valueReward};
        UIRewardAll.instance.ShowItem(list,value);
        imgAward.sprite = sprNormal;
        // Adds the chests to the inventory after the popup is queued; the popup itself grants
        // nothing.
        ItemManager.Instance.AddNormalChest(valueReward,CollectChest.SpecialMode);
    }
    private void ShowRewardEpic()
    {
        // Same pattern as ShowRewardNormal, with item id 25 and the epic chest inventory.
        int[] list = {25};
        int[] value = {valueReward};
        UIRewardAll.instance.ShowItem(list,value);
        imgAward.sprite = sprEpic;
        ItemManager.Instance.AddEpicChest(valueReward,CollectChest.SpecialMode);
    }
}
