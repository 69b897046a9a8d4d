/*
 * Start pack shop entry identified by index and sku. Start picks the bought or sale icon from
 * PlayerPrefs, fills the price from InAppManager or strPriceDefault, wires the buy button and
 * reports the popup to analytics. ClickBuyPack stops repeats and offline attempts with a
 * DialogConfirm message. Otherwise it asks InAppManager to buy under IapStatus.StartPack and
 * switches the icons on success.
 */
using UnityEngine;
using ABIPlugins;
using UnityEngine.UI;
using Localization;

public class UIElementStartpack : MonoBehaviour
{
    public Button btnBuy;
    public GameObject iconBuyed;
    public GameObject iconSale;
    public Text txtPrice;
    public int index;
    public string strPriceDefault;
    public string sku;

    void Start ()
    {
        // The key is built from index, e.g. index 2 reads "StartPackNew2". A value of 1 means
        // bought, and a missing key reads as 0.
        if (PlayerPrefs.GetInt("StartPackNew" + index, 0) == 1)
        {
            iconBuyed.SetActive(true);
            iconSale.SetActive(false);
        }
        else
        {
            iconBuyed.SetActive(false);
            iconSale.SetActive(true);
        }

        if (Singleton<InAppManager>.Instance.GetPrice(sku) == null)
        {
            txtPrice.text = strPriceDefault;
        }
        else
        {
            txtPrice.text = Singleton<InAppManager>.Instance.GetPrice(sku);
        }
        
        btnBuy.onClick.AddListener (() => 
        {
			ClickBuyPack();
		});
		Singleton<AnalysticManager>.Instance.PopupShow (sku);
	}

	private void ClickBuyPack ()
	{
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // An already bought pack stops here with a message and starts no purchase.
        if (PlayerPrefs.GetInt("StartPackNew" + index, 0) == 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_")); 
            return;
        }
        
		// Checked before purchasing so an offline tap gives a localized message instead of a store
		// call.
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Debug.Log("Error. Check internet connection!");
			SingletonPopup<DialogConfirm> .Instance.Show (TSingleton<LocalizationManager>.Instance.GetLocalizedValue (LocalizationKey.msg_check_internet));
			return;
		}

		// A success switches to the bought icon. A cancel returns silently. Any other failure
		// shows the payment-failed message.
		Singleton<InAppManager>.Instance.PurchaseProduct(sku, index, IapStatus.StartPack, (shop) =>
        {
            if (shop.success)
            {
				iconBuyed.SetActive(true);
				iconSale.SetActive(false);
            }
            else
            {
                if (shop.cancel)
                {
                    return;
                }
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
            }
        }, true);
	}
}
