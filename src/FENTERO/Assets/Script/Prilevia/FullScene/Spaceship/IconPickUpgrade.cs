/*
 * Runs the ship upgrade menu: ten ship buttons, next and back arrows, notification badges, skin
 * and wing panels, a rental countdown and a "try now" launch. Start wires the button listeners,
 * builds the list of owned wings, and then picks the first ship to show from static ItemManager
 * fields such as try-now, recommend and sale state. Each ship handler sets the name, stops if a
 * skin panel is open, shows the locked or unlocked view, sets index (which scrolls the menu),
 * highlights one button and group, stores its neighbours as the next and back delegates, and then
 * calls UpdateNextBack. SetNotiSpaceship recomputes badges by comparing saved upgrade levels,
 * player level and currency against the per-ship cost and condition tables, which CheckNotiUpgrade
 * copies into shared fields on each call.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class IconPickUpgrade : Singleton<IconPickUpgrade>
{
    /// <summary>
    /// Unlock level per ship, indexed by ship number minus one. CheckNotiUnlock shows no unlock
    /// badge while the saved level is at or below the entry. For example, ship 4 has entry 4, so a
    /// badge first becomes possible at level 5.
    /// </summary>
    int[] levelUnlock = new int[] { 0, 0, 0, 4, 12, 20, 28, 35, 47, 60 };
    /// <summary>
    /// Power upgrade cost per ship, indexed by that ship's current power level. CheckNotiUpgrade
    /// reads an entry only when power &lt; 7, so each table needs seven entries for indexes 0 to 6.
    /// Ships 1 to 9 compare the cost against gold through GoldInapp.CheckGold.
    /// </summary>
    int[] costPower1 = new int[] { 1000, 2000, 4000, 6000, 8000, 10000, 12000 };
    int[] costPower2 = new int[] { 2000, 3000, 5000, 7000, 9000, 11000, 13000 };
    int[] costPower3 = new int[] { 3000, 4000, 6000, 8000, 10000, 12000, 14000 };

    int[] costPower4 = new int[] { 4000, 6000, 9000, 12000, 15000, 18000, 21000 };
    int[] costPower5 = new int[] { 5000, 8000, 12000, 16000, 20000, 24000, 28000 };
    int[] costPower6 = new int[] { 6000, 10000, 15000, 20000, 25000, 30000, 35000 };

    int[] costPower7 = new int[] { 7000, 12000, 18000, 24000, 30000, 36000, 42000 };
    int[] costPower8 = new int[] { 8000, 14000, 21000, 28000, 35000, 42000, 49000 };
    int[] costPower9 = new int[] { 10000, 20000, 30000, 40000, 60000, 80000, 100000 };
    /// <summary>
    /// Ship 10's power costs are compared against ItemManager.GetPiece() rather than gold.
    /// </summary>
    int[] costPower10 = new int[] { 2, 4, 6, 8, 10, 12, 15 };

    /// <summary>
    /// Level needed for the next power upgrade, indexed by current power level. The saved level
    /// must be strictly greater than the entry. For example, ship 1 at power 2 reads entry 6, so
    /// level 7 or higher passes.
    /// </summary>
    int[] conditionPower1 = new int[] { 0, 3, 6, 9, 12, 15, 18 };
    int[] conditionPower2 = new int[] { 1, 4, 7, 10, 13, 16, 19 };
    int[] conditionPower3 = new int[] { 2, 5, 8, 11, 14, 17, 21 };
    int[] conditionPower4 = new int[] { 5, 9, 13, 17, 21, 25, 29 };
    int[] conditionPower5 = new int[] { 13, 17, 21, 25, 29, 33, 37 };
    int[] conditionPower6 = new int[] { 22, 27, 32, 37, 42, 47, 52 };
    int[] conditionPower7 = new int[] { 29, 34, 39, 44, 49, 54, 59 };
    int[] conditionPower8 = new int[] { 36, 41, 46, 51, 56, 61, 66 };
    int[] conditionPower9 = new int[] { 43, 48, 53, 58, 63, 68, 73 };
    int[] conditionPower10 = new int[] { 53, 58, 63, 68, 73, 78, 83 };

    /// <summary>
    /// Limit upgrade cost per ship, indexed by current limit level. Ships 1 to 9 read it while
    /// limit &lt; SyncDataUtil.LIMIT_POWER. Ship 10 reads it only while limit &lt; 3, so only
    /// indexes 0 to 2 of costLimit10 are used.
    /// </summary>
    int[] costLimit1 = new int[] { 1000, 20000, 50000, 50 };
    int[] costLimit2 = new int[] { 2000, 10000, 30000, 60000 };
    int[] costLimit3 = new int[] { 3000, 15000, 35000, 70000 };
    int[] costLimit4 = new int[] { 4000, 20000, 40000, 80000 };
    int[] costLimit5 = new int[] { 5000, 25000, 50000, 100000 };
    int[] costLimit6 = new int[] { 6000, 30000, 60000, 120000 };
    int[] costLimit7 = new int[] { 7000, 40000, 80000, 160000 };
    int[] costLimit8 = new int[] { 10000, 50000, 100000, 200000 };
    int[] costLimit9 = new int[] { 20000, 60000, 150000, 100 };
    int[] costLimit10 = new int[] { 5, 10, 20, 40 };

    /// <summary>
    /// Level needed for the next limit upgrade. As with the power tables, the saved level must be
    /// strictly greater than the entry at the current limit index.
    /// </summary>
    int[] conditionLimit1 = new int[] { 1, 6, 16, 36 };
    int[] conditionLimit2 = new int[] { 2, 7, 14, 28 };
    int[] conditionLimit3 = new int[] { 3, 8, 15, 29 };
    int[] conditionLimit4 = new int[] { 5, 10, 20, 40 };
    int[] conditionLimit5 = new int[] { 14, 19, 29, 49 };
    int[] conditionLimit6 = new int[] { 23, 29, 41, 65 };
    int[] conditionLimit7 = new int[] { 30, 37, 51, 79 };
    int[] conditionLimit8 = new int[] { 38, 46, 62, 94 };
    int[] conditionLimit9 = new int[] { 48, 58, 78, 118 };
    int[] conditionLimit10 = new int[] { 65, 80, 105, 150 };

    /// <summary>
    /// When false, or when the current ship has no controller in mgShipSkinCtrls, ClickSkin hides
    /// uiUpgrade.groupMain. Otherwise ClickSkin repositions mainSpaceship.
    /// </summary>
    public bool useMGSkinCtrl = true;
    /// <summary>
    /// Indexed by index minus one, so it needs one slot per ship. A null slot is allowed and is
    /// handled in ClickSkin.
    /// </summary>
    public MGShipSkinController[] mgShipSkinCtrls;

    /// <summary>
    /// Assigned in Awake. Because Unity runs every Awake before any Start, other scripts can read
    /// it from their Start.
    /// </summary>
    public static IconPickUpgrade instance;

    public Transform mainSpaceship;
    public Transform miniSpaceship;
    public GameObject fxSkinShip;
    public UIUpgradeShip uiUpgrade;

    /// <summary>
    /// Each button carries an ImageChange component. Handlers call ChangeImageUI(1) on the selected
    /// button, and DeactiveAll calls ChangeImageUI(0) on all ten.
    /// </summary>
    public Button spaceship1;
    public Button spaceship2;
    public Button spaceship3;
    public Button spaceship5;
    public Button spaceship4;
    public Button spaceship6;
    public Button spaceship7;
    public Button spaceship8;
    public Button spaceship9;
    public Button spaceship10;

    /// <summary>
    /// Unlock price per ship, indexed by ship number minus one. Ships 4 to 7 check it against gold
    /// and ships 8 and 9 against crystal. Ship 10 uses SyncDataUtil.PIECE_UNLOCK_GUN10 instead.
    /// </summary>
    [Header("Noti upgrade")]
    public List<int> listCostUnlock;
    /// <summary>
    /// Upgrade badge per ship, indexed by ship number minus one. SetNotiSpaceship writes it for
    /// every ship, and CheckSeenNotiShip clears it.
    /// </summary>
    public List<GameObject> listNotiGun;
    /// <summary>
    /// "New" badge per ship. It is shown only while GetSeenNewShip returns 0, and is cleared by
    /// CheckSeenNotiShip for ships 4 and up.
    /// </summary>
    public List<GameObject> listNotiNewGun;
    public List<GameObject> listNotiUnlock;
    /// <summary>
    /// SetLayoutUpgrade indexes these lists directly with its argument, without adjusting it.
    /// </summary>
    public List<UpgradeWP> upgradeLimit;
    public List<UpgradeWP> upgradePower;
    public GameObject fxUnlock;
    public GameObject fxUpgrade;
    public Text txtNameShip;

    /// <summary>
    /// Per-ship content groups. After a handler runs, only the chosen group is active, and
    /// UpdateNextBack reads groupSpaceship1 and groupSpaceship10 to decide whether to hide back or
    /// next.
    /// </summary>
    [Header("Other")]
    public GameObject groupSpaceship1;
    public GameObject groupSpaceship2;
    public GameObject groupSpaceship3;
    public GameObject groupSpaceship4;
    public GameObject groupSpaceship5;
    public GameObject groupSpaceship6;
    public GameObject groupSpaceship7;
    public GameObject groupSpaceship8;
    public GameObject groupSpaceship9;
    public GameObject groupSpaceship10;
    public Button next;
    public Button back;
    public Text txtCP;
    public Text txtCombatPower;
    public Button tryNow;

    /// <summary>
    /// Skin panels opened by ClickSkin for the current index. CheckSkinShow reads them, and while
    /// one is visible, ship handlers, arrows and TryNow do nothing.
    /// </summary>
    public GameObject skin1;
    public GameObject skin2;
    public GameObject skin3;
    public GameObject skin4;
    public GameObject skin5;
    public GameObject skin6;
    public GameObject skin7;
    public GameObject skin8;
    public GameObject skin9;
    public GameObject skin10;

    public Button btnSkin;
    public Button btnWing;
    /// <summary>
    /// Wing visuals indexed by wing number minus one. ChangeWingSkin hides the first
    /// SyncDataUtil.MAX_WING entries and then shows the chosen one.
    /// </summary>
    public GameObject[] wingSkin;

    [Header("Recommend Gun")]
    Vector2 newPos = Vector2.zero;
    /// <summary>
    /// If this is not assigned in the inspector, Awake looks it up as the ScrollRect above
    /// contentTrans.
    /// </summary>
    public ScrollRect srShipMenu;
    public RectTransform contentTrans;
    public List<RectTransform> listGunTrans;

    [Header("Rent Gun")]
    public GameObject uiRentGun;
    public Text txtTimeRent;
    /// <summary>
    /// Two-digit pieces of the countdown. ShowTimeRentShip rebuilds them each frame while the rent
    /// panel is visible.
    /// </summary>
    private string hour;
    private string min;
    private string sec;

    /// <summary>
    /// Set by each ship handler to its neighbouring handlers and invoked by the arrow buttons. Ship
    /// 1 sets only actionNext and ship 10 sets only actionBack, matching the arrows that
    /// UpdateNextBack hides.
    /// </summary>
    System.Action actionNext;
    System.Action actionBack;
    /// <summary>
    /// Working references to one ship's tables. CheckNotiUpgrade reassigns them for ships 1 to 9
    /// before reading them, so their value carries over only until the next call.
    /// </summary>
    int[] costLimit;
    int[] costPower;
    int[] conditionLimit;
    int[] conditionPower;
    /// <summary>
    /// Localization keys per skin. CheckNameShip indexes them with the matching
    /// ItemManager.indexSkinSpaceshipN, so that index must stay in 0 to 3.
    /// </summary>
    public string[] nameShip1 = new string[] { "txt_ship1_skin0", "txt_ship1_skin1", "txt_ship1_skin2", "txt_ship1_skin3" };
    public string[] nameShip2 = new string[] { "txt_ship2_skin0", "txt_ship2_skin1", "txt_ship2_skin2", "txt_ship2_skin3" };
    public string[] nameShip3 = new string[] { "txt_ship3_skin0", "txt_ship3_skin1", "txt_ship3_skin2", "txt_ship3_skin3" };
    public string[] nameShip4 = new string[] { "txt_ship4_skin0", "txt_ship4_skin1", "txt_ship4_skin2", "txt_ship4_skin3" };
    public string[] nameShip5 = new string[] { "txt_ship5_skin0", "txt_ship5_skin1", "txt_ship5_skin2", "txt_ship5_skin3" };
    public string[] nameShip6 = new string[] { "txt_ship6_skin0", "txt_ship6_skin1", "txt_ship6_skin2", "txt_ship6_skin3" };
    public string[] nameShip7 = new string[] { "txt_ship7_skin0", "txt_ship7_skin1", "txt_ship7_skin2", "txt_ship7_skin3" };
    public string[] nameShip8 = new string[] { "txt_ship8_skin0", "txt_ship8_skin1", "txt_ship8_skin2", "txt_ship8_skin3" };
    public string[] nameShip9 = new string[] { "txt_ship9_skin0", "txt_ship9_skin1", "txt_ship9_skin2", "txt_ship9_skin3" };
    public string[] nameShip10 = new string[] { "txt_ship10_skin0", "txt_ship10_skin1", "txt_ship10_skin2", "txt_ship10_skin3" };
    /// <summary>
    /// Owned wings in ascending order, always starting with wing 1. Start fills it and
    /// ChangeWingSkin cycles through it.
    /// </summary>
    List<int> listWings;

    /// <summary>
    /// One-based number of the selected ship, from 1 to 10.
    /// </summary>
    public int _index = 1;

    /// <summary>
    /// True only during the two seconds that WaitShowFxUpgrade keeps the upgrade effect on.
    /// </summary>
    public bool isUpgrade = false;

    /// <summary>
    /// Setting the value always starts a scroll tween, even when the number is unchanged, because
    /// the setter calls SetShipMenuIndex on every set.
    /// </summary>
    public int index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
            SetShipMenuIndex(_index);
        }
    }

    /// <summary>
    /// Publishes the instance and, if needed, resolves the scroll rect before any Start uses them.
    /// </summary>
    private void Awake()
    {
        instance = this;

        if (srShipMenu == null)
        {
            srShipMenu = contentTrans.GetComponentInParent<ScrollRect>();
        }
    }

    /// <summary>
    /// Wires the listeners, builds the wing list, refreshes combat power and badges, and then
    /// chooses the first ship from static ItemManager state. The try-now branches are checked
    /// first, and only when none applies is a recommended ship used.
    /// </summary>
    private void Start()
    {
        SoundManager.instance.PlayMenuMusicBg();
        // Placeholder title for ship 1 skin 0. The first ship handler overwrites it through
        // CheckNameShip.
        txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip1[0]);

        // These arrays are replaced by table references the first time CheckNotiUpgrade runs for
        // ships 1 to 9.
        costLimit = new int[10];
        costPower = new int[10];
        ItemManager.isInUpgrade = true;
        // Each ship button calls its handler. Buttons 4 and 5 are wired in swapped order, but each
        // still calls the handler with its own number.
        spaceship1.onClick.AddListener(() =>
        {
            HandClickSpaceship1();
        });
        spaceship2.onClick.AddListener(() =>
        {
            HandClickSpaceship2();
        });
        spaceship3.onClick.AddListener(() =>
        {
            HandClickSpaceship3();
        });
        spaceship5.onClick.AddListener(() =>
        {
            HandClickSpaceship5();
        });
        spaceship4.onClick.AddListener(() =>
        {
            HandClickSpaceship4();
        });
        spaceship6.onClick.AddListener(() =>
        {
            HandClickSpaceship6();
        });
        spaceship7.onClick.AddListener(() =>
        {
            HandClickSpaceship7();
        });
        spaceship8.onClick.AddListener(() =>
        {
            HandClickSpaceship8();
        });
        spaceship9.onClick.AddListener(() =>
        {
            HandClickSpaceship9();
        });
        spaceship10.onClick.AddListener(() =>
        {
            HandClickSpaceship10();
        });
        // Adds one listener pair. Calling it again without RemoveEvenNextBack first would attach a
        // second pair, so each arrow click would run twice.
        AddEvenNextBack();
        btnSkin.onClick.AddListener(() =>
        {
            ClickSkin();
        });

        // Wing 1 is always listed. Wings 2 to 5 are added in order only when GetSuperWing returns
        // 1, so the list stays ascending for ChangeWingSkin.
        listWings = new List<int>();
        listWings.Add(1);
        if (Singleton<ItemManager>.Instance.GetSuperWing(2) == 1)
        {
            listWings.Add(2);
        }
        if (Singleton<ItemManager>.Instance.GetSuperWing(3) == 1)
        {
            listWings.Add(3);
        }
        if (Singleton<ItemManager>.Instance.GetSuperWing(4) == 1)
        {
            listWings.Add(4);
        }
        if (Singleton<ItemManager>.Instance.GetSuperWing(5) == 1)
        {
            listWings.Add(5);
        }
        // The wing button is shown only when more than one wing exists. It first displays the wing
        // currently in use, at index wing number minus one.
        if (Singleton<ItemManager>.Instance.GetMaxWing() > 1)
        {
            btnWing.gameObject.SetActive(true);
            wingSkin[Singleton<ItemManager>.Instance.GetSuperWingUsing() - 1].SetActive(true);
             btnWing.onClick.AddListener(() =>
            {
                ClickWing();
            });
        }

        // Lets the next arrow work before any handler has stored a delegate. Back starts hidden
        // because ship 1 is the starting view.
        actionNext = HandClickSpaceship2;
        tryNow.onClick.AddListener(TryNow);
        back.gameObject.SetActive(false);
       
        UpdateCP();
        // Sets the label and then appends the colon.
        txtCombatPower.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_combat_power)+":";
        // Shows ship 1's stars until a handler calls UpdateNextBack with the real index.
        uiUpgrade.UpdateStar(1);
        SetNotiSpaceship();
        UIUpgradeShip.instance.CheckNotiUnlockMini();
        // A plain ship try-now applies only when no skin try-now is pending. A skin try-now falls
        // through to the third branch, which reselects the ship and then opens its skin panel.
        if (ItemManager.shipTryNow != 0 && ItemManager.skinTryNow == 0)
        {
            SetTrynowShip(ItemManager.shipTryNow);
        }
        else if (ItemManager.miniShipTryNow != 0)
        {
            // Switches to the mini tab and selects the zero-based mini slot. The static is then
            // cleared so the next entry does not repeat this.
            uiUpgrade.ClickTabMini();
            uiUpgrade.ClickSelectMini(ItemManager.miniShipTryNow - 1);
            ItemManager.miniShipTryNow = 0;
        }
        else if (ItemManager.skinTryNow != 0)
        {
            // SetTrynowShip runs before ClickSkin because the ship handler returns early once a
            // skin panel is visible.
            index = ItemManager.shipTryNow;
            SetTrynowShip(ItemManager.shipTryNow);
            ClickSkin();
        }
        else
        {
            // A value of 1 means a pending request. The code copies shipNotiRequire into the
            // recommendation and sets 2, so later entries skip this until the value changes again.
            if (ItemManager.clickUpgradeHome == 1)
            {
                ItemManager.shipRecommend = ItemManager.shipNotiRequire;
                ItemManager.clickUpgradeHome = 2;
            }

            if (ItemManager.clickUpgradeGame == 1)
            {
                ItemManager.shipRecommend = ItemManager.shipNotiRequire;
                ItemManager.clickUpgradeGame = 2;
            }

            // With no recommendation, the code falls back to the highest unlocked ship. For
            // example, if ships 1, 2 and 4 have the saved flag 1, maxUnlock ends at 4. If none do,
            // it stays 0 and SetRecommendSpaceship gets -1, which matches no case, so no handler
            // runs.
            if (ItemManager.shipRecommend == 0)
            {
                int maxUnlock = 0;
                for (int i = 1; i <= 10; i++)
                {
                    if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) == 1)
                    {
                        maxUnlock = i;
                    }
                }
                ItemManager.shipRecommend = maxUnlock;
            }

            // Maps stored sale values to a ship to show. Setting isGoShipSale makes later entries
            // skip this block while the flag stays true.
            if (!ItemManager.isGoShipSale)
            {
                if (ItemManager.packBestSaling == 4 || PlayerPrefs.GetInt("ItemSale") == 16)
                {
                    ItemManager.shipRecommend = 9;
                    ItemManager.isGoShipSale = true;
                }
                else if (PlayerPrefs.GetInt("ItemSale") == 5)
                {
                    ItemManager.shipRecommend = 4;
                    ItemManager.isGoShipSale = true;
                }
                else if (PlayerPrefs.GetInt("ItemSale") == 6)
                {
                    ItemManager.shipRecommend = 5;
                    ItemManager.isGoShipSale = true;
                }
                else if (PlayerPrefs.GetInt("ItemSale") == 7)
                {
                    ItemManager.shipRecommend = 6;
                    ItemManager.isGoShipSale = true;
                }
                else if (PlayerPrefs.GetInt("ItemSale") == 8)
                {
                    ItemManager.shipRecommend = 7;
                    ItemManager.isGoShipSale = true;
                }
                else if (PlayerPrefs.GetInt("ItemSale") == 13)
                {
                    ItemManager.shipRecommend = 8;
                    ItemManager.isGoShipSale = true;
                }
            }

            // shipRecommend is one-based and SetRecommendSpaceship takes a zero-based value, so 4
            // selects HandClickSpaceship4 through case 3.
            SetRecommendSpaceship(ItemManager.shipRecommend - 1);

            // Refreshes the skin badge for whichever ship the recommendation selected.
            if (uiUpgrade.CheckNotiUnlockSkin(index))
            {
                uiUpgrade.notiSkin.SetActive(true);
            }
            else
            {
                uiUpgrade.notiSkin.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the title from the ship's currently selected skin. Values outside 1 to 10 leave the
    /// text unchanged.
    /// </summary>
    public void CheckNameShip(int indexShip)
    {
        switch (indexShip)
        {
            case 1:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip1[ItemManager.indexSkinSpaceship1]);
                break;
            case 2:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip2[ItemManager.indexSkinSpaceship2]);
                break;
            case 3:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip3[ItemManager.indexSkinSpaceship3]);
                break;
            case 4:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip4[ItemManager.indexSkinSpaceship4]);
                break;
            case 5:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip5[ItemManager.indexSkinSpaceship5]);
                break;
            case 6:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip6[ItemManager.indexSkinSpaceship6]);
                break;
            case 7:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip7[ItemManager.indexSkinSpaceship7]);
                break;
            case 8:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip8[ItemManager.indexSkinSpaceship8]);
                break;
            case 9:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip9[ItemManager.indexSkinSpaceship9]);
                break;
            case 10:
                txtNameShip.text = LocalizationManager.Instance.GetLocalizedValue(nameShip10[ItemManager.indexSkinSpaceship10]);
                break;
        }
    }

    /// <summary>
    /// Refreshes the two upgrade widgets' coin text and then recomputes every badge, because a
    /// purchase can change which upgrades are affordable.
    /// </summary>
    public void SetLayoutUpgrade(int indexShip)
    {
        upgradeLimit[indexShip].UpdateTextCoin();
        upgradePower[indexShip].UpdateTextCoin();
        SetNotiSpaceship();
    }

    /// <summary>
    /// Goes through ships 1 to 10. Unlocked ships get an upgrade badge check using their saved
    /// limit and power levels, which are read from keys made of a GAMESTATE prefix and the ship
    /// number. Locked ships get an unlock check instead.
    /// </summary>
    public void SetNotiSpaceship()
    {
        int limitPower = 0;
        int power = 0;
        for (int i = 1; i <= 10; i++)
        {
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) == 1)
            {
                limitPower = DecodeData.Get(GAMESTATE.LIMIT_POWER + i.ToString(), 0);
                power = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + i.ToString(), 0);
                CheckNotiUpgrade(i, limitPower, power);
            }
            else
            {
                CheckNotiUnlock(i);
            }
        }
    }

    /// <summary>
    /// The limit upgrade is checked first. If it passes the level and cost checks, the method
    /// returns without checking power, so one affordable upgrade is enough to light the badge.
    /// Otherwise the badge is turned off and the power check may turn it back on. For example, ship
    /// 1 with limit 0 at level 2 with 1000 gold passes, since 2 &gt; 1 and 1000 &gt;= 1000.
    /// </summary>
    void CheckNotiUpgrade(int ship, int limit, int power)
    {
        // Ship 10 has its own tables and pays in pieces from GetPiece rather than gold.
        if (ship == 10)
        {
            if (limit < 3)
            {
                if (DecodeData.Get(GAMESTATE.LEVEL, 1) > conditionLimit10[limit])
                {
                    if (Singleton<ItemManager>.Instance.GetPiece() >= costLimit10[limit])
                    {
                        // The badge turns on only if GetButtonHaveNotice is non-zero. The return
                        // happens either way, so a dismissed badge stays in whatever state it had.
                        if (Singleton<ItemManager>.Instance.GetButtonHaveNotice(ship) != 0)
                            listNotiGun[ship - 1].SetActive(true);
                        return;
                    }
                    else listNotiGun[ship - 1].SetActive(false);
                }
                else listNotiGun[ship - 1].SetActive(false);
            }
            else listNotiGun[ship - 1].SetActive(false);
            if (power < 7)
            {
                if (DecodeData.Get(GAMESTATE.LEVEL, 1) > conditionPower10[power])
                {
                    if (Singleton<ItemManager>.Instance.GetPiece() >= costPower10[power])
                    {
                        if (Singleton<ItemManager>.Instance.GetButtonHaveNotice(ship) != 0)
                            listNotiGun[ship - 1].SetActive(true);
                    }
                    else listNotiGun[ship - 1].SetActive(false);
                }
                else listNotiGun[ship - 1].SetActive(false);
            }
            else listNotiGun[ship - 1].SetActive(false);
        }
        else
        {
            // Loads ship 1 to 9's tables into the shared fields read below.
            switch (ship)
            {
                case 1:
                    costLimit = costLimit1;
                    costPower = costPower1;
                    conditionLimit = conditionLimit1;
                    conditionPower = conditionPower1;
                    break;
                case 2:
                    costLimit = costLimit2;
                    costPower = costPower2;
                    conditionLimit = conditionLimit2;
                    conditionPower = conditionPower2;
                    break;
                case 3:
                    costLimit = costLimit3;
                    costPower = costPower3;
                    conditionLimit = conditionLimit3;
                    conditionPower = conditionPower3;
                    break;
                case 4:
                    costLimit = costLimit4;
                    costPower = costPower4;
                    conditionLimit = conditionLimit4;
                    conditionPower = conditionPower4;
                    break;
                case 5:
                    costLimit = costLimit5;
                    costPower = costPower5;
                    conditionLimit = conditionLimit5;
                    conditionPower = conditionPower5;
                    break;
                case 6:
                    costLimit = costLimit6;
                    costPower = costPower6;
                    conditionLimit = conditionLimit6;
                    conditionPower = conditionPower6;
                    break;
                case 7:
                    costLimit = costLimit7;
                    costPower = costPower7;
                    conditionLimit = conditionLimit7;
                    conditionPower = conditionPower7;
                    break;
                case 8:
                    costLimit = costLimit8;
                    costPower = costPower8;
                    conditionLimit = conditionLimit8;
                    conditionPower = conditionPower8;
                    break;
                case 9:
                    costLimit = costLimit9;
                    costPower = costPower9;
                    conditionLimit = conditionLimit9;
                    conditionPower = conditionPower9;
                    break;
            }

            // Once the limit level reaches SyncDataUtil.LIMIT_POWER, no limit upgrade is left and
            // only power can light the badge.
            if (limit < SyncDataUtil.LIMIT_POWER)
            {
                if (DecodeData.Get(GAMESTATE.LEVEL, 1) > conditionLimit[limit])
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(costLimit[limit]))
                    {
                        if (Singleton<ItemManager>.Instance.GetButtonHaveNotice(ship) != 0)
                            listNotiGun[ship - 1].SetActive(true);
                        return;
                    }
                    else listNotiGun[ship - 1].SetActive(false);
                }
                else listNotiGun[ship - 1].SetActive(false);
            }
            else listNotiGun[ship - 1].SetActive(false);
            // The seven-entry power tables cover levels 0 to 6, and at 7 the power upgrade is
            // complete.
            if (power < 7)
            {
                if (DecodeData.Get(GAMESTATE.LEVEL, 1) > conditionPower[power])
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(costPower[power]))
                    {
                        if (Singleton<ItemManager>.Instance.GetButtonHaveNotice(ship) != 0)
                            listNotiGun[ship - 1].SetActive(true);
                    }
                    else listNotiGun[ship - 1].SetActive(false);
                }
                else listNotiGun[ship - 1].SetActive(false);
            }
            else listNotiGun[ship - 1].SetActive(false);
        }
    }

    /// <summary>
    /// Below or at the unlock level, all three badges are hidden. Above it, the currency depends on
    /// the ship: gold for 4 to 7, crystal for 8 and 9, and pieces for 10. Ships 1 to 3 match none
    /// of the inner branches, so their badges are left unchanged there.
    /// </summary>
    void CheckNotiUnlock(int ship)
    {
        if (DecodeData.Get(GAMESTATE.LEVEL, 1) <= levelUnlock[ship - 1])
        {
            listNotiUnlock[ship - 1].SetActive(false);
            listNotiGun[ship - 1].SetActive(false);
            listNotiNewGun[ship - 1].SetActive(false);
        }
        else
        {
            if (ship >= 4 && ship <= 7)
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(listCostUnlock[ship - 1]))
                {
                    listNotiUnlock[ship - 1].SetActive(true);
                    // The "new" badge appears only until the ship is marked seen. If the ship is
                    // affordable and already seen, that badge is left as it is.
                    if (Singleton<ItemManager>.Instance.GetSeenNewShip(ship) == 0)
                    {
                        listNotiNewGun[ship - 1].SetActive(true);
                    }
                }
                else
                {
                    listNotiUnlock[ship - 1].SetActive(false);
                    listNotiNewGun[ship - 1].SetActive(false);
                }
            }
            else if (ship == 8 || ship == 9)
            {
                if (Singleton<GoldInapp>.Instance.CheckCrystal(listCostUnlock[ship - 1]))
                {
                    listNotiUnlock[ship - 1].SetActive(true);
                    if (Singleton<ItemManager>.Instance.GetSeenNewShip(ship) == 0)
                    {
                        listNotiNewGun[ship - 1].SetActive(true);
                    }
                }
                else
                {
                    listNotiUnlock[ship - 1].SetActive(false);
                    listNotiNewGun[ship - 1].SetActive(false);
                }
            }
            else if (ship == 10)
            {
                if (Singleton<ItemManager>.Instance.GetPiece() >= SyncDataUtil.PIECE_UNLOCK_GUN10)
                {
                    listNotiUnlock[ship - 1].SetActive(true);
                    if (Singleton<ItemManager>.Instance.GetSeenNewShip(ship) == 0)
                    {
                        listNotiNewGun[ship - 1].SetActive(true);
                    }
                }
                else
                {
                    listNotiUnlock[ship - 1].SetActive(false);
                    listNotiNewGun[ship - 1].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Formats the remaining rental time as zero-padded HH:MM:SS. For example, 1 h 5 m 9 s becomes
    /// "01:05:09". TimeSpan.Hours is the 0 to 23 component, so whole days are not shown.
    /// </summary>
    void ShowTimeRentShip()
    {
        if (uiRentGun.activeInHierarchy)
        {
            if (Rentmanager._time_remaing.Hours < 10)
            {
                hour = "0" + Rentmanager._time_remaing.Hours;
            }
            else
            {
                hour = Rentmanager._time_remaing.Hours.ToString();
            }
            if (Rentmanager._time_remaing.Minutes < 10)
            {
                min = "0" + Rentmanager._time_remaing.Minutes;
            }
            else
            {
                min = Rentmanager._time_remaing.Minutes.ToString();
            }
            if (Rentmanager._time_remaing.Seconds < 10)
            {
                sec = "0" + Rentmanager._time_remaing.Seconds;
            }
            else
            {
                sec = Rentmanager._time_remaing.Seconds.ToString();
            }
            txtTimeRent.text = string.Format("{0}:{1}:{2}", hour, min, sec);
        }
    }

    /// <summary>
    /// Shows the rent panel only while the timer counts and shipIndex equals the index of the
    /// current rental.
    /// </summary>
    void CheckRentShip(int shipIndex)
    {
        if (Rentmanager._is_count_time)
        {
            if (shipIndex == Rentmanager.instance._current_minirent.index)
            {
                uiRentGun.SetActive(true);
            }
            else
            {
                uiRentGun.SetActive(false);
            }
        }
        else
        {
            uiRentGun.SetActive(false);
        }
    }

    /// <summary>
    /// RemoveAllListeners clears every listener on both arrows, including any added outside
    /// AddEvenNextBack.
    /// </summary>
    public void RemoveEvenNextBack()
    {
        back.onClick.RemoveAllListeners();
        next.onClick.RemoveAllListeners();
    }

    public void AddEvenNextBack()
    {
        back.onClick.AddListener(() =>
        {
            HandlerClickBack();
        });
        next.onClick.AddListener(() =>
        {
            HandlerClickNext();
        });
    }

    /// <summary>
    /// Opens the skin view for the current ship. It hides all ten main skins, shows the one at
    /// index minus one, records the visit with SetClickSkin and clears the skin badge. Making a
    /// skinN panel active causes CheckSkinShow to return true, which blocks navigation until that
    /// panel is closed.
    /// </summary>
    void ClickSkin()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        uiUpgrade.uiMainSkin.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            uiUpgrade.mainSkin[i].SetActive(false);
        }
        uiUpgrade.mainSkin[index - 1].SetActive(true);
        Singleton<ItemManager>.Instance.SetClickSkin(index, 1);
        uiUpgrade.notiSkin.SetActive(false);

        switch (index)
        {
            case 1:
                skin1.SetActive(true);
                break;
            case 2:
                skin2.SetActive(true);
                break;
            case 3:
                skin3.SetActive(true);
                break;
            case 4:
                skin4.SetActive(true);
                break;
            case 5:
                skin5.SetActive(true);
                break;
            case 6:
                skin6.SetActive(true);
                break;
            case 7:
                skin7.SetActive(true);
                break;
            case 8:
                skin8.SetActive(true);
                break;
            case 9:
                skin9.SetActive(true);
                break;
            case 10:
                skin10.SetActive(true);
                break;
        }
        // Without a skin controller for this ship, the main group is hidden. With one, the ship
        // stays visible and is moved to local position (0, 1).
        if (!useMGSkinCtrl || mgShipSkinCtrls[index - 1] == null)
        {
            uiUpgrade.groupMain.SetActive(false);
        }
        else if (mainSpaceship != null)
        {
            mainSpaceship.localPosition = new Vector3(0f, 1f);
        }
    }


    void ClickWing()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ChangeWingSkin();
    }

    /// <summary>
    /// Moves to the next owned wing in listWings order and wraps to the first. For example, with
    /// listWings [1, 3, 5], using 3 gives 5, and using 5 matches listWings[2], finds Count not
    /// above 3, and gives 1. A value not found in the list also resets to listWings[0].
    /// </summary>
    void ChangeWingSkin()
    {
       // Hides every wing visual so that only the newly chosen one is shown.
       for (int i = 0; i < SyncDataUtil.MAX_WING; i++)
        {
            wingSkin[i].SetActive(false);
        }
       int wingUsing = Singleton<ItemManager>.Instance.GetSuperWingUsing();
       Debug.Log("Using:"+ wingUsing);
       if (wingUsing == listWings[0])
       {
           wingUsing = listWings[1];
       }
       else if (wingUsing == listWings[1])
       {
           if (listWings.Count > 2)
           {
               wingUsing = listWings[2];
           }
           else
           {
               wingUsing = listWings[0];
           }
       }
       else if (wingUsing == listWings[2])
       {
           if (listWings.Count > 3)
           {
               wingUsing = listWings[3];
           }
           else
           {
               wingUsing = listWings[0];
           }
       }
       else if (wingUsing == listWings[3])
       {
           if (listWings.Count > 4)
           {
               wingUsing = listWings[4];
           }
           else
           {
               wingUsing = listWings[0];
           }
       }
       else
       {
           wingUsing = listWings[0];
       }
       
       wingSkin[wingUsing - 1].SetActive(true);
       // Saves the choice so Start shows the same wing on the next entry.
       Singleton<ItemManager>.Instance.SetSuperWingUsing(wingUsing);
    }

    /// <summary>
    /// Called when a ship is viewed. It clears the upgrade badge and records the dismissal through
    /// ItemManager. For ships 4 and up, it also marks the ship as seen so the "new" badge stays
    /// off.
    /// </summary>
    void CheckSeenNotiShip(int typeShip)
    {
        if (listNotiGun[typeShip - 1].activeInHierarchy)
        {
            Singleton<ItemManager>.Instance.CheckButtonHaveNotice(typeShip, false);
            listNotiGun[typeShip - 1].SetActive(false);
        }
        if (typeShip >= 4 && listNotiNewGun[typeShip - 1].activeInHierarchy)
        {
            Singleton<ItemManager>.Instance.SetSeenNewShip(typeShip);
            listNotiNewGun[typeShip - 1].SetActive(false);
        }
    }

    /// <summary>
    /// CheckNameShip runs before the skin-panel check, so the title can change even when the rest
    /// of the selection is blocked.
    /// </summary>
    void HandClickSpaceship1()
    {
        CheckNameShip(1);

        if (CheckSkinShow()) return;
        // Ships 1 to 3 always use the unlocked view, and ShowMainUnlock takes the zero-based ship
        // number.
        uiUpgrade.ShowMainUnlock(0);
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DeactiveAll();
        index = 1;
        CheckRentShip(index);
        spaceship1.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship1.SetActive(true);

        // Ship 1 has no previous ship, and UpdateNextBack hides back because groupSpaceship1 is
        // now active.
        actionNext = HandClickSpaceship2;
        // This must run after the group is activated, because UpdateNextBack reads groupSpaceship1
        // and groupSpaceship10 to decide which arrows to show.
        UpdateNextBack();
        CheckSeenNotiShip(1);
    }

    /// <summary>
    /// Same flow as ship 1, with ship 1 and ship 3 as the back and next targets.
    /// </summary>
    void HandClickSpaceship2()
    {
        CheckNameShip(2);
        
        if (CheckSkinShow()) return;

        uiUpgrade.ShowMainUnlock(1);
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 2;
        CheckRentShip(index);
        DeactiveAll();
        spaceship2.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship2.SetActive(true);   

        actionNext = HandClickSpaceship3;
        actionBack = HandClickSpaceship1;
        UpdateNextBack();
        CheckSeenNotiShip(2);
    }

    /// <summary>
    /// Same flow, with next set to ship 4.
    /// </summary>
    void HandClickSpaceship3()
    {
        CheckNameShip(3);
        if (CheckSkinShow()) return;

        uiUpgrade.ShowMainUnlock(2);
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 3;
        CheckRentShip(index);
        DeactiveAll();
        spaceship3.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship3.SetActive(true); 

        actionNext = HandClickSpaceship4;
        actionBack = HandClickSpaceship2;
        UpdateNextBack();
        CheckSeenNotiShip(3);
    }

    /// <summary>
    /// From ship 4 onward, the saved unlock flag selects the locked or unlocked view. The view
    /// method receives 4 because it counts from zero.
    /// </summary>
    void HandClickSpaceship5()
    {
        CheckNameShip(5);
        if (CheckSkinShow()) return;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(5), 0) == 1)
        {
            uiUpgrade.ShowMainUnlock(4);
        }
        else
        {
            uiUpgrade.ShowMainLock(4);
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 5;
        CheckRentShip(index);
        DeactiveAll();
        spaceship5.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship5.SetActive(true); 

        actionNext = HandClickSpaceship6;
        actionBack = HandClickSpaceship4;
        UpdateNextBack();
        CheckSeenNotiShip(5);
    }

    /// <summary>
    /// Ship 4's handler, linking back to ship 3 and next to ship 5.
    /// </summary>
    void HandClickSpaceship4()
    {
        CheckNameShip(4);
        if (CheckSkinShow()) return;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(4), 0) == 1)
        {
            uiUpgrade.ShowMainUnlock(3);
        }
        else
        {
            uiUpgrade.ShowMainLock(3);
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 4;
        CheckRentShip(index);
        DeactiveAll();
        spaceship4.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship4.SetActive(true); 

        actionNext = HandClickSpaceship5;
        actionBack = HandClickSpaceship3;
        UpdateNextBack();
        CheckSeenNotiShip(4);
    }

    /// <summary>
    /// Same flow as ship 5, with neighbours 5 and 7.
    /// </summary>
    void HandClickSpaceship6()
    {
        CheckNameShip(6);
        if (CheckSkinShow()) return;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(6), 0) == 1)
        {
            uiUpgrade.ShowMainUnlock(5);
        }
        else
        {
            uiUpgrade.ShowMainLock(5);
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 6;
        CheckRentShip(index);
        DeactiveAll();
        spaceship6.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship6.SetActive(true); 

        actionNext = HandClickSpaceship7;
        actionBack = HandClickSpaceship5;
        UpdateNextBack();
        CheckSeenNotiShip(6);
    }

    /// <summary>
    /// Same flow, with neighbours 6 and 8.
    /// </summary>
    void HandClickSpaceship7()
    {
        CheckNameShip(7);
        if (CheckSkinShow()) return;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(7), 0) == 1)
        {
            uiUpgrade.ShowMainUnlock(6);
        }
        else
        {
            uiUpgrade.ShowMainLock(6);
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 7;
        CheckRentShip(index);
        DeactiveAll();
        spaceship7.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship7.SetActive(true); 

        actionNext = HandClickSpaceship8;
        actionBack = HandClickSpaceship6;
        UpdateNextBack();
        CheckSeenNotiShip(7);
    }

    /// <summary>
    /// Same flow, with neighbours 7 and 9.
    /// </summary>
    void HandClickSpaceship8()
    {
        CheckNameShip(8);
        if (CheckSkinShow()) return;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(8), 0) == 1)
        {
            uiUpgrade.ShowMainUnlock(7);
        }
        else
        {
            uiUpgrade.ShowMainLock(7);
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 8;
        CheckRentShip(index);
        DeactiveAll();
        spaceship8.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship8.SetActive(true);  

        actionNext = HandClickSpaceship9;
        actionBack = HandClickSpaceship7;
        UpdateNextBack();
        CheckSeenNotiShip(8);
    }

    /// <summary>
    /// Same flow, with neighbours 8 and 10.
    /// </summary>
    void HandClickSpaceship9()
    {
        CheckNameShip(9);
        if (CheckSkinShow()) return;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(9), 0) == 1)
        {
            uiUpgrade.ShowMainUnlock(8);
        }
        else
        {
            uiUpgrade.ShowMainLock(8);
        }

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 9;
        CheckRentShip(index);
        DeactiveAll();
        spaceship9.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship9.SetActive(true);  

        actionBack = HandClickSpaceship8;
        actionNext = HandClickSpaceship10;
        UpdateNextBack();
        CheckSeenNotiShip(9);
    }

    /// <summary>
    /// Last ship. actionNext keeps its old value, but UpdateNextBack hides next because
    /// groupSpaceship10 is active.
    /// </summary>
    void HandClickSpaceship10()
    {
        CheckNameShip(10);
        if (CheckSkinShow()) return;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(10), 0) == 1)
        {
            uiUpgrade.ShowMainUnlock(9);
        }
        else
        {
            uiUpgrade.ShowMainLock(9);
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 10;
        CheckRentShip(index);
        DeactiveAll();
        spaceship10.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship10.SetActive(true);  

        actionBack = HandClickSpaceship9;
        UpdateNextBack();
        CheckSeenNotiShip(10);
    }

    /// <summary>
    /// Shows the unlocked panel when the ship's saved flag is 1 and hides it otherwise. The piece
    /// panel is shown only for ship 10, whose upgrades are paid in pieces.
    /// </summary>
    void CheckUIMain(int idShip)
    {
        if (idShip==9)
        {
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(idShip), 0) == 1)
            {
                uiUpgrade.uiMainUnlocked.SetActive(true);
            }
            else
            {
                uiUpgrade.uiMainUnlocked.SetActive(false);
            }
        }
        else 
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(idShip), 0) == 1)
        {
            uiUpgrade.uiMainUnlocked.SetActive(true);
        }
        else
        {
            uiUpgrade.uiMainUnlocked.SetActive(false);
        }

        if (idShip == 10)
        {
            uiUpgrade.uiPiece.SetActive(true);
        }
        else
        {
            uiUpgrade.uiPiece.SetActive(false);
        }
    }

    /// <summary>
    /// Resets all ten buttons to image state 0 and hides every group, so the caller can highlight
    /// exactly one.
    /// </summary>
    void DeactiveAll()
    {
        spaceship1.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship2.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship3.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship5.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship4.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship6.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship7.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship8.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship9.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship10.GetComponent<ImageChange>().ChangeImageUI(0);

        groupSpaceship4.SetActive(false);
        groupSpaceship5.SetActive(false);
        groupSpaceship3.SetActive(false);
        groupSpaceship2.SetActive(false);
        groupSpaceship1.SetActive(false);
        groupSpaceship6.SetActive(false);
        groupSpaceship7.SetActive(false);
        groupSpaceship8.SetActive(false);
        groupSpaceship9.SetActive(false);
        groupSpaceship10.SetActive(false);
    }

    /// <summary>
    /// Recomputes combat power and shows it with "n0" formatting, which uses the current culture's
    /// group separator and no decimals, for example 12,345.
    /// </summary>
    public void UpdateCP()
    {
        Singleton<ItemManager>.Instance.UpdateCP();
        txtCP.text = ItemManager.combatPower.ToString("n0");
       
    }

    /// <summary>
    /// Shows both arrows and then hides back on ship 1 and next on ship 10. It then syncs the
    /// unlocked and piece panels, the skin badge and the stars to the current index.
    /// </summary>
    public void UpdateNextBack()
    {
        back.gameObject.SetActive(true);
        next.gameObject.SetActive(true);
        if (groupSpaceship1.activeSelf)
        {
            back.gameObject.SetActive(false);
        }
        if (groupSpaceship10.activeSelf)
        {
            next.gameObject.SetActive(false);
        }
        CheckUIMain(index);
        if (uiUpgrade.CheckNotiUnlockSkin(index))
        {
            uiUpgrade.notiSkin.SetActive(true);
        }
        else
        {
            uiUpgrade.notiSkin.SetActive(false);
        }
        uiUpgrade.UpdateStar(index);
    }

    /// <summary>
    /// Does nothing while a skin panel is visible. Otherwise it runs the back delegate stored by
    /// the last ship handler and refreshes the arrows.
    /// </summary>
    void HandlerClickBack()
    {
        if (CheckSkinShow()) return;

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        actionBack();
        UpdateNextBack();
    }

    /// <summary>
    /// Same as HandlerClickBack, but it runs the next delegate.
    /// </summary>
    void HandlerClickNext()
    {
        if (CheckSkinShow()) return;

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        actionNext();
        UpdateNextBack();
    }

    /// <summary>
    /// Stores the ship as startShip (zero-based) and shipTryNow (one-based), then loads the Loading
    /// scene. When this menu's Start runs again, it reads shipTryNow to reselect that ship.
    /// </summary>
    void TryNow()
    {
        if (CheckSkinShow()) return;

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GameManager.levelScene = 0;
        ItemManager.startShip = index - 1;
        ItemManager.shipTryNow = index;
        DialogItemManager.check = true;
        Singleton<WaitScene>.Instance.LoadScene("Loading");
    }

    /// <summary>
    /// activeInHierarchy counts a panel only when it and all its parents are active. A true result
    /// makes the navigation and try-now methods return early.
    /// </summary>
    public bool CheckSkinShow()
    {
        if (skin1.activeInHierarchy) return true;
        if (skin2.activeInHierarchy) return true;
        if (skin3.activeInHierarchy) return true;
        if (skin5.activeInHierarchy) return true;
        if (skin4.activeInHierarchy) return true;
        if (skin7.activeInHierarchy) return true;
        if (skin8.activeInHierarchy) return true;
        if (skin9.activeInHierarchy) return true;
        return false;
    }

    /// <summary>
    /// Holds the current scroll tween. A tween that is still running is killed before a new one
    /// starts, so two tweens never drive the scroll position at once.
    /// </summary>
    Tween twnShipMenu = null;
    public void SetShipMenuIndex(int index)
    {
        if (twnShipMenu != null && twnShipMenu.IsActive())
        {
            twnShipMenu.Kill();
        }

        // Tweens the horizontal scroll position over 0.3 s to (index - 1) * 0.111. For example,
        // index 4 targets 0.333 and index 10 targets 0.999, close to the right end.
        twnShipMenu = DOTween.To(() => srShipMenu.horizontalNormalizedPosition, x => srShipMenu.horizontalNormalizedPosition = x, (index - 1) * 0.111f, 0.3f);
    }

    /// <summary>
    /// Takes a zero-based ship number. It resets shipRecommend to 0 afterwards, so the next entry
    /// recomputes the recommendation instead of reusing this one.
    /// </summary>
    void SetRecommendSpaceship(int index)
    {
        SetShipMenuIndex(index);
        switch (index)
        {
            case 0:
                HandClickSpaceship1();
                break;
            case 1:
                HandClickSpaceship2();
                break;
            case 2:
                HandClickSpaceship3();
                break;
            case 3:
                HandClickSpaceship4();
                break;
            case 4:
                HandClickSpaceship5();
                break;
            case 5:
                HandClickSpaceship6();
                break;
            case 6:
                HandClickSpaceship7();
                break;
            case 7:
                HandClickSpaceship8();
                break;
            case 8:
                HandClickSpaceship9();
                break;
            case 9:
                HandClickSpaceship10();
                break;
        }
        ItemManager.shipRecommend = 0;
    }

    /// <summary>
    /// Takes a one-based ship number and clears shipTryNow afterwards, so returning to the menu
    /// later does not repeat the try-now selection.
    /// </summary>
    void SetTrynowShip(int index)
    {
        SetShipMenuIndex(index);
        switch (index)
        {
            case 1:
                HandClickSpaceship1();
                break;
            case 2:
                HandClickSpaceship2();
                break;
            case 3:
                HandClickSpaceship3();
                break;
            case 4:
                HandClickSpaceship4();
                break;
            case 5:
                HandClickSpaceship5();
                break;
            case 6:
                HandClickSpaceship6();
                break;
            case 7:
                HandClickSpaceship7();
                break;
            case 8:
                HandClickSpaceship8();
                break;
            case 9:
                HandClickSpaceship9();
                break;
            case 10:
                HandClickSpaceship10();
                break;
        }
        ItemManager.shipTryNow = 0;
    }

    /// <summary>
    /// Maps a zero-based value to a ship handler and clears shipTryNow, like SetTrynowShip.
    /// </summary>
    void SetTrynowShinShip(int skin)
    {
        switch (skin)
        {
            case 0:
                HandClickSpaceship1();
                break;
            case 1:
                HandClickSpaceship2();
                break;
            case 2:
                HandClickSpaceship3();
                break;
            case 3:
                HandClickSpaceship4();
                break;
            case 4:
                HandClickSpaceship5();
                break;
            case 5:
                HandClickSpaceship6();
                break;
            case 6:
                HandClickSpaceship7();
                break;
            case 7:
                HandClickSpaceship8();
                break;
            case 8:
                HandClickSpaceship9();
                break;
            case 9:
                HandClickSpaceship10();
                break;
        }
        ItemManager.shipTryNow = 0;
    }

    /// <summary>
    /// Refreshes the countdown text every frame while a rental timer runs. ShowTimeRentShip itself
    /// skips the update when the rent panel is hidden.
    /// </summary>
    void Update()
    {
        if (Rentmanager._is_count_time)
        {
            ShowTimeRentShip();
        }
    }

    /// <summary>
    /// Shows the unlock effect for one second. The coroutine belongs to this component, so
    /// deactivating its GameObject stops it before the effect is hidden.
    /// </summary>
    public void ShowFxUnlock()
    {
        StartCoroutine(WaitShowFxUnlock());
    }

    IEnumerator WaitShowFxUnlock()
    {
        fxUnlock.SetActive(true);
        yield return new WaitForSeconds(1);
        fxUnlock.SetActive(false);
    }

    public void ShowFxUpgrade()
    {
        StartCoroutine(WaitShowFxUpgrade());
    }

    /// <summary>
    /// If calls overlap, the first coroutine turns the effect off and resets isUpgrade while the
    /// second is still waiting. For example, calls at 0 s and 1 s turn the effect off at 2 s, and
    /// the second coroutine then sets the same values again at 3 s.
    /// </summary>
    IEnumerator WaitShowFxUpgrade()
    {
        fxUpgrade.SetActive(true);
        isUpgrade = true;
        yield return new WaitForSeconds(2);
        fxUpgrade.SetActive(false);
        isUpgrade = false;
    }

}
