/*
 * Runs the lucky-spin and chest popup. Start wires the buttons, reads the saved spin count and
 * flags from PlayerPrefs, and picks the normal or VIP wheel and the gold price from combat power
 * and VIP level. The gold, free and video buttons each add one spin and then call ClickSpin, which
 * spends it, draws a weighted segment into indexQuay and tweens the wheel. The tween's OnComplete
 * runs EndRotate, which grants the prize for indexQuay through ShowReward.
 * HomeController.Instance.isSpinning is set for the length of the tween and makes the other
 * handlers return early, while Update polls the free-spin countdown and chest timers each frame to
 * drive the badges and re-arm the free and video buttons.
 */
using System;
using System.Collections;
using Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ABIPlugins;
using DG.Tweening;

/// <summary>
/// Show and Hide come from SingletonPopup; ClickClose calls Hide, and OnDestroy restores the home
/// flags that Start cleared.
/// </summary>
public class SpinController : SingletonPopup<SpinController>
{
	public GridLayoutGroup gridTab;

	public GameObject panelSpin;

	public GameObject panelChest;

	public Button btnTabSpin, btnTabChest;

	public Sprite sprTabEnable, sprTabDisable;

	public GameObject aboutSpin;

	public Transform spinTrans;

	public Transform bgSpin;

	public Button btnClose;

	public Button btnSpin;

	public Text txtNumSpin;

	/// <summary>
	/// Spins on hand; every change is also written to the PlayerPrefs key "NumSpin", so the count
	/// outlives the popup.
	/// </summary>
	public int numSpin;

	public Button btnGoldSpin, btnFreeSpin;

	public GameObject btnDisableFree;

	public Button btnVideoAds;

	public Sprite sprDisableVideo, sprEnableVideo;

	public GameObject objTime;
	public Text coutDownFree, txtFree;
	public GameObject notiFree;

	private bool checkAds;

	public GameObject notiFreeVideo;

	public Animator animIconSpin;

	public GameObject btnAbout;

	public GameObject aboutNormal, aboutVip;
	public GameObject bgSpinNormal, bgSpinVip;

	private bool isRunTime;

	/// <summary>
	/// Wheel segment from 1 to 14 drawn by ClickSpin. EndRotate, ShowReward and the delayed double
	/// reward all read it after the tween, so it must hold the same value until that spin's rewards
	/// are granted.
	/// </summary>
	private int indexQuay = 1;

	/// <summary>
	/// Set only by ClickFree and cleared in EndRotate, so only the timed free spin can offer the
	/// double-reward video.
	/// </summary>
	private bool isSpinByFree = false;

	private bool isCheckNoti = true;
	public GameObject noticeSpin, noticeChest;

	/// <summary>
	/// Chest unlock times reloaded every frame from PlayerPrefs; the TimeSpans are those times
	/// minus the current time, so zero or negative means that chest's timer has run out.
	/// </summary>
	private DateTime _S_time_remaing_NormalChest, _S_time_remaing_EpicChest;
	private TimeSpan countDownNormal, countDownEpic;

	/// <summary>
	/// Gold price of one spin, fixed in Start: 4000 or 5000 on the VIP wheel, 2000 or 2500 on the
	/// normal one, with the lower price when ItemManager.vip is above 4.
	/// </summary>
	private int costSpin;

	public RectTransform rectTrans;

