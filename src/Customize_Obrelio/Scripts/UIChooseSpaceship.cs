/*
 * Runs the popup where the player picks which spaceship to start with, from nine slots that map to
 * ships 2 through 10. Start wires each slot button to its own handler, puts the previously chosen
 * ship back into stock, clears the choice and scales the prices by campaign difficulty. Each
 * handler does one of three things: deselects the ship already chosen, spends a stored copy or a
 * VIP right, or opens the buy dialog, whose callback checks gold and then deducts it. The state
 * they share is the static ItemManager.startShip (0 for none, otherwise slot index plus one), the
 * per-ship PlayerPrefs counts and the ship image on UICustomItem, and SetStartSpaceShip and the
 * deselect paths keep these in step.
 */
#define DEBUG
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from ABIPlugins.SingletonPopup, so Show(object) and Hide come from that base, as they do
/// for the other popups reached here through SingletonPopup&lt;T&gt;.Instance.
/// </summary>
public class UIChooseSpaceship : ABIPlugins.SingletonPopup<UIChooseSpaceship>
{
    /// <summary>
    /// Slot k opens the handler for ship k+2. Start wires exactly nine slots, so the array needs at
    /// least nine entries.
    /// </summary>
    public Button[] btnSpaceship;
    /// <summary>
    /// Matched to btnSpaceship by index. UpdateItem loops to btnSpaceship.Length and writes here,
    /// so this array must be at least as long.
    /// </summary>
    public Text[] txtCountSpaceship;
    public Button btnOk;

    /// <summary>
    /// Prices indexed by ship number minus two. They replace costShip for ships 4 to 10 when that
    /// ship's DecodeData flag reads 1. The handlers never read entries 0 and 1.
    /// </summary>
    private int[] costShipUnlock = new int[] {500, 500, 1500, 2000, 2500, 3000,3500, 4000, 5000 };
    /// <summary>
    /// Default buy prices with the same indexing. Both arrays are instance fields with initial
    /// values, so the scaling in Start applies once per popup instance and never compounds.
    /// </summary>
    private int[] costShip = new int[] { 500, 500, 2000, 3000, 4000, 5000,6000, 8000, 10000 };


    void Start()
    {
       // Slot index k maps to ship k+2 and to startShip value k+1. Each handler hard-codes these
       // same offsets, so reordering buttons means changing both places.
       btnSpaceship[0].onClick.AddListener(() => { HandlerClickSpaceship2(); });
       btnSpaceship[1].onClick.AddListener(() => { HandlerClickSpaceship3(); });
       btnSpaceship[2].onClick.AddListener(() => { HandlerClickSpaceship4(); });
       btnSpaceship[3].onClick.AddListener(() => { HandlerClickSpaceship5(); });
       btnSpaceship[4].onClick.AddListener(() => { HandlerClickSpaceship6(); });
       btnSpaceship[5].onClick.AddListener(() => { HandlerClickSpaceship7(); });
       btnSpaceship[6].onClick.AddListener(() => { HandlerClickSpaceship8(); });
       btnSpaceship[7].onClick.AddListener(() => { HandlerClickSpaceship9(); });
       btnSpaceship[8].onClick.AddListener(() => { HandlerClickSpaceship10(); });
       btnOk.onClick.AddListener(() => { ClickClose(); });

        // Puts back into stock whatever ship is still chosen from before. With startShip 3, the
        // key NumSpaceship4 gains one. This has to happen before the next line clears startShip.
        PlayerPrefs.SetInt("NumSpaceship" + (ItemManager.startShip + 1), PlayerPrefs.GetInt("NumSpaceship" + (ItemManager.startShip + 1)) + 1);
        ItemManager.startShip = 0;

        // Shows image index 0, the same one the deselect paths use when startShip is 0.
        ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0, false);
        // Labels are drawn before the price scaling below. That order is harmless because
        // UpdateItem shows counts, not prices.
        UpdateItem();

        // Difficulty 0 or any other value keeps the base prices; level 1 multiplies them by 1.3
        // and level 2 by 1.6.
        float ratio = 1;
        if(GameManager.difficultLevelCampaign == 1)
        {
            ratio = 1.3f;
        }else if(GameManager.difficultLevelCampaign == 2)
        {
            ratio = 1.6f;
        }

