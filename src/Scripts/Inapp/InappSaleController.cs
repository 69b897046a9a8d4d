/*
 * Product button for DialogSaleItem. Start compares PlayerPrefs "ItemSale" with type: types 10 and
 * 12 only hide lineSale, set their x2 flags when on sale, and return early. Other types show
 * either the regular price alone or both prices with the banner; when on sale, sku switches to its
 * "sale" variant, so later purchases and analytics use it. ClickBuySale sends types 10 and 12 to
 * local flags and every other type to ClickBuy, which purchases sku with isSale. GoInapp closes
 * the dialog and then opens DialogInapp.
 */
using System.Collections.Generic;
using ABIPlugins;
using DG.Tweening;
using UnityEngine;
using Localization;
using UnityEngine.UI;

public class InappSaleController : MonoBehaviour
{
	public Button btnBuy;
	/// <summary>
	/// Mã sản phẩm
	/// </summary>
	public string sku;
	public int type;
	public Text textTrue;
	public Text textSale;

	public string truePrice;
	public string salePrice;
	public GameObject lineSale;
	public GameObject bannerSale;

	/// <summary>
	/// Sent to PurchaseProduct; Start sets it by whether this item is the one on sale.
	/// </summary>
	bool isSale = true;

	void Start ()
	{
		// btnBuy is optional; without it, no listener or label is set.
		if (btnBuy != null) {
			btnBuy.onClick.AddListener (() => {
				ClickBuySale ();
			});
			btnBuy.GetComponentInChildren<Text> ().text = LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.btn_buy);
		}
		

		// A missing key reads as 0, so an item is on sale only when "ItemSale" was stored equal to
		// its type.
		if (PlayerPrefs.GetInt ("ItemSale") == type) {
			// Types 10 and 12 return here and in the off-sale branch, so PopupShow is skipped for
			// them.
			if (type == 10 || type == 12) {
				lineSale.SetActive (false);

				if (type == 10) {
					PlayerPrefs.SetInt ("x2Inapp1", 1);
					PlayerPrefs.SetInt ("x2Inapp2", 1);
					PlayerPrefs.SetInt ("x2Inapp3", 1);
					PlayerPrefs.SetInt ("x2Inapp4", 1);
					PlayerPrefs.SetInt ("x2Inapp5", 1);
					PlayerPrefs.SetInt ("x2Inapp6", 1);
				} else if (type == 12) {
					PlayerPrefs.SetInt ("x2Crystal", 1);
				}
				return;

			} else {
				string sku2 = sku;
				sku2 = sku;
				lineSale.SetActive (true);

				// Here textSale receives the regular sku price, and textTrue, below, the "sale"
				// sku price.
				if (Singleton<InAppManager>.Instance.GetPrice (sku) == null)
					textSale.text = truePrice;
				else
					textSale.text = Singleton<InAppManager>.Instance.GetPrice (sku);

				sku = sku2;
				// sku keeps this suffix for the object's lifetime, so PopupShow and ClickBuy use
				// the sale product, e.g. "gem1" becomes "gem1sale".
				sku = sku + "sale";
				if (Singleton<InAppManager>.Instance.GetPrice (sku) == null)
					textTrue.text = salePrice;
				else
					textTrue.text = Singleton<InAppManager>.Instance.GetPrice (sku);

				isSale = true;
				bannerSale.SetActive (true);
			}

		} else {
			if (type == 10 || type == 12) {
				lineSale.SetActive (false);
				return;

			} else {
				lineSale.SetActive (false);
				// Cleared because only one price is shown when the item is not on sale.
				textTrue.text = "";
				if (Singleton<InAppManager>.Instance.GetPrice (sku) == null)
					textSale.text = truePrice;
				else
					textSale.text = Singleton<InAppManager>.Instance.GetPrice (sku);
				isSale = false;
				bannerSale.SetActive (false);
			}
		}

		Singleton<AnalysticManager>.Instance.PopupShow (sku);
	}

	public void ClickBuySale ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		// Types 10 and 12 set PlayerPrefs flags and close the dialog without calling InAppManager.
		if (type == 10) {
			PlayerPrefs.SetInt ("x2Inapp1", 1);
			PlayerPrefs.SetInt ("x2Inapp2", 1);
			PlayerPrefs.SetInt ("x2Inapp3", 1);
			PlayerPrefs.SetInt ("x2Inapp4", 1);
			PlayerPrefs.SetInt ("x2Inapp5", 1);
			PlayerPrefs.SetInt ("x2Inapp6", 1);
			SingletonPopup<DialogSaleItem>.Instance.Hide ();

		} else if (type == 12) {
			PlayerPrefs.SetInt ("x2Crystal", 1);
			SingletonPopup<DialogSaleItem>.Instance.Hide ();
		} else
			ClickBuy ();
	}

	public void ClickBuy ()
	{
		SoundManager.instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);

		// When offline, a localized dialog is shown and no purchase starts.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log ("Error. Check internet connection!");
			SingletonPopup<DialogConfirm>.Instance.Show (LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.msg_check_internet), null);
			return;
		}
		// On success the dialog stays open; on cancel it is hidden; on any other result it is
		// hidden and then the payment-failed dialog appears.
		Singleton<InAppManager>.Instance.PurchaseProduct (sku, type, IapStatus.BuyItem, shop => {
			if (shop.success) {
				Dictionary<string, object> parameters = new Dictionary<string, object> ();
				parameters ["fb_num_items"] = type;
				parameters ["fb_content_type"] = sku;

			} else if (shop.cancel) {
				SingletonPopup<DialogSaleItem>.Instance.Hide (() => {
				});
			} else {
				SingletonPopup<DialogSaleItem>.Instance.Hide (() => {
					SingletonPopup<DialogConfirm>.Instance.Show (LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.msg_payment_fail), null);
				});
			}
		}, isSale);
	}

	public void GoInapp (int index)
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		// The follow-up runs in the hide callback, so DialogInapp opens only after DialogSaleItem
		// closes; on the home screen, CheckShowAvatar(false) is called first.
		SingletonPopup<DialogSaleItem>.Instance.Hide (() => {
			if (ItemManager.isHome) {
				Singleton<HomeController>.Instance.CheckShowAvatar (false);
			}
			SingletonPopup<DialogInapp>.Instance.Show (index, true);
		});
	}
}
