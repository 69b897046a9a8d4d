/*
 * Shows a shop item's price, chosen at Start by comparing the PlayerPrefs "ItemSale" value with
 * this element's type. Types 10 and 12 never show the strike line; when on sale they set doubling
 * flags in PlayerPrefs instead. Other types show the store price for sku, and during a sale also
 * the price for sku with "sale" appended. They fall back to the inspector strings when
 * InAppManager returns null.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIElementSale : MonoBehaviour {

	public string sku;
	public int type;
	public Text textTrue;
	public Text textSale;
	public string truePrice;
	public string salePrice;
	public GameObject lineSale;

	void Start () 
	{
		// GetInt defaults to 0 when the key is missing, so a type of 0 always counts as on sale.
		if (PlayerPrefs.GetInt ("ItemSale") == type) {
			if ((type == 10)||(type == 12)) {
				lineSale.SetActive (false);
				if (type == 10) {
					PlayerPrefs.SetInt("x2Inapp1",1);
					PlayerPrefs.SetInt("x2Inapp2",1);
					PlayerPrefs.SetInt("x2Inapp3",1);
					PlayerPrefs.SetInt("x2Inapp4",1);
					PlayerPrefs.SetInt("x2Inapp5",1);
					PlayerPrefs.SetInt("x2Inapp6",1);
				} else if (type == 12) {
					PlayerPrefs.SetInt("x2Crystal",1);
				}
			} else {
				string skuTemp = string.Empty;
				skuTemp = sku;
				// During a sale textSale gets the regular price and textTrue gets the sale price.
				lineSale.SetActive (true);
				if (Singleton<InAppManager>.Instance.GetPrice (sku) == null) {
					textSale.text = truePrice;
				} else {
					textSale.text = Singleton<InAppManager>.Instance.GetPrice (sku);
				}
				sku = skuTemp;
				// The sku field itself keeps the suffix, so later reads of sku see the sale
				// product id, e.g. "pack1" becomes "pack1sale".
				sku = sku + "sale";
				if (Singleton<InAppManager>.Instance.GetPrice (sku) == null) {
					textTrue.text = salePrice;
				} else {
					textTrue.text = Singleton<InAppManager>.Instance.GetPrice (sku);
				}
			}
		} else {
			if ((type == 10)||(type == 12)) {
				lineSale.SetActive (false);
			} else {
				lineSale.SetActive (false);
				textSale.text = string.Empty;
				if (Singleton<InAppManager>.Instance.GetPrice (sku) == null) {
					textTrue.text = truePrice;
				} else {
					textTrue.text = Singleton<InAppManager>.Instance.GetPrice (sku);
				}
			}
		}
	}
}
