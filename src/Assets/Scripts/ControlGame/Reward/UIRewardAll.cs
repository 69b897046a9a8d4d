/*
 * Runs the reward display: a short icon animation followed by a result panel listing what was
 * granted, plus a timed achievement notice, haptics and an optional video button. Each Show method
 * clears all slots with DisableAll, fills the icon and result slots from sprItem, then starts a
 * coroutine that plays the animation for 1.2 seconds and reveals the result panel; ClickSkipAnim
 * cuts this short. ClickClaim closes the result and, when allowed, moves on to at most one
 * subscription daily reward per claim, shown through ShowItem. A single instance is exposed
 * through the static field set in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using MoreMountains.NiceVibrations;
using Firebase.Analytics;
using ABIPlugins;

public class UIRewardAll : MonoBehaviour
{
	public static UIRewardAll instance;

	public GameObject achivementNoti;

	/// <summary>
	/// Two-second display time for the achievement notice, built once in Awake.
	/// </summary>
	private WaitForSeconds waitNoti;

	[Header("Reward")]
	public Button btnVideoX2;

	public GameObject uiReward;

	public List<Image> imgItem;

	public List<Sprite> sprItem;

	[Header("Subscription")]
	public GameObject topSub;

	public Text txtTitleSub;

	public Text txtTimeSub;

	[Header("Result")]
	public GameObject uiRewardResult;

	public List<ItemRewardAll> itemReward;

	/// <summary>
	/// 1.2-second animation length shared by WaitShowReward and WaitHideAnim.
	/// </summary>
	private WaitForSeconds timeWait;

	private Vector3 endPos = Vector3.zero;

	private int numberSubActive;

	public bool isAllowShowSub;

	/// <summary>
	/// Each flag lets its subscription reward display at most once for the life of this component,
	/// and is set even when ShowSubscription ends up showing nothing.
	/// </summary>
	private bool isShowSub1;

	private bool isShowSub2;

	private bool isShowSub3;

	/// <summary>
	/// Cleared by ShowOnlyAnim, which has no result panel to jump to; set by the other Show
	/// methods.
	/// </summary>
	private bool isAllowSkip;

	private void Awake()
	{
		instance = this;
		timeWait = new WaitForSeconds(1.200000f);
		waitNoti = new WaitForSeconds(2f);
	}

	public void ShowOnlyAnim(TypeRewardAll typeReward)
	{
		btnVideoX2.gameObject.SetActive(false);
		isAllowSkip = false;
		DisableAll();
		for (int i = 0; i < imgItem.Count; i++)
		{
			imgItem[i].gameObject.SetActive(true);
			// Reward types are 1-based: type 1 uses sprItem[0].
			imgItem[i].sprite = sprItem[(int)typeReward - 1];
		}
		StartCoroutine(WaitHideAnim());
	}

	public void ShowGold(int value, bool isOnlyAnim = false)
	{
		btnVideoX2.gameObject.SetActive(false);
		isAllowSkip = true;
		DisableAll();
		for (int i = 0; i < imgItem.Count; i++)
		{
			imgItem[i].gameObject.SetActive(true);
			imgItem[i].sprite = sprItem[0];
		}
		itemReward[0].gameObject.SetActive(true);
		itemReward[0].imgItem.sprite = sprItem[0];
		// n0 formats with group separators and no decimals, e.g. 12500 as 12,500 under an English
		// culture.
		itemReward[0].txtValue.text = value.ToString("n0");
		StartCoroutine(WaitShowReward(isOnlyAnim));
	}

	public void ShowCrystal(int value, bool isOnlyAnim = false)
	{
		btnVideoX2.gameObject.SetActive(false);
		isAllowSkip = true;
		DisableAll();
		for (int i = 0; i < imgItem.Count; i++)
		{
			imgItem[i].gameObject.SetActive(true);
			imgItem[i].sprite = sprItem[1];
		}
		itemReward[0].gameObject.SetActive(true);
		itemReward[0].imgItem.sprite = sprItem[1];
		itemReward[0].txtValue.text = "x" + value.ToString();
		StartCoroutine(WaitShowReward(isOnlyAnim));
	}

	/// <summary>
	/// itemType and valueItem are parallel arrays whose length must not exceed the imgItem or
	/// itemReward counts. A value of 0 shows the unlock label; types 1 and 26 show a grouped number
	/// and all others an x prefix, e.g. type 3 with 5 shows x5.
	/// </summary>
	public void ShowItem(int[] itemType, int[] valueItem, bool isRewardSub = false, bool isOnlyAnim = false, int typeSub = 0, string timeSub = null, int dayLeft = 0)
	{
		btnVideoX2.gameObject.SetActive(false);
		isAllowSkip = true;
		DisableAll();
		// The subscription header shows the tier name, then the remaining days and the caller's
		// time string.
		if (isRewardSub)
		{
			topSub.SetActive(true);
			switch (typeSub)
			{
			case 1:
				txtTitleSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_goldsub);
				break;
			case 2:
				txtTitleSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_crystalsub);
				break;
			case 3:
				txtTitleSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_legendarysub);
				break;
			}
			txtTimeSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_day, dayLeft) + " - " + timeSub;
		}
		for (int i = 0; i < itemType.Length; i++)
		{
			imgItem[i].gameObject.SetActive(true);
			imgItem[i].sprite = sprItem[itemType[i] - 1];
			imgItem[i].SetNativeSize();
			itemReward[i].gameObject.SetActive(true);
			itemReward[i].imgItem.sprite = sprItem[itemType[i] - 1];
			if (valueItem[i] == 0)
			{
				itemReward[i].txtValue.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_unlock);
			}
			else if (itemType[i] == 1 || itemType[i] == 26)
			{
				itemReward[i].txtValue.text = valueItem[i].ToString("n0");
			}
			else
			{
				itemReward[i].txtValue.text = "x" + valueItem[i].ToString();
			}
		}
		StartCoroutine(WaitShowReward(isOnlyAnim));
	}

	private void DisableAll()
	{
		// Loops over imgItem's count but also indexes itemReward, so itemReward needs at least as
		// many entries.
		for (int i = 0; i < imgItem.Count; i++)
		{
			imgItem[i].gameObject.SetActive(false);
			itemReward[i].gameObject.SetActive(false);
		}
		topSub.SetActive(false);
	}

	public void ClickClaim()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// ShowRewardSubscription may start a new reward through ShowItem; hiding the result panel
		// right after does not cancel it, because that coroutine shows the panel again 1.2 seconds
		// later.
		ShowRewardSubscription();
		uiRewardResult.SetActive(false);
		if (ItemManager.isRewardDailyGift)
		{
			SingletonPopup<UIDailyGiftNew>.Instance.ShowPopupInapp();
			ItemManager.isRewardDailyGift = false;
		}
	}

	public void ShowRewardSubscription()
	{
		if (isAllowShowSub)
		{
			Debug.Log(PlayerPrefs.GetInt("Golden_Subscription") + ": Gold" + PlayerPrefs.GetInt("Crystal_Subcription") + ":Crystal" + PlayerPrefs.GetInt("Legendary_Subscription") + ":Legendary");
			// Checked in the order gold, crystal, legendary, and only the first unseen active one
			// is shown per call, so three active subscriptions take three claims.
			if (!isShowSub1 && PlayerPrefs.GetInt("Golden_Subscription") == 1)
			{
				ShowSubscription(1);
				uiRewardResult.SetActive(false);
				isShowSub1 = true;
			}
			else if (!isShowSub2 && PlayerPrefs.GetInt("Crystal_Subcription") == 1)
			{
				ShowSubscription(2);
				uiRewardResult.SetActive(false);
				isShowSub2 = true;
			}
			else if (!isShowSub3 && PlayerPrefs.GetInt("Legendary_Subscription") == 1)
			{
				ShowSubscription(3);
				uiRewardResult.SetActive(false);
				isShowSub3 = true;
			}
		}
	}

	private void ShowSubscription(int typeSub)
	{
		switch (typeSub)
		{
		case 1:
		{
			int goldType = DecodeData.Get("TypeGoldSub");
			// While the counted days are within daySub for the stored tier, the daily award is
			// granted and shown; once they exceed it, the saved flag is turned off. Days left is
			// daySub minus counted days, e.g. 30 minus 12 gives 18.
			if (PlayerPrefs.GetInt("TotalDayInGoldSubscription", 0) <= Singleton<SubscriptionManager>.Instance.daySub[goldType])
			{
				if (PlayerPrefs.GetInt("Golden_Subscription") == 1 && Singleton<SubscriptionManager>.Instance.CheckSubscription(SubscriptionState.GoldenSubscription))
				{
					Singleton<SubscriptionManager>.Instance.GetDailyAwardByGoldenSubscription();
					int[] itemType2 = new int[3] { 1, 3, 4 };
					int[] valueItem2 = new int[3]
					{
						Singleton<SubscriptionManager>.Instance.dailyGold[goldType],
						Singleton<SubscriptionManager>.Instance.dailyPower[goldType],
						Singleton<SubscriptionManager>.Instance.dailySuper[goldType]
					};
					TimeSpan timeLeft2 = Singleton<SubscriptionManager>.Instance.ReadTimestamp(SubscriptionState.GoldenSubscription.ToString(), DateTime.Now) - DateTime.Now;
					// Only the Hours, Minutes and Seconds parts are shown, without padding, e.g.
					// 5:3:7; whole days in the span are left out.
					string timeSub2 = string.Format("{0}:{1}:{2}", timeLeft2.Hours, timeLeft2.Minutes, timeLeft2.Seconds);
					ShowItem(itemType2, valueItem2, isRewardSub: true, isOnlyAnim: false, 1, timeSub2, Singleton<SubscriptionManager>.Instance.daySub[goldType] - PlayerPrefs.GetInt("TotalDayInGoldSubscription", 0));
				}
			}
			else
			{
				PlayerPrefs.SetInt("Golden_Subscription", 0);
			}
			break;
		}
		case 2:
		{
			int crystalType = DecodeData.Get("TypeCrystalSub");
			if (PlayerPrefs.GetInt("TotalDayInCrystalSubscription", 0) <= Singleton<SubscriptionManager>.Instance.daySub[crystalType])
			{
				if (PlayerPrefs.GetInt("Crystal_Subcription") == 1 && Singleton<SubscriptionManager>.Instance.CheckSubscription(SubscriptionState.CrystalSubcription))
				{
					Singleton<SubscriptionManager>.Instance.GetDailyAwardByCrystalSubscription();
					int[] itemType = new int[3] { 2, 7, 5 };
					int[] valueItem = new int[3]
					{
						Singleton<SubscriptionManager>.Instance.dailyCrystal[crystalType],
						Singleton<SubscriptionManager>.Instance.dailyBomd[crystalType],
						Singleton<SubscriptionManager>.Instance.dailyShield[crystalType]
					};
					TimeSpan timeLeft = Singleton<SubscriptionManager>.Instance.ReadTimestamp(SubscriptionState.CrystalSubcription.ToString(), DateTime.Now) - DateTime.Now;
					string timeSub = string.Format("{0}:{1}:{2}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
					ShowItem(itemType, valueItem, isRewardSub: true, isOnlyAnim: false, 2, timeSub, Singleton<SubscriptionManager>.Instance.daySub[crystalType] - PlayerPrefs.GetInt("TotalDayInCrystalSubscription", 0));
				}
			}
			else
			{
				PlayerPrefs.SetInt("Crystal_Subcription", 0);
			}
			break;
		}
		case 3:
		{
			int legendaryType = DecodeData.Get("TypeLegendarySub");
			if (PlayerPrefs.GetInt("TotalDayInLegendarySubscription", 0) <= Singleton<SubscriptionManager>.Instance.daySub[legendaryType])
			{
				if (PlayerPrefs.GetInt("Legendary_Subscription") == 1 && Singleton<SubscriptionManager>.Instance.CheckSubscription(SubscriptionState.LegendarySubscription))
				{
					Singleton<SubscriptionManager>.Instance.GetDailyAwardLegendarySubscription();
					int[] itemType2 = new int[3] { 24, 25, 6 };
					int[] valueItem2 = new int[3]
					{
						Singleton<SubscriptionManager>.Instance.dailyNormal[legendaryType],
						Singleton<SubscriptionManager>.Instance.dailyEpic[legendaryType],
						Singleton<SubscriptionManager>.Instance.dailyHeart[legendaryType]
					};
					TimeSpan timeLeft2 = Singleton<SubscriptionManager>.Instance.ReadTimestamp(SubscriptionState.LegendarySubscription.ToString(), DateTime.Now) - DateTime.Now;
					string timeSub2 = string.Format("{0}:{1}:{2}", timeLeft2.Hours, timeLeft2.Minutes, timeLeft2.Seconds);
					ShowItem(itemType2, valueItem2, isRewardSub: true, isOnlyAnim: false, 3, timeSub2, Singleton<SubscriptionManager>.Instance.daySub[legendaryType] - PlayerPrefs.GetInt("TotalDayInLegendarySubscription", 0));
				}
			}
			else
			{
				PlayerPrefs.SetInt("Legendary_Subscription", 0);
			}
			break;
		}
		}
	}

	private IEnumerator WaitShowReward(bool onlyAnim = false)
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_START);
		uiReward.SetActive(true);
		yield return timeWait;
		// With onlyAnim set, the result panel is not shown, so nothing remains after the
		// animation.
		if (!onlyAnim)
		{
			uiRewardResult.SetActive(true);
		}
		uiReward.SetActive(false);
	}

	private IEnumerator WaitHideAnim()
	{
		uiReward.SetActive(true);
		yield return timeWait;
		uiReward.SetActive(false);
	}

	public void ShowVideoX2(IEnumerator doneActive)
	{
		btnVideoX2.gameObject.SetActive(value: true);
		// Earlier listeners are cleared so repeated calls do not stack several video requests on
		// one click.
		btnVideoX2.onClick.RemoveAllListeners();
		btnVideoX2.onClick.AddListener(delegate
		{
			uiRewardResult.SetActive(false);
			TSingleton<AdmobManager>.Instance.ShowVideo(doneActive);
		});
	}

	public void ClickSkipAnim()
	{
		if (isAllowSkip)
		{
			Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
			// Stops every coroutine on this component, not only the reward one, then jumps
			// straight to the result.
			StopAllCoroutines();
			uiReward.SetActive(false);
			uiRewardResult.SetActive(true);
		}
	}

	public void Vibrate(int volume = 1)
	{
		// A nonzero setting means vibration is on; volume 1 gives a selection tick, 2 a medium
		// impact, and other values do nothing.
		if (Singleton<ItemManager>.Instance.GetVibrate() != 0)
		{
			switch (volume)
			{
			case 1:
				MMVibrationManager.Haptic(HapticTypes.Selection);
				break;
			case 2:
				MMVibrationManager.Haptic(HapticTypes.MediumImpact);
				break;
			}
		}
	}

	public void ShowAchivementNoti()
	{
		SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
		StartCoroutine(WaitShowAchivement());
	}

	private IEnumerator WaitShowAchivement()
	{
		achivementNoti.SetActive(value: true);
		yield return waitNoti;
		achivementNoti.SetActive(value: false);
	}
}