	private void Start()
	{
		if (ItemManager.isIpad)
		{
			gridTab.cellSize = new Vector2(485, 94.4f);
		}
		// These flags mark the popup as open; OnDestroy sets them back, so the two places must
		// stay paired.
		ItemManager.isHome = false;
		ItemManager.isSpinChest = true;
		HomeController.Instance.CheckShowAvatar(false);
		btnTabSpin.onClick.AddListener(ClickTabSpin);
		btnTabChest.onClick.AddListener(ClickTabChest);
		numSpin = PlayerPrefs.GetInt("NumSpin", 0);
		txtNumSpin.text = "x" + numSpin;
		btnVideoAds.onClick.AddListener(() =>
			{
				ClickVideoAds();
			});
		btnFreeSpin.onClick.AddListener(() =>
			{
				ClickFree();
			});
		btnGoldSpin.onClick.AddListener(() =>
			{
				ClickGold();
			});
		btnClose.onClick.AddListener(() =>
			{
				ClickClose();
			});
		btnSpin.onClick.AddListener(() =>
			{
				ClickSpin();
			});

		spinTrans.localScale = Vector3.one;
		// Pulses the spin icon between full size and 0.7 (z goes to 0) in one-second legs,
		// repeated 1000 times as a yoyo.
		spinTrans.DOScale(new Vector3(0.7f, 0.7f, 0), 1f).SetEase(Ease.InOutQuad).SetLoops(1000, LoopType.Yoyo);
		txtFree.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_free);
		// ClaimVideoNew 0 means the rewarded-video spin is still available in this free-spin
		// cycle; FreeSpinDone sets it to 1 and Update resets it to 0 when the countdown ends.
		if (PlayerPrefs.GetInt("ClaimVideoNew", 0) == 0)
		{
			btnVideoAds.GetComponent<Image>().sprite = sprEnableVideo;
			notiFreeVideo.SetActive(true);
			Singleton<AnalysticManager>.Instance.VideoPopupShow("FreeSpin");
		}
		else
		{
			btnVideoAds.GetComponent<Image>().sprite = sprDisableVideo;
			notiFreeVideo.SetActive(false);
		}

		// CheckFreeNew 1 means the free spin is ready, and a missing key counts as ready here;
		// ClickFree writes 0 and the end of the countdown in Update writes 1.
		if (PlayerPrefs.GetInt("CheckFreeNew", 1) == 1)
		{
			btnDisableFree.SetActive(false);
			notiFree.SetActive(true);
			objTime.gameObject.SetActive(false);
		}
		else
		{
			btnDisableFree.SetActive(true);
			objTime.gameObject.SetActive(true);
			notiFree.SetActive(false);
		}