        if (ratio != 1)
        {
            for (int i = 0; i < costShip.Length; i++)
            {
                // Floors the scaled price to a multiple of 500. At 1.6, 2000 gives 3200, /500 =
                // 6.4, cast to 6, so 3000. At 1.3, 500 gives 650, /500 = 1.3, cast to 1, so it
                // stays 500.
                costShip[i] = (int) (costShip[i] * ratio /500) * 500 ;
                costShipUnlock[i] = (int)(costShipUnlock[i] * ratio / 500)* 500;
                // Logs both scaled prices for every slot, eighteen lines per Start when scaling
                // applies.
                Debug.Log("Lock:" + costShip[i]);
                Debug.Log("Unlock:" + costShipUnlock[i]);
            }
        }
    }

    /// <summary>
    /// Parameterless entry point that forwards null to the inherited Show overload.
    /// </summary>
    public void Show()
    {
        Show(null);
    }

    /// <summary>
    /// Rewrites every slot label. A slot the VIP level makes free shows ∞; any other slot shows x
    /// followed by its stored count, which is 0 when the key is unset. The VIP cut-offs mirror the
    /// free-use checks in the handlers.
    /// </summary>
    void UpdateItem()
    {
        for (int i = 0; i < btnSpaceship.Length; i++)
        {
            // VIP above 2 frees slots 0 and 1, which are ships 2 and 3, the same cut-off
            // HandlerClickSpaceship2 and HandlerClickSpaceship3 test.
            if(ItemManager.vip > 2 && i<2)
            {
                txtCountSpaceship[i].text = "∞";
                txtCountSpaceship[i].fontSize = 60;
                txtCountSpaceship[i].resizeTextMaxSize = 60;
            }
            else
            if (ItemManager.vip > 5 && i < ItemManager.vip -3)
            {
                // Reached only for VIP above 5. Slots below vip-3 are free: VIP 6 frees slot 2
                // (ship 4), 7 adds ship 5, 8 adds ship 6 and 9 adds ship 7, which matches each
                // handler's threshold.
                txtCountSpaceship[i].text = "∞";
                txtCountSpaceship[i].fontSize = 60;
                txtCountSpaceship[i].resizeTextMaxSize = 60;
            }
            else txtCountSpaceship[i].text = string.Format("x{0}",PlayerPrefs.GetInt("NumSpaceship" + (i + 2),0));
            // These overrides for the last three slots sit inside the loop after the per-slot
            // write. So when the else branch writes a count into slot 6, 7 or 8, the same pass
            // turns it back to ∞. Moving them before the loop would let the counts win. With nine
            // slots these are ships 8, 9 and 10.
            if (ItemManager.vip >= 10)
            {
                int index = btnSpaceship.Length-3;
                txtCountSpaceship[index].text = "∞";
                txtCountSpaceship[index].fontSize = 60;
                txtCountSpaceship[index].resizeTextMaxSize = 60;
            }

            if (ItemManager.vip >= 11)
            {
                int index = btnSpaceship.Length - 2;
                txtCountSpaceship[index].text = "∞";
                txtCountSpaceship[index].fontSize = 60;
                txtCountSpaceship[index].resizeTextMaxSize = 60;
            }

            if (ItemManager.vip >= 12)
            {
                int index = btnSpaceship.Length - 1;
                txtCountSpaceship[index].text = "∞";
                txtCountSpaceship[index].fontSize = 60;
                txtCountSpaceship[index].resizeTextMaxSize = 60;
            }
        }
    }

    /// <summary>
    /// Shows the chosen ship's image at slot index plus one, the same value as startShip, then
    /// refreshes the labels and closes the popup.
    /// </summary>
    void UpdateValue(int index)
    {
        ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(index + 1, true);
        UpdateItem();
        Hide();
    }

    /// <summary>
    /// Stores the choice as index+1 so that 0 stays free to mean no ship. Slot 0 gives startShip 1,
    /// which is what HandlerClickSpaceship2 compares against.
    /// </summary>
    void SetStartSpaceShip(int index)
    {
        ItemManager.startShip = index + 1;
        UpdateValue(index);
        Hide();
    }

    /// <summary>
    /// Handles slot 0 (ship 2, startShip 1, key NumSpaceship2). Clicking the ship already chosen
    /// deselects it. Otherwise a stored copy or VIP above 2 selects it at once, and with neither
    /// the buy dialog opens with item 5 at costShip[0].
    /// </summary>
    void HandlerClickSpaceship2()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // Deselect path. The copy spent when the ship was selected goes back to stock, so
        // selecting and then deselecting leaves the count where it started. The popup stays open
        // here.
        if(ItemManager.startShip ==1)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);
   
            return;
        }

        // Spends one stored copy, then records the choice through SetStartSpaceShip, which also
        // refreshes the labels and hides the popup.
        if (PlayerPrefs.GetInt("NumSpaceship2",0) > 0 || ItemManager.vip > 2)
        {
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) - 1);
            SetStartSpaceShip(0);
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(5, costShip[0], () =>
        {
            // Runs as the buy dialog's callback and reads costShip[0] at that moment, so the
            // difficulty-scaled price from Start applies. Gold is checked before any is taken. A
            // bought ship is selected without changing its stored count, so deselecting it later
            // adds one copy to stock.
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[0]))
            {
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[0], SpendGold.ItemInGame);
                SetStartSpaceShip(0);
            }
            else
            {
                // When gold is short, a confirm dialog shows the localized message, and its yes
                // action opens DialogInapp with arguments 0 and true.
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Same flow for slot 1 (ship 3, startShip 2, key NumSpaceship3), free with VIP above 2, using
    /// dialog item 6 and costShip[1]. Like ship 2, it sends no analytics event.
    /// </summary>
    void HandlerClickSpaceship3()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (ItemManager.startShip == 2)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship3",0) > 0 || ItemManager.vip > 2)
        {
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) - 1);
            SetStartSpaceShip(1);
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(6, costShip[1], () =>
        {
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[1]))
            {
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[1], SpendGold.ItemInGame);
                SetStartSpaceShip(1);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Slot 2 (ship 4, startShip 3), free with a stored copy or VIP above 5. From this ship on, the
    /// handlers pick between two prices: costShipUnlock[2] when the ship's stored flag reads 1,
    /// otherwise costShip[2]. Both purchase callbacks log the Spaceship4 event only after the gold
    /// check passes and before the gold is deducted.
    /// </summary>
    void HandlerClickSpaceship4()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (ItemManager.startShip == 3)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship4",0) > 0 || ItemManager.vip > 5)
        {
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) - 1);
            SetStartSpaceShip(2);
        }
        else
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(4), 0) == 1)
        {
            // Reached when the value from DecodeData.Get, under the key given by
            // UpgradeWP.GetSpaceShipPrefsNew(4) with default 0, is exactly 1. Any other value,
            // including a missing key, falls through to costShip.
            ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(7, costShipUnlock[2], () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(costShipUnlock[2]))
                {
                    Singleton<AnalysticManager>.Instance.CustomItem("Spaceship4", string.Empty);
                    Singleton<GoldInapp>.Instance.UpdateGold(-costShipUnlock[2], SpendGold.ItemInGame);
                    SetStartSpaceShip(2);
                }
                else
                {
                    ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                    });

                }
            });
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(7, costShip[2], () =>
        {
            // Same callback with the default price. Dialog item 7 is shared by both branches, so
            // only the amount shown differs.
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[2]))
            {
                Singleton<AnalysticManager>.Instance.CustomItem("Spaceship4", string.Empty);
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[2], SpendGold.ItemInGame);
                SetStartSpaceShip(2);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Slot 3 (ship 5, startShip 4, key NumSpaceship5), free from VIP above 6. The flag comes from
    /// GetSpaceShipPrefsNew(5), the dialog is item 8, and both prices are read at index 3.
    /// </summary>
    void HandlerClickSpaceship5()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (ItemManager.startShip == 4)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship5",0) > 0 || ItemManager.vip > 6)
        {
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) - 1);
            SetStartSpaceShip(3);
        }
        else
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(5), 0) == 1)
        {
            // At difficulty 2 this price is 2000 × 1.6 = 3200, floored to 3000, while costShip[3]
            // becomes 3000 × 1.6 = 4800, floored to 4500.
            ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(8, costShipUnlock[3], () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(costShipUnlock[3]))
                {
                    Singleton<AnalysticManager>.Instance.CustomItem("Spaceship5", string.Empty);
                    Singleton<GoldInapp>.Instance.UpdateGold(-costShipUnlock[3], SpendGold.ItemInGame);
                    SetStartSpaceShip(3);
                }
                else
                {
                    ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                    });

                }
            });
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(8, costShip[3], () =>
        {
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[3]))
            {
                Singleton<AnalysticManager>.Instance.CustomItem("Spaceship5", string.Empty);
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[3], SpendGold.ItemInGame);
                SetStartSpaceShip(3);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Slot 4 (ship 6, startShip 5, key NumSpaceship6), free from VIP above 7. The flag comes from
    /// GetSpaceShipPrefsNew(6), the dialog is item 9, and prices are read at index 4.
    /// </summary>
    void HandlerClickSpaceship6()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (ItemManager.startShip == 5)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship6",0) > 0 || ItemManager.vip > 7)
        {
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) - 1);
            SetStartSpaceShip(4);
        }
        else
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(6), 0) == 1)
        {
            // At difficulty 1 this price is 2500 × 1.3 = 3250, floored to 3000, while costShip[4]
            // becomes 4000 × 1.3 = 5200, floored to 5000.
            ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(9, costShipUnlock[4], () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(costShipUnlock[4]))
                {
                    Singleton<AnalysticManager>.Instance.CustomItem("Spaceship6", string.Empty);
                    Singleton<GoldInapp>.Instance.UpdateGold(-costShipUnlock[4], SpendGold.ItemInGame);
                    SetStartSpaceShip(4);
                }
                else
                {
                    ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                    });

                }
            });
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(9, costShip[4], () =>
        {
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[4]))
            {
                Singleton<AnalysticManager>.Instance.CustomItem("Spaceship6", string.Empty);
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[4], SpendGold.ItemInGame);
                SetStartSpaceShip(4);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Slot 5 (ship 7, startShip 6, key NumSpaceship7), free from VIP 9 upward. That is the same
    /// level at which UpdateItem's vip-3 rule first marks slot 5 as ∞. Flag from
    /// GetSpaceShipPrefsNew(7), dialog item 10.
    /// </summary>
    void HandlerClickSpaceship7()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (ItemManager.startShip == 6)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship7",0) > 0 || ItemManager.vip >= 9)
        {
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) - 1);
            SetStartSpaceShip(5);
        }
        else
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(7), 0) == 1)
        {
            // At difficulty 2 this price is 3000 × 1.6 = 4800, floored to 4500.
            ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(10, costShipUnlock[5], () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(costShipUnlock[5]))
                {
                    Singleton<AnalysticManager>.Instance.CustomItem("Spaceship7", string.Empty);
                    Singleton<GoldInapp>.Instance.UpdateGold(-costShipUnlock[5], SpendGold.ItemInGame);
                    SetStartSpaceShip(5);
                }
                else
                {
                    ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                    });

                }
            });
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(10, costShip[5], () =>
        {
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[5]))
            {
                Singleton<AnalysticManager>.Instance.CustomItem("Spaceship7", string.Empty);
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[5], SpendGold.ItemInGame);
                SetStartSpaceShip(5);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Slot 6 (ship 8, startShip 7, key NumSpaceship8), free from VIP 10. UpdateItem shows this
    /// slot, Length-3, as ∞ from that level on. Flag from GetSpaceShipPrefsNew(8), dialog item 11.
    /// </summary>
    void HandlerClickSpaceship8()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (ItemManager.startShip == 7)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship8",0) > 0 || ItemManager.vip >= 10)
        {
            PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) - 1);
            SetStartSpaceShip(6);
        }
        else
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(8), 0) == 1)
        {
            // The analytics name in both callbacks is Spaceship8, following the ship number rather
            // than the slot index 6 used for the prices.
            ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(11, costShipUnlock[6], () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(costShipUnlock[6]))
                {
                    Singleton<AnalysticManager>.Instance.CustomItem("Spaceship8", string.Empty);
                    Singleton<GoldInapp>.Instance.UpdateGold(-costShipUnlock[6], SpendGold.ItemInGame);
                    SetStartSpaceShip(6);
                }
                else
                {
                    ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                    });

                }
            });
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(11, costShip[6], () =>
        {
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[6]))
            {
                Singleton<AnalysticManager>.Instance.CustomItem("Spaceship8", string.Empty);
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[6], SpendGold.ItemInGame);
                SetStartSpaceShip(6);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Slot 7 (ship 9, startShip 8, key NumSpaceship9), free from VIP 11, which matches
    /// UpdateItem's Length-2 override. Flag from GetSpaceShipPrefsNew(9), dialog item 12.
    /// </summary>
    void HandlerClickSpaceship9()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (ItemManager.startShip == 8)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship9", PlayerPrefs.GetInt("NumSpaceship9", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship9",0) > 0 || ItemManager.vip >= 11)
        {
            PlayerPrefs.SetInt("NumSpaceship9", PlayerPrefs.GetInt("NumSpaceship9", 0) - 1);
            SetStartSpaceShip(7);
        }
        else
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(9), 0) == 1)
        {
            // At difficulty 1 this price is 4000 × 1.3 = 5200, floored to 5000.
            ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(12, costShipUnlock[7], () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(costShipUnlock[7]))
                {
                    Singleton<AnalysticManager>.Instance.CustomItem("Spaceship9", string.Empty);
                    Singleton<GoldInapp>.Instance.UpdateGold(-costShipUnlock[7], SpendGold.ItemInGame);
                    SetStartSpaceShip(7);
                }
                else
                {
                    ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                    });

                }
            });
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(12, costShip[7], () =>
        {
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[7]))
            {
                Singleton<AnalysticManager>.Instance.CustomItem("Spaceship9", string.Empty);
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[7], SpendGold.ItemInGame);
                SetStartSpaceShip(7);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Slot 8 (ship 10, startShip 9, key NumSpaceship10), free from VIP 12, which matches
    /// UpdateItem's Length-1 override. Flag from GetSpaceShipPrefsNew(10), dialog item 13. Its base
    /// prices of 5000 and 10000 are the highest in the arrays.
    /// </summary>
    void HandlerClickSpaceship10()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // startShip 9 is the largest value SetStartSpaceShip can store, from slot index 8.
        if (ItemManager.startShip == 9)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship10", PlayerPrefs.GetInt("NumSpaceship10", 0) + 1);
            UpdateItem();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);

            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship10",0) > 0 || ItemManager.vip >= 12)
        {
            PlayerPrefs.SetInt("NumSpaceship10", PlayerPrefs.GetInt("NumSpaceship10", 0) - 1);
            SetStartSpaceShip(8);
        }
        else
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(10), 0) == 1)
        {
            ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(13, costShipUnlock[8], () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(costShipUnlock[8]))
                {
                    Singleton<AnalysticManager>.Instance.CustomItem("Spaceship10", string.Empty);
                    Singleton<GoldInapp>.Instance.UpdateGold(-costShipUnlock[8], SpendGold.ItemInGame);
                    SetStartSpaceShip(8);
                }
                else
                {
                    ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                    });

                }
            });
        }
        else
        ABIPlugins.SingletonPopup<UIDialogBuyItem>.Instance.Show(13, costShip[8], () =>
        {
            if (Singleton<GoldInapp>.Instance.CheckGold(costShip[8]))
            {
                Singleton<AnalysticManager>.Instance.CustomItem("Spaceship10", string.Empty);
                Singleton<GoldInapp>.Instance.UpdateGold(-costShip[8], SpendGold.ItemInGame);
                SetStartSpaceShip(8);
            }
            else
            {
                ShowDialog(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });

            }
        });
    }

    /// <summary>
    /// Closes without buying or spending. It shows image index 0 but leaves startShip and the
    /// stored counts as they are.
    /// </summary>
    void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ABIPlugins.SingletonPopup<UICustomItem>.Instance.ChangeImageSpaceship(0);
        Hide();
    }

    /// <summary>
    /// Thin wrapper over DialogConfirm. NoAction defaults to null, which lets the handlers pass
    /// only a yes action.
    /// </summary>
    public void ShowDialog(string mes, Action YesAction, Action NoAction = null)
    {
        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(mes, YesAction, NoAction);
    }
}
