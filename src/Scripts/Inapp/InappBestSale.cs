/*
 * Buy button for the UIBestSale popup. On Start it sets the localized button label and both price
 * texts, preferring store prices over the inspector strings, and logs the popup show to the
 * analytics manager and to Firebase. A click buys skuSale through InAppManager, hides UIBestSale
 * on cancel or failure, and shows a payment-failed dialog after a failure.
 */
using System.Collections.Generic;
using ABIPlugins;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine;
using Localization;
using UnityEngine.UI;

public class InappBestSale : MonoBehaviour
{
	public Button btnBuy;
	/// <summary>
	/// Mã sản phẩm
	/// </summary>
	public string sku;
	/// <summary>
	/// Mã sản phẩm khi sale
	/// </summary>
	public string skuSale;
	/// <summary>
	/// Passed to PurchaseProduct together with skuSale.
	/// </summary>
	public int type;
	public Text textTrue;
	public Text textSale;

	public string truePrice;
	public string salePrice;

	void Start ()
	{
		btnBuy.onClick.AddListener (() => {
			ClickBuy ();
		});

		btnBuy.GetComponentInChildren<Text> ().text = LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.btn_buy);

		// When GetPrice returns null, the inspector string is shown instead of a store price.
		if (Singleton<InAppManager>.Instance.GetPrice (skuSale) == null)
			textSale.text = salePrice;
		else
			textSale.text = Singleton<InAppManager>.Instance.GetPrice (skuSale);

		if (Singleton<InAppManager>.Instance.GetPrice (sku) == null)
			textTrue.text = truePrice;
		else
			textTrue.text = Singleton<InAppManager>.Instance.GetPrice (sku);


		// Logged under the sale sku, not the regular one.
		Singleton<AnalysticManager>.Instance.PopupShow (skuSale);

		FirebaseAnalytics.LogEvent ("PopupBestSaleShow");
		
	}

	public void ClickBuy ()
	{
		SoundManager.instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);

		// The offline check runs before any purchase call; the player gets a localized dialog and
		// nothing is bought.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log ("Error. Check internet connection!");
			SingletonPopup<DialogConfirm>.Instance.Show (LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.msg_check_internet), null);
			return;
		}
		// The trailing true is passed to PurchaseProduct as the sale flag; the success branch
		// leaves the popup open.
		Singleton<InAppManager>.Instance.PurchaseProduct (skuSale, type, IapStatus.BestSale, shop => {
			if (shop.success) {
				Dictionary<string, object> parameters = new Dictionary<string, object> ();
				parameters ["fb_num_items"] = type;
				parameters ["fb_content_type"] = sku;
			} else if (shop.cancel) {
				SingletonPopup<UIBestSale>.Instance.Hide (() => {
				});
			} else {
				SingletonPopup<UIBestSale>.Instance.Hide (() => {
					SingletonPopup<DialogConfirm>.Instance.Show (LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.msg_payment_fail), null);
				});
			}
		}, true);
	}
}