		bgSpinNormal.SetActive(false);
		// The wheel is chosen once here. Combat power above 150000 activates the VIP wheel, and
		// ClickSpin and ShowReward later test bgSpinVip.activeInHierarchy to decide which table to
		// use.
		if (ItemManager.combatPower > 150 * 1000)
		{
			bgSpinVip.SetActive(true);
			aboutVip.SetActive(true);
			if (ItemManager.vip > 4)
			{
				costSpin = 4000;
			}
			else
			{
				costSpin = 5000;
			}
		}
		else
		{
			bgSpinNormal.SetActive(true);
			aboutNormal.SetActive(true);
			if (ItemManager.vip > 4)
			{
				costSpin = 2000;
			}
			else
			{
				costSpin = 2500;
			}
		}
		// The "n0" format groups thousands by the current culture, e.g. 2500 shows as "2,500"
		// under an English culture.
		btnGoldSpin.transform.GetComponentInChildren<Text>().text = costSpin.ToString("n0");
		// The chest-tab request is one-shot: it is cleared right after switching tabs.
		if (DailyQuestManager.isGoChest)
		{
			ClickTabChest();
			DailyQuestManager.isGoChest = false;
		}
	}

	private void OnDestroy()
	{
		ItemManager.isSpinChest = false;
		ItemManager.isHome = true;
		HomeController.Instance.CheckShowAvatar(true);
	}

	void ClickTabSpin()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		btnTabSpin.GetComponent<Image>().sprite = sprTabEnable;
		btnTabChest.GetComponent<Image>().sprite = sprTabDisable;
		panelSpin.SetActive(true);
		panelChest.SetActive(false);
	}

	void ClickTabChest()
	{
		// Switching to chests is refused while the wheel turns; the spin tab has no such check.
		if (HomeController.Instance.isSpinning)
			return;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		btnTabSpin.GetComponent<Image>().sprite = sprTabDisable;
		btnTabChest.GetComponent<Image>().sprite = sprTabEnable;
		panelSpin.SetActive(false);
		panelChest.SetActive(true);
	}



	public void Show()
	{
		Show(null, true);
	}

	void Update()
	{

		// ReadTimestamp returns the current time for an unset key, so a chest that never started a
		// timer counts as ready, with zero time remaining.
		_S_time_remaing_NormalChest = ReadTimestamp("CountDownNormalChest", TimeFromToGoogle.Instance.Now().AddSeconds(0f));
		countDownNormal = _S_time_remaing_NormalChest - TimeFromToGoogle.Instance.Now();
		_S_time_remaing_EpicChest = ReadTimestamp("CountDownEpicChest", TimeFromToGoogle.Instance.Now().AddSeconds(0f));
		countDownEpic = _S_time_remaing_EpicChest - TimeFromToGoogle.Instance.Now();
		// The chest badge shows when either chest type has run out its timer and the player owns
		// at least one chest of that type.
		if ((countDownNormal.TotalSeconds <= 0 && ItemManager.Instance.GetNormalChest() > 0) || (countDownEpic.TotalSeconds <= 0 && ItemManager.Instance.GetEpicChest() > 0))
		{
			noticeChest.SetActive(true);
		}
		else
			noticeChest.SetActive(false);

		// The spin badge hides only while the free spin is cooling down and the video spin is
		// already claimed; any other state means some spin can be taken.
		if (ItemManager.Instance.secFreeSpin > 0 && PlayerPrefs.GetInt("ClaimVideoNew", 0) == 1)
		{
			noticeSpin.SetActive(false);
		}
		else
		{
			noticeSpin.SetActive(true);
		}

		// IsCountSpin is 1 from ClickFree until the countdown ends. secFreeSpin is read here but
		// is never decreased in this class.
		if (PlayerPrefs.GetInt("IsCountSpin", 0) == 1)
		{
			if (ItemManager.Instance.secFreeSpin > 0)
			{
				// Formats the remaining seconds as zero-padded mm:ss. For example 125 gives 2
				// minutes and 5 seconds, takes the last branch and shows "02:05", while 725 shows
				// "12:05". Minutes are not capped, so a 3600-second wait starts at "60:00".
				if (ItemManager.Instance.secFreeSpin / 60 >= 10)
				{
					if (ItemManager.Instance.secFreeSpin % 60 >= 10)
					{
						coutDownFree.text = (ItemManager.Instance.secFreeSpin / 60) + ":" + ItemManager.Instance.secFreeSpin % 60;
					}
					else
					{
						coutDownFree.text = (ItemManager.Instance.secFreeSpin / 60) + ":0" + ItemManager.Instance.secFreeSpin % 60;
					}
				}
				else
				{
					if (ItemManager.Instance.secFreeSpin % 60 >= 10)
					{
						coutDownFree.text = "0" + ItemManager.Instance.secFreeSpin / 60 + ":" + ItemManager.Instance.secFreeSpin % 60;
					}
					else
					{
						coutDownFree.text = "0" + ItemManager.Instance.secFreeSpin / 60 + ":0" + ItemManager.Instance.secFreeSpin % 60;
					}
				}

				// A missing key counts as 0 here (free spin used), while Start reads the same key
				// with a default of 1.
				if (PlayerPrefs.GetInt("CheckFreeNew", 0) == 0)
				{
					btnDisableFree.SetActive(true);
					notiFree.SetActive(false);
				}
				else
				{
					btnDisableFree.SetActive(false);
					notiFree.SetActive(true);
				}
			}
			else
			{
				// Countdown over: re-arm both the free spin and the video spin, then clear
				// IsCountSpin so this block runs once per cycle.
				objTime.gameObject.SetActive(false);
				PlayerPrefs.SetInt("CheckFreeNew", 1);
				btnDisableFree.SetActive(false);
				notiFree.SetActive(true);
				PlayerPrefs.SetInt("ClaimVideoNew", 0);
				btnVideoAds.GetComponent<Image>().sprite = sprEnableVideo;
				notiFreeVideo.SetActive(true);
				Singleton<AnalysticManager>.Instance.VideoPopupShow("FreeSpin");
				PlayerPrefs.SetInt("IsCountSpin", 0);
			}
		}
	}

	void ClickGold()
	{
		if (HomeController.Instance.isSpinning)
			return;

		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// With enough gold, the price is taken first, then a spin is added and ClickSpin spends
		// it, so the shown count ends where it started. Otherwise a not-enough-gold dialog
		// appears, and its callback opens the in-app purchase popup.
		if (Singleton<GoldInapp>.Instance.CheckGold(costSpin))
		{
			Singleton<GoldInapp>.Instance.UpdateGold(-costSpin, SpendGold.Spin);
			numSpin = numSpin + 1;
			PlayerPrefs.SetInt("NumSpin", numSpin);
			txtNumSpin.text = "x" + numSpin;
			ShowAnimIconSpin();
			ClickSpin();
		}
		else
		{
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
				{
					SingletonPopup<DialogInapp>.Instance.Show(0, true);
				});
		}
	}

	void ShowAnimIconSpin()
	{
		animIconSpin.SetTrigger("StartScale");
	}

	void ClickVideoAds()
	{
		if (HomeController.Instance.isSpinning)
			return;
		// The video is offered once per free-spin cycle. FreeSpinDone() only builds the coroutine
		// object here; its body, which adds and spends the spin, runs only when ShowVideo starts
		// it.
		if (PlayerPrefs.GetInt("ClaimVideoNew", 0) == 0)
		{
			ItemManager.Instance.SetCountClickVideoReward();
			AdmobManager.Instance.ShowVideo(FreeSpinDone());
			Singleton<AnalysticManager>.Instance.VideoPopupClick("FreeSpin");
		}
	}

	void ClickFree()
	{
		Debug.Log("ItemManager.Instance.secFreeSpin:" + ItemManager.Instance.secFreeSpin);
		if (HomeController.Instance.isSpinning)
			return;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

		// A free spin is allowed only once the countdown is at zero or below; clicks during the
		// wait just play the click sound.
		if (ItemManager.Instance.secFreeSpin <= 0)
		{
			// A VIP level above 1 halves the wait to 1800 seconds (30 minutes) instead of 3600
			// (one hour).
			if (ItemManager.vip > 1)
			{
				ItemManager.Instance.secFreeSpin = 1800;
			}
			else
			{
				ItemManager.Instance.secFreeSpin = 3600;
			}
			PlayerPrefs.SetInt("IsCountSpin", 1);
			numSpin = numSpin + 1;
			PlayerPrefs.SetInt("NumSpin", numSpin);
			txtNumSpin.text = "x" + numSpin;
			ShowAnimIconSpin();
			PlayerPrefs.SetInt("CheckFreeNew", 0);
			objTime.gameObject.SetActive(true);
			isSpinByFree = true;
			ClickSpin();
		}
	}

	void ClickClose()
	{
		if (HomeController.Instance.isSpinning)
			return;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Hide();
	}

	IEnumerator FreeSpinDone()
	{
		// A zero-second wait still suspends the coroutine until a later frame before the reward
		// steps run.
		yield return new WaitForSeconds(0f);
		Singleton<AnalysticManager>.Instance.VideoWatched("FreeSpin");
		btnVideoAds.GetComponent<Image>().sprite = sprDisableVideo;
		notiFreeVideo.SetActive(false);
		PlayerPrefs.SetInt("ClaimVideoNew", 1);
		numSpin = numSpin + 1;
		PlayerPrefs.SetInt("NumSpin", numSpin);
		txtNumSpin.text = "x" + numSpin;
		ShowAnimIconSpin();
		ClickSpin();
	}

	public void ClickSpin()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// Without a spin on hand, only a message is shown; nothing is deducted and isSpinning
		// stays false.
		if (numSpin < 1)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_out_of_turn));
			return;
		}
		AchivermentManager.timesRollLuckySpin++;
		Singleton<AchivermentManager>.Instance.UpdateData();
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_SPIN);
		numSpin = numSpin - 1;
		PlayerPrefs.SetInt("NumSpin", numSpin);
		txtNumSpin.text = "x" + numSpin;
		// The spin button stays hidden until EndRotate. Together with the isSpinning flag, this
		// stops a second spin from starting mid-tween.
		btnSpin.gameObject.SetActive(false);
		if (!bgSpinVip.activeInHierarchy)
		{
			// Weighted draw over 0..321. Each branch owns the values between its bound and the
			// previous one, so segments 8 and 10 each get 60 of 322 values (about 18.6%) and
			// segment 3 gets 6 (about 1.9%). Moving one bound shifts weight between two
			// neighbouring segments, and the last bound must equal the Range limit so every value
			// lands in a branch.
			int ran = UnityEngine.Random.Range(0, 322);
			if (ran < 10)
			{
				indexQuay = 1;
			}
			else if (ran < 25)
			{
				indexQuay = 2;
			}
			else if (ran < 31)
			{
				indexQuay = 3;
			}
			else if (ran < 43)
			{
				indexQuay = 4;
			}
			else if (ran < 55)
			{
				indexQuay = 5;
			}
			else if (ran < 75)
			{
				indexQuay = 6;
			}
			else if (ran < 105)
			{
				indexQuay = 7;
			}
			else if (ran < 165)
			{
				indexQuay = 8;
			}
			else if (ran < 185)
			{
				indexQuay = 9;
			}
			else if (ran < 245)
			{
				indexQuay = 10;
			}
			else if (ran < 260)
			{
				indexQuay = 11;
			}
			else if (ran < 290)
			{
				indexQuay = 12;
			}
			else if (ran < 302)
			{
				indexQuay = 13;
			}
			else if (ran < 322)
			{
				indexQuay = 14;
			}
			// The target angle is the segment offset plus four or five whole turns backward,
			// because the int Range(4, 6) excludes 6. Each segment is 25.714 degrees, about
			// 360/14, so segment 3 with four turns targets 51.428 - 1440 = -1388.572 degrees.
			// FastBeyond360 keeps the full turns instead of taking the shortest path, and
			// EndRotate runs when the 5-second tween completes.
			bgSpin.DORotate(new Vector3(0, 0, (indexQuay - 1) * 25.714f - 360 * UnityEngine.Random.Range(4, 6)), 5f, RotateMode.FastBeyond360).SetEase(Ease.OutSine).OnComplete(EndRotate);
		}
		else
		{
			// Same scheme over 0..348 for the VIP wheel: segments 8, 13 and 14 each get 40 of 349
			// values (about 11.5%), while segment 10, the crystal prize, gets only 8 (about 2.3%).
			int ran = UnityEngine.Random.Range(0, 349);
			if (ran < 12)
			{
				indexQuay = 1;
			}
			else if (ran < 42)
			{
				indexQuay = 2;
			}
			else if (ran < 66)
			{
				indexQuay = 3;
			}
			else if (ran < 90)
			{
				indexQuay = 4;
			}
			else if (ran < 105)
			{
				indexQuay = 5;
			}
			else if (ran < 117)
			{
				indexQuay = 6;
			}
			else if (ran < 147)
			{
				indexQuay = 7;
			}
			else if (ran < 187)
			{
				indexQuay = 8;
			}
			else if (ran < 211)
			{
				indexQuay = 9;
			}
			else if (ran < 219)
			{
				indexQuay = 10;
			}
			else if (ran < 239)
			{
				indexQuay = 11;
			}
			else if (ran < 269)
			{
				indexQuay = 12;
			}
			else if (ran < 309)
			{
				indexQuay = 13;
			}
			else if (ran < 349)
			{
				indexQuay = 14;
			}
			// The VIP branch rotates the VIP wheel object itself, while the normal branch rotates
			// bgSpin.
			bgSpinVip.transform.DORotate(new Vector3(0, 0, (indexQuay - 1) * 25.714f - 360 * UnityEngine.Random.Range(4, 6)), 5f, RotateMode.FastBeyond360).SetEase(Ease.OutSine).OnComplete(EndRotate);
		}

		// Set once the tween has started and cleared in EndRotate; every handler that checks it
		// returns early in between.
		HomeController.Instance.isSpinning = true;
		Debug.Log("A");
	}

	public void EndRotate()
	{
		DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 30);
		HomeController.Instance.isSpinning = false;
		Singleton<AnalysticManager>.Instance.Spin(indexQuay);
		Singleton<SoundManager>.Instance.StopSoundUI();
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
		ShowReward();
		// The double reward needs all three conditions: the spin came from ClickFree,
		// CheckShowButtonX2Reward passes, and a 0..99 roll falls below
		// ItemManager.rate_Spin_X2Reward, so a rate of 30 gives a 30% chance. WaitShowReward is
		// handed to ShowVideoX2 and, when run, grants the same indexQuay prize again under the
		// SpinX2 keys.
		if (isSpinByFree)
		{
			if (CheckShowButtonX2Reward())
			{
				int value = UnityEngine.Random.Range(0, 100);
				if (value < ItemManager.rate_Spin_X2Reward)
					UIRewardAll.instance.ShowVideoX2(WaitShowReward());
			}
			// Cleared whether or not the offer appeared, so the next spin starts unflagged.
			isSpinByFree = false;
		}
		btnSpin.gameObject.SetActive(true);
	}
	/// <summary>
	/// Any stored VIP value above 0 returns false, so only players at VIP 0 can get the
	/// double-reward offer.
	/// </summary>
	private bool CheckShowButtonX2Reward()
	{
		if (DecodeData.Get(GAMESTATE.VIP, 0) > 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Grants and displays the prize for indexQuay on whichever wheel is active; isX2Reward only
	/// switches the keys passed to UpdateGold and UpdateCrystal, not the amounts. Spaceships are
	/// counted in PlayerPrefs keys, consumables through ItemManager static counters followed by
	/// their Update call, and gold or crystal through GoldInapp.
	/// </summary>
	private void ShowReward(bool isX2Reward = false)
	{
		CollectGold collectLevelKey = CollectGold.Campaign;
		CollectCrystal collectCrystalKey = CollectCrystal.Achievement;

		if (isX2Reward)
		{
			collectLevelKey = CollectGold.SpinX2;
			collectCrystalKey = CollectCrystal.SpinX2;
		}
		else
		{
			collectLevelKey = CollectGold.Spin;
			collectCrystalKey = CollectCrystal.Spin;
		}

		string getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " x1";
		if (!bgSpinVip.activeInHierarchy)
		{
			switch (indexQuay)
			{
				case 1:
					PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) + 1);
					int[] itemId = { 14 };
					int[] numItem = { 1 };
					UIRewardAll.instance.ShowItem(itemId, numItem);
					break;

				case 2:
					ItemManager.numBoom++;
					Singleton<ItemManager>.Instance.UpdateNumBoom();
					int[] itemId1 = { 7 };
					int[] numItem1 = { 1 };
                    UIRewardAll.instance.ShowItem(itemId1, numItem1);
					break;

				case 3:
					Singleton<GoldInapp>.Instance.UpdateGold(10000, collectLevelKey);
					getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 10000";
					UIRewardAll.instance.ShowGold(10000);
					UIRewardAll.instance.Vibrate();
					break;

				case 4:
					ItemManager.numLife++;
					Singleton<ItemManager>.Instance.UpdateNumLife();
					int[] itemId2 = { 6 };
					int[] numItem2 = { 1 };
					UIRewardAll.instance.ShowItem(itemId2, numItem2);
					break;

				case 5:
					PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
					int[] itemId3 = { 13 };
					int[] numItem3 = { 1 };
					UIRewardAll.instance.ShowItem(itemId3, numItem3);
					break;

				case 6:
					Singleton<GoldInapp>.Instance.UpdateGold(3000, collectLevelKey);
					getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 3000";
					UIRewardAll.instance.ShowGold(3000);
					break;

				case 7:
					PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
					int[] itemId4 = { 10 };
					int[] numItem4 = { 1 };
					UIRewardAll.instance.ShowItem(itemId4, numItem4);
					break;

				case 8:
					ItemManager.numPower++;
					Singleton<ItemManager>.Instance.UpdateNumPower();
					int[] itemId5 = { 3 };
					int[] numItem5 = { 1 };
					UIRewardAll.instance.ShowItem(itemId5, numItem5);
					break;

				case 9:
					PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
					int[] itemId6 = { 11 };
					int[] numItem6 = { 1 };
					UIRewardAll.instance.ShowItem(itemId6, numItem6);
					break;

				case 10:
					Singleton<GoldInapp>.Instance.UpdateGold(1000, collectLevelKey);
					getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 1000";
					UIRewardAll.instance.ShowGold(1000);
					break;

				case 11:
					PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
					int[] itemId7 = { 12 };
					int[] numItem7 = { 1 };
					UIRewardAll.instance.ShowItem(itemId7, numItem7);
					break;

				case 12:
					ItemManager.numSuper++;
					Singleton<ItemManager>.Instance.UpdateNumSuper();
					int[] itemId8 = { 4 };
					int[] numItem8 = { 1 };
					UIRewardAll.instance.ShowItem(itemId8, numItem8);
					break;

				case 13:
					Singleton<GoldInapp>.Instance.UpdateGold(5000, collectLevelKey);
					getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 5000";
					UIRewardAll.instance.ShowGold(5000);
					break;

				case 14:
					ItemManager.numShield++;
					Singleton<ItemManager>.Instance.UpdateNumShield();
					int[] itemId9 = { 5 };
					int[] numItem9 = { 1 };
					UIRewardAll.instance.ShowItem(itemId9, numItem9);
					break;
			}
		}
		else
		{
			// The VIP table reuses the segment numbers with its own prizes and counts, e.g. 3
			// power items on segment 8 and 2 super items on segment 12, with ShowItem given
			// matching counts.
			switch (indexQuay)
			{
				case 1:
					PlayerPrefs.SetInt("NumSpaceship10", PlayerPrefs.GetInt("NumSpaceship10", 0) + 1);
					int[] itemId = { 16 };
					int[] numItem = { 1 };
					UIRewardAll.instance.ShowItem(itemId, numItem);
					UIRewardAll.instance.Vibrate();
					break;

				case 2:
					ItemManager.numBoom++;
					Singleton<ItemManager>.Instance.UpdateNumBoom();
					int[] itemId1 = { 33 };
					int[] numItem1 = { 1 };
					UIRewardAll.instance.ShowItem(itemId1, numItem1);
					break;

				case 3:
					Singleton<GoldInapp>.Instance.UpdateGold(5000, collectLevelKey);
					getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 5000";
					UIRewardAll.instance.ShowGold(5000);
					break;

				case 4:
					ItemManager.numLife++;
					Singleton<ItemManager>.Instance.UpdateNumLife();
					int[] itemId2 = { 6 };
					int[] numItem2 = { 1 };
					UIRewardAll.instance.ShowItem(itemId2, numItem2);
					break;

				case 5:
					PlayerPrefs.SetInt("NumSpaceship9", PlayerPrefs.GetInt("NumSpaceship9", 0) + 1);
					int[] itemId3 = { 15 };
					int[] numItem3 = { 1 };
					UIRewardAll.instance.ShowItem(itemId3, numItem3);
					break;

				case 6:
					Singleton<GoldInapp>.Instance.UpdateGold(10000, collectLevelKey);
					getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 10000";
					UIRewardAll.instance.ShowGold(10000);
					UIRewardAll.instance.Vibrate();
					break;

				case 7:
					PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
					int[] itemId4 = { 12 };
					int[] numItem4 = { 1 };
					UIRewardAll.instance.ShowItem(itemId4, numItem4);
					break;

				case 8:
					ItemManager.numPower += 3;
					Singleton<ItemManager>.Instance.UpdateNumPower();
					int[] itemId5 = { 3 };
					int[] numItem5 = { 3 };
					UIRewardAll.instance.ShowItem(itemId5, numItem5);
					break;

				case 9:
					PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
					int[] itemId6 = { 13 };
					int[] numItem6 = { 1 };
					UIRewardAll.instance.ShowItem(itemId6, numItem6);
					break;

				case 10:
					Singleton<GoldInapp>.Instance.UpdateCrystal(1, collectCrystalKey);
					UIRewardAll.instance.ShowCrystal(1);
					UIRewardAll.instance.Vibrate();
					break;

				case 11:
					PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) + 1);
					int[] itemId7 = { 14 };
					int[] numItem7 = { 1 };
					UIRewardAll.instance.ShowItem(itemId7, numItem7);
					break;

				case 12:
					ItemManager.numSuper += 2;
					Singleton<ItemManager>.Instance.UpdateNumSuper();
					int[] itemId8 = { 4 };
					int[] numItem8 = { 2 };
					UIRewardAll.instance.ShowItem(itemId8, numItem8);
					break;

				case 13:
					Singleton<GoldInapp>.Instance.UpdateGold(3000, collectLevelKey);
					getContent = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 3000";
					UIRewardAll.instance.ShowGold(3000);
					break;

				case 14:
					ItemManager.numShield++;
					Singleton<ItemManager>.Instance.UpdateNumShield();
					int[] itemId9 = { 5 };
					int[] numItem9 = { 1 };
					UIRewardAll.instance.ShowItem(itemId9, numItem9);
					break;
			}
		}
	}

	private System.DateTime ReadTimestamp(string key, System.DateTime defaultValue)
	{
		// Stored values are DateTime.ToBinary longs kept as strings, and the default "0" maps to
		// defaultValue. Convert.ToInt64 throws FormatException if the stored string is not an
		// integer.
		Int64 temp = Convert.ToInt64(PlayerPrefs.GetString(key,"0"));
		if (temp == 0) return defaultValue;
		else
			return DateTime.FromBinary(temp);
	}

	private void WriteTimestamp(string key, DateTime time)
	{
		// ToBinary keeps the DateTime Kind, so FromBinary in ReadTimestamp restores both the same
		// instant and the same kind.
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}

	public void OpenAbout()
	{
		if (HomeController.Instance.isSpinning)
			return;
		aboutSpin.SetActive(true);
		// isStaySpin stays true until CloseAbout; opening is refused mid-spin, but closing is not.
		HomeController.Instance.isStaySpin = true;
	}

	public void CloseAbout()
	{
		aboutSpin.SetActive(false);
		HomeController.Instance.isStaySpin = false;
	}

	IEnumerator WaitShowReward()
	{
		// The 0.1-second wait runs the doubled grant shortly after whatever starts this coroutine.
		yield return new WaitForSeconds(0.1f);
		ShowReward(true);
	}
}
