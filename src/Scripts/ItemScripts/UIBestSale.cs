/*
 * Best-sale popup with one pack and a countdown. Show picks the pack, sets the end time from the
 * device-side start plus totalDaySale days, and opens the popup. Update refreshes the countdown
 * while the sale runs, and both closing and destroying clear isBestSaleShow and run closeAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBestSale : ABIPlugins.SingletonPopup<UIBestSale>
{
	public GameObject[] listPack;
	public Button btnClose;
	public Text txtTimeSale;
	public GameObject packFriday;
	/// <summary>
	/// Holds the sale end time, set in Show.
	/// </summary>
	DateTime startTime;
	TimeSpan countTime;
	TimeSpan countTimeNew;

	int sec, min, hour;

	public Action closeAction;

	void Start ()
	{
		ItemManager.isBestSaleShow = true;
		btnClose.onClick.AddListener (() => {
			ClickClose ();
		});
	}

	void Update ()
	{		
		countTime = TimeFromToGoogle.Instance.UtcNow () - GAMESTATE.timeStartBestSaleInDevice;
		// Updates only while now is after the start and within totalDaySale days of it.
		if (countTime.TotalSeconds > 0 && countTime.TotalSeconds < (86400 * GAMESTATE.dataBestSale.totalDaySale)) {

			countTimeNew = startTime - TimeFromToGoogle.Instance.UtcNow ();
			// Hours excludes whole days, so 1 day and 2 hours left reads 02:00:00.
			txtTimeSale.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", countTimeNew.Hours, countTimeNew.Minutes, countTimeNew.Seconds);
		}
	}

	void OnDestroy ()
	{
		ItemManager.isBestSaleShow = false;

		if (closeAction != null) {
			closeAction ();
		}
	}

	void ClickClose ()
	{
		ItemManager.isBestSaleShow = false;
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		Hide (() => {
			if (closeAction != null) {
				closeAction ();
			}
		});
	}

	public void Show (int pack, System.Action callback = null)
	{
		Debug.Log (pack);
		if (callback != null) {
			// A null callback keeps any earlier closeAction.
			closeAction = callback;
		}

		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_DAILY_START);
		startTime = GAMESTATE.timeStartBestSaleInDevice.AddDays (GAMESTATE.dataBestSale.totalDaySale);

		Debug.Log (startTime);
		// Days 326 to 329 of the local year show packFriday instead; otherwise pack is a 1-based
		// index into listPack.
		if (DateTime.Now.DayOfYear >= 326 && DateTime.Now.DayOfYear <= 329) {
			packFriday.SetActive (true);
		} else
			listPack [pack - 1].SetActive (true);

		ItemManager.isBestSaleShowed = true;

		Show (null, true, null);
	}
}
