/*
 * Shows the store price of sku, or priceDefault when InAppManager returns null, and opens the
 * UiSubscription popup when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubscriptionInShop : MonoBehaviour
{
	public string sku;
	public Text txtPrice;
	public string priceDefault;

	void Start ()
	{		
		if (Singleton<InAppManager>.Instance.GetPrice (sku) == null)
			txtPrice.text = priceDefault;
		else
			txtPrice.text = Singleton<InAppManager>.Instance.GetPrice (sku);
	}

	public void ClickSubscription ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		ABIPlugins.SingletonPopup<UiSubscription>.Instance.Show (null);		
	}
}
