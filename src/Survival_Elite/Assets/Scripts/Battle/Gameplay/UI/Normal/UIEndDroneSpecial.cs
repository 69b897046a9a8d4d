/*
 * Builds the result screen for a drone special mission from the static mission level
 * (ItemManager.levelDroneSpecial) and mode (ItemManager.droneSpecialMode). Start stops traps,
 * wires the three buttons, fills the title and mission labels, and on a win pays a one-time reward
 * looked up from coinValue and ticketValue, or a smaller gold reward on repeat clears. The
 * one-time reward is keyed by the stored pass value for the level, which the win advances by one
 * mode. Home and Next reload the active spaceship skins from PlayerPrefs before leaving; disabling
 * the screen hides the dark background and the float ads.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UIEndDroneSpecial : MonoBehaviour
{
    #region Field

    public Text txtTitle;
    public Text txtMission;
    public Button btnHome;
    public Button btnNext, btnReplay;
    public Text txtTime, txtAward, txtAwardTicket;
    public Image imgCoin;
    public GameObject awardTicket;
    public Sprite sprGold, sprCrystal, sprNormal, sprEpic;
    public GameObject lightDead, lightStar;
    public TimeController timeController;
    public GameObject[] objDrone;

    /// <summary>
    /// Three entries per drone level, in level order, indexed by mode: medium, hard, crazy. For the
    /// first two modes the entry is gold; for crazy it is a count of crystals, normal chests or
    /// epic chests, as the switch in Start chooses. The per-level ticket base in ticketValue gets
    /// the mode index added; both arrays cover levels 1..8.
    /// </summary>
    private int[] coinValue = { 2000, 4000, 1, 3000, 6000, 2, 4000, 8000, 1, 5000, 10000, 3, 6000, 12000, 4, 7000, 14000, 2, 8000, 16000, 1, 9000, 18000, 2 };
    //                           lv1,lv2,lv3,lv4,lv5,lv6,lv7,lv8
    private int[] ticketValue = { 1, 1, 1, 1, 2, 2, 2, 2 };
    /// <summary>
    /// Base of the repeat-clear gold formula in Start.
    /// </summary>
    private int defaultCoin = 500;
    private int valueCoinReward;
    private int valueTicketReward;
    #endregion

    #region MonoBehaviour Functions

    /// <summary>
    /// Reads the mission level and mode on entry; the level must be 1..8 to index objDrone,
    /// coinValue and ticketValue.
    /// </summary>
    void Start()
    {
        // Stops all traps before the result UI is built.
        GameManager.Instance.trapManager.StopAll();
        btnHome.onClick.AddListener(ClickHome);
        btnNext.onClick.AddListener(ClickNext);
        btnReplay.onClick.AddListener(ClickReplay);
        UIGameplay.instance.bgDark.SetActive(true);

        // Modes 0, 1 and 2 map to localized names; any other mode leaves the suffix empty.
        string difficultMode = string.Empty;
        switch (ItemManager.droneSpecialMode)
        {
            case 0:
                difficultMode = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_medium);
                break;
            case 1:
                difficultMode = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_hard);
                break;
            case 2:
                difficultMode = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_crazy_mode);
                break;
        }
        // Mission label reads as "D" plus the level, then the mode name, through the localized
        // txt_mission template.
        txtMission.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_mission, "D" + ItemManager.levelDroneSpecial.ToString(), null) + " - " + difficultMode;

        txtTime.text = timeController.timebonus.ToString();
        // Drone models are ordered by level, so level 1 enables element 0.
        objDrone[ItemManager.levelDroneSpecial - 1].SetActive(true);
        if (GameManager.Instance.isWinSpecialMode)
        {
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2, false);
            txtTitle.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_victory);
            // The one-time reward is paid only when the stored pass value for this level equals
            // the current mode, so the modes are cleared in order; any other pairing gets the
            // repeat gold below.
            if (Singleton<ItemManager>.Instance.GetPassDroneSpecial(ItemManager.levelDroneSpecial) == ItemManager.droneSpecialMode)
            {
                // Example: level 3 on hard (mode 1) reads index (3 - 1) * 3 + 1 = 7, which is 8000
                // gold.
                valueCoinReward = coinValue[(ItemManager.levelDroneSpecial - 1) * 3 + ItemManager.droneSpecialMode];
                // Example: level 3 on hard gives ticketValue[2] + 1 = 2 tickets.
                valueTicketReward = ticketValue[ItemManager.levelDroneSpecial - 1] + ItemManager.droneSpecialMode;
                txtAwardTicket.text = "x" + valueTicketReward.ToString();
                Singleton<AnalysticManager>.Instance.WinDroneMission(ItemManager.levelDroneSpecial, ItemManager.droneSpecialMode);
                // Medium and hard pay gold; crazy mode pays the item chosen by level in the
                // switch.
                if (ItemManager.droneSpecialMode < 2)
                {
                    int[] showItemType = { TypeReward.GOLD, TypeReward.MINI_SHIP_TICKET };
                    int[] showItemValue = { valueCoinReward, valueTicketReward };
                    UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                    imgCoin.sprite = sprGold;
                    Singleton<GoldInapp>.Instance.UpdateGold(valueCoinReward, CollectGold.DroneMission);

                    Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                }
                else
                {
                    // Crazy mode reads the third entry per level: levels 1, 2, 4 and 5 pay 1, 2, 3
                    // and 4 crystals, levels 3 and 6 pay 1 and 2 normal chests, and levels 7 and 8
                    // pay 1 and 2 epic chests.
                    switch (ItemManager.levelDroneSpecial)
                    {
                        case 1:
                            {
                                int[] showItemType = { TypeReward.CRYSTAL, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprCrystal;

                                Singleton<GoldInapp>.Instance.UpdateCrystal(valueCoinReward, CollectCrystal.DroneMission);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                        case 2:
                            {
                                int[] showItemType = { TypeReward.CRYSTAL, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprCrystal;

                                Singleton<GoldInapp>.Instance.UpdateCrystal(valueCoinReward, CollectCrystal.DroneMission);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                        case 3:
                            {
                                int[] showItemType = { TypeReward.NORMALCHEST, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprNormal;

                                // For chest levels, valueCoinReward is the number of chests added.
                                Singleton<ItemManager>.Instance.AddNormalChest(valueCoinReward);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                        case 4:
                            {
                                int[] showItemType = { TypeReward.CRYSTAL, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprCrystal;

                                Singleton<GoldInapp>.Instance.UpdateCrystal(valueCoinReward, CollectCrystal.DroneMission);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                        case 5:
                            {
                                int[] showItemType = { TypeReward.CRYSTAL, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprCrystal;

                                Singleton<GoldInapp>.Instance.UpdateCrystal(valueCoinReward, CollectCrystal.DroneMission);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                        case 6:
                            {
                                int[] showItemType = { TypeReward.NORMALCHEST, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprNormal;

                                Singleton<ItemManager>.Instance.AddNormalChest(valueCoinReward);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                        case 7:
                            {
                                int[] showItemType = { TypeReward.EPICCHEST, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprNormal;

                                Singleton<ItemManager>.Instance.AddEpicChest(valueCoinReward);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                        case 8:
                            {
                                int[] showItemType = { TypeReward.EPICCHEST, TypeReward.MINI_SHIP_TICKET };
                                int[] showItemValue = { valueCoinReward, valueTicketReward };
                                UIRewardAll.instance.ShowItem(showItemType, showItemValue, false, false);
                                imgCoin.sprite = sprNormal;

                                Singleton<ItemManager>.Instance.AddEpicChest(valueCoinReward);

                                Singleton<ItemManager>.Instance.SetTicketMiniship(valueTicketReward);
                            }
                            break;
                    }
                }
                // Advances the stored pass value past this mode, so a replay of the same level and
                // mode takes the repeat path.
                Singleton<ItemManager>.Instance.SetPassDroneSpecial(ItemManager.levelDroneSpecial, ItemManager.droneSpecialMode + 1);
            }
            else
            {
                // Example: a repeat clear of level 3 on hard pays 500 + 300 + 500 = 1300 gold.
                valueCoinReward = defaultCoin + 100 * ItemManager.levelDroneSpecial + 500 * ItemManager.droneSpecialMode;
                ShowRewardGold();
            }

            // Gold amounts are well above 5, while crystal and chest counts are at most 4, so
            // small values get an "x" count prefix, such as "x2".
            if (valueCoinReward > 5)
            {
                txtAward.text = valueCoinReward.ToString("n0");
            }
            else
            {
                txtAward.text = "x" + valueCoinReward.ToString("n0");
            }
        }
        else
        {
            // A loss pays nothing and only reports the defeat.
            Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT, false);
            lightDead.SetActive(true);
            txtTitle.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_defeated);
            txtAward.text = "0";
            txtAwardTicket.text = "0";
            Singleton<AnalysticManager>.Instance.LoseDroneMission(ItemManager.levelDroneSpecial, ItemManager.droneSpecialMode);
        }
    }

    /// <summary>
    /// Runs whenever the screen is hidden, including when the scene unloads it.
    /// </summary>
    private void OnDisable()
    {
        DeactiveAll();
    }

    #endregion

    #region Local

    void DeactiveAll()
    {
        UIGameplay.instance.bgDark.SetActive(false);
        ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
    }

    /// <summary>
    /// Skins are reloaded before leaving for home.
    /// </summary>
    private void ClickHome()
    {
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_CLICK);
        UpdateSkin();
        UIGameplay.instance.ClickHome();
    }

    /// <summary>
    /// Skins are also reloaded before moving to the next level; replay skips this.
    /// </summary>
    private void ClickNext()
    {
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_CLICK);
        UpdateSkin();
        UIGameplay.instance.ClickNextLevel();
    }

    private void ClickReplay()
    {
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_CLICK);
        UIGameplay.instance.ClickReplayLose();
    }

    /// <summary>
    /// Copies the active skin index for spaceships 1..10 from keys "SkinActive1" through
    /// "SkinActive10" into the ItemManager statics, with 0 when a key is unset.
    /// </summary>
    void UpdateSkin()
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
    /// Repeat-clear path: shows and credits valueCoinReward as gold under the special-mode source.
    /// </summary>
    void ShowRewardGold()
    {
        UIRewardAll.instance.ShowGold(valueCoinReward,false);
        imgCoin.sprite = sprGold;
        Singleton<GoldInapp>.Instance.UpdateGold(valueCoinReward, CollectGold.SpecialMode);
    }

    #endregion
}
