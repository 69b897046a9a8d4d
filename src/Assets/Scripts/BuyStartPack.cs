/*
 * Shows a start pack bought at most once, tracked by the PlayerPrefs key "StartPackNew" plus
 * index, where 1 means bought. Start sets the bought or available object from that flag and fills
 * the price label from InAppManager or priceDefault. A click checks the flag and network
 * reachability before passing sku and index to the purchase call, whose callback updates the
 * objects.
 */
using ABIPlugins;
using UnityEngine;

public class BuyStartPack : MonoBehaviour
{
	public GameObject doneBuy;

	public GameObject activeBuy;

	public TextMesh txtPrice;

	public string priceDefault = string.Empty;

	public int index;

	public string sku = string.Empty;

	// Use this for initialization
	private void Start()
	{
		if (PlayerPrefs.GetInt("StartPackNew" + index, 0) == 1)
		{
			doneBuy.SetActive(true);
			activeBuy.SetActive(false);
		}
		else
		{
			doneBuy.SetActive(false);
			activeBuy.SetActive(true);
			// The collider is enabled only when the pack is not yet bought; in the bought case its
			// state is left as the scene set it.
			GetComponent<Collider2D>().enabled = true;
		}
		if (Singleton<InAppManager>.Instance.GetPrice(sku) == null)
		{
			txtPrice.text = priceDefault;
		}
		else
		{
			txtPrice.text = Singleton<InAppManager>.Instance.GetPrice(sku);
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
	}

	private void OnMouseUpAsButton()
	{
		// The flag is read again at click time, so a bought pack shows the already-got message
		// instead of starting a purchase.
		if (PlayerPrefs.GetInt("StartPackNew" + index, 0) == 1)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("msg_have_got_this"), null, null, string.Empty);
			return;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Error. Check internet connection!");
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet), null, null, string.Empty);
			return;
		}
		Singleton<InAppManager>.Instance.PurchaseProduct(sku, index, IapStatus.StartPack, delegate(PurchaseCallBack shop)
		{
			// A cancelled purchase shows nothing; only failures that are not cancellations raise
			// the payment-fail dialog.
			if (shop.success)
			{
				doneBuy.SetActive(true);
				activeBuy.SetActive(false);
			}
			else if (!shop.cancel)
			{
				SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), null, null, string.Empty);
			}
		}, true);
	}
}
