/*
 * Drives one ship card on the upgrade screen. The card is either an unlock button for a locked
 * ship or a button that raises one of two stored stats, power or limit power. Start loads the
 * unlock flag and both stats from DecodeData, then UpdateTextCoin and UpdateItem set the price
 * text, requirement panels, notice badge and the row of step indicators. ClickUpgrade routes to
 * UnLock or UpgradeWeapon, which check the campaign level against the tables and charge gold,
 * crystal, pieces or a store purchase. They then write the new value back and notify
 * IconPickUpgrade and the analytics, achievement and quest managers. The power and limitPower
 * fields are shared state: the display and upgrade methods use them to index the level tables and
 * coin.
 */
using System;
using System.Collections.Generic;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeWP : MonoBehaviour
{
    /// <summary>
    /// Resting scale of the card. OnMouseExit and ClickUpgrade restore it, which undoes the 1.1
    /// growth that OnMouseEnter applies.
    /// </summary>
    Vector3 saveScale;
    public Image iconCoin;
    public Sprite gold;
    public Sprite crystal;
    /// <summary>
    /// One-based ship id. The tables below hold ten rows, for ships 1 through 10. The id selects a
    /// row in conditionLimit and conditionPower, an entry in unlockLevel (minus 4), and is appended
    /// to this ship's stored keys.
    /// </summary>
    public int typeSpaceship;
    /// <summary>
    /// Price of each step, indexed by the current power or limitPower before it is raised. Whether
    /// the price is paid in gold, crystal or pieces depends on the ship type and the step.
    /// </summary>
    public int[] coin;

    public Text txtPiece;
    public Text txtCoin;
    public Text txtTile;
    /// <summary>
    /// Step indicators: slot i shows sprIndexActive once step i has been bought.
    /// </summary>
    public Image[] listImgIndex;
    public Image[] listImgIndexBase;
    public Sprite sprIndexActive;
    public Sprite sprIndexDeactive;
    public ImageChange spaceship;

    /// <summary>
    /// Campaign level needed for each limit step, four entries per ship, at index (typeSpaceship -
    /// 1) * 4 + limitPower. For ship 3 at limitPower 2 that is index 10, which holds level 15.
    /// </summary>
    int[] conditionLimit = new int[]{1, 6, 16, 36,
                                     2, 7, 14, 28,         
                                     3, 8, 15, 29,
                                     5, 10, 20, 40,
                                     14, 19, 29, 49,
                                     23, 29, 41, 65,
                                     30, 37, 51, 79,
                                     38, 46, 62, 94,
                                     52, 62, 82, 122,
                                     75, 90, 115,160
                                    }; //chỉ số limit bị giới hạn.


    /// <summary>
    /// Campaign level needed for each power step, ten entries per ship, at index (typeSpaceship -
    /// 1) * 10 + power. For ship 2 at power 3 that is index 13, which holds level 10.
    /// </summary>
    int[] conditionPower = new int[]{0, 4, 8, 12, 16, 20, 24, 28, 32, 36,
                                    1, 4, 7, 10, 13, 16, 19, 22, 25, 28,
                                    2, 5, 8, 11, 14, 17, 20, 23, 26, 29,
                                    5, 9, 13, 17, 21, 25, 29, 33, 37, 41,
                                    13, 17, 21, 25, 29, 33, 37, 41, 45, 49,
                                    22, 27, 32, 37, 42, 47, 52, 57, 62, 67,
                                    29, 34, 39, 44, 49, 54, 59, 64, 69, 74,
                                    36, 41, 46, 51, 56, 61, 66, 71, 76, 81,
                                    53, 59, 65, 71, 77, 83, 89, 95, 101,107,
                                    72, 79, 86, 93, 100, 107,114, 121, 128, 135};

    /// <summary>
    /// Power steps bought, clamped to 10 in Start. At 10 the card shows the max state and no table
    /// or coin lookup happens.
    /// </summary>
    private int power;
    /// <summary>
    /// Limit steps bought, clamped to SyncDataUtil.LIMIT_POWER. The step just below that cap is
    /// special: it may need VIP, and ships 1 and 9 pay for it in crystal.
    /// </summary>
    private int limitPower;
    /// <summary>
    /// True while this card is the unlock button for a locked ship. Every unlock path clears it, so
    /// the next click goes to UpgradeWeapon instead.
    /// </summary>
    public bool unlock;
    public int coinUnlock;
    public int cardUnlock;
    public GameObject objUnlock;
    /// <summary>
    /// Selects the track this card drives: limitPower when true, power when false.
    /// </summary>
    public bool isLimit;
    public GameObject uiActive;
    public GameObject uiMaxUpgrade;
    public GameObject requireVip;

    /// <summary>
    /// When set, unlocking is a store purchase of skuInapp rather than a spend of in-game currency.
    /// </summary>
    public bool isInapp;
    public string skuInapp;
    public string priceDefault;
    public string priceSale;
    /// <summary>
    /// Copy of the base sku, taken in Start before a sale suffix is appended.
    /// </summary>
    private string skuSaveSale;
    public GameObject noticeUpgrade;

    public GameObject objSale;
    public Text txtSale;
    private Transform mTransform;

    /// <summary>
    /// Campaign level a ship needs before it can be unlocked, indexed by typeSpaceship - 4. Entry 0
    /// belongs to ship 4 and entry 6 to ship 10.
    /// </summary>
    int[] unlockLevel = new int[]
    {
        5, 13, 21, 29, 37, 53, 71
    };

    private void Awake()
    {
        // Cached in Awake, which runs before Start, because Start reads the scale through it.
        mTransform = transform;
    }

    /// <summary>
    /// Builds the per-ship key name. Ship 9 gets a different prefix, so its key does not follow the
    /// plain pattern.
    /// </summary>
    public static string GetSpaceShipPrefs(int typeSpaceship)
    {
        string key = "SpaceShip" + typeSpaceship;
        if (typeSpaceship == 9) key = "SpaceShipNew" + typeSpaceship;
        return key;
    }

    /// <summary>
    /// Key of the stored unlock flag, where 1 means the ship is owned. Every unlock path in this
    /// class writes 1 under this key.
    /// </summary>
    public static string GetSpaceShipPrefsNew(int typeSpaceship)
    {
        string key = "SpaceShipDC" + typeSpaceship;
        return key;
    }

    // Use this for initialization
    public void Start()
    {
        saveScale = mTransform.localScale;
        if (unlock)
        {
            // A stored flag of 1 means the ship is already owned. The unlock card's parent is
            // hidden and uiActive is shown instead, and the level and sale setup below is skipped.
            if (DecodeData.Get(GetSpaceShipPrefsNew(typeSpaceship), 0) == 1)
            {
                transform.parent.gameObject.SetActive(false);
                uiActive.SetActive(true);
                if (objUnlock != null) objUnlock.SetActive(false);
            }
            else
            {
                if (objUnlock != null)
                {
                    // A ship below its unlock level shows objUnlock with the required level. For
                    // example, ship 6 reads unlockLevel[2], so it stays locked until level 21.
                    if (DecodeData.Get(GAMESTATE.LEVEL, 0) < unlockLevel[typeSpaceship - 4])
                    {
                        objUnlock.SetActive(true);
                        objUnlock.GetComponentInChildren<Text>().text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_require_level, unlockLevel[typeSpaceship - 4]);
                    }
                    else
                    {
                        objUnlock.SetActive(false);
                    }
                }

                // Maps the ship to the pack number that PlayerPrefs "ItemSale" holds: 4 to 5, 5 to
                // 6, 6 to 7, 7 to 8, 8 to 13 and 9 to 16; any other type stays unchanged. Because
                // this is an else-if chain, each type is remapped only once, so 4 becomes 5 and
                // does not go on to 6.
                int indexPackShip = typeSpaceship;
                if (indexPackShip == 7) indexPackShip = 8;
                else if (indexPackShip == 4) indexPackShip = 5;
                else if (indexPackShip == 5) indexPackShip = 6;
                else if (indexPackShip == 6) indexPackShip = 7;
                else if (indexPackShip == 8) indexPackShip = 13;
                else if (indexPackShip == 9) indexPackShip = 16;

                skuSaveSale = skuInapp;
                // A matching ItemSale switches the purchase to the sku plus "sale". Otherwise,
                // packBestSaling equal to 4 switches it to the sku plus "bestsale". The badge
                // shows the store price of the sku as it stood before the suffix, or priceDefault
                // when the store returns none.
                if (isInapp && PlayerPrefs.GetInt("ItemSale") == indexPackShip)
                {
                    objSale.SetActive(true);
                    if (InAppManager.Instance.GetPrice(skuInapp) != null)
                        txtSale.text = InAppManager.Instance.GetPrice(skuInapp);
                    else txtSale.text = priceDefault;
                    skuInapp = skuSaveSale; skuInapp = skuInapp + "sale";
                } else if (isInapp && ItemManager.packBestSaling == 4)
                {
                    objSale.SetActive(true);
                    if (InAppManager.Instance.GetPrice(skuInapp) != null)
                        txtSale.text = InAppManager.Instance.GetPrice(skuInapp);
                    else txtSale.text = priceDefault;
                    skuInapp = skuSaveSale; skuInapp += "bestsale";
                }
            }
        }

        // A ship that was never upgraded reads 0 for both counts. The clamps below keep later
        // table and coin indexing inside the ship's own row.
        power = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + typeSpaceship, 0);
        limitPower = DecodeData.Get(GAMESTATE.LIMIT_POWER + typeSpaceship, 0);
        if (limitPower >= SyncDataUtil.LIMIT_POWER)
        {
            limitPower = SyncDataUtil.LIMIT_POWER;
        }

        if (power >= 10)
        {
            power = 10;
        }

        if (txtTile != null)
        {
            txtTile.text = LocalizationManager.Instance.GetLocalizedValue("title_upgrade");
        }

        // Order matters here. On the limit track UpdateTextCoin may set slot 3 inactive, and
        // UpdateItem afterwards lights it again if limitPower already covers that slot.
        UpdateTextCoin();
        UpdateItem();
        // Captured again once setup ends, so OnMouseExit returns the card to the scale in effect
        // after Start.
        saveScale = mTransform.localScale;
        if (spaceship != null)
        {
            // Lets the preview show this ship's skin.
            spaceship.UpdateSkinSpaceship(typeSpaceship);
        }
    }

    public void UpdateItem()
    {
        // Lights the first power or limitPower slots, capped at listImgIndex.Length. It only ever
        // sets slots active, so slots above the count keep whatever sprite they already had.
        if (!isLimit)
        {
            for (int i = 0; i < power; i++)
            {
                if (i < listImgIndex.Length)
                {
                    listImgIndex[i].sprite = sprIndexActive;
                }
            }
        }
        else
        {
            for (int i = 0; i < limitPower; i++)
            {
                if (i < listImgIndex.Length)
                {
                    listImgIndex[i].sprite = sprIndexActive;
                }
            }
        }
    }

    /// <summary>
    /// Max state: the button stops taking clicks, the VIP, requirement and notice panels hide, the
    /// price text is emptied, and uiMaxUpgrade shows.
    /// </summary>
    private void Full()
    {
        GetComponent<Button>().interactable = false;
        if (requireVip != null) requireVip.SetActive(false);
        uiActive.SetActive(false);
        noticeUpgrade.SetActive(false);
        txtCoin.text = string.Empty;
        uiMaxUpgrade.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the price text and requirement panels from the current values of unlock, power and
    /// limitPower. It has to run after any change to those values for the card to match.
    /// </summary>
    public void UpdateTextCoin()
    {
        if (unlock)
        {
            if (isInapp)
            {
                // Only three remaps happen here: 7 to 8, 8 to 13 and 9 to 16. Ships 4 to 6 compare
                // their own number with ItemSale.
                int indexPackShip = typeSpaceship;
                if (indexPackShip == 7) indexPackShip = 8;
                else if (indexPackShip == 8) indexPackShip = 13;
                else if (indexPackShip == 9) indexPackShip = 16;

                // With a sale active, the store price of skuInapp is shown, falling back to
                // priceSale. Without a sale, the fallback is priceDefault.
                if (PlayerPrefs.GetInt("ItemSale") == indexPackShip)
                {
                    if (InAppManager.Instance.GetPrice(skuInapp) != null)
                        txtCoin.text = InAppManager.Instance.GetPrice(skuInapp);
                    else txtCoin.text = priceSale;
                }
                else
                {
                    if (InAppManager.Instance.GetPrice(skuInapp) != null)
                        txtCoin.text = InAppManager.Instance.GetPrice(skuInapp);
                    else txtCoin.text = priceDefault;
                }

                // Hides the sale badge once the ship is owned.
                if (objSale != null && DecodeData.Get(GetSpaceShipPrefsNew(typeSpaceship), 0) == 1) //da mo khoa
                {
                    objSale.SetActive(false);
                }

                // For ship 9 while packBestSaling is 4, this overrides both cases above: it shows
                // the store price, falling back to a fixed text.
                if (typeSpaceship == 9 && ItemManager.packBestSaling == 4)
                {
                    if (InAppManager.Instance.GetPrice(skuInapp) != null)
                        txtCoin.text = InAppManager.Instance.GetPrice(skuInapp);
                    else txtCoin.text = "29.99$";
                }
            }
            else
            {
                // A currency unlock shows coinUnlock with group separators. For example, 25000
                // shows as 25,000 in a culture that groups with commas.
                txtCoin.text = coinUnlock.ToString("n0");
                if (typeSpaceship == 10)
                {
                    // Ship 10 unlocks with pieces instead. The text becomes owned/needed, and the
                    // button is only clickable once enough pieces are held.
                    txtCoin.text = ItemManager.Instance.GetPiece().ToString() + "/" + SyncDataUtil.PIECE_UNLOCK_GUN10;
                    if (ItemManager.Instance.GetPiece() < SyncDataUtil.PIECE_UNLOCK_GUN10)
                    {
                        txtCoin.color = Color.red;
                        gameObject.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        txtCoin.color = Color.white;
                        gameObject.GetComponent<Button>().interactable = true;
                    }
                }

                if (objSale != null && DecodeData.Get(GetSpaceShipPrefsNew(typeSpaceship), 0) == 1) //da mo khoa
                {
                    objSale.SetActive(false);
                }
            }

            if (txtTile != null)
            {
                txtTile.text = LocalizationManager.Instance.GetLocalizedValue("btn_buy");
            }
        }
        else
        {
            if (typeSpaceship == 10 && txtPiece != null)
            {
                txtPiece.text = ItemManager.Instance.GetPiece().ToString();
            }

            if (isLimit)          // chỉ số có hạn.
            {
                // With the VIP toggle off, slot 3 starts inactive. Reaching the cap turns it back
                // on just below.
                if (ItemManager.on_off_Vip1_LastUpgrade == 0) listImgIndex[3].sprite = sprIndexDeactive;
                if (limitPower == SyncDataUtil.LIMIT_POWER) //Limit == max
                {
                    Full();
                    listImgIndex[3].sprite = sprIndexActive;
                }
                else // có thể limit
                {
                    // While the toggle is on, the last step below the cap needs VIP 1 or more, and
                    // requireVip shows for anyone below that. Its active state is read later in
                    // this method and in UpgradeWeapon to block the notice and the purchase, so it
                    // has to be set first.
                    if ((limitPower == SyncDataUtil.LIMIT_POWER - 1) && ItemManager.on_off_Vip1_LastUpgrade == 1)
                    {
                        if (DecodeData.Get(GAMESTATE.VIP, 0) < 1)
                        {
                            requireVip.SetActive(true);
                        }
                        else
                        {
                            requireVip.SetActive(false);
                        }
                    }

                    // Level gate for the next limit step, using the conditionLimit index. Below
                    // the required level, uiActive shows that level and the notice hides.
                    if (DecodeData.Get(GAMESTATE.LEVEL, 0) < conditionLimit[(typeSpaceship - 1) * 4 + limitPower])
                    {
                        noticeUpgrade.SetActive(false);
                        uiActive.SetActive(true);
                        uiActive.GetComponentInChildren<Text>().text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_require_level, conditionLimit[(typeSpaceship - 1) * 4 + limitPower]);
                    }
                    else
                    {
                        uiActive.SetActive(false);
                        // Ship 10 pays in pieces, and its button is enabled or disabled to match
                        // the piece count.
                        if (typeSpaceship == 10)
                        {
                            if (ItemManager.Instance.GetPiece() >= coin[limitPower])
                            {
                                gameObject.GetComponent<Button>().interactable = true;
                                noticeUpgrade.SetActive(true);
                            }
                            else
                            {
                                gameObject.GetComponent<Button>().interactable = false;
                                noticeUpgrade.SetActive(false);
                            }
                        }
                        else
                        {
                            // Ships 1 and 9 pay their last limit step in crystal and switch the
                            // icon to match; every other ship pays its last step in gold. On the
                            // last step an active requireVip also hides the notice, even when the
                            // price is affordable.
                            if ((typeSpaceship == 1 || typeSpaceship == 9) && limitPower == SyncDataUtil.LIMIT_POWER - 1)
                            {
                                iconCoin.sprite = crystal;
                                if (GoldInapp.Instance.CheckCrystal(coin[limitPower]) && ((requireVip.activeInHierarchy) == false)) noticeUpgrade.SetActive(true);
                                else noticeUpgrade.SetActive(false);
                            }
                            else
                            {
                                if (limitPower == SyncDataUtil.LIMIT_POWER - 1)
                                {
                                    if (GoldInapp.Instance.CheckGold(coin[limitPower]) && ((requireVip.activeInHierarchy) == false)) noticeUpgrade.SetActive(true);
                                    else noticeUpgrade.SetActive(false);
                                }
                                else
                                {
                                    if (GoldInapp.Instance.CheckGold(coin[limitPower])) noticeUpgrade.SetActive(true);
                                    else noticeUpgrade.SetActive(false);
                                }
                            }
                            
                        }
                    }
                    // Price of the next limit step, coin[limitPower]. It is set whether or not the
                    // level gate passed.
                    txtCoin.text = coin[limitPower].ToString("n0");
                }
            }

            else // không chỉ số có hạn
            {
                // The power track is capped at 10 steps.
                if (power == 10)//is MAX
                {
                   Full();
                }
                else//can Upgrade
                {
                    // Level gate for the next power step. For example, ship 2 at power 3 needs
                    // conditionPower[13], which is level 10.
                    if (DecodeData.Get(GAMESTATE.LEVEL, 0) < conditionPower[(typeSpaceship - 1) * 10 + power])
                    {
                        noticeUpgrade.SetActive(false);
                        uiActive.SetActive(true);
                        uiActive.GetComponentInChildren<Text>().text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_require_level, conditionPower[(typeSpaceship - 1) * 10 + power]);
                    }
                    else // đủ điều kiện level
                    {
                        uiActive.SetActive(false);
                        if (typeSpaceship == 10)
                        {
                            if (ItemManager.Instance.GetPiece() >= coin[power])
                            {
                                gameObject.GetComponent<Button>().interactable = true;
                                noticeUpgrade.SetActive(true);
                            }
                            else
                            {
                                gameObject.GetComponent<Button>().interactable = false;
                                noticeUpgrade.SetActive(false);
                            }
                        }
                        else
                        {
                            // Ships 1 and 9 pay power steps 7, 8 and 9 in crystal and the earlier
                            // steps in gold. On this track the icon is set in both cases.
                            if ((typeSpaceship == 1 || typeSpaceship == 9) && power >= 7)
                            {
                                iconCoin.sprite = crystal;
                                if (GoldInapp.Instance.CheckCrystal(coin[power])) noticeUpgrade.SetActive(true);
                                else noticeUpgrade.SetActive(false);
                            }
                            else
                            {
                                iconCoin.sprite = gold;
                                if (GoldInapp.Instance.CheckGold(coin[power])) noticeUpgrade.SetActive(true);
                                else noticeUpgrade.SetActive(false);
                            }
                        }
                    }
                    // Price of the next power step, coin[power]. It is set whether or not the
                    // level gate passed.
                    txtCoin.text = coin[power].ToString("n0");
                }
            }
        }
    }

    public void OnMouseEnter()
    {
        // Grows the card by 10% on each enter. OnMouseExit assigns saveScale rather than dividing,
        // so a single exit undoes any number of enters.
        mTransform.localScale *= 1.1f;
    }

    public void OnMouseExit()
    {
        mTransform.localScale = saveScale;
    }

    public void ClickUpgrade()
    {
        // The click does nothing while IconPickUpgrade reports a skin being shown. Otherwise it
        // plays a sound, resets the hover scale and routes by the unlock flag.
        if (IconPickUpgrade.Instance.CheckSkinShow()) return;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        mTransform.localScale = saveScale;
        if (unlock)
        {
            // A card still flagged unlock whose stored flag is already 1 does not charge again. It
            // shows a confirm dialog, and both of its callbacks turn the card into an upgrade card
            // in the same way.
            if (DecodeData.Get(GetSpaceShipPrefsNew(typeSpaceship), 0) != 1) UnLock(); else
            DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_you_has_unlock_spaceship), () =>
            {
                unlock = false;
                transform.parent.gameObject.SetActive(false);
                uiActive.SetActive(true);
                IconPickUpgrade.Instance.UpdateCP();
            }, () =>
            {
                unlock = false;
                transform.parent.gameObject.SetActive(false);
                uiActive.SetActive(true);
                IconPickUpgrade.Instance.UpdateCP();
            });
        }
        else
        {
            UpgradeWeapon();
        }
    }

    private void UnLock()
    {
        // Charges for and records the ship unlock. Every success path writes 1 under the
        // GetSpaceShipPrefsNew key, clears unlock, hides the card's parent and refreshes
        // IconPickUpgrade.
        if (IconPickUpgrade.Instance.CheckSkinShow()) return;
        ItemManager.Instance.CheckButtonHaveNotice(typeSpaceship);
        if (isInapp)
        {
            // A store purchase needs a connection; without one, only a message is shown.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Error. Check internet connection!");
                DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet));
            }
            else
            {
                // The callback runs when the store answers. Success stores the unlock, a cancel
                // returns quietly, and any other failure shows the payment-fail dialog. skuInapp
                // may carry the sale or bestsale suffix added in Start.
                InAppManager.Instance.PurchaseProduct(skuInapp, typeSpaceship, IapStatus.UnLock, (shop) =>
                {
                    if (shop.success)
                    {
                        DecodeData.Set(GetSpaceShipPrefsNew(typeSpaceship), 1);
                        UIUpgradeShip.instance.ShowMainUnlock(typeSpaceship - 1);
                        IconPickUpgrade.Instance.UpdateCP();
                        unlock = false;
                        transform.parent.gameObject.SetActive(false);
                        UIRewardAll.instance.Vibrate(1);
                        // Any exception in the analytics step is caught. By then the unlock has
                        // already been stored above.
                        try
                        {
                            Dictionary<string, object> evenPra = new Dictionary<string, object>();
                            evenPra["fb_num_items"] = coin;
                            evenPra["fb_content_type"] = skuInapp;
                            AnalysticManager.Instance.ShipBuy((ShipType)typeSpaceship);
                        }
                        catch (Exception e) { }
                    }
                    else
                    {
                        if (shop.cancel)
                        {
                            return;
                        }
                        DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), null, null, string.Empty);
                    }
                }, true);
            }
        }
        else
        {
            // A currency unlock first needs the campaign level from unlockLevel. Below that level,
            // a message names the level required.
            if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= unlockLevel[typeSpaceship - 4])
            {
                // Ships 8 and 9 unlock with crystal, ship 10 with pieces, and the others with
                // gold. In each case the balance is checked now but only spent inside the confirm
                // callback, after the player agrees.
                if (typeSpaceship == 8 || typeSpaceship == 9)
                {
                    if (GoldInapp.Instance.CheckCrystal(coinUnlock))
                    {
                        DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item), () =>
                        {
                            GoldInapp.Instance.UpdateCrystal(-coinUnlock, SpendCrystal.BuyShip);
                            UIUpgradeShip.instance.ShowMainUnlock(typeSpaceship - 1);
                            DecodeData.Set(GetSpaceShipPrefsNew(typeSpaceship), 1);
                            IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
                            IconPickUpgrade.Instance.ShowFxUnlock();
                            IconPickUpgrade.Instance.UpdateCP();
                            unlock = false;
                            transform.parent.gameObject.SetActive(false);
                            UIRewardAll.instance.Vibrate(1);
                            AnalysticManager.Instance.ShipBuyNoCash((ShipType)typeSpaceship);
                        });
                    }
                    else
                    {
                        ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
                        {
                            DialogInapp.Instance.Show(3);
                        });
                    }
                }
                else if (typeSpaceship == 10)
                {
                    // Without enough pieces this branch shows nothing. In that case UpdateTextCoin
                    // has already disabled the button.
                    if (ItemManager.Instance.GetPiece() >= SyncDataUtil.PIECE_UNLOCK_GUN10)
                    {
                        DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item), () =>
                        {
                            ItemManager.Instance.AddPiece(-SyncDataUtil.PIECE_UNLOCK_GUN10);
                            DecodeData.Set(GetSpaceShipPrefsNew(typeSpaceship), 1);
                            UIUpgradeShip.instance.ShowMainUnlock(typeSpaceship - 1);
                            IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
                            IconPickUpgrade.Instance.ShowFxUnlock();
                            IconPickUpgrade.Instance.UpdateCP();
                            UIRewardAll.instance.Vibrate(1);
                            unlock = false;
                            transform.parent.gameObject.SetActive(false);
                            IconPickUpgrade.Instance.uiUpgrade.txtPieceUnlock.text = ItemManager.Instance.GetPiece().ToString();
                            AnalysticManager.Instance.ShipBuyNoCash((ShipType)typeSpaceship);
                        });
                    }
                }
                else
                {
                    if (GoldInapp.Instance.CheckGold(coinUnlock))
                    {
                        DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item), () =>
                        {
                            GoldInapp.Instance.UpdateGold(-coinUnlock, SpendGold.Ship);
                            DecodeData.Set(GetSpaceShipPrefsNew(typeSpaceship), 1);
                            UIUpgradeShip.instance.ShowMainUnlock(typeSpaceship - 1);
                            IconPickUpgrade.Instance.UpdateCP();
                            IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
                            IconPickUpgrade.Instance.ShowFxUnlock();
                            UIRewardAll.instance.Vibrate(1);
                            unlock = false;
                            transform.parent.gameObject.SetActive(false);
                            Dictionary<string, object> evenPra = new Dictionary<string, object>();
                            evenPra["fb_content_id"] = "Unlock" + typeSpaceship;
                            SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", coinUnlock, evenPra);
                            AnalysticManager.Instance.ShipBuyNoCash((ShipType)typeSpaceship);
                        });
                    }
                    else
                    {
                        // A gold shortfall offers the gold store page through InApp.
                        ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                        {
                            InApp();
                        });
                    }
                }
            }
            else
            {
                ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, unlockLevel[typeSpaceship - 4]), null);
            }
        }
    }

    private bool CheckRequireVip()
    {
        // True only for a player with VIP 1 or more whose limitPower sits on the last step below
        // the cap.
        if (DecodeData.Get(GAMESTATE.VIP, 0) >= 1 && limitPower == (SyncDataUtil.LIMIT_POWER - 1))
            return true;
        return false;
    }

    private static Action bms;
    private void UpgradeWeapon()
    {
        // Buys the next step on the track chosen by isLimit, and is skipped while
        // IconPickUpgrade.isUpgrade is set. Each branch checks the level gate, then the balance,
        // and only then spends and records the step.
        if (IconPickUpgrade.Instance.isUpgrade) return;
        ItemManager.Instance.CheckButtonHaveNotice(typeSpaceship);
        if (isLimit)          // chỉ số có hạn.
        {
            // Uses the same conditionLimit index as UpdateTextCoin, so the gate matches the level
            // shown on the card.
            if (DecodeData.Get(GAMESTATE.LEVEL, 1) >= conditionLimit[(typeSpaceship - 1) * 4 + limitPower])
            {
                if ((limitPower == SyncDataUtil.LIMIT_POWER - 1))//up limit
                {
                    // Relies on UpdateTextCoin having shown requireVip for a non-VIP player on
                    // this step. While it is shown, the click does nothing.
                    if (requireVip.activeInHierarchy) return;
                    // Ships 1 and 9 pay the last limit step in crystal, ship 10 pays in pieces,
                    // and the rest pay gold. This matches the icon and notice rules in
                    // UpdateTextCoin.
                    if (typeSpaceship == 1 || typeSpaceship == 9)
                    {
                        if (GoldInapp.Instance.CheckCrystal(coin[limitPower]))
                        {
                            GoldInapp.Instance.UpdateCrystal(-coin[limitPower], SpendCrystal.UpdateSpaceShip);
                            UpgradeLimitSuccess();
                        }
                        else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
                            {
                                InAppCrystasll();
                            }
                        );
                    }
                    else if (typeSpaceship == 10)
                    {
                        // Ship 10 without enough pieces gets no dialog.
                        if (ItemManager.Instance.GetPiece() >= coin[limitPower])
                        {
                            ItemManager.Instance.AddPiece(-coin[limitPower]);
                            UpgradeLimitSuccess();
                        }
                    }
                    else
                    {
                        if (GoldInapp.Instance.CheckGold(coin[limitPower]))
                        {
                            GoldInapp.Instance.UpdateGold(-coin[limitPower], SpendGold.UpgradeSpaceship);
                            UpgradeLimitSuccess();
                        }
                        else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                        {
                            InApp();
                        });
                    }
                    
                }
                else//up normal
                {
                    // Ordinary limit steps cost pieces for ship 10 and gold for every other ship.
                    if (typeSpaceship == 10)
                    {
                        if (ItemManager.Instance.GetPiece() >= coin[limitPower])
                        {
                            ItemManager.Instance.AddPiece(-coin[limitPower]);
                            UpgradeLimitSuccess();
                        }
                    }
                    else
                    {
                        if (GoldInapp.Instance.CheckGold(coin[limitPower]))
                        {
                            GoldInapp.Instance.UpdateGold(-coin[limitPower], SpendGold.UpgradeSpaceship);
                            UpgradeLimitSuccess();
                        }
                        else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                        {
                            InApp();
                        });
                    }
                }
            }
            else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, conditionLimit[(typeSpaceship - 1) * 4 + limitPower]), null);
        }
        else // không chỉ số có hạn
        {
            // Level gate for the next power step, using the same conditionPower index as
            // UpdateTextCoin.
            if (DecodeData.Get(GAMESTATE.LEVEL, 1) >= conditionPower[(typeSpaceship - 1) * 10 + power])
            {
                if (typeSpaceship == 10)
                {
                    if (ItemManager.Instance.GetPiece() >= coin[power])
                    {
                        ItemManager.Instance.AddPiece(-coin[power]);
                        // Slot power is lit before power is raised, so the slot matches the step
                        // just bought. After the increment, coin[power - 1] is the amount that was
                        // spent. For example, at power 3 this spends coin[3], lights slot 3,
                        // stores 4 and reports coin[3].
                        listImgIndex[power].sprite = sprIndexActive;
                        power++;
                        // Storing the new count is what keeps the step across sessions, because
                        // Start reads this key.
                        DecodeData.Set(GAMESTATE.POWER_UP_SHIP + typeSpaceship, power);
                        IconPickUpgrade.Instance.UpdateCP();
                        IconPickUpgrade.Instance.uiUpgrade.txtPieceUnlock.text = ItemManager.Instance.GetPiece().ToString();
                        IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
                        IconPickUpgrade.Instance.ShowFxUpgrade();
                        AchivermentManager.timesUpgradeSpaceship++;
                        AchivermentManager.Instance.UpdateData();
                        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 29);
                        Dictionary<string, object> evenPra = new Dictionary<string, object>();
                        evenPra["fb_content_id"] = "UpgradePower" + typeSpaceship;
                        SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", coin[power - 1], evenPra);
                        AnalysticManager.Instance.UpdateShipPower((ShipType)typeSpaceship, power);
                    }
                }
                else
                {
                    if (typeSpaceship == 9 || typeSpaceship == 1)
                    {
                        // From power 7 on, ships 9 and 1 pay in crystal; below 7 they pay gold.
                        if (power >= 7)
                        {
                            if (GoldInapp.Instance.CheckCrystal(coin[power]))
                            {
                                GoldInapp.Instance.UpdateCrystal(-coin[power], SpendCrystal.UpdateSpaceShip);
                                listImgIndex[power].sprite = sprIndexActive;
                                power++;
                                DecodeData.Set(GAMESTATE.POWER_UP_SHIP + typeSpaceship, power);
                                IconPickUpgrade.Instance.UpdateCP();
                                IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
                                IconPickUpgrade.Instance.ShowFxUpgrade();
                                AchivermentManager.timesUpgradeSpaceship++;
                                AchivermentManager.Instance.UpdateData();
                                DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 29);
                                Dictionary<string, object> evenPra = new Dictionary<string, object>();
                                evenPra["fb_content_id"] = "UpgradePower" + typeSpaceship;
                                SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", coin[power - 1], evenPra);
                                AnalysticManager.Instance.UpdateShipPower((ShipType)typeSpaceship, power);
                            }
                            else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
                            {
                                InAppCrystasll();
                            }
                            );
                        }
                        else 
                        {
                            if (GoldInapp.Instance.CheckGold(coin[power]))
                            {
                                GoldInapp.Instance.UpdateGold(-coin[power], SpendGold.UpgradeSpaceship);
                                listImgIndex[power].sprite = sprIndexActive;
                                power++;
                                DecodeData.Set(GAMESTATE.POWER_UP_SHIP + typeSpaceship, power);
                                IconPickUpgrade.Instance.UpdateCP();
                                IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
                                IconPickUpgrade.Instance.ShowFxUpgrade();
                                AchivermentManager.timesUpgradeSpaceship++;
                                AchivermentManager.Instance.UpdateData();
                                DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 29);
                                Dictionary<string, object> evenPra = new Dictionary<string, object>();
                                evenPra["fb_content_id"] = "UpgradePower" + typeSpaceship;
                                SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", coin[power - 1], evenPra);
                                AnalysticManager.Instance.UpdateShipPower((ShipType)typeSpaceship, power);
                            }
                            else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                            {
                                InApp();
                            });
                        }
                    }
                    else
                    {
                        // Ships other than 1, 9 and 10 always pay power steps in gold.
                        if (GoldInapp.Instance.CheckGold(coin[power]))
                        {
                            GoldInapp.Instance.UpdateGold(-coin[power], SpendGold.UpgradeSpaceship);
                            listImgIndex[power].sprite = sprIndexActive;
                            power++;
                            DecodeData.Set(GAMESTATE.POWER_UP_SHIP + typeSpaceship, power);
                            IconPickUpgrade.Instance.UpdateCP();
                            IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
                            IconPickUpgrade.Instance.ShowFxUpgrade();
                            AchivermentManager.timesUpgradeSpaceship++;
                            AchivermentManager.Instance.UpdateData();
                            DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 29);
                            Dictionary<string, object> evenPra = new Dictionary<string, object>();
                            evenPra["fb_content_id"] = "UpgradePower" + typeSpaceship;
                            SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", coin[power - 1], evenPra);
                            AnalysticManager.Instance.UpdateShipPower((ShipType)typeSpaceship, power); 
                        }
                        else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                        {
                            InApp();
                        });
                    }
                }
            }
            else ShowDialog(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, conditionPower[(typeSpaceship - 1) * 10 + power]), null);
        }
    }

    private void UpgradeLimitSuccess()
    {

        // Shared success path for a limit step once its price is paid. limitPower is raised first,
        // so slot limitPower - 1 and coin[limitPower - 1] both refer to the step just bought. For
        // example, from 1 it becomes 2, lights slot 1, stores 2 and reports coin[1].
        limitPower++;
        listImgIndex[limitPower - 1].sprite = sprIndexActive;
        DecodeData.Set(GAMESTATE.LIMIT_POWER + typeSpaceship, limitPower);
        IconPickUpgrade.Instance.UpdateCP();
        // Refreshes the piece count text on every limit step, including gold and crystal steps.
        IconPickUpgrade.Instance.uiUpgrade.txtPieceUnlock.text = ItemManager.Instance.GetPiece().ToString();
        IconPickUpgrade.Instance.SetLayoutUpgrade(typeSpaceship - 1);
        IconPickUpgrade.Instance.ShowFxUpgrade();
        AchivermentManager.timesUpgradeSpaceship++;
        AchivermentManager.Instance.UpdateData();
        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 29);
        Dictionary<string, object> evenPra = new Dictionary<string, object>();
        evenPra["fb_content_id"] = "UpgradeLimit" + typeSpaceship;
        SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", coin[limitPower - 1], evenPra);
        AnalysticManager.Instance.UpdateShipLimit((ShipType)typeSpaceship, limitPower);
    }

    public void ShowDialog(string mes, Action YesAction)
    {
        // Thin wrapper over DialogConfirm. Callers pass null when the message needs no follow-up
        // action.
        DialogConfirm.Instance.Show(mes, YesAction);
    }

    public void InApp()
    {
        // Opens the store dialog on page 0, the page offered after a gold shortfall.
        DialogInapp.Instance.Show(0);
    }

    public void InAppCrystasll()
    {
        // Opens page 3, the page offered after a crystal shortfall, the same page UnLock's crystal
        // branch opens.
        DialogInapp.Instance.Show(3);
    }
}
