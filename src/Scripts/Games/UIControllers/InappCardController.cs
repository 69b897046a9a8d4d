/*
 * Drives a three-button card sale panel set up in the inspector with parallel sku, fallback price
 * and type arrays indexed 0 to 2. Start hides the sale banner and wires each button to
 * ClickBuyInapp with its index and type. It then disables buttons the player already owns by
 * stored card count, and fills each price label from the store, falling back to the inspector
 * price. A purchase starts only with a network connection. A cancel just closes the sale dialog,
 * and any other failure closes it and then shows a localized payment-failed message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InappCardController : MonoBehaviour {

    public GameObject bannerSale;
    public Button btnBuy1, btnBuy2, btnBuy3;
    public Text textPrice1, textPrice2, textPrice3;
    public string[] sku;
    public string[] truePrice;
    public int[] type;
    string[] saveSku;
    // Use this for initialization
    void Start () 
    {
        bannerSale.SetActive(false);

        // Each listener captures its index and reads type when clicked. Start indexes sku,
        // truePrice and type up to entry 2, so each array needs at least three entries.
        btnBuy1.onClick.AddListener(delegate { ClickBuyInapp(0, type[0]); });
        btnBuy2.onClick.AddListener(delegate { ClickBuyInapp(1, type[1]); });
        btnBuy3.onClick.AddListener(delegate { ClickBuyInapp(2, type[2]); });

        // Only the first entry's type decides which owned-count rule applies to all three buttons.
        CheckEnableBuy(type[0]);

        saveSku = sku;

        if (textPrice1 != null)
        {
            // When the store returns null for a sku, the inspector price at the same index is
            // shown instead.
            if (Singleton<InAppManager>.Instance.GetPrice(sku[0]) == null)
            {
                textPrice1.text = truePrice[0];
            }
            else
            {
                textPrice1.text = Singleton<InAppManager>.Instance.GetPrice(sku[0]);
            }
        }

        if (textPrice2 != null)
        {
            if (Singleton<InAppManager>.Instance.GetPrice(sku[1]) == null)
            {
                textPrice2.text = truePrice[1];
            }
            else
            {
                textPrice2.text = Singleton<InAppManager>.Instance.GetPrice(sku[1]);
            }
        }

        if (textPrice3 != null)
        {
            if (Singleton<InAppManager>.Instance.GetPrice(sku[2]) == null)
            {
                textPrice3.text = truePrice[2];
            }
            else
            {
                textPrice3.text = Singleton<InAppManager>.Instance.GetPrice(sku[2]);
            }
        }
    }

    void CheckEnableBuy(int typeCard)
    {
        switch (typeCard)
        {
            // Button n is disabled once the stored count reaches n. For example, CARD_DAMAGE 2
            // disables buttons 1 and 2 and leaves button 3 buyable.
            case 18:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) >= 1)
                {
                    btnBuy1.interactable = false;
                }
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) >= 2)
                {
                    btnBuy2.interactable = false;
                }
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) >= 3)
                {
                    btnBuy3.interactable = false;
                }
                break;
            case 21:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 1)
                {
                    btnBuy1.interactable = false;
                }
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 2)
                {
                    btnBuy2.interactable = false;
                }
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 3)
                {
                    btnBuy3.interactable = false;
                }
                break;
            // For type 24 only buttons 2 and 3 have a count rule, and button 1 stays enabled.
            // Types other than 18, 21 and 24 disable nothing.
            case 24:
                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) >= 2)
                {
                    btnBuy2.interactable = false;
                }

                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) >= 3)
                {
                    btnBuy3.interactable = false;
                }
                break;
        }
    }

    public void ClickBuyInapp(int indexSku, int type)
    {
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // Checked before the purchase call, so an offline tap shows a localized notice and never
        // reaches the store.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.
                GetLocalizedValue(LocalizationKey.msg_check_internet));

            return;
        }

        // Buying logic

        Singleton<InAppManager>.Instance.PurchaseProduct(saveSku[indexSku], type, IapStatus.Sale, delegate (PurchaseCallBack shop) {

            if (shop.success)
            {
                Dictionary<string, object> properties = new Dictionary<string,object>();
                properties["fb_num_items"] = type;
                properties["fb_content_type"] = saveSku[indexSku];
            }
            else if (shop.cancel)
            {
                ABIPlugins.SingletonPopup<DialogSaleItem>.Instance.Hide(new System.Action(() => {

                }));
            }
            else
            {
                // The failure message is shown from the Hide completion callback, so it appears
                // only after the sale dialog has closed.
                ABIPlugins.SingletonPopup<DialogSaleItem>.Instance.Hide(new System.Action(() => {

                    ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.
                    GetLocalizedValue(LocalizationKey.msg_payment_fail));

                }));
            }
        },false);
    }

}
