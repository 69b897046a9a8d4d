/*
 * Presents a PvP purchase offer chosen by tournament league. Show picks the pack, its SKU, the
 * store price or a fallback text, and the match count. Show also raises
 * ItemManager.isPVPInappShow, which stays raised until the popup is destroyed. ClickBuy checks
 * connectivity and starts the purchase. On success it asks UIMultiplayer to recheck its doubled
 * reward; on failure it hides the popup, with an error dialog unless the user cancelled.
 */
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPVPSale : SingletonPopup<UIPVPSale>
{
    /// <summary>
    /// listSku, costDefault and numMatch are parallel arrays indexed by currentPack - 1, so each
    /// needs three entries.
    /// </summary>
    public string[] listSku;
    public string[] costDefault;
    public int[] numMatch;
    public Button btnClose;
    public Text txtNumMatch;
    public Text txtCost;
    public string skuCurrent;
    int currentPack;
    /// <summary>
    /// Runs after the popup hides from the close button.
    /// </summary>
    public System.Action closeAction;

    void Start()
    {
        btnClose.onClick.AddListener(() =>
        {
            ClickClose();
        });
    }

    private void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide(() =>
        {
            if (closeAction != null) { closeAction(); }
        });
    }

    void OnDestroy()
    {
        ItemManager.isPVPInappShow = false;
    }

    public void Show(Action callback = null)
    {
        ItemManager.isPVPInappShow = true;
        // Leagues 1 and 2 map to packs 1 and 2. Any other value, including 0, maps to pack 3.
        if (ItemManager.tournamentLeague == 1)
        {
            currentPack = 1;
        }
        else if (ItemManager.tournamentLeague == 2)
        {
            currentPack = 2;
        }
        else
        {
            currentPack = 3;
        }
        Debug.Log(currentPack);

        // A null callback keeps any earlier closeAction.
        if (callback != null){ closeAction = callback;}
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
        skuCurrent = listSku[currentPack - 1];

        // The store price is null until it is known, so the fixed text from costDefault is shown
        // instead.
        if (InAppManager.Instance.GetPrice(skuCurrent) == null)
        {
            txtCost.text = costDefault[currentPack - 1];
        }
        else
        {
            txtCost.text = InAppManager.Instance.GetPrice(skuCurrent);
        }

        txtNumMatch.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_next_pvp_match, numMatch[currentPack - 1]);
        Show(null, true, null);
    }

    public void ClickBuy(){
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet));
            return;
        }

        // currentPack is passed as the pack number for the purchase.
        InAppManager.Instance.PurchaseProduct(skuCurrent, currentPack, IapStatus.PVPSale, shop =>
        {
            if (shop.success)
            {
                var paramO = new System.Collections.Generic.Dictionary<string, object>();
                paramO["fb_num_items"] = currentPack;
                paramO["fb_content_type"] = skuCurrent;
                if (UIMultiplayer.instance != null)
                {
                    UIMultiplayer.instance.CheckStateX2Reward();
                }
            }
            else
            {
                if (shop.cancel)
                {
                    Hide();
                    return;
                }
                Hide(() =>
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
                });
            }
        });

    }

}
