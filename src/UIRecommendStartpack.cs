/*
 * Shows a starter-pack offer. Show turns the pack number into a zero-based index, activates that
 * pack's panel and fills a regular price and a sale price, each from the store or from a fallback
 * table. It then binds the buy button. BuyPack checks connectivity and buys the SKU; success hides
 * the popup and runs closeAction. ItemManager.isStarterPackShow is raised on Start and lowered on
 * close or destroy.
 */
using ABIPlugins;
using Localization;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRecommendStartpack : SingletonPopup<UIRecommendStartpack>
{
    public Button btnClose, btnBuy;
    public List<GameObject> listPack, listPack1;
    public List<string> listSkuPack;
    public Text txtSku, txtSkuSale;
    public Action closeAction;
    /// <summary>
    /// Fallback prices by pack index, used when the store returns no price. Both arrays hold four
    /// entries, so indexes 0 to 3 are valid.
    /// </summary>
    private string[] priceDefault = { "1.99 $", "1.99 $", "0.99 $", "0.99 $" };
    private string[] priceSale = { "3.99 $", "3.99 $", "2.99 $", "5.99 $" };

    void Start()
    {
        ItemManager.isStarterPackShow = true;
        btnClose.onClick.AddListener(() =>
        {
            ClickClose();
        });
    }

    void OnDestroy()
    {
        ItemManager.isStarterPackShow = false;
        // closeAction runs here on destroy as well as in the hide callbacks of ClickClose and a
        // successful purchase.
        if (closeAction != null) { closeAction(); }
    }

    private void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.isStarterPackShow = false;
        Hide(() => {
            if (closeAction != null) { closeAction(); }
        });
    }

    void ActivePack(int indexPack)
    {
        // Pack 1 has two layouts in listPack1, and typeStarterPack1 value 4 picks the second.
        if (indexPack == 0)
        {
            if (ItemManager.typeStarterPack1 == 4)
            {
                listPack1[1].SetActive(true);
            }
            else
            {
                listPack1[0].SetActive(true);
            }
        }
        else
        {
            listPack[indexPack].SetActive(true);
        }

        // Keeps the real SKU so the list entry can be restored after it is borrowed for the sale
        // lookup.
        string skuCheck = listSkuPack[indexPack];
        Debug.Log("Sku New:" + listSkuPack[indexPack]);
        if (InAppManager.Instance.GetPrice(listSkuPack[indexPack]) == null)
        {
            txtSku.text = priceDefault[indexPack];
        }
        else
        {
            txtSku.text = InAppManager.Instance.GetPrice(listSkuPack[indexPack]);
        }

        // The sale SKU is the pack's SKU plus "sale", except at index 0, which always uses
        // "startpack3sale". For example, SKU "packA" at index 2 looks up "packAsale".
        if (indexPack == 0)
        {
            listSkuPack[indexPack] = "startpack3";
        }
        else
        {
            listSkuPack[indexPack] = skuCheck;
        }
        listSkuPack[indexPack] += "sale";
        Debug.Log("Sku Old:" + listSkuPack[indexPack]);
        if (InAppManager.Instance.GetPrice(listSkuPack[indexPack]) == null)
        {
            txtSkuSale.text = priceSale[indexPack];
        }
        else
        {
            txtSkuSale.text = InAppManager.Instance.GetPrice(listSkuPack[indexPack]);
        }
        // Restores the entry so Show and BuyPack read the real SKU.
        listSkuPack[indexPack] = skuCheck;
    }

    public void Show(int numPack, Action callback = null)
    {
        if (callback != null) { closeAction = callback; }
        // numPack is 1-based: pack 1 is index 0.
        ActivePack(numPack - 1);
        AnalysticManager.Instance.PopupShow(listSkuPack[numPack - 1]);
        // The lambda captures numPack and the SKU read during this call.
        btnBuy.onClick.AddListener(() => {
            BuyPack(numPack, listSkuPack[numPack - 1]);
        });
        Show(null);
    }

    private void BuyPack(int numPack, string sku)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet));
            return;
        }
        
        InAppManager.Instance.PurchaseProduct(sku, numPack, IapStatus.StartPack, shop =>
        {
            if (shop.success)
            {
                Hide(() => {
                    if (closeAction != null) { closeAction(); }
                });
            }
            else
            {
                // A cancelled purchase leaves the popup open and shows no message.
                if (shop.cancel) return;
                
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
            }
        });
    }

    private int GetSpaceshipMax()
    {
        // Starts at 3 and moves up to the highest number from 4 to 10 whose ship flag equals 1.
        // For example, flags set for 5 and 7 give 7.
        int spaceshipNum = 3;
        for (int i = 4; i <= 10; i++)
        {
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) == 1)
            {
                spaceshipNum = i;
            }
        }
        Debug.Log("Ship Max:" + spaceshipNum);
        return spaceshipNum;
    }

}
