/*
 * Runs in-app purchasing through Unity IAP. Start registers every id in skuListAndroid as a
 * consumable and initializes the store, OnInitialized keeps the controller and extensions in
 * static fields, and the price, currency and description getters read product metadata from them.
 * PurchaseProduct stores the pack code, pack kind, sale flag and result callback in fields; the
 * store later calls ProcessPurchase or OnPurchaseFailed, which read those fields back, so a second
 * PurchaseProduct before the first finishes overwrites them. ProcessPurchase validates the
 * receipt, grants contents through AddItem, adds VIP points, closes the open sale popup before the
 * VIP dialog, invokes the callback and sends analytics. RestorePurchases re-applies unlock flags
 * on Apple platforms and sets a flag that makes the next purchase flow skip VIP points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ABIPlugins;
using Facebook.MiniJSON;
using Firebase.Analytics;
using Localization;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

/// <summary>
/// Acts as the store listener passed to UnityPurchasing.Initialize, so the purchasing module calls
/// OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed on this object. Every
/// purchase result flows through the per-purchase fields below rather than through method
/// arguments.
/// </summary>
public class InAppManager : Singleton<InAppManager>, IStoreListener
{
	/// <summary>
	/// Written nowhere in the shown code; readiness is decided by IsInitialized from the two static
	/// store fields instead.
	/// </summary>
	private bool _isInitialized = false;

	/// <summary>
	/// Callback for the purchase in progress, set by PurchaseProduct and invoked with success from
	/// ProcessPurchase and with failure or cancel from OnPurchaseFailed. When it is null,
	/// ProcessPurchase still grants items but skips the VIP, popup and analytics steps.
	/// </summary>
	private Action<PurchaseCallBack> inAppCallback;

	/// <summary>
	/// Passed to the Google Play configuration as the public key in Start, so it must be set in the
	/// inspector before Start runs.
	/// </summary>
	public string lincenseKey;

	/// <summary>
	/// Product ids in a fixed order; the order matters because valueVip, the restore mapping and
	/// the VIP lookup all address products by position in this list.
	/// </summary>
	public List<string> skuListAndroid;

	/// <summary>
	/// Holds the first receipt returned by the validator in ProcessPurchase; it is overwritten on
	/// every valid purchase.
	/// </summary>
	private IPurchaseReceipt receiptProduct;

	/// <summary>
	/// Static so the controller survives independently of any instance; set once in OnInitialized,
	/// and every getter treats null as "store not ready".
	/// </summary>
	private static IStoreController m_StoreController;

	private static IExtensionProvider m_StoreExtensionProvider;

	private ProductMetadata m_ProductMetadata;

	/// <summary>
	/// Pack code for the purchase in progress; AddItem interprets it per iapStatus as a pack
	/// number, a gold amount, a spaceship index or a subscription state.
	/// </summary>
	private int coin;

	/// <summary>
	/// Selects which switch in AddItem interprets coin; set by PurchaseProduct together with coin.
	/// </summary>
	private IapStatus iapStatus;

	private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

	private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

	/// <summary>
	/// Whether the current purchase came from a sale offer; AddItem uses it to pick between sale
	/// and non-sale counters and to allow crystal doubling.
	/// </summary>
	private bool packSale;

	/// <summary>
	/// Set by RestorePurchases and cleared by the next purchase flow that sees it, which then
	/// awards no VIP points for that purchase. It stays true until such a flow runs, even on
	/// platforms where restore is refused.
	/// </summary>
	private bool isClickRestore = false;

	/// <summary>
	/// VIP points awarded per product, matched to skuListAndroid by position: a purchase of
	/// skuListAndroid[i] adds valueVip[i]. It holds 140 entries, so the two lists must be kept
	/// aligned when products are added or reordered.
	/// </summary>
	private int[] valueVip = new int[140]
	{
		10, 20, 5, 4, 20, 7, 30, 1, 20, 7,
		1, 20, 2, 10, 5, 10, 10, 3, 50, 2,
		20, 10, 10, 8, 3, 3, 5, 15, 7, 2,
		2, 6, 20, 10, 30, 10, 8, 1, 15, 20,
		6, 10, 3, 10, 20, 5, 4, 15, 50, 5,
		30, 4, 5, 1, 3, 5, 10, 20, 1, 1,
		2, 5, 10, 50, 40, 150, 100, 100, 70, 30,
		20, 20, 5, 10, 40, 5, 10, 15, 25, 50,
		20, 30, 30, 10, 50, 10, 7, 20, 20, 10,
		5, 10, 20, 5, 10, 20, 2, 5, 10, 20,
		50, 100, 2, 5, 10, 20, 50, 100, 100, 100,
		10, 20, 30, 2, 50, 12, 25, 10, 5, 100,
		40, 20, 10, 3, 3, 3, 40, 75, 30, 40,
		30, 2, 4, 8, 1, 4, 1, 3, 1, 6
	};

	/// <summary>
	/// Result callback for the store receipt verification coroutine; shared by all calls, so
	/// overlapping verifications report to the last callback stored.
	/// </summary>
	private Action<bool> callback;

	/// <summary>
	/// Ascending VIP thresholds. The level becomes the index of the first threshold the total VIP
	/// points are still below, or 12 once points reach the last threshold; for example 7 points
	/// fail 1, 2 and 5 and pass 10, giving level 3.
	/// </summary>
	private int[] _pointVipMax = new int[12]
	{
		1, 2, 5, 10, 20, 50, 100, 200, 500, 1000,
		1500, 2000
	};

	/// <summary>
	/// Returns early when initialized and does nothing otherwise; initialization itself happens in
	/// Start.
	/// </summary>
	private void OnEnable()
	{
		if (IsInitialized())
		{
			return;
		}
	}

	/// <summary>
	/// Ready only after OnInitialized has stored both the controller and the extension provider.
	/// </summary>
	private bool IsInitialized()
	{
		if (m_StoreController != null)
		{
			return m_StoreExtensionProvider != null;
		}
		return false;
	}

	/// <summary>
	/// Builds the store configuration and starts asynchronous initialization; the result arrives
	/// later in OnInitialized or OnInitializeFailed.
	/// </summary>
	private void Start()
	{
		// Keeps this object alive across scene loads so the store listener registered below stays
		// valid.
		UnityEngine.Object.DontDestroyOnLoad(this);
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Turns on mock billing in the Microsoft store configuration; it has no effect on the
		// other stores.
		builder.Configure<IMicrosoftConfiguration>().useMockBillingSystem = true;
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey(lincenseKey);
		// Every id is registered as Consumable, so the store does not treat any of them as a
		// permanent entitlement; permanent effects are kept in game prefs instead.
		for (int i = 0; i < skuListAndroid.Count; i++)
		{
			builder.AddProduct(skuListAndroid[i], ProductType.Consumable);
		}
		// Initialization is asynchronous; until OnInitialized runs, PurchaseProduct and
		// RestorePurchases only log a failure.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// On Apple platforms asks the store to restore transactions and, for each product that still
	/// has a receipt, sets the matching unlock pref. On every other platform it shows the failure
	/// dialog at once.
	/// </summary>
	public void RestorePurchases()
	{
		// Set before any check, so even a refused or uninitialized restore makes the next purchase
		// flow skip VIP points.
		isClickRestore = true;
		Debug.Log("RestorePurchases Click ...");
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			// The callback runs after the store finishes; restored transactions may also be
			// delivered through ProcessPurchase, where isClickRestore suppresses VIP points.
			m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(delegate(bool result)
			{
				if (result)
				{
					// Scans every product the controller knows, not only the ones restored now,
					// and acts on any that reports hasReceipt.
					for (int i = 0; i < m_StoreController.products.all.Length; i++)
					{
						if (m_StoreController.products.all[i].hasReceipt)
						{
							Debug.Log("Receipt " + m_StoreController.products.all[i].definition.id);
							// Maps list positions to rewards; this reads up to skuListAndroid[68],
							// so the list needs at least 69 entries whenever a receipt is found.
							// Several positions share a reward, for example 30 and 37 both set
							// spaceship 4.
							if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[7], StringComparison.Ordinal))
							{
								PlayerPrefs.SetInt("RemoveAdsNew", 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[30], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(4), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[37], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(4), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[3], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(5), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[42], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(5), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[40], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(6), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[51], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(6), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[21], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[5], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[6], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[11], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[63], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[64], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[0], StringComparison.Ordinal))
							{
								PlayerPrefs.SetInt("x2Gold", 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[9], StringComparison.Ordinal))
							{
								PlayerPrefs.SetInt("x2Gold", 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[67], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
							}
							else if (string.Equals(m_StoreController.products.all[i].definition.id, skuListAndroid[68], StringComparison.Ordinal))
							{
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
								DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
							}
							// Shown inside the loop, so the success dialog is shown once for each
							// product with a receipt, whether or not its id matched a branch
							// above.
							SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_restore_purchase_success));
						}
					}
				}
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			// Non-Apple platforms get the failure dialog; no store call is made.
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_restore_purchase_failded));
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/// <summary>
	/// Starts a purchase of sku. mCoin and miapStatus tell AddItem what to grant later, isSale
	/// picks sale counters and crystal doubling, and callback receives the outcome.
	/// </summary>
	public void PurchaseProduct(string sku, int mCoin, IapStatus miapStatus, Action<PurchaseCallBack> callback, bool isSale = true)
	{
		// All four fields are written before the readiness check, so a purchase that cannot start
		// still replaces the previous purchase's settings.
		packSale = isSale;
		iapStatus = miapStatus;
		coin = mCoin;
		inAppCallback = callback;
		// If the store is not ready or the product is missing or unavailable, the method only logs
		// and the callback is never called.
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(sku);
			if (product != null && product.availableToPurchase)
			{
				Debug.Log($"Purchasing product asychronously: '{product.definition.id}'");
				// Completion arrives asynchronously in ProcessPurchase or OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	/// <summary>
	/// Stores both store handles; from this point IsInitialized returns true and the getters return
	/// real metadata.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	/// <summary>
	/// Only logs; the handles stay null, so later purchases and restores report "not initialized".
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Runs the VIP and popup part of a successful purchase for the given product id without
	/// validating a receipt, granting items through AddItem or sending purchase analytics. It
	/// invokes inAppCallback without a null check, so a callback must have been set by
	/// PurchaseProduct first.
	/// </summary>
	private void TestPurchaseSuccess(string purchase_purchasedProduct_definition_id)
	{
		int vipLevel = DecodeData.Get(GAMESTATE.VIP);
		DailyQuestManager.UpdateData(1, TypeDailyQuest.PVP, 27);
		// TimesPurchase counts purchases: a player at VIP level 0 restarts it at 1, while a
		// higher-level player's nonzero count is incremented. A higher-level player whose count is
		// 0 keeps 0.
		if (vipLevel == 0)
		{
			PlayerPrefs.SetInt("TimesPurchase", 1);
		}
		else if (PlayerPrefs.GetInt("TimesPurchase") != 0)
		{
			int timesPurchase = PlayerPrefs.GetInt("TimesPurchase");
			timesPurchase++;
			PlayerPrefs.SetInt("TimesPurchase", timesPurchase);
		}
		int vipPointTake = 0;
		// Restore-driven purchases skip VIP points and consume the flag instead.
		if (!isClickRestore)
		{
			int vipPoint = DecodeData.Get(GAMESTATE.VIP_POINT);
			// Does not stop at the first match: an id listed twice adds both values, and
			// vipPointTake keeps the last one. An id not in the list adds nothing and leaves
			// vipPointTake at 0.
			for (int i = 0; i < skuListAndroid.Count; i++)
			{
				if (skuListAndroid[i] == purchase_purchasedProduct_definition_id)
				{
					vipPoint += valueVip[i];
					vipPointTake = valueVip[i];
				}
			}
			DecodeData.Set(GAMESTATE.VIP_POINT, vipPoint);
			// Finds the first threshold above the new total and sets that index as the level; for
			// example 0 points stop at index 0. If no threshold is above the total, the last pass
			// sets the level to 12.
			for (int j = 0; j < _pointVipMax.Length; j++)
			{
				if (vipPoint < _pointVipMax[j])
				{
					Singleton<ItemManager>.Instance.SetVip(j, _pointVipMax.Length);
					break;
				}
				if (j == _pointVipMax.Length - 1)
				{
					Singleton<ItemManager>.Instance.SetVip(_pointVipMax.Length, _pointVipMax.Length);
				}
			}
			int newVipLevel = DecodeData.Get(GAMESTATE.VIP);
			// Compares the level read again after SetVip with the one read before, so events fire
			// only when this purchase changed the level.
			if (newVipLevel != vipLevel)
			{
				if (newVipLevel == 2)
				{
					SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_2");
				}
				else if (newVipLevel == 3)
				{
					SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_3");
				}
				else if (newVipLevel == 4)
				{
					SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_4");
				}
				// Every level change is logged, while only levels 2, 3 and 4 also get an
				// attribution event.
				FirebaseAnalytics.LogEvent("VIP-" + newVipLevel, string.Empty, 1);
			}
		}
		else
		{
			isClickRestore = false;
		}
		PurchaseCallBack purchaseCallBack = new PurchaseCallBack();
		purchaseCallBack.success = true;
		purchaseCallBack.vipPoint = vipPointTake;
		// Only the first open popup in this order is closed, and the VIP dialog appears in its
		// hide callback, after it closes. This chain has no PVP sale branch.
		if (ItemManager.isStarterPackShow)
		{
			SingletonPopup<UIRecommendStartpack>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else if (ItemManager.isSaleInappShow)
		{
			SingletonPopup<DialogSaleItem>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else if (ItemManager.isSubcriptionShow)
		{
			SingletonPopup<UiSubscription>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else if (ItemManager.isBestSaleShow)
		{
			SingletonPopup<UIBestSale>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else
		{
			SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
		}
		// The callback runs right after the popup requests, before any hide animation has
		// finished.
		inAppCallback(purchaseCallBack);
	}

	/// <summary>
	/// Store callback for a completed purchase. It validates the receipt locally, then on success
	/// grants items, sends the purchase token for server validation, updates the purchase count and
	/// VIP level, shows the reward popup, calls the stored callback and sends revenue analytics.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchase)
	{
		string receipt = purchase.purchasedProduct.receipt;
		bool isValid = true;
		// Checks signatures against the embedded Google Play and Apple tangle data and the app
		// bundle id; a receipt that fails the check throws IAPSecurityException.
		CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
		try
		{
			IPurchaseReceipt[] receipts = validator.Validate(purchase.purchasedProduct.receipt);
			Debug.Log("Length Of Receipt" + receipts.Length);
			// Keeps only the first of possibly several receipts; the loop below merely logs all of
			// them.
			receiptProduct = receipts[0];
			Debug.Log("Receipt is valid. Contents:");
			foreach (IPurchaseReceipt purchaseReceipt in receipts)
			{
				Debug.Log(purchaseReceipt.productID);
				Debug.Log(purchaseReceipt.purchaseDate.ToString());
				Debug.Log(purchaseReceipt.transactionID);
			}
		}
		catch (IAPSecurityException)
		{
			// Any other exception type is not caught here and escapes ProcessPurchase.
			Debug.Log("Invalid receipt, not unlocking content");
			isValid = false;
		}
		// An invalid receipt grants nothing, yet the method still returns Complete below, so the
		// store treats the transaction as finished either way.
		if (isValid)
		{
			Debug.Log("purchaseSucceededEvent:" + purchase);
			Singleton<AnalysticManager>.Instance.IAP(purchase.purchasedProduct.definition.id);
			DailyQuestManager.UpdateData(1, TypeDailyQuest.PVP, 27);
			// Items are granted before the callback null check, so they are added even when no
			// callback was stored.
			AddItem(coin);
			// Reads the Unity IAP receipt wrapper, parses its Payload as JSON, then parses the
			// Payload's json string again to reach purchaseToken. This nested layout is the Google
			// Play shape, and a missing key throws here after AddItem has already run.
			RecieptIap recieptIap = JsonUtility.FromJson<RecieptIap>(purchase.purchasedProduct.receipt);
			Dictionary<string, object> payload = Json.Deserialize(recieptIap.Payload) as Dictionary<string, object>;
			string payloadJson = (string)payload["json"];
			Dictionary<string, object> purchaseData = Json.Deserialize(payloadJson) as Dictionary<string, object>;
			string purchaseToken = (string)purchaseData["purchaseToken"];
			// Sends the product id, a fixed package name and the token to the server validation
			// request; its result is not awaited here.
			DungRequestBehaviour.mValidateIAPGoogle.Request(purchase.purchasedProduct.definition.id, "com.alien.shooter.galaxy.attack", purchaseToken);
			// Everything from here on needs a stored callback; a purchase with no callback skips
			// the VIP, popup and revenue steps.
			if (inAppCallback != null)
			{
				// Read before VIP points are added, so it is the level before this purchase and
				// drives both the first-purchase analytics and the level change check.
				int vipLevel = DecodeData.Get(GAMESTATE.VIP);
				if (vipLevel == 0)
				{
					Singleton<AnalysticManager>.Instance.IapTimes(purchase.purchasedProduct.definition.id, 1, TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.spend_user), TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.not_spend_user));
					PlayerPrefs.SetInt("TimesPurchase", 1);
					Singleton<AnalysticManager>.Instance.FirstIap(purchase.purchasedProduct.definition.id);
					// The Day1InAppGame event fires only for a first purchase made on return day 1
					// or earlier, while Pass3Days is still 0.
					if (HomeController.dayReturn <= 1 && PlayerPrefs.GetInt("Pass3Days", 0) == 0)
					{
						FirebaseAnalytics.LogEvent("Day1InAppGame", "SKU", purchase.purchasedProduct.definition.id);
					}
				}
				else if (PlayerPrefs.GetInt("TimesPurchase") != 0)
				{
					int timesPurchase = PlayerPrefs.GetInt("TimesPurchase");
					timesPurchase++;
					Singleton<AnalysticManager>.Instance.IapTimes(purchase.purchasedProduct.definition.id, timesPurchase, TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.spend_user), TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.not_spend_user));
					PlayerPrefs.SetInt("TimesPurchase", timesPurchase);
				}
				int vipPointTake = 0;
				// The same VIP point rule as in TestPurchaseSuccess: matched positions add
				// valueVip entries, a restore skips the award, and the threshold scan sets the
				// level.
				if (!isClickRestore)
				{
					int vipPoint = DecodeData.Get(GAMESTATE.VIP_POINT);
					for (int i = 0; i < skuListAndroid.Count; i++)
					{
						if (skuListAndroid[i] == purchase.purchasedProduct.definition.id)
						{
							vipPoint += valueVip[i];
							vipPointTake = valueVip[i];
						}
					}
					DecodeData.Set(GAMESTATE.VIP_POINT, vipPoint);
					for (int j = 0; j < _pointVipMax.Length; j++)
					{
						if (vipPoint < _pointVipMax[j])
						{
							Singleton<ItemManager>.Instance.SetVip(j, _pointVipMax.Length);
							break;
						}
						if (j == _pointVipMax.Length - 1)
						{
							Singleton<ItemManager>.Instance.SetVip(_pointVipMax.Length, _pointVipMax.Length);
						}
					}
					int newVipLevel = DecodeData.Get(GAMESTATE.VIP);
					if (newVipLevel != vipLevel)
					{
						if (newVipLevel == 2)
						{
							SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_2");
						}
						else if (newVipLevel == 3)
						{
							SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_3");
						}
						else if (newVipLevel == 4)
						{
							SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_4");
						}
						FirebaseAnalytics.LogEvent("VIP-" + newVipLevel, string.Empty, 1);
					}
				}
				else
				{
					isClickRestore = false;
				}
				PurchaseCallBack purchaseCallBack = new PurchaseCallBack();
				purchaseCallBack.success = true;
				purchaseCallBack.vipPoint = vipPointTake;
				// Unlike the other two flows, this chain also checks the PVP sale popup, which is
				// tested after the starter pack and before the daily sale.
				if (ItemManager.isStarterPackShow)
				{
					SingletonPopup<UIRecommendStartpack>.Instance.Hide(delegate
					{
						SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
					});
				}
				else if (ItemManager.isPVPInappShow)
				{
					SingletonPopup<UIPVPSale>.Instance.Hide(delegate
					{
						SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
					});
				}
				else if (ItemManager.isSaleInappShow)
				{
					SingletonPopup<DialogSaleItem>.Instance.Hide(delegate
					{
						SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
					});
				}
				else if (ItemManager.isSubcriptionShow)
				{
					SingletonPopup<UiSubscription>.Instance.Hide(delegate
					{
						SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
					});
				}
				else if (ItemManager.isBestSaleShow)
				{
					SingletonPopup<UIBestSale>.Instance.Hide(delegate
					{
						SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
					});
				}
				else
				{
					SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
				}
				// Called before the analytics block, so a failure while reading metadata or
				// sending events cannot stop the caller from hearing about the purchase.
				inAppCallback(purchaseCallBack);
				// Exceptions from metadata access or the analytics SDKs are only logged, so a
				// failed tracking call does not undo the grant.
				try
				{
					string id = purchase.purchasedProduct.definition.id;
					decimal localizedPrice = purchase.purchasedProduct.metadata.localizedPrice;
					string isoCurrencyCode = purchase.purchasedProduct.metadata.isoCurrencyCode;
					string localizedDescription = purchase.purchasedProduct.metadata.localizedDescription;
					TrackAppflyerPurchase(id, localizedPrice, isoCurrencyCode);
					FirebaseAnalytics.LogEvent("Inapp", id, 1);
					Debug.Log("Price" + localizedPrice + " Currentcy Code" + isoCurrencyCode);
					// The decimal price is narrowed to float for the Facebook purchase event.
					SingletonGame<FBManager>.Instance.PushPurchaseEventFB((float)localizedPrice, isoCurrencyCode, id, localizedDescription);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
				}
			}
		}
		// Complete tells Unity IAP not to send this transaction again on later launches.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Runs the granting, counting, VIP, popup, callback and analytics steps of ProcessPurchase for
	/// an already accepted purchase, without receipt validation or the server token request. Its
	/// popup chain has no PVP sale branch.
	/// </summary>
	private void DoneInapp(PurchaseEventArgs purchase)
	{
		Debug.Log("purchaseSucceededEvent:" + purchase);
		Singleton<AnalysticManager>.Instance.IAP(purchase.purchasedProduct.definition.id);
		DailyQuestManager.UpdateData(1, TypeDailyQuest.PVP, 27);
		AddItem(coin);
		// Items are already granted at this point; without a stored callback the rest of the
		// bookkeeping is skipped.
		if (inAppCallback == null)
		{
			return;
		}
		int vipLevel = DecodeData.Get(GAMESTATE.VIP);
		if (vipLevel == 0)
		{
			Singleton<AnalysticManager>.Instance.IapTimes(purchase.purchasedProduct.definition.id, 1, TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.spend_user), TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.not_spend_user));
			PlayerPrefs.SetInt("TimesPurchase", 1);
			Singleton<AnalysticManager>.Instance.FirstIap(purchase.purchasedProduct.definition.id);
			if (HomeController.dayReturn <= 1 && PlayerPrefs.GetInt("Pass3Days", 0) == 0)
			{
				FirebaseAnalytics.LogEvent("Day1InAppGame", "SKU", purchase.purchasedProduct.definition.id);
			}
		}
		else if (PlayerPrefs.GetInt("TimesPurchase") != 0)
		{
			int timesPurchase = PlayerPrefs.GetInt("TimesPurchase");
			timesPurchase++;
			Singleton<AnalysticManager>.Instance.IapTimes(purchase.purchasedProduct.definition.id, timesPurchase, TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.spend_user), TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.not_spend_user));
			PlayerPrefs.SetInt("TimesPurchase", timesPurchase);
		}
		int vipPointTake = 0;
		if (!isClickRestore)
		{
			int vipPoint = DecodeData.Get(GAMESTATE.VIP_POINT);
			for (int i = 0; i < skuListAndroid.Count; i++)
			{
				if (skuListAndroid[i] == purchase.purchasedProduct.definition.id)
				{
					vipPoint += valueVip[i];
					vipPointTake = valueVip[i];
				}
			}
			DecodeData.Set(GAMESTATE.VIP_POINT, vipPoint);
			for (int j = 0; j < _pointVipMax.Length; j++)
			{
				if (vipPoint < _pointVipMax[j])
				{
					Singleton<ItemManager>.Instance.SetVip(j, _pointVipMax.Length);
					break;
				}
				if (j == _pointVipMax.Length - 1)
				{
					Singleton<ItemManager>.Instance.SetVip(_pointVipMax.Length, _pointVipMax.Length);
				}
			}
			int newVipLevel = DecodeData.Get(GAMESTATE.VIP);
			if (newVipLevel != vipLevel)
			{
				if (newVipLevel == 2)
				{
					SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_2");
				}
				else if (newVipLevel == 3)
				{
					SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_3");
				}
				else if (newVipLevel == 4)
				{
					SingletonGame<FBManager>.Instance.AppsFlyerTrackEvent("Vip_4");
				}
				FirebaseAnalytics.LogEvent("VIP-" + newVipLevel, string.Empty, 1);
			}
		}
		else
		{
			isClickRestore = false;
		}
		PurchaseCallBack purchaseCallBack = new PurchaseCallBack();
		purchaseCallBack.success = true;
		purchaseCallBack.vipPoint = vipPointTake;
		if (ItemManager.isStarterPackShow)
		{
			SingletonPopup<UIRecommendStartpack>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else if (ItemManager.isSaleInappShow)
		{
			SingletonPopup<DialogSaleItem>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else if (ItemManager.isSubcriptionShow)
		{
			SingletonPopup<UiSubscription>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else if (ItemManager.isBestSaleShow)
		{
			SingletonPopup<UIBestSale>.Instance.Hide(delegate
			{
				SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
			});
		}
		else
		{
			SingletonPopup<DialogGetVipPoint>.Instance.Show(vipPointTake);
		}
		inAppCallback(purchaseCallBack);
		try
		{
			string id = purchase.purchasedProduct.definition.id;
			decimal localizedPrice = purchase.purchasedProduct.metadata.localizedPrice;
			string isoCurrencyCode = purchase.purchasedProduct.metadata.isoCurrencyCode;
			string localizedDescription = purchase.purchasedProduct.metadata.localizedDescription;
			TrackAppflyerPurchase(id, localizedPrice, isoCurrencyCode);
			FirebaseAnalytics.LogEvent("Inapp", id, 1);
			Debug.Log("Price" + localizedPrice + " Currentcy Code" + isoCurrencyCode);
			SingletonGame<FBManager>.Instance.PushPurchaseEventFB((float)localizedPrice, isoCurrencyCode, id, localizedDescription);
		}
		catch (Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}

	/// <summary>
	/// Sends an AppsFlyer af_purchase rich event whose revenue is the decimal cost turned into a
	/// string, with the quantity always "1".
	/// </summary>
	public void TrackAppflyerPurchase(string purchaseId, decimal cost, string currency)
	{
		Dictionary<string, string> eventValues = new Dictionary<string, string>();
		eventValues.Add("af_revenue", cost.ToString());
		eventValues.Add("af_content_id", purchaseId);
		eventValues.Add("af_currency", currency);
		eventValues.Add("af_quantity", "1");
		AppsFlyer.trackRichEvent("af_purchase", eventValues);
	}

	/// <summary>
	/// Returns the store's formatted local price, or null when the store is not ready or the id is
	/// unknown, so callers must handle null.
	/// </summary>
	public string GetPrice(string sku)
	{
		if (m_StoreController == null)
		{
			return null;
		}
		Product product = m_StoreController.products.WithID(sku);
		if (product != null)
		{
			return product.metadata.localizedPriceString;
		}
		return null;
	}

	/// <summary>
	/// Numeric counterpart of GetPrice; 0 stands for both "store not ready" and "unknown id".
	/// </summary>
	public float GetPriceValue(string sku)
	{
		if (m_StoreController == null)
		{
			return 0f;
		}
		Product product = m_StoreController.products.WithID(sku);
		if (product != null)
		{
			return (float)product.metadata.localizedPrice;
		}
		return 0f;
	}

	/// <summary>
	/// Falls back to the literal "UnKnow" both before initialization and for ids the store does not
	/// list.
	/// </summary>
	public string GetDescription(string sku)
	{
		if (m_StoreController == null)
		{
			return "UnKnow";
		}
		Product product = m_StoreController.products.WithID(sku);
		if (product != null)
		{
			Debug.Log("CurrentCode........." + product.metadata.isoCurrencyCode);
			return product.metadata.localizedDescription;
		}
		Debug.Log("Product NUll null.........");
		return "UnKnow";
	}

	/// <summary>
	/// Falls back to "USD" when no metadata is available, so callers cannot tell a real USD price
	/// from a missing product.
	/// </summary>
	public string GetCurrencyCode(string sku)
	{
		if (m_StoreController == null)
		{
			return "USD";
		}
		Product product = m_StoreController.products.WithID(sku);
		if (product != null)
		{
			Debug.Log("CurrentCode........." + product.metadata.isoCurrencyCode);
			return product.metadata.isoCurrencyCode;
		}
		Debug.Log("Product NUll null.........");
		return "USD";
	}

	/// <summary>
	/// Reports failure to the stored callback with success false; cancel is true only when the
	/// player cancelled. With no stored callback, the failure is only logged.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log($"OnPurchaseFailed: FAIL. Product: '{product.definition.storeSpecificId}', PurchaseFailureReason: {failureReason}");
		if (inAppCallback != null)
		{
			PurchaseCallBack purchaseCallBack = new PurchaseCallBack();
			purchaseCallBack.success = false;
			purchaseCallBack.cancel = false;
			if (failureReason == PurchaseFailureReason.UserCancelled)
			{
				purchaseCallBack.cancel = true;
			}
			inAppCallback(purchaseCallBack);
		}
	}

	/// <summary>
	/// Grants the contents of a purchase. iapStatus chooses the table and coin chooses the entry;
	/// codes a table does not list grant nothing, except in BuyItem, where unlisted codes are
	/// treated as a gold amount.
	/// </summary>
	private void AddItem(int coin)
	{
		// BuyItem packs always record the shop counter through SetCountNotSaleShow, whatever
		// packSale is.
		if (iapStatus == IapStatus.BuyItem)
		{
			switch (coin)
			{
			// Pack 0 sets four spaceship prefs at once and shows their four icons with zero
			// counts.
			case 0:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(4), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(5), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(6), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
				int[] thisItem3 = new int[4]
				{
					17,
					18,
					19,
					20
				};
				int[] thisValue3 = new int[4];
				UIRewardAll.instance.ShowItem(thisItem3, thisValue3);
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(0);
				break;
			}
			// Adds 10 of each of the five consumables, calling each matching Update method so
			// ItemManager can refresh or persist it.
			case 1:
				ItemManager.numPower += 10;
				Singleton<ItemManager>.Instance.UpdateNumPower();
				ItemManager.numSuper += 10;
				Singleton<ItemManager>.Instance.UpdateNumSuper();
				ItemManager.numLife += 10;
				Singleton<ItemManager>.Instance.UpdateNumLife();
				ItemManager.numBoom += 10;
				Singleton<ItemManager>.Instance.UpdateNumBoom();
				ItemManager.numShield += 10;
				Singleton<ItemManager>.Instance.UpdateNumShield();
				UIRewardAll.instance.ShowItem(new int[5]
				{
					3,
					4,
					6,
					7,
					5
				}, new int[5]
				{
					10,
					10,
					10,
					10,
					10
				});
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(1);
				break;
			case 2:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
				ItemManager.numBoom += 20;
				Singleton<ItemManager>.Instance.UpdateNumBoom();
				ItemManager.numShield += 20;
				Singleton<ItemManager>.Instance.UpdateNumShield();
				// Mixed bundle: one spaceship, 20 boom, 20 shield and 200000 gold. The reward
				// icons and values are parallel arrays, so they must keep the same length and
				// order.
				Singleton<GoldInapp>.Instance.UpdateGold(200000, CollectGold.IAP);
				int[] thisItem2 = new int[4]
				{
					20,
					7,
					5,
					1
				};
				int[] thisValue2 = new int[4]
				{
					0,
					20,
					20,
					200000
				};
				UIRewardAll.instance.ShowItem(thisItem2, thisValue2);
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(2);
				break;
			}
			case 3:
				ItemManager.numPower += 5;
				Singleton<ItemManager>.Instance.UpdateNumPower();
				ItemManager.numSuper += 5;
				Singleton<ItemManager>.Instance.UpdateNumSuper();
				ItemManager.numLife += 5;
				Singleton<ItemManager>.Instance.UpdateNumLife();
				Singleton<GoldInapp>.Instance.UpdateGold(10000, CollectGold.IAP);
				UIRewardAll.instance.ShowItem(new int[4]
				{
					3,
					4,
					6,
					1
				}, new int[4]
				{
					5,
					5,
					5,
					10000
				});
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(3);
				break;
			case 4:
			{
				// Adds 10 miniship tickets and refreshes the miniship UI only if it exists in the
				// current scene.
				Singleton<ItemManager>.Instance.SetTicketMiniship(10);
				DailyQuestManager.UpdateData(1, TypeDailyQuest.CAMPAIN, 7);
				if (UIMiniShip.instance != null)
				{
					UIMiniShip.instance.SetInfo();
				}
				int[] thisItem = new int[1]
				{
					34
				};
				int[] thisValue = new int[1]
				{
					10
				};
				UIRewardAll.instance.ShowItem(thisItem, thisValue);
				Singleton<AnalysticManager>.Instance.CollectTicket(10, CollectTicket.Inapp.ToString());
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(4);
				break;
			}
			case 5:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(4), 1);
				int[] thisItem13 = new int[1]
				{
					17
				};
				int[] thisValue13 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem13, thisValue13);
				break;
			}
			case 6:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(5), 1);
				int[] thisItem12 = new int[1]
				{
					18
				};
				int[] thisValue12 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem12, thisValue12);
				break;
			}
			case 7:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(6), 1);
				int[] thisItem11 = new int[1]
				{
					19
				};
				int[] thisValue11 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem11, thisValue11);
				break;
			}
			case 8:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
				int[] thisItem10 = new int[1]
				{
					20
				};
				int[] thisValue10 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem10, thisValue10);
				break;
			}
			case 9:
				// Adds 15 normal and 15 epic chests, both tagged with the IAP source.
				Singleton<ItemManager>.Instance.AddNormalChest(15, CollectChest.IAP);
				Singleton<ItemManager>.Instance.AddEpicChest(15, CollectChest.IAP);
				UIRewardAll.instance.ShowItem(new int[2]
				{
					24,
					25
				}, new int[2]
				{
					15,
					15
				});
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(9);
				break;
			// Only sets the x2Gold pref, with no reward popup and no counter update.
			case 10:
				PlayerPrefs.SetInt("x2Gold", 1);
				break;
			case 11:
				Singleton<GoldInapp>.Instance.UpdateGold(100000, CollectGold.IAP);
				Singleton<GoldInapp>.Instance.UpdateCrystal(50, CollectCrystal.IAP);
				ItemManager.numBoom += 5;
				Singleton<ItemManager>.Instance.UpdateNumBoom();
				ItemManager.numShield += 5;
				Singleton<ItemManager>.Instance.UpdateNumShield();
				UIRewardAll.instance.ShowItem(new int[4]
				{
					1,
					2,
					33,
					5
				}, new int[4]
				{
					100000,
					50,
					5,
					5
				});
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(11);
				break;
			// Codes 12, 13 and 16 grant nothing in the BuyItem table; in the SaleDaily table they
			// have rewards.
			case 12:
				break;
			case 13:
				break;
			case 14:
				Singleton<GoldInapp>.Instance.UpdateGold(1000000, CollectGold.IAP);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
				UIRewardAll.instance.ShowItem(new int[3]
				{
					1,
					21,
					22
				}, new int[3]
				{
					1000000,
					0,
					0
				});
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(14);
				break;
			case 15:
				Singleton<GoldInapp>.Instance.UpdateGold(1000000, CollectGold.IAP);
				Singleton<GoldInapp>.Instance.UpdateCrystal(400, CollectCrystal.IAP);
				ItemManager.numLife += 50;
				Singleton<ItemManager>.Instance.UpdateNumLife();
				UIRewardAll.instance.ShowItem(new int[3]
				{
					1,
					2,
					6
				}, new int[3]
				{
					1000000,
					400,
					50
				});
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(15);
				break;
			case 16:
				break;
			case 17:
				// Raises each of the three card levels to at least 3 without lowering any level
				// that is already higher.
				if (DecodeData.Get(GAMESTATE.CARD_POWER) < 3)
				{
					DecodeData.Set(GAMESTATE.CARD_POWER, 3);
				}
				if (DecodeData.Get(GAMESTATE.CARD_DAMAGE) < 3)
				{
					DecodeData.Set(GAMESTATE.CARD_DAMAGE, 3);
				}
				if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME) < 3)
				{
					DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, 3);
				}
				UIRewardAll.instance.ShowItem(new int[3]
				{
					38,
					39,
					40
				}, new int[3]);
				Singleton<ItemManager>.Instance.SetCountNotSaleShow(17);
				break;
			// Codes 50 to 54 add event coins through Manager and show them with reward icon 26:
			// 400, 2000, 5000, 12000 and 40000.
			case 50:
				Singleton<Manager>.Instance.UpdateEventCoin(400);
				UIRewardAll.instance.ShowItem(new int[1]
				{
					26
				}, new int[1]
				{
					400
				});
				break;
			case 51:
				Singleton<Manager>.Instance.UpdateEventCoin(2000);
				UIRewardAll.instance.ShowItem(new int[1]
				{
					26
				}, new int[1]
				{
					2000
				});
				break;
			case 52:
				Singleton<Manager>.Instance.UpdateEventCoin(5000);
				UIRewardAll.instance.ShowItem(new int[1]
				{
					26
				}, new int[1]
				{
					5000
				});
				break;
			case 53:
				Singleton<Manager>.Instance.UpdateEventCoin(12000);
				UIRewardAll.instance.ShowItem(new int[1]
				{
					26
				}, new int[1]
				{
					12000
				});
				break;
			case 54:
				Singleton<Manager>.Instance.UpdateEventCoin(40000);
				UIRewardAll.instance.ShowItem(new int[1]
				{
					26
				}, new int[1]
				{
					40000
				});
				break;
			// Codes 101 to 105 each add 10 of a single consumable, in the same order as pack 1:
			// power, super, life, boom, shield.
			case 101:
				ItemManager.numPower += 10;
				Singleton<ItemManager>.Instance.UpdateNumPower();
				UIRewardAll.instance.ShowItem(new int[1]
				{
					3
				}, new int[1]
				{
					10
				});
				break;
			case 102:
				ItemManager.numSuper += 10;
				Singleton<ItemManager>.Instance.UpdateNumSuper();
				UIRewardAll.instance.ShowItem(new int[1]
				{
					4
				}, new int[1]
				{
					10
				});
				break;
			case 103:
				ItemManager.numLife += 10;
				Singleton<ItemManager>.Instance.UpdateNumLife();
				UIRewardAll.instance.ShowItem(new int[1]
				{
					6
				}, new int[1]
				{
					10
				});
				break;
			case 104:
				ItemManager.numBoom += 10;
				Singleton<ItemManager>.Instance.UpdateNumBoom();
				UIRewardAll.instance.ShowItem(new int[1]
				{
					7
				}, new int[1]
				{
					10
				});
				break;
			case 105:
				ItemManager.numShield += 10;
				Singleton<ItemManager>.Instance.UpdateNumShield();
				UIRewardAll.instance.ShowItem(new int[1]
				{
					5
				}, new int[1]
				{
					10
				});
				break;
			// Sets the ad removal pref and also grants 2000 gold.
			case 106:
				PlayerPrefs.SetInt("RemoveAdsNew", 1);
				Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.IAP);
				UIRewardAll.instance.ShowItem(new int[1]
				{
					1
				}, new int[1]
				{
					2000
				});
				break;
			// Crystal packs 107 to 111 double when the x2Crystal pref is 1 and the pack is on
			// sale, or else when a one-time offer is active and still unused for this code. Only
			// the one-time path consumes its offer; x2Crystal is not cleared here. For example,
			// 107 with doubling gives 800.
			case 107:
			{
				int multiplier = 1;
				// x2Crystal is switched on by SaleDaily pack 12.
				if (PlayerPrefs.GetInt("x2Crystal", 0) == 1 && packSale)
				{
					Singleton<AnalysticManager>.Instance.IapX2Crystal("crystal6");
					multiplier = 2;
				}
				else if (ItemManager.isOneTimeOffer && Singleton<ItemManager>.Instance.GetOneTimeOffer(coin) == 1)
				{
					multiplier = 2;
					Singleton<ItemManager>.Instance.SetOneTimeOffer(coin);
				}
				// The same product is applied to both the grant and the popup, so the shown amount
				// matches what was added.
				Singleton<GoldInapp>.Instance.UpdateCrystal(400 * multiplier, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(400 * multiplier);
				break;
			}
			case 108:
			{
				int multiplier = 1;
				if (PlayerPrefs.GetInt("x2Crystal", 0) == 1 && packSale)
				{
					Singleton<AnalysticManager>.Instance.IapX2Crystal("crystal5");
					multiplier = 2;
				}
				else if (ItemManager.isOneTimeOffer && Singleton<ItemManager>.Instance.GetOneTimeOffer(coin) == 1)
				{
					multiplier = 2;
					Singleton<ItemManager>.Instance.SetOneTimeOffer(coin);
				}
				Singleton<GoldInapp>.Instance.UpdateCrystal(120 * multiplier, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(120 * multiplier);
				break;
			}
			case 109:
			{
				int multiplier = 1;
				if (PlayerPrefs.GetInt("x2Crystal", 0) == 1 && packSale)
				{
					Singleton<AnalysticManager>.Instance.IapX2Crystal("crystal4");
					multiplier = 2;
				}
				else if (ItemManager.isOneTimeOffer && Singleton<ItemManager>.Instance.GetOneTimeOffer(coin) == 1)
				{
					multiplier = 2;
					Singleton<ItemManager>.Instance.SetOneTimeOffer(coin);
				}
				Singleton<GoldInapp>.Instance.UpdateCrystal(50 * multiplier, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(50 * multiplier);
				break;
			}
			case 110:
			{
				int multiplier = 1;
				if (PlayerPrefs.GetInt("x2Crystal", 0) == 1 && packSale)
				{
					multiplier = 2;
					Singleton<AnalysticManager>.Instance.IapX2Crystal("crystal3");
				}
				else if (ItemManager.isOneTimeOffer && Singleton<ItemManager>.Instance.GetOneTimeOffer(coin) == 1)
				{
					multiplier = 2;
					Singleton<ItemManager>.Instance.SetOneTimeOffer(coin);
				}
				Singleton<GoldInapp>.Instance.UpdateCrystal(20 * multiplier, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(20 * multiplier);
				break;
			}
			case 111:
			{
				int multiplier = 1;
				if (PlayerPrefs.GetInt("x2Crystal", 0) == 1 && packSale)
				{
					Singleton<AnalysticManager>.Instance.IapX2Crystal("crystal9999");
					multiplier = 2;
				}
				else if (ItemManager.isOneTimeOffer && Singleton<ItemManager>.Instance.GetOneTimeOffer(coin) == 1)
				{
					multiplier = 2;
					Singleton<ItemManager>.Instance.SetOneTimeOffer(coin);
				}
				Singleton<GoldInapp>.Instance.UpdateCrystal(800 * multiplier, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(800 * multiplier);
				break;
			}
			// Pack 112 gives 6 crystals, or 10 when firstCrystalPrice is 3, doubled only through
			// x2Crystal with packSale; the one-time offer does not apply. For example, price mode
			// 3 with doubling gives 20.
			case 112:
			{
				int multiplier = 1;
				int crystal = 6;
				if (PlayerPrefs.GetInt("x2Crystal", 0) == 1 && packSale)
				{
					Singleton<AnalysticManager>.Instance.IapX2Crystal("crystal199");
					multiplier = 2;
				}
				if (ItemManager.firstCrystalPrice == 3)
				{
					crystal = 10;
				}
				Singleton<GoldInapp>.Instance.UpdateCrystal(crystal * multiplier, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(crystal * multiplier);
				break;
			}
			// Any other code is a gold amount. Six amounts have a one-shot doubling flag that is
			// cleared after use; for example, 13000 with x2Inapp3 set grants and shows 26000 and
			// resets the flag, while a second purchase grants 13000.
			default:
				if (coin == 4000 && PlayerPrefs.GetInt("x2Inapp1", 0) == 1)
				{
					Singleton<AnalysticManager>.Instance.IapX2Gold("item199");
					Singleton<GoldInapp>.Instance.UpdateGold(coin * 2, CollectGold.IAP);
					PlayerPrefs.SetInt("x2Inapp1", 0);
					UIRewardAll.instance.ShowGold(8000);
				}
				else if (coin == 13000 && PlayerPrefs.GetInt("x2Inapp3", 0) == 1)
				{
					Singleton<AnalysticManager>.Instance.IapX2Gold("item499");
					Singleton<GoldInapp>.Instance.UpdateGold(coin * 2, CollectGold.IAP);
					PlayerPrefs.SetInt("x2Inapp3", 0);
					UIRewardAll.instance.ShowGold(26000);
				}
				else if (coin == 30000 && PlayerPrefs.GetInt("x2Inapp4", 0) == 1)
				{
					Singleton<AnalysticManager>.Instance.IapX2Gold("item999");
					Singleton<GoldInapp>.Instance.UpdateGold(coin * 2, CollectGold.IAP);
					PlayerPrefs.SetInt("x2Inapp4", 0);
					UIRewardAll.instance.ShowGold(60000);
				}
				else if (coin == 70000 && PlayerPrefs.GetInt("x2Inapp5", 0) == 1)
				{
					Singleton<AnalysticManager>.Instance.IapX2Gold("item1999");
					Singleton<GoldInapp>.Instance.UpdateGold(coin * 2, CollectGold.IAP);
					PlayerPrefs.SetInt("x2Inapp5", 0);
					UIRewardAll.instance.ShowGold(140000);
				}
				else if (coin == 200000 && PlayerPrefs.GetInt("x2Inapp6", 0) == 1)
				{
					Singleton<AnalysticManager>.Instance.IapX2Gold("item4999");
					Singleton<GoldInapp>.Instance.UpdateGold(coin * 2, CollectGold.IAP);
					PlayerPrefs.SetInt("x2Inapp6", 0);
					UIRewardAll.instance.ShowGold(400000);
				}
				else if (coin == 400000 && PlayerPrefs.GetInt("x2Inapp2", 0) == 1)
				{
					Singleton<AnalysticManager>.Instance.IapX2Gold("item9999");
					Singleton<GoldInapp>.Instance.UpdateGold(coin * 2, CollectGold.IAP);
					PlayerPrefs.SetInt("x2Inapp2", 0);
					UIRewardAll.instance.ShowGold(800000);
				}
				else
				{
					// Plain gold path, also used when a doubling flag is off; for example, coin
					// 5000 grants and shows 5000.
					Singleton<GoldInapp>.Instance.UpdateGold(coin, CollectGold.IAP);
					UIRewardAll.instance.ShowGold(coin);
				}
				break;
			}
		}
		else if (iapStatus == IapStatus.SaleDaily)
		{
			// Sale offers reuse most BuyItem pack contents, but each pack records itself with
			// SetCountSaleShow when packSale is true and SetCountNotSaleShow otherwise. There is
			// no default branch, so gold amounts are not handled here.
			switch (coin)
			{
			case 0:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(4), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(5), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(6), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
				int[] thisItem9 = new int[4]
				{
					17,
					18,
					19,
					20
				};
				int[] thisValue9 = new int[4];
				UIRewardAll.instance.ShowItem(thisItem9, thisValue9);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(0);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(0);
				}
				break;
			}
			case 1:
				ItemManager.numPower += 10;
				Singleton<ItemManager>.Instance.UpdateNumPower();
				ItemManager.numSuper += 10;
				Singleton<ItemManager>.Instance.UpdateNumSuper();
				ItemManager.numLife += 10;
				Singleton<ItemManager>.Instance.UpdateNumLife();
				ItemManager.numBoom += 10;
				Singleton<ItemManager>.Instance.UpdateNumBoom();
				ItemManager.numShield += 10;
				Singleton<ItemManager>.Instance.UpdateNumShield();
				UIRewardAll.instance.ShowItem(new int[5]
				{
					3,
					4,
					6,
					7,
					5
				}, new int[5]
				{
					10,
					10,
					10,
					10,
					10
				});
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(1);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(1);
				}
				break;
			case 2:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
				ItemManager.numBoom += 20;
				Singleton<ItemManager>.Instance.UpdateNumBoom();
				ItemManager.numShield += 20;
				Singleton<ItemManager>.Instance.UpdateNumShield();
				Singleton<GoldInapp>.Instance.UpdateGold(200000, CollectGold.IAP);
				int[] thisItem8 = new int[4]
				{
					20,
					7,
					5,
					1
				};
				int[] thisValue8 = new int[4]
				{
					0,
					20,
					20,
					200000
				};
				UIRewardAll.instance.ShowItem(thisItem8, thisValue8);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(2);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(2);
				}
				break;
			}
			case 3:
				ItemManager.numPower += 5;
				Singleton<ItemManager>.Instance.UpdateNumPower();
				ItemManager.numSuper += 5;
				Singleton<ItemManager>.Instance.UpdateNumSuper();
				ItemManager.numLife += 5;
				Singleton<ItemManager>.Instance.UpdateNumLife();
				Singleton<GoldInapp>.Instance.UpdateGold(10000, CollectGold.IAP);
				UIRewardAll.instance.ShowItem(new int[4]
				{
					3,
					4,
					6,
					1
				}, new int[4]
				{
					5,
					5,
					5,
					10000
				});
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(3);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(3);
				}
				break;
			case 4:
			{
				Singleton<ItemManager>.Instance.SetTicketMiniship(10);
				DailyQuestManager.UpdateData(1, TypeDailyQuest.CAMPAIN, 7);
				if (UIMiniShip.instance != null)
				{
					UIMiniShip.instance.SetInfo();
				}
				int[] thisItem7 = new int[1]
				{
					34
				};
				int[] thisValue7 = new int[1]
				{
					10
				};
				UIRewardAll.instance.ShowItem(thisItem7, thisValue7);
				Singleton<AnalysticManager>.Instance.CollectTicket(10, CollectTicket.Inapp.ToString());
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(4);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(4);
				}
				break;
			}
			case 5:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(4), 1);
				int[] thisItem15 = new int[1]
				{
					17
				};
				int[] thisValue15 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem15, thisValue15);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(5);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(5);
				}
				break;
			}
			case 6:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(5), 1);
				int[] thisItem14 = new int[1]
				{
					18
				};
				int[] thisValue14 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem14, thisValue14);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(6);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(6);
				}
				break;
			}
			case 7:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(6), 1);
				int[] thisItem13 = new int[1]
				{
					19
				};
				int[] thisValue13 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem13, thisValue13);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(7);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(7);
				}
				break;
			}
			case 8:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
				int[] thisItem12 = new int[1]
				{
					20
				};
				int[] thisValue12 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem12, thisValue12);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(8);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(8);
				}
				break;
			}
			case 9:
				Singleton<ItemManager>.Instance.AddNormalChest(15, CollectChest.IAP);
				Singleton<ItemManager>.Instance.AddEpicChest(15, CollectChest.IAP);
				UIRewardAll.instance.ShowItem(new int[2]
				{
					24,
					25
				}, new int[2]
				{
					15,
					15
				});
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(9);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(9);
				}
				break;
			case 11:
				Singleton<GoldInapp>.Instance.UpdateGold(100000, CollectGold.IAP);
				Singleton<GoldInapp>.Instance.UpdateCrystal(50, CollectCrystal.IAP);
				ItemManager.numBoom += 5;
				Singleton<ItemManager>.Instance.UpdateNumBoom();
				ItemManager.numShield += 5;
				Singleton<ItemManager>.Instance.UpdateNumShield();
				UIRewardAll.instance.ShowItem(new int[4]
				{
					1,
					2,
					33,
					5
				}, new int[4]
				{
					100000,
					50,
					5,
					5
				});
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(11);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(11);
				}
				break;
			// Grants nothing directly; it turns on the x2Crystal pref that doubles later crystal
			// packs bought on sale.
			case 12:
				PlayerPrefs.SetInt("x2Crystal", 1);
				break;
			// Unlocks spaceship 8 alone; in BuyItem, code 13 grants nothing.
			case 13:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
				int[] thisItem6 = new int[1]
				{
					21
				};
				int[] thisValue6 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem6, thisValue6);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(13);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(13);
				}
				break;
			}
			case 14:
				Singleton<GoldInapp>.Instance.UpdateGold(1000000, CollectGold.IAP);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
				UIRewardAll.instance.ShowItem(new int[3]
				{
					1,
					21,
					22
				}, new int[3]
				{
					1000000,
					0,
					0
				});
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(14);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(14);
				}
				break;
			case 15:
				Singleton<GoldInapp>.Instance.UpdateGold(1000000, CollectGold.IAP);
				Singleton<GoldInapp>.Instance.UpdateCrystal(400, CollectCrystal.IAP);
				ItemManager.numLife += 50;
				Singleton<ItemManager>.Instance.UpdateNumLife();
				UIRewardAll.instance.ShowItem(new int[3]
				{
					1,
					2,
					6
				}, new int[3]
				{
					1000000,
					400,
					50
				});
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(15);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(15);
				}
				break;
			// Unlocks spaceship 9 alone; in BuyItem, code 16 grants nothing.
			case 16:
			{
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
				int[] thisItem5 = new int[1]
				{
					22
				};
				int[] thisValue5 = new int[1];
				UIRewardAll.instance.ShowItem(thisItem5, thisValue5);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(16);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(16);
				}
				break;
			}
			case 17:
				if (DecodeData.Get(GAMESTATE.CARD_POWER) < 3)
				{
					DecodeData.Set(GAMESTATE.CARD_POWER, 3);
				}
				if (DecodeData.Get(GAMESTATE.CARD_DAMAGE) < 3)
				{
					DecodeData.Set(GAMESTATE.CARD_DAMAGE, 3);
				}
				if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME) < 3)
				{
					DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, 3);
				}
				UIRewardAll.instance.ShowItem(new int[3]
				{
					38,
					39,
					40
				}, new int[3]);
				if (packSale)
				{
					Singleton<ItemManager>.Instance.SetCountSaleShow(17);
				}
				else
				{
					Singleton<ItemManager>.Instance.SetCountNotSaleShow(17);
				}
				break;
			}
		}
		else if (iapStatus == IapStatus.StartPack)
		{
			// The starter pack is marked bought before its contents are chosen, so the mark is set
			// even for codes that grant nothing.
			PlayerPrefs.SetInt(GAMESTATE.STARTER_PACK_BUYED, 1);
			// The home screen is asked to re-check its starter pack or sale display only when the
			// player is on the home screen.
			if (ItemManager.isHome)
			{
				Singleton<HomeController>.Instance.CheckStartpackOrSale();
			}
			Singleton<AnalysticManager>.Instance.BuyStarterPackSuccess();
			switch (coin)
			{
			case 1:
				// Pack 1 depends on which starter pack variant was shown: variant 3 gives gold and
				// crystals, variant 4 gives 30000 gold, and any other variant gives nothing.
				switch (ItemManager.typeStarterPack1)
				{
				case 3:
					Singleton<GoldInapp>.Instance.UpdateGold(15000, CollectGold.IAP);
					Singleton<GoldInapp>.Instance.UpdateCrystal(10, CollectCrystal.IAP);
					UIRewardAll.instance.ShowItem(new int[2]
					{
						1,
						2
					}, new int[2]
					{
						15000,
						10
					});
					break;
				case 4:
					Singleton<GoldInapp>.Instance.UpdateGold(30000, CollectGold.IAP);
					UIRewardAll.instance.ShowGold(30000);
					break;
				}
				break;
			case 2:
				Singleton<GoldInapp>.Instance.UpdateGold(30000, CollectGold.IAP);
				UIRewardAll.instance.ShowGold(30000);
				break;
			case 3:
				Singleton<GoldInapp>.Instance.UpdateCrystal(10, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(10);
				break;
			case 4:
				Singleton<GoldInapp>.Instance.UpdateCrystal(20, CollectCrystal.IAP);
				UIRewardAll.instance.ShowCrystal(20);
				break;
			}
		}
		else
		{
			// Card purchases grant nothing here.
			if (iapStatus == IapStatus.Card)
			{
				return;
			}
			if (iapStatus == IapStatus.BestSale)
			{
				switch (coin)
				{
				case 1:
					Singleton<GoldInapp>.Instance.UpdateCrystal(400, CollectCrystal.IAP);
					// Pack 1 always gives 400 crystals; when the local day of year is 326 to 329
					// inclusive it also grants super wing 3 and equips it.
					if (DateTime.Now.DayOfYear >= 326 && DateTime.Now.DayOfYear <= 329)
					{
						Singleton<ItemManager>.Instance.SetSuperWing(3, 1);
						Singleton<ItemManager>.Instance.SetSuperWingUsing(3);
						UIRewardAll.instance.ShowItem(new int[2]
						{
							2,
							37
						}, new int[2]
						{
							400,
							0
						});
					}
					else
					{
						UIRewardAll.instance.ShowCrystal(400);
					}
					break;
				case 2:
				{
					DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
					int[] thisItem4 = new int[1]
					{
						22
					};
					int[] thisValue4 = new int[1];
					UIRewardAll.instance.ShowItem(thisItem4, thisValue4);
					break;
				}
				case 3:
					Singleton<ItemManager>.Instance.AddEpicChest(20);
					UIRewardAll.instance.ShowItem(new int[1]
					{
						25
					}, new int[1]
					{
						20
					});
					break;
				case 4:
				{
					// Adds 12000 to the event coin value stored under "coin" plus the current
					// event name, writing DecodeData directly instead of calling
					// Manager.UpdateEventCoin as codes 50 to 54 do.
					int eventCoin = DecodeData.Get("coin" + GAMESTATE.nameEvent) + 12000;
					DecodeData.Set("coin" + GAMESTATE.nameEvent, eventCoin);
					UIRewardAll.instance.ShowItem(new int[1]
					{
						26
					}, new int[1]
					{
						12000
					});
					break;
				}
				case 5:
					Singleton<GoldInapp>.Instance.UpdateGold(200000, CollectGold.IAP);
					UIRewardAll.instance.ShowGold(200000);
					break;
				case 6:
				{
					Singleton<ItemManager>.Instance.SetTicketMiniship(20);
					DailyQuestManager.UpdateData(1, TypeDailyQuest.CAMPAIN, 7);
					if (UIMiniShip.instance != null)
					{
						UIMiniShip.instance.SetInfo();
					}
					int[] thisItem3 = new int[1]
					{
						34
					};
					int[] thisValue3 = new int[1]
					{
						20
					};
					UIRewardAll.instance.ShowItem(thisItem3, thisValue3);
					Singleton<AnalysticManager>.Instance.CollectTicket(20, CollectTicket.BestSale.ToString());
					break;
				}
				case 7:
					Singleton<GoldInapp>.Instance.UpdateCrystal(160, CollectCrystal.IAP);
					UIRewardAll.instance.ShowCrystal(160);
					break;
				case 8:
					Singleton<GoldInapp>.Instance.UpdateCrystal(70, CollectCrystal.IAP);
					UIRewardAll.instance.ShowCrystal(70);
					break;
				case 9:
					Singleton<GoldInapp>.Instance.UpdateCrystal(800, CollectCrystal.IAP);
					UIRewardAll.instance.ShowCrystal(800);
					break;
				case 10:
					Singleton<GoldInapp>.Instance.UpdateCrystal(600, CollectCrystal.IAP);
					UIRewardAll.instance.ShowCrystal(600);
					break;
				}
			}
			else if (iapStatus == IapStatus.UnLock)
			{
				// For UnLock, coin is the spaceship index itself, so any index works without a
				// table entry.
				DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(coin), 1);
				Singleton<IconPickUpgrade>.Instance.SetNotiSpaceship();
				Singleton<IconPickUpgrade>.Instance.ShowFxUnlock();
			}
			else if (iapStatus == IapStatus.Subscription)
			{
				// For Subscription, coin is cast to SubscriptionState, so the caller must pass a
				// value that is one of its members.
				Singleton<SubscriptionManager>.Instance.GetSubscription((SubscriptionState)coin);
			}
			else if (iapStatus == IapStatus.PVPSale)
			{
				// PVP packs set both the current and the maximum count of double PVP matches to 5,
				// 10 or 20.
				switch (coin)
				{
				case 1:
					Singleton<ItemManager>.Instance.SetPVPMatchX2(5);
					Singleton<ItemManager>.Instance.SetMaxPVPMatchX2(5);
					Debug.Log("Buy PVP Match 5");
					break;
				case 2:
					Singleton<ItemManager>.Instance.SetPVPMatchX2(10);
					Singleton<ItemManager>.Instance.SetMaxPVPMatchX2(10);
					Debug.Log("Buy PVP Match 10");
					break;
				case 3:
					Singleton<ItemManager>.Instance.SetPVPMatchX2(20);
					Singleton<ItemManager>.Instance.SetMaxPVPMatchX2(20);
					Debug.Log("Buy PVP Match 20");
					break;
				}
			}
		}
	}

	/// <summary>
	/// Builds the Play Developer API purchase lookup address from the bundle id, product id and
	/// purchase token, then runs the request as a coroutine.
	/// </summary>
	private void VerifyIapReceiptPlayStore(string receipt, Product product, string token)
	{
		string url = "https://www.googleapis.com/androidpublisher/v2/applications/" + Application.identifier + "/purchases/products/" + product.definition.id + "/tokens/" + token;
		StartCoroutine(SendRequestVerifyPlayStore(url, product, token));
	}

	/// <summary>
	/// Sends the lookup with the token in an Authorization header. On failure only the error is
	/// logged; the response body is read in both branches but its value is not used.
	/// </summary>
	private IEnumerator SendRequestVerifyPlayStore(string url, Product product, string token)
	{
		UnityWebRequest www = UnityWebRequest.Get(url);
		www.SetRequestHeader("Authorization", "AlienShooter2 " + token);
		yield return www.SendWebRequest();
		if (!www.isNetworkError && !www.isHttpError)
		{
			_ = www.downloadHandler.text;
		}
		else
		{
			Debug.Log(www.error);
			_ = www.downloadHandler.text;
		}
	}

	/// <summary>
	/// Stores callback in the shared field and posts the receipt to the App Store verification
	/// endpoint. The receipt is spliced into the JSON body as is, so it must not contain quotes or
	/// backslashes.
	/// </summary>
	private void VerifyIapReceiptAppStore(string receipt, Product product, Action<bool> callback)
	{
		this.callback = callback;
		// The body is a single JSON object whose receipt-data field holds the receipt string.
		string receipData = "{\"receipt-data\" : \"" + receipt + "\"}";
		string url = "https://buy.itunes.apple.com/verifyReceipt";
		StartCoroutine(SendRequestVerifyAppStore(url, receipData, product));
	}

	/// <summary>
	/// Reports verification through the shared callback field: false on a network or HTTP error,
	/// otherwise true only if the response status is 0.
	/// </summary>
	private IEnumerator SendRequestVerifyAppStore(string url, string receipData, Product product)
	{
		UnityWebRequest www = UnityWebRequest.Post(url, receipData);
		www.SetRequestHeader("Content-Type", "application/json");
		yield return www.SendWebRequest();
		// The callback runs before the error is logged, and the coroutine ends without parsing a
		// body.
		if (www.isNetworkError || www.isHttpError)
		{
			callback(obj: false);
			Debug.Log(www.error);
			yield break;
		}
		// Starts at a nonzero status, so a response without a status field is reported as false.
		int iTunesStatusCode = 21002;
		string text = www.downloadHandler.text;
		JSONNode response = JSON.Parse(text);
		if (response["status"] != null)
		{
			// Concatenating string.Empty turns the node's value into a string for int.Parse; a
			// non-numeric value throws inside the coroutine and no callback is made.
			iTunesStatusCode = int.Parse(response["status"].Value + string.Empty);
		}
		if (iTunesStatusCode == 0)
		{
			callback(obj: true);
		}
		else
		{
			callback(obj: false);
		}
	}

	/// <summary>
	/// Expects Payload to already be a parsed JSON object whose json entry is a string, and returns
	/// that string. It returns an empty string when the receipt has no Payload key.
	/// </summary>
	public string DeserilizeJsonReciept(string reciept)
	{
		Dictionary<string, object> dictionary = Json.Deserialize(reciept) as Dictionary<string, object>;
		object value;
		string result = string.Empty;
		if (dictionary.TryGetValue("Payload", out value))
		{
			result = (string)((Dictionary<string, object>)value)["json"];
		}
		return result;
	}
}
