/*
 * Popup for one special-drone mission, indexed 0 to 7 by the caller. Show runs SetInfo, which
 * fills the art and names and reads the saved progress (0 to 3 modes cleared). SetInfo then picks
 * the next uncleared mode and locks the mode buttons, or leaves every mode open once all three are
 * cleared. SetCost shows the ticket cost and reward for the index and mode, and ClickSelectMode
 * reruns it when a mode is picked. ClickStart checks that the drone, ship or skin is owned, and
 * GoGameplay writes the choice into static ItemManager fields and loads Loading. A missing item
 * sends the player to Upgrade instead.
 */
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupSpecialDrone : SingletonPopup<UIPopupSpecialDrone>
{
    public Text txtNameMission, txtNameDrone;
    public Button btnClose, btnStart;
    public Button btnMedium, btnHard, btnCrazy;
    public Image[] imgShip;
    public Image imgDrone;
    public Sprite[] sprShip, sprDrone;
    public GameObject[] selectState;
    public GameObject disableDrone;
    public Image imgProgress;
    public GameObject awardTicket;

    [Header("Award")]
    public Image imgCoin;
    public Sprite sprGold, sprCrystal, sprNormal, sprEpic;
    public Text txtCoin, txtTicket;


    /// <summary>
    /// currentMode is the mode column, 0 to 2; selectLevel is the one-based mission number, always
    /// index + 1.
    /// </summary>
    private int currentMode;
    private int selectLevel;

    /// <summary>
    /// Three entries per mission, read as coinValue[index * 3 + mode]. Modes 0 and 1 hold gold
    /// amounts, and mode 2 holds a crystal or chest count whose icon SetCost picks; e.g. index 2
    /// gives 4000, 8000 and 1.
    /// </summary>
    int[] coinValue = new int[] { 2000, 4000, 1, 3000, 6000, 2, 4000, 8000, 1, 5000, 10000, 3, 6000, 12000, 4, 7000, 14000, 2, 8000, 16000, 1, 9000, 18000, 2 };
    /// <summary>
    /// Base ticket cost per mission; the shown cost adds the mode, so index 4 in mode 2 shows "x4".
    /// </summary>
    int[] ticketValue = new int[] { 1, 1, 1, 1, 2, 2, 2, 2 };
    /// <summary>
    /// Base of the flat gold reward that SetCost shows once all modes are cleared.
    /// </summary>
    private int defaultCoin = 500;
    string[] listNameMini = new string[] { "txt_drone1", "txt_drone2", "txt_drone3", "txt_drone4", "txt_drone5", "txt_drone6", "txt_drone7", "txt_drone8" };
    /// <summary>
    /// Three skin names per ship, in ship order 1, 4, 5 and on up to 10, read as
    /// nameShip[(selectLevel - 1) * 3 + mode]. This matches the ship ClickStart maps each mission
    /// to.
    /// </summary>
    string[] nameShip = new string[] { "txt_ship1_skin0", "txt_ship1_skin1", "txt_ship1_skin2", "txt_ship4_skin0", "txt_ship4_skin1", "txt_ship4_skin2", "txt_ship5_skin0", "txt_ship5_skin1", "txt_ship5_skin2", "txt_ship6_skin0", "txt_ship6_skin1", "txt_ship6_skin2", "txt_ship7_skin0", "txt_ship7_skin1", "txt_ship7_skin2", "txt_ship8_skin0", "txt_ship8_skin1", "txt_ship8_skin2", "txt_ship9_skin0", "txt_ship9_skin1", "txt_ship9_skin2", "txt_ship10_skin0", "txt_ship10_skin1", "txt_ship10_skin1" };

    void Start()
    {
        btnClose.onClick.AddListener(HidePopup);
        btnStart.onClick.AddListener(ClickStart);
    }

    /// <summary>
    /// SetInfo runs before the base Show so the popup opens with its content already filled.
    /// </summary>
    public void Show(int index)
    {
        SetInfo(index);
        Show();
    }

    /// <summary>
    /// Clears the flag that SetInfo raises while this popup exists.
    /// </summary>
    private void OnDestroy()
    {
        ItemManager.isShowUIDronePopup = false;
    }

    private void HidePopup()
    {
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // The ChoseLevel scene loads after the hide finishes, and only when a GameManager instance
        // exists.
        Hide(() =>
        {
            if (GameManager.Instance != null)
            {
                WaitScene.Instance.LoadScene("ChoseLevel");
            }
        }
        );
    }

    void SetInfo(int index)
    {
        ItemManager.isShowUIDronePopup = true;
        imgDrone.sprite = sprDrone[index];
        imgDrone.SetNativeSize();
        // Ship images read three sprites per mission from sprShip[index * 3 + i]; for mission
        // index 7 the third image is tinted black.
        for (int i = 0; i < imgShip.Length; i++)
        {
            imgShip[i].sprite = sprShip[index * 3 + i];
            imgShip[i].SetNativeSize();
            if (i == 2 && index == 7)
            {
                imgShip[i].color = Color.black;
            }
        }
        selectLevel = index + 1;
        txtNameMission.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_mission, "D" + selectLevel.ToString());
        txtNameDrone.text = LocalizationManager.Instance.GetLocalizedValue(listNameMini[selectLevel-1]);
        // A drone not yet owned shows the lock overlay, which ClickStart checks before anything
        // else.
        if (ItemManager.Instance.GetMiniShip(selectLevel) == 0)
        {
            disableDrone.SetActive(true);
        }
        // Saved progress counts the modes cleared, and the bar fills in thirds, e.g. 2 cleared
        // gives 0.67.
        currentMode = ItemManager.Instance.GetPassDroneSpecial(index + 1);
        switch (currentMode)
        {
            case 0:
                imgProgress.fillAmount = 0;
                break;
            case 1:
                imgProgress.fillAmount = 0.33f;
                break;
            case 2:
                imgProgress.fillAmount = 0.67f;
                break;
            case 3:
                imgProgress.fillAmount = 1;
                break;
        }

        // With all three modes cleared the player may choose any mode, starting on mode 0.
        // Otherwise the buttons are locked and the mission plays the next uncleared mode, e.g.
        // progress 1 forces mode 1.
        if (currentMode >= 3)
        {
            currentMode = 0;
        }
        else
        {
            btnMedium.interactable = false;
            btnHard.interactable = false;
            btnCrazy.interactable = false;
        }
        SetCost(index);

    }

    /// <summary>
    /// index is the zero-based mission; both callers keep it equal to selectLevel - 1.
    /// </summary>
    void SetCost(int index)
    {
        // Only turns the marker on; ClickSelectMode turns off the previous marker before calling
        // here.
        selectState[currentMode].SetActive(true);
        txtTicket.text = "x" + (ticketValue[index] + currentMode).ToString();
        int coinNum = coinValue[index * 3 + currentMode];
        // Amounts over 1000 show with group separators and no prefix, smaller ones as a count. For
        // example, 4000 shows "4,000" in a culture using commas, and 1 shows "x1".
        if (coinNum > 1000)
        {
            txtCoin.text = coinNum.ToString("n0");
        }
        else
        {
            txtCoin.text = "x" + coinNum.ToString("n0");
        }
        // Mode 2 rewards are crystals, normal chests or epic chests depending on the mission;
        // modes 0 and 1 show the gold icon.
        if(currentMode == 2)
        {
            switch (index)
            {
                case 0:
                    imgCoin.sprite = sprCrystal;
                    break;
                case 1:
                    imgCoin.sprite = sprCrystal;
                    break;
                case 2:
                    imgCoin.sprite = sprNormal;
                    break;
                case 3:
                    imgCoin.sprite = sprCrystal;
                    break;
                case 4:
                    imgCoin.sprite = sprCrystal;
                    break;
                case 5:
                    imgCoin.sprite = sprNormal;
                    break;
                case 6:
                    imgCoin.sprite = sprEpic;
                    break;
                case 7:
                    imgCoin.sprite = sprEpic;
                    break;
            }
        }
        else
        {
            imgCoin.sprite = sprGold;
        }
        // Once all modes are cleared, a flat gold amount replaces the shown reward and the ticket
        // panel hides. For example, index 2 gives 500 + 100 * 3 + 500 * 2 = 1800.
        if (ItemManager.Instance.GetPassDroneSpecial(selectLevel) >= 3)
        {
            txtCoin.text = (defaultCoin + 100 *selectLevel + 500*index).ToString("n0");
            imgCoin.sprite = sprGold;
            awardTicket.SetActive(false);
        }
    }

    /// <summary>
    /// Expects a mode from 0 to 2, which indexes selectState and the coinValue column.
    /// </summary>
    public void ClickSelectMode(int index)
    {
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        for (int i = 0; i < selectState.Length; i++)
        {
            selectState[i].SetActive(false);
        }
        currentMode = index;
        MGDebug.Log(DevId.Quarelix, "currentMode:" + currentMode);
        SetCost(selectLevel - 1);
    }

    /// <summary>
    /// Checks in order: the drone is owned, then the ship for mode 0 or the matching skin for modes
    /// 1 and 2. Each failure shows a dialog whose confirm hides the popup and opens Upgrade with
    /// the item to try.
    /// </summary>
    void ClickStart()
    {
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (disableDrone.activeInHierarchy == false)
        {
            if (currentMode != 0)
            {
                if (CheckRequireSkin())
                {
                    // Mission 8 in mode 2 always passes CheckRequireSkin and stops here with the
                    // coming-soon dialog.
                    if ((currentMode == 2) && (selectLevel == 8))
                    {
                        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_coming_soon));
                    }
                    else
                    {
                        GoGameplay();
                    }
                }
                else
                {
                    ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_require_unlock, "\n<Color=yellow>" + LocalizationManager.Instance.GetLocalizedValue(nameShip[(selectLevel - 1) * 3  + currentMode]))+"</Color>",
                        () => {
                            Hide(() =>
                            {
                                ItemManager.isBackSelectLV = true;
                                // Mission 1 maps to ship 1 and mission n above 1 maps to ship n +
                                // 2, e.g. mission 3 tries ship 5.
                                if (selectLevel > 1)
                                {
                                    ItemManager.shipTryNow = selectLevel + 2;
                                }
                                else
                                {
                                    ItemManager.shipTryNow = selectLevel;
                                }
                                ItemManager.skinTryNow = currentMode;
                                WaitScene.Instance.LoadScene("Upgrade");
                            });
                        });
                }
            }
            else
            {
                if (CheckRequireShip())
                {
                    GoGameplay();
                }
                else
                {
                    ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_require_unlock, "\n<Color=yellow>" + LocalizationManager.Instance.GetLocalizedValue(nameShip[(selectLevel - 1) * 3])) + "</Color>",
                        () => {
                        Hide(() =>
                        {
                            ItemManager.isBackSelectLV = true;
                            if (selectLevel > 1)
                            {
                                ItemManager.shipTryNow = selectLevel + 2;
                            }
                            else
                            {
                                ItemManager.shipTryNow = selectLevel;
                            }
                            ItemManager.skinTryNow = 0;
                            WaitScene.Instance.LoadScene("Upgrade");
                        });
                    });
                }
            }
        }
        else
        {
            // A locked drone sends the player to Upgrade with that drone set to try.
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_require_unlock, "\n<Color=yellow>" + LocalizationManager.Instance.GetLocalizedValue(listNameMini[selectLevel-1])) + "</Color>",
                ()=> {
                    Hide(() =>
                    {
                        ItemManager.isBackSelectLV = true;
                        ItemManager.miniShipTryNow = selectLevel;
                        WaitScene.Instance.LoadScene("Upgrade");
                    });
                });
        }
    }

    /// <summary>
    /// Passes the run through static ItemManager fields, then loads Loading once the popup has
    /// hidden.
    /// </summary>
    void GoGameplay()
    {
        ItemManager.isSpecialMode = true;
        ItemManager.isSpecialDrone = true;
        ItemManager.droneSpecialMode = currentMode;
        ItemManager.levelDroneSpecial = selectLevel;
        // Ship 1's skin index is always set; for missions 2 to 8 the mapped ship's skin index is
        // set as well.
        ItemManager.indexSkinSpaceship1 = currentMode;
        switch (selectLevel)
        {
            case 2:
                ItemManager.indexSkinSpaceship4 = currentMode;
                break;
            case 3:
                ItemManager.indexSkinSpaceship5 = currentMode;
                break;
            case 4:
                ItemManager.indexSkinSpaceship6 = currentMode;
                break;
            case 5:
                ItemManager.indexSkinSpaceship7 = currentMode;
                break;
            case 6:
                ItemManager.indexSkinSpaceship8 = currentMode;
                break;
            case 7:
                ItemManager.indexSkinSpaceship9 = currentMode;
                break;
            case 8:
                ItemManager.indexSkinSpaceship10 = currentMode;
                break;
        }
        Hide(() =>
        {
            GameManager.relifeInlevel = false;
            WaitScene.Instance.LoadScene("Loading");
        });
    }

    /// <summary>
    /// A skin is owned when DecodeData holds 1 under GAMESTATE.SKIN + ship number + mode. For
    /// example, mission 3 in mode 1 reads SKIN + "5" + "1", and any other value, including the
    /// default 0, counts as missing.
    /// </summary>
    bool CheckRequireSkin()
    {
        if ((currentMode == 2) && (selectLevel == 8))
        {
            return true;
        }
        if(selectLevel == 1)
        {
            if (DecodeData.Get(GAMESTATE.SKIN + selectLevel.ToString() + currentMode.ToString(), 0) == 1)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (DecodeData.Get(GAMESTATE.SKIN + (selectLevel+2).ToString() + currentMode.ToString(), 0) == 1)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Uses the same mission-to-ship mapping as the skin check, with the key from
    /// UpgradeWP.GetSpaceShipPrefsNew; only a stored 1 counts as owned.
    /// </summary>
    bool CheckRequireShip()
    {
        if (selectLevel == 1)
        {
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(selectLevel), 0) == 1)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(selectLevel + 2), 0) == 1)
            {
                return true;
            }
            return false;
        }
    }
}
