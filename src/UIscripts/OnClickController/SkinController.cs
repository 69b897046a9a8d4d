/*
 * Drives a skin panel for one ship type, set by typeSpaceship. OnEnable chooses the first skin to
 * preview: the skin handed over through ItemManager's try-now statics if it belongs to this ship,
 * otherwise the saved "SkinActive" pref. Next and Back cycle the previewed index and call
 * ShowSkin. ShowSkin refreshes the name, model and price, gates the buy button and sets typeClick.
 * typeClick then decides what Feature does: buy with crystals (1), buy with pieces (3), equip (2)
 * or nothing (0). TryNow hands the previewed skin to ItemManager statics and loads the Loading
 * scene, which a later OnEnable reads back.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Localization;

public class SkinController : MonoBehaviour
{
    /// <summary>
    /// When assigned, the model is switched through this controller and its skins array bounds
    /// cycling; when null, objects in the local skins array are toggled instead.
    /// </summary>
    public MGShipSkinController mgSkinCtrl;
    public Button next;
    public Button back;
    public Button btnBuy;
    public Text txtBuy;
    public GameObject[] skins;
    public Text txtNameSkin;
    public string[] listNameSkin;
    /// <summary>
    /// Indexed directly by skin index in ShowSkin, so it needs an entry for every skin reachable by
    /// Next and Back.
    /// </summary>
    public GameObject[] dmgSkin;
    public GameObject getInClan;
    /// <summary>
    /// indexShow is the skin being previewed; inActive is the equipped skin.
    /// </summary>
    private int indexShow;
    private int inActive;
    /// <summary>
    /// A skin index offered for crystals; the value 3 instead makes every unowned skin other than
    /// index 0 buyable with pieces at priceSale.
    /// </summary>
    public int sale;
    public int priceSale;
    /// <summary>
    /// Set by ShowSkin and read by Feature: 0 equipped, 1 crystal purchase, 2 equip, 3 piece
    /// purchase.
    /// </summary>
    private int typeClick;
    public GameObject price;
    public Text txtPrice;
    public Image imgPrice;
    public Sprite sprCrystal;
    public Sprite sprPiece;
    public ImageChange currentSpaceship;
    public int typeSpaceship;
    public Button tryNow;
    public Text txtStarRequire;
    public Text txtRequireVip;
    public GameObject unlockRequire;
    /// <summary>
    /// Star thresholds for the gated skin at index 1 of ship types 9 and 10.
    /// </summary>
    private int starRequireSkin91 = 200;
    private int starRequireSkin101 = 300;

    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable()
    {
        next.onClick.AddListener(Next);
        back.onClick.AddListener(Back);

        // A skinTryNow of 0 means no pending trial. The value is reset after use, so only the
        // first enable after a trial opens on that skin; the pref is not changed.
        if (ItemManager.skinTryNow != 0 && ItemManager.shipTryNow == typeSpaceship)
        {
            indexShow = inActive = ItemManager.skinTryNow;
            
            ItemManager.skinTryNow = 0;
        }
        else
        {
            inActive = PlayerPrefs.GetInt("SkinActive" + typeSpaceship, 0);
            indexShow = inActive;

        }



        // Clearing before adding keeps repeated enables from stacking extra Feature and TryNow
        // handlers, while next and back are cleared in OnDisable instead.
        btnBuy.onClick.RemoveAllListeners();
        tryNow.onClick.RemoveAllListeners();

        btnBuy.onClick.AddListener(Feature);
        tryNow.onClick.AddListener(TryNow);
        // Hidden until ShowSkin decides whether the current skin offers an action.
        btnBuy.gameObject.SetActive(false);

        Debug.Log("inActive:" + inActive);
        ShowSkin(inActive);
    }

    void OnDisable()
    {
        next.onClick.RemoveAllListeners();
        back.onClick.RemoveAllListeners();
    }

    void Next()
    {
        indexShow++;
        // Wraps past the end; for example, with 4 skins an index of 3 becomes 4 and then resets to
        // 0.
        if ((mgSkinCtrl != null && indexShow >= mgSkinCtrl.skins.Length)  || (mgSkinCtrl == null && indexShow >= skins.Length))
        {
            indexShow = 0;
        }

        ShowSkin(indexShow);
        Debug.Log(indexShow);
    }

    void Back()
    {
        indexShow--;
        if (indexShow < 0)
        {
            // Wraps below zero to the last skin of whichever list is in use.
            indexShow = mgSkinCtrl != null ? mgSkinCtrl.skins.Length - 1 : skins.Length - 1;
        }

        ShowSkin(indexShow);
        Debug.Log(indexShow);
    }

    void Feature()
    {
        if (IsEmptySkin(indexShow)) return;

        switch (typeClick)
        {
            case 1:
                // The balance is checked before the confirm dialog, but crystals are deducted only
                // inside its confirm callback.
                if (Singleton<GoldInapp>.Instance.CheckCrystal(priceSale))
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item),
                            delegate()
                            {
                                Singleton<GoldInapp>.Instance.UpdateCrystal(-priceSale, SpendCrystal.SpaceSkin);
                                // Records ownership under the same key expression that ShowSkin
                                // reads to decide between buy and equip.
                                DecodeData.Set(GAMESTATE.SKIN + typeSpaceship + indexShow, 1);
                                AchivermentManager.ownSkinSpaceship ++;
                                Singleton<AchivermentManager>.Instance.UpdateData();
                                Singleton<ItemManager>.Instance.UpdateCP();
                                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_congratulation), null, null, string.Empty);
                                txtBuy.text = LocalizationManager.Instance.GetLocalizedValue("title_equip");
                                // Setting typeClick to 2 and then calling Feature again makes a
                                // purchase fall straight through to the equip case.
                                typeClick = 2;
                                price.SetActive(false);
                                Singleton<AnalysticManager>.Instance.BuySkin((ShipType)typeSpaceship, indexShow);
                                Feature();
                            }, null, string.Empty);
                }
                else
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), delegate()
                    {
                        SingletonPopup<DialogInapp>.Instance.Show(3, true);
                    }, 
                    null, string.Empty);
                }
                break;
            case 2:
                // Saves the choice, reads it back and copies it into the matching per-ship
                // ItemManager static; ship types outside 1..10 update only the pref.
                PlayerPrefs.SetInt("SkinActive" + typeSpaceship, indexShow);
                inActive = PlayerPrefs.GetInt("SkinActive" + typeSpaceship, 0);
                if (typeSpaceship == 1)
                {
                    ItemManager.indexSkinSpaceship1 = inActive;
                } else if (typeSpaceship == 2)
                {
                    ItemManager.indexSkinSpaceship2 = inActive;
                }
                else if (typeSpaceship == 3)
                {
                    ItemManager.indexSkinSpaceship3 = inActive;
                }
                else if (typeSpaceship == 4)
                {
                    ItemManager.indexSkinSpaceship4 = inActive;
                }
                else if (typeSpaceship == 5)
                {
                    ItemManager.indexSkinSpaceship5 = inActive;
                }
                else if (typeSpaceship == 6)
                {
                    ItemManager.indexSkinSpaceship6 = inActive;
                }
                else if (typeSpaceship == 7)
                {
                    ItemManager.indexSkinSpaceship7 = inActive;
                }
                else if (typeSpaceship == 8)
                {
                    ItemManager.indexSkinSpaceship8 = inActive;
                }
                else if (typeSpaceship == 9)
                {
                    ItemManager.indexSkinSpaceship9 = inActive;
                }
                else if (typeSpaceship == 10)
                {
                    ItemManager.indexSkinSpaceship10 = inActive;
                }
                Debug.Log("type======" + typeSpaceship);
                
                // Returns to the in-use state, so a further click does nothing until another skin
                // is shown.
                txtBuy.text = LocalizationManager.Instance.GetLocalizedValue("title_inuse");
                typeClick = 0;
                if (currentSpaceship != null)
                {
                    currentSpaceship.UpdateSkinSpaceship(typeSpaceship);
                }

                break;
			case 3:
				// This branch has no else, so clicking without enough pieces opens no dialog.
				if (Singleton<ItemManager>.Instance.GetPiece() >=  priceSale)
				{
					SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item),
		            	delegate()
		            {
						Singleton<ItemManager>.Instance.AddPiece(-priceSale);
								DecodeData.Set(GAMESTATE.SKIN + typeSpaceship + indexShow, 1);
								// Keeps the upgrade screen's piece counters in step with the
								// reduced balance.
								UIUpgradeShip.instance.txtPieceLock.text = Singleton<ItemManager>.Instance.GetPiece().ToString() + "/" + SyncDataUtil.PIECE_UNLOCK_GUN10;
								UIUpgradeShip.instance.txtPieceUnlock.text = Singleton<ItemManager>.Instance.GetPiece().ToString();
							AchivermentManager.ownSkinSpaceship ++;
						    Singleton<AchivermentManager>.Instance.UpdateData();
		                    Singleton<ItemManager>.Instance.UpdateCP();
		                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_congratulation), null, null, string.Empty);
		                    txtBuy.text = LocalizationManager.Instance.GetLocalizedValue("title_equip");
						typeClick = 2;
						price.SetActive(false);
						Singleton<AnalysticManager>.Instance.BuySkin((ShipType)typeSpaceship, indexShow);
						Feature();
		                }, null, string.Empty);
				}
				break;
        }
    }

    void ShowSkin(int index)
    {
        // The name comes from IconPickUpgrade's per-ship arrays, so index must be in range of the
        // array for this ship.
        switch (typeSpaceship)
        {
            case 1:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip1[index]);
                break;
            case 2:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip2[index]);
                break;
            case 3:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip3[index]);
                break;
            case 4:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip4[index]);
                break;
            case 5:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip5[index]);
                break;
            case 6:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip6[index]);
                break;
            case 7:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip7[index]);
                break;
            case 8:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip8[index]);
                break;
            case 9:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip9[index]);
                break;
            case 10:
                txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(IconPickUpgrade.instance.nameShip10[index]);
                break;
        }

        // Replaces the placeholder name with its localized message.
        if (txtNameSkin.text == "Coming soon") txtNameSkin.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_coming_soon);

        for (int i = 0; i < dmgSkin.Length; i++)
        {
            dmgSkin[i].SetActive(false);
        }
        // Deactivating all entries first means only the current skin's object stays visible.
        dmgSkin[index].SetActive(true);

        if (mgSkinCtrl != null)
        {
            mgSkinCtrl.ChangeSkin(index);
        }
        else
        {
            for (int i = 0; i < skins.Length; i++)
            {
                skins[i].SetActive(false);
            }
        }
        btnBuy.gameObject.SetActive(true);
        if (mgSkinCtrl == null)
        {
            skins[index].SetActive(true);
        }
        price.SetActive(false);
        // Compares against the saved pref rather than inActive, so a skin shown after a trial is
        // marked in use only if it was also saved.
        if (index == PlayerPrefs.GetInt("SkinActive" + typeSpaceship, 0))
        {
            txtBuy.text = LocalizationManager.Instance.GetLocalizedValue("title_inuse");
            typeClick = 0;
        }
        else
        {
            // Worked case with sale 2: index 2 unowned shows "get" with a crystal price and
            // typeClick 1; index 1 unowned hides the button; an owned skin or index 0 shows
            // "equip". Index 0 is never priced, so the default skin is always free.
            if (DecodeData.Get(GAMESTATE.SKIN + typeSpaceship + index, 0) == 0 && (sale == index || sale == 3) && index != 0)
            {
                txtBuy.text = LocalizationManager.Instance.GetLocalizedValue("title_get");
                price.SetActive(true);
                if (sale == 3)
                {
                    typeClick = 3;
                    imgPrice.sprite = sprPiece;
                    txtPrice.text = Singleton<ItemManager>.Instance.GetPiece().ToString() + "/" + priceSale.ToString();
                    if (index == 0) price.SetActive(false);
                }
                else
                {
                    typeClick = 1;
                    imgPrice.sprite = sprCrystal;
                    txtPrice.text = priceSale.ToString();
                }
            }
            else if (DecodeData.Get(GAMESTATE.SKIN + typeSpaceship + index, 0) == 0 && index != 0)
            {
                txtBuy.text = string.Empty;
                btnBuy.gameObject.SetActive(false);
            }
            else if (DecodeData.Get(GAMESTATE.SKIN + typeSpaceship + index, 0) == 1 || index == 0)
            {
                txtBuy.text = LocalizationManager.Instance.GetLocalizedValue("title_equip");
                typeClick = 2;
            }
            
        }

        ///require
        if (typeSpaceship == 9)
        {
            // For ship type 9, the star and VIP texts turn yellow once each requirement is met.
            txtStarRequire.text = Singleton<ItemManager>.Instance.GetUserStar() + "/" + starRequireSkin91;
            if (Singleton<ItemManager>.Instance.GetUserStar() >= starRequireSkin91)
            {
                txtStarRequire.color = Color.yellow;
            }
            if (DecodeData.Get(GAMESTATE.VIP) >= 1)
            {
                txtRequireVip.color = Color.yellow;
            }
            // The require panel is hidden first and shown again only for the gated skin.
            unlockRequire.SetActive(false);
            if (index == 1)
            {
                unlockRequire.SetActive(true);
                // Forces the button visible even if the ownership branch hid it. The button then
                // works with VIP 1 or more or enough stars; with 180 of 200 stars and no VIP it
                // stays disabled.
                btnBuy.gameObject.SetActive(true);
                    
                if(DecodeData.Get(GAMESTATE.VIP) >= 1 || Singleton<ItemManager>.Instance.GetUserStar() >= starRequireSkin91)
                {
                    btnBuy.interactable = true;
                }
                else
                {
                    btnBuy.interactable = false;
                }
            }else if(index ==2)
            {
                unlockRequire.SetActive(false);
                // Skin 2 of this ship shows its button only when the ownership key SKIN+92 is set.
                if (DecodeData.Get(GAMESTATE.SKIN + 92, 0) == 0)
                {
                    btnBuy.gameObject.SetActive(false);
                }
                else
                {
                    btnBuy.gameObject.SetActive(true);
                }
            }
        }
        else if (typeSpaceship == 10)
        {
            txtStarRequire.text = Singleton<ItemManager>.Instance.GetUserStar() + "/" + starRequireSkin101;
            if (Singleton<ItemManager>.Instance.GetUserStar() >= starRequireSkin101)
            {
                txtStarRequire.color = Color.yellow;
            }
            if (PlayerPrefs.GetInt("Vip") >= 4)
            {
                txtRequireVip.color = Color.yellow;
            }

            // Ship type 10 gates skin 1 in the same way, with VIP 4 or 300 stars.
            if (index == 1)
            {
                if (DecodeData.Get(GAMESTATE.VIP) >= 4 || Singleton<ItemManager>.Instance.GetUserStar() >= starRequireSkin101)
                {
                    btnBuy.interactable = true;
                }
                else
                {
                    btnBuy.interactable = false;
                }
            }
        }
        else
        {
            // For other ship types, the button works only once the ship itself is unlocked under
            // the UpgradeWP key.
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(typeSpaceship), 0) == 0)
            {
                btnBuy.interactable = false;
            }
            else
            {
                btnBuy.interactable = true;

            }
        }


        if (getInClan != null)
        {
            // The clan object is hidden for the default skin and for skin 3 of ship types 2, 3 and
            // 7, and shown for every other skin.
            if (index == 0 || (typeSpaceship == 2 && index == 3) || (typeSpaceship == 3 && index == 3) || (typeSpaceship == 7 && index == 3))
            {
                getInClan.SetActive(false);
            }
            else
            {
                getInClan.SetActive(true);
            }
        }

        tryNow.gameObject.SetActive(!IsEmptySkin(indexShow));
    }

    public void GoVip()
    {
        // Plays the UI click sound before the scene change.
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

        Singleton<WaitScene>.Instance.LoadScene("Vip");
    }

    void TryNow()
    {
        if (IsEmptySkin(indexShow)) return;

        // startShip is zero-based, hence typeSpaceship - 1.
        GameManager.levelScene = 0;
        ItemManager.startShip = typeSpaceship - 1;

        // Writes only the runtime static for this ship and not the pref, so the saved equipped
        // skin is unchanged.
        if (typeSpaceship == 1)
        {
            ItemManager.indexSkinSpaceship1 = indexShow;
        }
        else if (typeSpaceship == 2)
        {
            ItemManager.indexSkinSpaceship2 = indexShow;
        }
        else if (typeSpaceship == 3)
        {
            ItemManager.indexSkinSpaceship3 = indexShow;
        }
        else if (typeSpaceship == 4)
        {
            ItemManager.indexSkinSpaceship4 = indexShow;
        }
        else if (typeSpaceship == 5)
        {
            ItemManager.indexSkinSpaceship5 = indexShow;
        }
        else if (typeSpaceship == 6)
        {
            ItemManager.indexSkinSpaceship6 = indexShow;
        }
        else if (typeSpaceship == 7)
        {
            ItemManager.indexSkinSpaceship7 = indexShow;
        }
        else if (typeSpaceship == 8)
        {
            ItemManager.indexSkinSpaceship8 = indexShow;
        }
        else if (typeSpaceship == 9)
        {
            ItemManager.indexSkinSpaceship9 = indexShow;
        }
        else if (typeSpaceship == 10)
        {
            ItemManager.indexSkinSpaceship10 = indexShow;
        }

        DialogItemManager.check = true;
        // Read back by OnEnable so the panel reopens on this skin after the trial.
        ItemManager.skinTryNow = indexShow;
        ItemManager.shipTryNow = typeSpaceship;

        Singleton<WaitScene>.Instance.LoadScene("Loading");
    }

    bool IsEmptySkin(int skinIndex)
    {
        return false;
    }
}
