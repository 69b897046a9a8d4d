    /*
     * Runs the clan market's special pack panel. It keeps a 10-hour cycle whose end time is saved
     * under "TimePointClanMarket", per-pack bought flags in PlayerPrefs, a paid reset and a
     * notification toggle. OnEnable restores the saved end time or starts a new cycle, and Update
     * counts down and rolls over to a new cycle at zero. Each rollover clears the three bought
     * flags and resets the pack widgets. A paid reset spends crystals first, then asks the server;
     * on success it stores the remaining reset count and starts a fresh cycle.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using Newtonsoft.Json;
    using System;
    using ABIPlugins;
    using Clan;
    using Localization;

public class SpecialPackClanMarketManager : MonoBehaviour {

	/// <summary>
	/// End of the current cycle. It is read back with Convert.ToInt64 and DateTime.FromBinary, so
	/// the stored string must hold that binary form.
	/// </summary>
	private DateTime TimePoint;
	private TimeSpan countTime;
	/// <summary>
	/// Crystal price set by CheckResetMarketClan; it keeps its last value, 0 at first, when no
	/// resets remain.
	/// </summary>
	private int priceReset;

	[Header ("UI Pack")]
	public Text txtTimeCountDown;
	public PackMarketClan1 ojPack1;
	public PackMarketClan2 ojPack2;
	public PackMarketClan3 ojPack3;
	/// <summary>
	/// Gates Update; OnEnable clears it while it rebuilds TimePoint and sets it again afterwards.
	/// </summary>
	bool isCount;

	[Header ("UI Pack")]
	public Text txtPriceReset;
	public Button Reset;
	public Button Noti;
	public Sprite sprNoti;
	public Sprite sprUnNoti;

	void Start () {
		Reset.onClick.AddListener (ClickResetpack);
		Noti.onClick.AddListener (ClickNoti);
	}

	// Update is called once per frame
	void Update () {
		if (isCount) {
			countTime = TimePoint - Singleton<TimeFromToGoogle>.Instance.TimeGoogle ();
			// A cycle lasts at most 10 hours, so hours, minutes and seconds are enough. For
			// example, 9h 5m 3s left shows "09:05:03".
			if (countTime.TotalSeconds > 0) {
				txtTimeCountDown.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", countTime.Hours, countTime.Minutes, countTime.Seconds);
			} else {
				// Rollover: clear the packs, start a new 10-hour cycle and save its end so it
				// survives restarts.
				ResetPack ();
				TimePoint = Singleton<TimeFromToGoogle>.Instance.TimeGoogle ().AddHours (10);
				Singleton<DungRequestBehaviour>.Instance.WriteTimestamp ("TimePointClanMarket", TimePoint);
			}
		}
	}

	void OnEnable () {
		// A value of 0 shows sprNoti, matching the mapping ClickNoti uses when it toggles.
		if (PlayerPrefs.GetInt ("ReciveNotifications") == 0) {
			Noti.image.sprite = sprNoti;
		} else {
			Noti.image.sprite = sprUnNoti;
		}
		isCount = false;
		// Refreshes the reset price and button from GAMESTATE.resetClanMarketRemain.
		CheckResetMarketClan ();
		string timepoint = PlayerPrefs.GetString ("TimePointClanMarket", string.Empty);
		CheckResetMarketClan ();
		// No saved end time means no cycle was ever started, so a fresh one begins.
		if (string.IsNullOrEmpty (timepoint)) {
			ResetPack ();
			TimePoint = Singleton<TimeFromToGoogle>.Instance.TimeGoogle ().AddHours (10);
			Singleton<DungRequestBehaviour>.Instance.WriteTimestamp ("TimePointClanMarket", TimePoint);
			isCount = true;
		} else {
			long tmpForDemo = Convert.ToInt64 (timepoint);
			TimePoint = DateTime.FromBinary (tmpForDemo);
			// If the saved cycle is still running, the bought state is restored from PlayerPrefs;
			// if it expired while disabled, it rolls over as in Update.
			if ((TimePoint - Singleton<TimeFromToGoogle>.Instance.TimeGoogle ()).TotalSeconds > 0) {
				InitPack ();
				isCount = true;
			} else {
				ResetPack ();
				TimePoint = Singleton<TimeFromToGoogle>.Instance.TimeGoogle ().AddHours (10);
				Singleton<DungRequestBehaviour>.Instance.WriteTimestamp ("TimePointClanMarket", TimePoint);
				isCount = true;
			}
		}
	}


	void CheckResetMarketClan () {
		// Price by resets left: 1 costs 40, 2 cost 20, 3 or more cost 10. At 0 or below the button
		// is disabled and the price hidden.
		if (GAMESTATE.resetClanMarketRemain <= 0) {
			txtPriceReset.gameObject.SetActive (false);
			Reset.interactable = false;
		} else if (GAMESTATE.resetClanMarketRemain == 1) {
			priceReset = 40;
			Reset.interactable = true;
			txtPriceReset.text = "40";
		} else if (GAMESTATE.resetClanMarketRemain == 2) {
			priceReset = 20;
			Reset.interactable = true;
			txtPriceReset.text = "20";
		} else if (GAMESTATE.resetClanMarketRemain >= 3) {
			priceReset = 10;
			Reset.interactable = true;
			txtPriceReset.text = "10";
		}
	}

	void ResetPack () {
		Singleton<NotificationManager>.Instance.PushNotifileRestSpecailPack (600);
		// A flag of 0 means not bought; InitPack reads these flags back.
		PlayerPrefs.SetInt ("IsBuyPack1ClanMarket", 0);
		PlayerPrefs.SetInt ("IsBuyPack2ClanMarket", 0);
		PlayerPrefs.SetInt ("IsBuyPack3ClanMarket", 0);
		ojPack1.ResetPack (false);
		ojPack2.ResetPack (false);
		ojPack3.ResetPack (false);
	}

	void InitPack () {
		// Any nonzero flag marks the pack as bought.
		if (PlayerPrefs.GetInt ("IsBuyPack1ClanMarket", 0) == 0) {
			ojPack1.InitPack (false);
		} else {
			ojPack1.InitPack (true);
		}

		if (PlayerPrefs.GetInt ("IsBuyPack2ClanMarket", 0) == 0) {
			ojPack2.InitPack (false);
		} else {
			ojPack2.InitPack (true);
		}

		if (PlayerPrefs.GetInt ("IsBuyPack3ClanMarket", 0) == 0) {
			ojPack3.InitPack (false);
		} else {
			ojPack3.InitPack (true);
		}
	}

	void ClickResetpack () {
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		// Crystals are deducted locally before the server call. On a server error the string
		// callback only closes the wait popup.
		if (Singleton<GoldInapp>.Instance.CheckCrystal (priceReset)) {
			SingletonPopup<UIWating>.Instance.Show ();
			Singleton<GoldInapp>.Instance.UpdateCrystal (-priceReset, SpendCrystal.ClanMarket);
			// The same method name is passed twice, and overload resolution binds the int version
			// to the success callback and the string version to the error callback.
			DungRequestBehaviour.mResetClanMarket.Request (CallbackReset, CallbackReset);
		} else {
			SingletonPopup<DialogConfirm>.Instance
				.Show (TSingleton<LocalizationManager>.Instance.GetLocalizedValue (LocalizationKey.msg_not_enough_crystal),
					delegate
					{
						SingletonPopup<DialogInapp>.Instance.Show (3, false);
					});
		}
	}

	void ClickNoti () {
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		// Toggles between 0 and 1, then clears and re-pushes local notifications so the schedule
		// follows the new setting.
		int condition = PlayerPrefs.GetInt ("ReciveNotifications", 0);
		if (condition == 0) {
			condition = 1;
			Noti.image.sprite = sprUnNoti;
		} else {
			condition = 0;
			Noti.image.sprite = sprNoti;
		}

		PlayerPrefs.SetInt ("ReciveNotifications", condition);
		LocalNotification.ClearNotifications ();
		Singleton<NotificationManager>.Instance.PushNotification ();
	}

	void CallbackReset (string result) {
		// Closes the wait popup and passes it the error text.
		SingletonPopup<UIWating>.Instance.Hide (result);
	}

	void CallbackReset (int result) {
		// The state update runs through the callback handed to Hide.
		SingletonPopup<UIWating>.Instance.Hide (() => {
			// The server's remaining count sets the next price, then a new cycle starts as in
			// Update's rollover.
			GAMESTATE.resetClanMarketRemain = result;
			CheckResetMarketClan ();
			ResetPack ();
			TimePoint = Singleton<TimeFromToGoogle>.Instance.TimeGoogle ().AddHours (10);
			Singleton<DungRequestBehaviour>.Instance.WriteTimestamp ("TimePointClanMarket", TimePoint);
		});
	}

}
