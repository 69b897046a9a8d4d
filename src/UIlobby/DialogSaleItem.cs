/*
 * Runs a popup that offers one in-app pack object from the pack array. Show activates that object,
 * and ShowRandom first picks one. A sale showing starts a live countdown to local midnight; a
 * non-sale showing writes a pack title into the countdown label and hides the pack's textTrue
 * object. ItemManager.isSaleInappShow is set in Start and cleared in ClickClose and OnDestroy.
 * closeAction is invoked from ClickClose's Hide callback and again from OnDestroy. Sale showings
 * made through ShowRandom record the pack and day of year in PlayerPrefs.
 */
using System;
using ABIPlugins;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class DialogSaleItem : SingletonPopup<DialogSaleItem>
{
    public GameObject removeAds;
    /// <summary>
    /// Pack objects indexed by the int value of SalePackType; Show activates pack[item] but never
    /// deactivates the others.
    /// </summary>
    public GameObject[] pack;
    public Button close;
    /// <summary>
    /// Close callback: Show replaces it only when given a non-null callback, while ShowRandom
    /// always overwrites it, even with null.
    /// </summary>
    public Action closeAction;
    public Text txtCountdown;
    public Text txtSale;
    /// <summary>
    /// Last index passed to Show; Start reads it, so if Start runs before any Show it is still 0.
    /// </summary>
    private int currentPack;
    private bool startCD = false;
    private string time;
    private void Start()
    {
        ItemManager.isSaleInappShow = true;
        close.onClick.AddListener(()=>ClickClose());
        // The remove-ads object is hidden for any nonzero stored VIP value, or when the current
        // pack is the x2 crystal pack.
        if (DecodeData.Get(GAMESTATE.VIP, 0) != 0 || currentPack == (int)SalePackType.X2InappCrystal) removeAds.SetActive(false);
    }

    private void OnDestroy()
    {
        ItemManager.isSaleInappShow = false;

        closeAction?.Invoke();
    }


    private void Update()
    {
        if (startCD)
        {
            // Counts down to local midnight from DateTime.Now: at 14:05:30 it shows 23-14, 59-5
            // and 59-30 as 09:54:29, padding single digits with a leading zero.
            time = string.Empty;
            if (23 - DateTime.Now.Hour < 10)
            {
                time = "0" + (23 - DateTime.Now.Hour);
            }
            else
            {
                time = (23 - DateTime.Now.Hour) + string.Empty;
            }

            if (59 - DateTime.Now.Minute < 10)
            {
                time = time + ":" + "0" + (59 - DateTime.Now.Minute);
            }
            else
            {
                time = time + ":" + (59 - DateTime.Now.Minute);
            }

            if (59 - DateTime.Now.Second < 10)
            {
                time = time + ":" + "0" + (59 - DateTime.Now.Second);
            }
            else
            {
                time = time + ":" + (59 - DateTime.Now.Second);
            }
            txtCountdown.text = time;
        }

    }
    
    public void ClickClose()
    {
        ItemManager.isSaleInappShow = false;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Closing at a stored level of 8 or more while the ActiveCard preference is still 0 calls
        // CardStart.ActiveCard before the popup hides.
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 8 && PlayerPrefs.GetInt("ActiveCard", 0) == 0)
        {
            CardStart.Instance.ActiveCard();
        }
        Hide(() =>
        {
            closeAction?.Invoke();
        });
        
    }

    public void Show(int item, bool sale = true, Action callback = null)
    {
        MGDebug.Log(DevId.Quarelix, $"sale:{sale}");
        if (callback != null) closeAction = callback;
        pack[item].SetActive(true);
        currentPack = item;

        // A sale showing only starts the countdown and leaves txtSale and the pack's textTrue
        // object untouched.
        if (sale)
        {
            startCD = true;
        }
        else
        {
            startCD = false;
            txtSale.text = "Buy Now";
            Debug.Log("Show pack:" + item);
            // Non-sale showings reuse txtCountdown as a title: most packs use localization keys,
            // the ship skin packs look up string keys, and the x2 gold and crystal packs use fixed
            // English text. Any unlisted pack leaves the previous text.
            switch (item)
            {
                case (int)SalePackType.PackDroneClaw:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_spaceship_pack);
                    break;
                case (int)SalePackType.PackSupply:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_supply_pack);
                    break;
                case (int)SalePackType.PackUltra:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_ultra_pack);
                    break;
                case (int)SalePackType.PackLite:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_lite_pack);
                    break;
                case (int)SalePackType.PackDroneClawTicket:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_drone_ticket);
                    break;
                case (int)SalePackType.PackSpaceShipS2Up2Skin0:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue("txt_ship4_skin0");
                    break;
                case (int)SalePackType.PackSpaceShipS3Up2Skin0:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue("txt_ship5_skin0");
                    break;
                case (int)SalePackType.PackSpaceShipS4Up2Skin0:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue("txt_ship6_skin0");
                    break;
                case (int)SalePackType.PackSpaceShipS5Up2Skin0:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue("txt_ship7_skin0");
                    break;
                case (int)SalePackType.PackLegendaryHunter:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_legendary_pack);
                    break;
                case (int)SalePackType.X2InappGold:
                    txtCountdown.text = "x2 Gold Purchase";
                    break;
                case (int)SalePackType.KingButton:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_king_pack);
                    break;
                case (int)SalePackType.X2InappCrystal:
                    txtCountdown.text = "x2 Crystal Purchase";
                    break;
                case (int)SalePackType.PackSpaceShipS6Up2Skin0:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue("txt_ship8_skin0");
                    break;
                case (int)SalePackType.PackBattleCruiser:
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_battlecruiser_pack);
                    break;
                case (int)SalePackType.MillionaireInapp: 
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_milionaire_pack);
                    break;
                case (int)SalePackType.PackSpaceShipS7Up2Skin0: 
                    txtCountdown.text = LocalizationManager.Instance.GetLocalizedValue("txt_ship9_skin0");
                    break;
            }

            // The pack object must carry an InappSaleController, or GetComponent returns null and
            // this line throws.
            pack[item].GetComponent<InappSaleController>().textTrue.gameObject.SetActive(false);
        }

        // Calls the parameterless Show overload after the content is prepared.
        Show();
    }

    public void ShowRandom(Action callBack, bool isSale = true)
    {
        closeAction = callBack;

        if (!isSale)
        {
            // Redraws from SalePackRecommender until the pack is neither the x2 crystal pack nor
            // the one saved as ItemSale; with ItemSale saved as 3, a current pack of 3 is replaced
            // by the next recommendation that is neither 3 nor X2InappCrystal.
            while (ItemManager.showedPack == SalePackType.X2InappCrystal
                   || (int)ItemManager.showedPack == PlayerPrefs.GetInt("ItemSale"))
            {
                ItemManager.showedPack = SalePackRecommender.Instance.GetRecommendSalePack();
            }
        }

        Show((int)ItemManager.showedPack, isSale);

        if (!isSale)
        {
            Debug.Log("Show Normal:" + (int)ItemManager.showedPack);
        }
        else
        {
            // Saves the sale pack and the day of year from TimeFromToGoogle; ItemSale is the value
            // the non-sale branch above avoids repeating.
            PlayerPrefs.SetInt("ItemSale", (int)ItemManager.showedPack);
            PlayerPrefs.SetInt("TimeSale", TimeFromToGoogle.Instance.Now().DayOfYear);

            Debug.Log("Sale day:" + ItemManager.Instance.GetDayTotalPlay() + " -- " + (int)ItemManager.showedPack + ":" + ItemManager.showedPack);
        }
    }

    /// <summary>
    /// Returns false when a stored flag of 1 excludes the pack. Ship flag 7 excludes the drone
    /// claw, ultra and legendary packs; 6 excludes two ship skin packs; 4 and 5 exclude one skin
    /// pack each. Flag 8 excludes the battle cruiser and millionaire packs, 9 excludes another skin
    /// pack and the millionaire pack, and x2Gold excludes the x2 gold pack. Every other case
    /// returns true.
    /// </summary>
    private bool checkSale(int packIndex)
    {
        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(7), 0) == 1)
        {
            if (packIndex == (int)SalePackType.PackDroneClaw || packIndex == (int)SalePackType.PackUltra || packIndex == (int)SalePackType.PackLegendaryHunter)
                return false;
        }

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(6), 0) == 1)
        {
            if (packIndex == (int)SalePackType.PackSpaceShipS5Up2Skin0 || packIndex == (int)SalePackType.PackSpaceShipS2Up2Skin0)
                return false;
        }

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(4), 0) == 1 && packIndex == (int)SalePackType.PackSpaceShipS3Up2Skin0) return false;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(5), 0) == 1 && packIndex == (int)SalePackType.PackSpaceShipS4Up2Skin0) return false;

        if (PlayerPrefs.GetInt("x2Gold", 0) == 1 && packIndex == (int)SalePackType.X2InappGold) return false;

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(8), 0) == 1)
        {
            if (packIndex == (int)SalePackType.PackBattleCruiser || packIndex == (int)SalePackType.MillionaireInapp)
                return false;
        }

        if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(9), 0) == 1)
        {
            if (packIndex == (int)SalePackType.PackSpaceShipS8Up2Skin0 || packIndex == (int)SalePackType.MillionaireInapp)
                return false;
        }
        
        return true;
    }
}
