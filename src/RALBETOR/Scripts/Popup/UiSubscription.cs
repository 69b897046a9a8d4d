/*
 * Shows the subscription offer popup. On start it reads which offer to show from
 * SubscriptionManager.showSubscription and takes a tier index from remote config. It then fills
 * that offer's one-time, daily and total reward labels from the SubscriptionManager arrays,
 * activates the offer's panel, and records its store SKU, pack id and fallback price; for the
 * Nothing state it hides itself. The buy button passes the SKU to InAppManager and closes the
 * popup according to the purchase result, while closing adds one to a per-pack show counter in
 * ItemManager. ItemManager.isSubcriptionShow stays true from Start until the popup is closed or
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Localization;
public class UiSubscription : ABIPlugins.SingletonPopup<UiSubscription>
{
	/// <summary>
	/// Store product ids for the three offers; the matching Init method copies the selected one
	/// into sku.
	/// </summary>
	public string skuGolden;
	public string skuCrystal;
	public string skuLegendary;
	public GameObject Golden;
	public GameObject Crystal;
	public GameObject Legendary;
	public Button btnClose;
	public Button btnBuy;
	public Text priceSubscription;
	/// <summary>
	/// Runs after the popup hides on close or on a successful purchase, and again on destroy. It is
	/// set only through Show with a non-null callback.
	/// </summary>
	public Action closeAction;

	public Text txtTotalDay1;
	public Text txtTotalDay2;
	public Text txtTotalDay3;

	[Header("Golden")]
	public Text txtOneTimeGold;
	public Text txtDailyGold;
	public Text txtDailyPower;
	public Text txtDailySuper;
	public Text txtTotalGold;
	public Text txtTotalPower;
	public Text txtTotalSuper;

	[Header("Crystal")]
	public Text txtOneTimeCrystal;
	public Text txtDailyCrystal;
	public Text txtDailyBomb;
	public Text txtDailyShield;
	public Text txtTotalCrystal;
	public Text txtTotalBomd;
	public Text txtTotalShield;


	[Header("Legendary")]
	public Text txtOneTimeNormalChest;
	public Text txtOneTimeEpicChest;
	public Text txtDailyNormalChest;
	public Text txtDailyEpicChest;
	public Text txtDailyHeart;
	public Text txtTotalNormalChest;
	public Text txtTotalEpicChest;
	public Text txtTotalHeart;

	/// <summary>
	/// Subscription length in days for each tier index; the totals multiply the daily rewards by
	/// this value.
	/// </summary>
	int[] daySub = { 30, 10, 7};
	private int subController;
	private string sku;
	private string priceDefault;
	void Start()
	{
		ItemManager.isSubcriptionShow = true;
		subController = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.subscription_controller);
		// Remote values above 2 are clamped to 2, the last of the three tier entries.
		if (subController > 2)
		{
			subController = 2;
		}

		// All three total labels show the same day count; for example, tier 1 shows 10.
		txtTotalDay1.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_total", daySub[subController], null);
		txtTotalDay2.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_total", daySub[subController], null);
		txtTotalDay3.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_total", daySub[subController], null);

		if(SubscriptionManager.showSubscription == SubscriptionState.GoldenSubscription)
		{
			InitGolden();
		}
		else if (SubscriptionManager.showSubscription == SubscriptionState.CrystalSubcription)
		{
			InitCrystal();
		}
		else if (SubscriptionManager.showSubscription == SubscriptionState.LegendarySubscription)
		{
			InitLegendary();
		}
		else if (SubscriptionManager.showSubscription == SubscriptionState.Nothing)
		{
			this.Hide();
		}
		// Must run after the Init method, which sets the sku and priceDefault this call reads.
		InitIapButton();

		btnClose.onClick.AddListener(() => { ClickClose();});
	}


	public void ClickClose(){
		ItemManager.isSubcriptionShow = false;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

		// The Init method sets idPackSub for the shown offer (1 golden, 2 crystal, 3 legendary),
		// so the count is kept separately for each offer.
		var showSub = Singleton<ItemManager>.Instance.GetCountShowSub(ItemManager.idPackSub);
		showSub = showSub + 1;
		Singleton<ItemManager>.Instance.SetCountShowSub(ItemManager.idPackSub, showSub);

		Hide(delegate
		{
			if (closeAction != null) {
				closeAction();
			}
		});
	}
		

	void OnDestroy(){
		ItemManager.isSubcriptionShow = false;
		if (closeAction != null) {
			closeAction();
		}
	}

	void InitIapButton(){
		// When the store returns no price for the SKU, the label shows the fixed default for the
		// offer.
		if (Singleton<InAppManager>.Instance.GetPrice(sku) == null) {
			priceSubscription.text = priceDefault;
		} else {
			priceSubscription.text = Singleton<InAppManager>.Instance.GetPrice(sku);
		}
		btnBuy.onClick.AddListener(ClickBuy);
	}

	void InitGolden(){
		txtOneTimeGold.text = Singleton<SubscriptionManager>.Instance.oneTimeGold[subController].ToString("N0");
		txtDailyGold.text = Singleton<SubscriptionManager>.Instance.dailyGold[subController].ToString("N0");
		txtDailyPower.text =  "X" + Singleton<SubscriptionManager>.Instance.dailyPower[subController].ToString("N0");
		txtDailySuper.text =  "X" + Singleton<SubscriptionManager>.Instance.dailySuper[subController].ToString("N0");

		// The total is the one-time grant plus days times the daily grant. For example, 1000
		// one-time plus 200 daily over 10 days gives 3000, and N0 formats it with group
		// separators.
		txtTotalGold.text = (Singleton<SubscriptionManager>.Instance.oneTimeGold[subController] + daySub[subController] * Singleton<SubscriptionManager>.Instance.dailyGold[subController]).ToString("N0");
		// The boosters have no one-time part, so their totals are days times the daily amount
		// only.
		txtTotalPower.text =  "X" + (daySub[subController] * Singleton<SubscriptionManager>.Instance.dailyPower[subController]).ToString("N0");
		txtTotalSuper.text =  "X" + (daySub[subController] * Singleton<SubscriptionManager>.Instance.dailySuper[subController]).ToString("N0");


		Golden.SetActive(true);
		sku = skuGolden;
		ItemManager.idPackSub = 1;
		priceDefault = "5$";
	}

	void InitCrystal(){
		txtOneTimeCrystal.text = Singleton<SubscriptionManager>.Instance.oneTimeCrystal[subController].ToString("N0");
		txtDailyCrystal.text = Singleton<SubscriptionManager>.Instance.dailyCrystal[subController].ToString("N0");
		txtDailyBomb.text =  "X" + Singleton<SubscriptionManager>.Instance.dailyBomd[subController].ToString("N0");
		txtDailyShield.text =  "X" + Singleton<SubscriptionManager>.Instance.dailyShield[subController].ToString("N0");

		txtTotalCrystal.text = (Singleton<SubscriptionManager>.Instance.oneTimeCrystal[subController] + daySub[subController] * Singleton<SubscriptionManager>.Instance.dailyCrystal[subController]).ToString("N0");
		txtTotalBomd.text = "X" + (daySub[subController] * Singleton<SubscriptionManager>.Instance.dailyBomd[subController]).ToString("N0");
		txtTotalShield.text = "X" + (daySub[subController] * Singleton<SubscriptionManager>.Instance.dailyShield[subController]).ToString("N0");


		Crystal.SetActive(true);
		sku = skuCrystal;
		ItemManager.idPackSub = 2;
		priceDefault = "10$";
	}

	void InitLegendary(){
		txtOneTimeNormalChest.text = "X" + Singleton<SubscriptionManager>.Instance.oneTimeNormal[subController].ToString("N0");
		txtOneTimeEpicChest.text = "X" + Singleton<SubscriptionManager>.Instance.oneTimeEpic[subController].ToString("N0");

		txtDailyNormalChest.text = "X" + Singleton<SubscriptionManager>.Instance.dailyNormal[subController].ToString("N0");
		txtDailyEpicChest.text =  "X" + Singleton<SubscriptionManager>.Instance.dailyEpic[subController].ToString("N0");
		txtDailyHeart.text =  "X" + Singleton<SubscriptionManager>.Instance.dailyHeart[subController].ToString("N0");

		// The chest totals include the one-time chests, while the heart total counts daily grants
		// only.
		txtTotalNormalChest.text = "X" + (Singleton<SubscriptionManager>.Instance.oneTimeNormal[subController] + daySub[subController] * Singleton<SubscriptionManager>.Instance.dailyNormal[subController]).ToString("N0");
		txtTotalEpicChest.text = "X" + (Singleton<SubscriptionManager>.Instance.oneTimeEpic[subController] + daySub[subController] * Singleton<SubscriptionManager>.Instance.dailyEpic[subController]).ToString("N0");
		txtTotalHeart.text =  "X" + (daySub[subController]* Singleton<SubscriptionManager>.Instance.dailyHeart[subController]).ToString("N0");


		Legendary.SetActive(true);
		sku = skuLegendary;
		ItemManager.idPackSub = 3;
		priceDefault = "40$";
	}

	public void ClickBuy(){
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// When the device is offline, no purchase starts: the check-internet dialog appears and
		// the popup stays open.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log("Error. Check internet connection!");
			ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet));
			return;
		}
		Singleton<InAppManager>.Instance.PurchaseProduct(sku, ItemManager.idPackSub, IapStatus.Subscription, (shop) =>
			{
				// On success the popup closes. Outside gameplay, where UIGameplay.instance is
				// null, the Giftcontrol subscription button is hidden before closeAction runs.
				if (shop.success){
					Hide(delegate {
						if (UIGameplay.instance == null) {
							Singleton<Giftcontrol>.Instance.btnSubscription.gameObject.SetActive(false);
						}
						if (closeAction != null) {
							closeAction();
						}
					});
				}
				else if (shop.cancel)
				{
					// A cancelled purchase only closes the popup and does not run closeAction.
					Hide(delegate { });
				}
				else
				{
					// Any other failure closes the popup and then shows the payment-failed dialog.
					Hide(delegate {
						ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
					});
				}
			});
	}

	public void Show(Action callback = null)
	{
		// A null callback keeps any closeAction from an earlier Show.
		if (callback != null) 
		{
			closeAction = callback;
		}
		base.Show();
	}
}
