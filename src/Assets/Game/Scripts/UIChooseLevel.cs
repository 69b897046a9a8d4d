/*
 * Drives the level-selection screen. It scrolls a long column of level items to a focus level and
 * hides items that are far off-screen. It switches among the campaign, endless and boss tabs, and
 * shows tournament state and clock from TournamentHandler events. It also runs the weekly quest
 * panel with its countdowns and reward claim. Start does the work in order: position and tween the
 * scroll, request the tournament config, wire the buttons, set up the quest panel, then act on
 * static flags left by other screens on ItemManager, DailyQuestManager and GAMESTATE. Each of
 * those flags is cleared once it has been used. Update then polls the clock every frame to refresh
 * the quest timers.
 */
using Facebook.Unity;
using Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using ABIPlugins;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BraroTo;
using BraroTo.Data;

public class UIChooseLevel : MonoBehaviour
{
	public static UIChooseLevel instance;
	public GridLayoutGroup gridMode;
	public RectTransform fxSelectLV;
	public Text TournamentState;
	public Text TournamentClock;
	public Sprite sprSelect, sprUnselect;
	public Button btnCampaign, btnEndless, btnBoss;
	public GameObject groupCampaign, groupEndless, groupBoss;
	public Button btnTournament;
	public Image btnTournamentImage;
	public Button btnPlayEndless;
	/// <summary>
	/// Sets the value posFxSelect starts with; the Inspector may override it.
	/// </summary>
	public Vector3 posFxSelect = new Vector3(0, 76, 0);
	public string[] listNameBoss;

	public List<LevelItem> listLevel;
	public List<GameObject> listLevelSpecial;
	public ScrollRect scrollRect;

	#region Daily Quest
	[Header("Weeky Quest")]
	public GameObject questDisable;
	public GameObject questObject;
	public Image iconQuest;
	public List<Sprite> listSprQuest;
	public Sprite sprHalloween;
	public Text txtQuest, txtTimeQuest;
	public Text txtRewardTicket;
	public Text txtRewardCoin;
	public Image imgCoin;
	public GameObject rewardQuest;
	public Button btnClaimQuest;
	public Sprite sprCoin, sprCrystal;
	/// <summary>
	/// Written by ClaimWeekyQuest and Update and read by nothing shown here.
	/// </summary>
	bool isCountTime = false;
	/// <summary>
	/// Deadline before the weekly quest becomes available. It is loaded from the
	/// "TimeWaittingQuest" timestamp by UpdateTime.
	/// </summary>
	DateTime timeWaittingQuest;
	/// <summary>
	/// Time left until timeWaittingQuest. UpdateTime sets it and Update refreshes it while the wait
	/// is running. A value above zero blocks the quest and shows the waiting overlay.
	/// </summary>
	TimeSpan countWaitting;
	TimeSpan countTotalTime;
	#endregion

	#region Level
	[Header("Level")]
	public GameObject level;

	/// <summary>
	/// Cached list length, so the per-scroll culling loop does not reread the list count.
	/// </summary>
	int maxLevel;
	#endregion
	void Awake()
	{
		instance = this;
		maxLevel = listLevel.Count;
		scrollRect.onValueChanged.AddListener(ListenerMethod);
		// Height over width. Under 1.4 the grid uses a smaller cell, so 1536x2048 (ratio 1.33)
		// gets it and 1080x1920 (ratio 1.78) does not.
		float checRatio = ((float)Screen.height) / ((float)Screen.width);
		if (checRatio < 1.4f)
		{
			gridMode.cellSize = new Vector2(295f, 93.8f);
		}
	}
	/// <summary>
	/// Called on every scroll change. It activates only items whose viewport y lies between -0.2
	/// and 1.2, a 20% band beyond each screen edge. For example y 1.1 stays visible and y 1.3 is
	/// hidden. The object's z is replaced by the camera's z before the viewport projection.
	/// </summary>
	public void ListenerMethod(Vector2 value)
	{
		for (int i = 0; i < maxLevel; i++)
		{
			var objPos = listLevel[i].gameObject.transform.position;
			objPos.z = Camera.main.transform.position.z;
			Vector2 viewportPoint = Camera.main.WorldToViewportPoint(objPos);

			if (viewportPoint.y < 1.2f && viewportPoint.y > -0.2)
			{
				listLevel[i].gameObject.SetActive(true);
			}
			else
			{
				listLevel[i].gameObject.SetActive(false);
			}
		}
	}
	void Start()
	{
		SoundManager.instance.PlayMenuMusicBg();
		TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_tournament");
		int curLevel = DecodeData.Get(GAMESTATE.LEVEL, 1);
		// First pass makes an instant jump to an item about four rows before the target. The
		// second pass then tweens the rest of the way, so the animation stays short. Every target
		// y is the item's local y negated and divided by 100, so an item at local y -1500 puts the
		// container at y 15.
		if (ItemManager.isBackSelectLV == true)    ///> Back từ chọn viên
		{
			if (curLevel > 4)
			{
				// Only repositions when the container has not already been moved upward.
				if (level.transform.localPosition.y <= 0)
				{
					if (ItemManager.levelShowRecommend > 8)
					{
						level.transform.position = new Vector3(level.transform.position.x, listLevel[ItemManager.levelShowRecommend - 4].gameObject.transform.localPosition.y * -1 / 100, level.transform.position.z);
					}
				}
			}
		}
		else
		{
			if (GAMESTATE.scrollLevelFirstTime)
			{
				// On a first scroll past level 32 the jump lands at index curLevel-30. The later
				// tween then glides about 29 rows. For curLevel 40 it jumps to listLevel[10] and
				// tweens to listLevel[39].
				if (curLevel > 32)
				{
					level.transform.position = new Vector3(level.transform.position.x, listLevel[curLevel - 30].gameObject.transform.localPosition.y * -1 / 100, level.transform.position.z);
				}
			}
			else
			{
				if (curLevel > 4)
				{
					if (level.transform.localPosition.y <= 0)
					{
						if (GAMESTATE.recordlevelPlay > 8)
						{
							level.transform.position = new Vector3(level.transform.position.x, listLevel[GAMESTATE.recordlevelPlay - 4].gameObject.transform.localPosition.y * -1 / 100, level.transform.position.z);
						}
					}
				}
			}
		}

		if (ItemManager.isBackSelectLV == true)    ///> Back từ chọn viên
		{
			if (curLevel > 4)
			{
				if (level.transform.localPosition.y <= 0)
				{
					level.transform.DOMoveY(listLevel[ItemManager.levelShowRecommend].gameObject.transform.localPosition.y * -1 / 100, 1f).SetEase(Ease.OutQuad);
				}
			}
			// Cleared so the return-from-selection positioning happens only once.
			ItemManager.isBackSelectLV = false;
		}
		else
		{
			if (curLevel > 4)
			{
				Vector3 originLevelPos = level.transform.position;
				if (GAMESTATE.scrollLevelFirstTime)
				{
					// At SyncDataUtil.MAX_LEVEL the target index steps back one, to curLevel-2,
					// instead of using curLevel-1.
					if (curLevel != SyncDataUtil.MAX_LEVEL)
					{
						level.transform.DOMoveY(listLevel[curLevel - 1].gameObject.transform.localPosition.y * -1 / 100, 2).SetEase(Ease.OutQuad);
					}
					else
					{
						level.transform.DOMoveY(listLevel[curLevel - 2].gameObject.transform.localPosition.y * -1 / 100, 2).SetEase(Ease.OutQuad);
					}
				}
				else
				{
					if (GAMESTATE.recordlevelPlay != SyncDataUtil.MAX_LEVEL)
					{
						// recordlevelPlay is used as the index directly. WaitShowNextLv maps level
						// n to index n-1, so this aims one item past the recorded level, and it
						// steps back one at MAX_LEVEL.
						level.transform.DOMoveY(listLevel[GAMESTATE.recordlevelPlay].gameObject.transform.localPosition.y * -1 / 100, 1).SetEase(Ease.OutQuad);
					}
					else
						level.transform.DOMoveY(listLevel[GAMESTATE.recordlevelPlay - 1].gameObject.transform.localPosition.y * -1 / 100, 1).SetEase(Ease.OutQuad);
				}
			}
		}

		// A null config schedules one more read after five seconds through
		// WaitToTryReloadTournamentConfig. A non-null config initializes the tournament right
		// away.
		Singleton<RequestMananger>.Instance.ReadTournamentConfig.ReadConfig((TournamentConfig Config,List<TournamentReward> rewards) =>
		{
			if (Config != null)
			{
				InitTournament();
			}
			else
			{
				WaitToTryReloadTournamentConfig();
			}
		});

		// Resets the special-mode flags so a special run does not carry over into a normal one
		// started from here.
		ItemManager.levelSpecial = 0;
		ItemManager.isSpecialMode = false;
		ItemManager.isSpecialSkin = false;
		ItemManager.isSpecialDrone = false;
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		btnCampaign.onClick.AddListener(() => { ClickCampaign(); });
		btnEndless.onClick.AddListener(() => { ClickEndless(); });
		btnBoss.onClick.AddListener(() => { ClickBoss(); });
		btnTournament.onClick.AddListener(() => { ClickTournament(); });
		btnPlayEndless.onClick.AddListener(() => { ClickPlayEndless(); });
		btnClaimQuest.onClick.AddListener(() => { ClaimWeekyQuest(); });
		// The tournament button is hidden below level 10. The quest panel below needs level 4.
		if (DecodeData.Get(GAMESTATE.LEVEL, 1) < 10)
		{
			btnTournament.gameObject.SetActive(false);
		}
		btnCampaign.GetComponent<Image>().sprite = sprSelect;
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 4)
		{
			UpdateTime();
			CheckQuestAvailable();
		}
		else
		{
			questObject.SetActive(false);
		}

		// Only one entry action runs per visit. The priority order is: endless from the daily
		// quest, then boss from the daily quest, then return from a boss fight, then auto-opening
		// the next campaign level. Each flag is cleared after use.
		if (DailyQuestManager.isGoEndless)
		{
			ClickEndless();
			DailyQuestManager.isGoEndless = false;
		}
		else
		{
			if (DailyQuestManager.isGoBoss)
			{
				ClickBoss();
				DailyQuestManager.isGoBoss = false;
			}
			else if (ItemManager.isBackBoss)
			{
				ClickBoss();
				ItemManager.isBackBoss = false;
			}
			else
			{
				if (ItemManager.isPassCampaign)
				{
					StartCoroutine(WaitShowNextLv());
				}
			}
		}

		// The tournament recommendation popup appears from level 20 until FIRST_PLAY_TOURNAMENT is
		// set to something other than 0.
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 20 && PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_TOURNAMENT, 0) == 0)
		{
			SingletonPopup<UIRecommendPlay>.Instance.Show(TypeRecommendPlay.Tournament);
		}
		Debug.Log(ItemManager.isPassCampaign + "================= is pass campagin");
		Singleton<SyncGameManager>.Instance.SyncOnReinstall();
	}

	void InitTournament()
	{
		string user_id = string.Empty;
		// user_id is filled in through the ref argument before TournamentHandler.Init receives it
		// together with GAMESTATE.user_id, the stored name (default "NoName") and the league.
		AlriRelPvPLeaderBoard.GetOrRandomUserId(ref user_id);
		string user_name = PlayerPrefs.GetString("NameUser", "NoName");

		TSingleton<TournamentHandler>.Instance.Init(user_id, GAMESTATE.user_id, user_name, (LeagueType)ItemManager.tournamentLeague, false);
	}

	void WaitToTryReloadTournamentConfig()
	{
		Debug.LogError("WaitToTryReloadTournamentConfig");
		// Waits five seconds, reads the config once more, and then calls InitTournament from that
		// callback.
		StartCoroutine(IDelayForSecond(5, () =>
		{
			Singleton<RequestMananger>.Instance.ReadTournamentConfig.ReadConfig((TournamentConfig Config, List<TournamentReward> rewards) =>
			{
				InitTournament();
			});
		}));
	}
	
	/// <summary>
	/// General coroutine that runs the callback once, after the given number of seconds.
	/// </summary>
	IEnumerator IDelayForSecond(float seconds, Action callback)
	{
		yield return new WaitForSeconds(seconds);
		callback();
	}

	void OnEnable()
	{
		// Subscribes to the handler events while the screen is enabled. OnDisable removes the same
		// four handlers, so events stop reaching this object once it is disabled or destroyed.
		TSingleton<TournamentHandler>.Instance.OnTournamentStateChange += OnTournamentStateChange;
		TSingleton<TournamentHandler>.Instance.onRewardTimeTickEvent += onTickOnReward;
		TSingleton<TournamentHandler>.Instance.onEndTimeTickEvent += onTickEndTour;
		TSingleton<TournamentHandler>.Instance.onStartTimeTickEvent += onTickStartTour;
	}

	void OnDisable()
	{
		TSingleton<TournamentHandler>.Instance.OnTournamentStateChange -= OnTournamentStateChange;
		TSingleton<TournamentHandler>.Instance.onRewardTimeTickEvent -= onTickOnReward;
		TSingleton<TournamentHandler>.Instance.onEndTimeTickEvent -= onTickEndTour;
		TSingleton<TournamentHandler>.Instance.onStartTimeTickEvent -= onTickStartTour;
	}

	/// <summary>
	/// Each tick handler shows the formatted time string it receives, sets the state label and sets
	/// the button's interactable state. Only the start-time tick disables the button.
	/// </summary>
	public void onTickOnReward(string data)
	{
		TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_ongoing");
		TournamentClock.text = data;
		btnTournament.interactable = true;
	}

	public void onTickEndTour(string data)
	{
		TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_onrewarding");
		TournamentClock.text = data;
		btnTournament.interactable = true;
	}

	public void onTickStartTour(string data)
	{
		TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_next_tour");
		TournamentClock.text = data;
		btnTournament.interactable = false;
	}

	/// <summary>
	/// OnGoing and OnRewarding enable the button, and Coming disables it. Any other state shows the
	/// "txt_no_tour" label and disables the button.
	/// </summary>
	void OnTournamentStateChange(EventState state, UITourInfo info)
	{
		if (state == EventState.OnGoing)
		{
			TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_ongoing");
			btnTournament.interactable = true;
		}
		else if (state == EventState.OnRewarding)
		{
			TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_onrewarding");
			btnTournament.interactable = true;
		}
		else if (state == EventState.Coming)
		{
			TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_next_tour");
			btnTournament.interactable = false;
		}
		else
		{
			TournamentState.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_no_tour");
			btnTournament.interactable = false;
		}
	}

	#region Quest
	/// <summary>
	/// With no stored timestamp the default is now, so the wait is zero and the quest counts as
	/// available. This must run before CheckQuestAvailable and Update, because both read
	/// countWaitting.
	/// </summary>
	public void UpdateTime()
	{
		timeWaittingQuest = Singleton<ItemManager>.Instance.ReadTimestamp("TimeWaittingQuest", Singleton<TimeFromToGoogle>.Instance.Now());

		countWaitting = timeWaittingQuest - Singleton<TimeFromToGoogle>.Instance.Now();
		if (countWaitting.TotalSeconds > 0)
		{
			rewardQuest.SetActive(false);
			ItemManager.isQuestAvaiable = false;
		}
		else
		{
			ItemManager.isQuestAvaiable = true;
		}

	}

	void CheckLevelSpecial()
	{
		// One special level per six campaign levels, capped at 10. Level 20 gives (20-1)/6 = 3 and
		// hides the first three entries. Levels 1 to 6 give 0 and hide none.
		int level = (DecodeData.Get(GAMESTATE.LEVEL, 0) - 1) / 6;
		if (level > 10)
		{
			level = 10;
		}
		if (level != 0)
		{
			for (int i = 0; i < level; i++)
			{
				listLevelSpecial[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Quest numbers are 1-based, so the entry read is listWeekyQuest[quest-1]. The icon is
	/// listSprQuest[week-1], or the event sprite while an event is active.
	/// </summary>
	public void CheckQuestAvailable()
	{
		Singleton<ItemManager>.Instance.UpdateTimeWeekyQuest();
		if (ItemManager.isCurrentEvent)
		{
			iconQuest.sprite = sprHalloween;
		}
		else
		{
			iconQuest.sprite = listSprQuest[Singleton<ItemManager>.Instance.GetCurrentWeek() - 1];
		}
		iconQuest.SetNativeSize();
		// Below target, the panel shows "progress/target" with the timer. At or over target, it
		// shows "target/target" with the reward and hides the timer.
		if (Singleton<ItemManager>.Instance.GetItemWeekyQuest() < WeekyQuestManager.instance.listWeekyQuest[Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() - 1].target)
		{
			txtQuest.text = Singleton<ItemManager>.Instance.GetItemWeekyQuest().ToString() + "/" + WeekyQuestManager.instance.listWeekyQuest[Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() - 1].target.ToString();
			rewardQuest.SetActive(false);

			txtTimeQuest.gameObject.SetActive(true);
		}
		else
		{
			txtQuest.text = WeekyQuestManager.instance.listWeekyQuest[Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() - 1].target.ToString() + "/" + WeekyQuestManager.instance.listWeekyQuest[Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() - 1].target.ToString();
			rewardQuest.SetActive(true);
			txtTimeQuest.gameObject.SetActive(false);
			txtRewardTicket.text = WeekyQuestManager.instance.listWeekyQuest[Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() - 1].reward1.ToString();
			txtRewardCoin.text = WeekyQuestManager.instance.listWeekyQuest[Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() - 1].reward2.ToString("n0");
			// Quests 11 and 12 pay their second reward in crystals, and every other quest pays
			// coins. ShowRewardWeekyQuest makes the same split.
			if (Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() == 11 || Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() == 12)
			{
				imgCoin.sprite = sprCrystal;
			}
			else
			{
				imgCoin.sprite = sprCoin;
			}
			imgCoin.SetNativeSize();
		}
		// Only quest 1 is hidden while the wait is running. Every later quest stays visible.
		if (Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() == 1)
		{
			if (countWaitting.TotalSeconds > 0)
			{
				questObject.SetActive(false);
			}
			else
			{
				questObject.SetActive(true);
			}
		}
		else
		{
			questObject.SetActive(true);
		}
	}

	void Update()
	{
		// Runs each frame from level 4 on, and only while the quest panel is visible.
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 4)
		{
			if (questObject.activeInHierarchy)
			{
				// When the weekly countdown reaches zero, the quest data is reread and the panel
				// rebuilt. Otherwise the countdown is recomputed from timeRemainQuest.
				if (ItemManager.countDownWeekyQuest.TotalSeconds <= 0)
				{
					Singleton<ItemManager>.Instance.UpdateTimeWeekyQuest();
					CheckQuestAvailable();
					isCountTime = false;
				}
				else
				{
					ItemManager.countDownWeekyQuest = ItemManager.timeRemainQuest - Singleton<TimeFromToGoogle>.Instance.Now();
				}
				if (countWaitting.TotalSeconds <= 0)
				{
					if (questDisable.activeInHierarchy)
					{
						questDisable.SetActive(false);
					}
					if (txtTimeQuest.gameObject.activeInHierarchy)
					{
						countTotalTime = ItemManager.timeRemainQuest - Singleton<TimeFromToGoogle>.Instance.Now();
						// With Days above 1 the day count is included, for example 2 days 3 h 4 m
						// 5 s shows "02 <day> 03:04:05". Smaller spans show only "HH:MM:SS".
						if (countTotalTime.Days > 1)
						{
							txtTimeQuest.text = string.Format("{0:D2} {1} {2:D2}:{3:D2}:{4:D2}", countTotalTime.Days, TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_day), countTotalTime.Hours, countTotalTime.Minutes, countTotalTime.Seconds);
						}
						else
						{
							txtTimeQuest.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countTotalTime.Hours, countTotalTime.Minutes, countTotalTime.Seconds);
						}
					}
				}
				else
				{
					// While the wait runs, the overlay stays on and the timer shows countWaitting.
					// That value is recomputed here each frame, so once it drops to zero the
					// branch above takes over.
					if (!questDisable.activeInHierarchy)
					{
						questDisable.SetActive(true);
					}
					if (txtTimeQuest.gameObject.activeInHierarchy)
					{
						countWaitting = timeWaittingQuest - Singleton<TimeFromToGoogle>.Instance.Now();
						txtTimeQuest.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countWaitting.Hours, countWaitting.Minutes, countWaitting.Seconds);
					}
				}
			}
		}
	}

	/// <summary>
	/// The 1.2 s delay lets the screen settle. The flag is cleared before the check, so even when a
	/// DialogConfirm is open the next level is not opened later. Otherwise the current level's
	/// item, at index curLv-1, is clicked.
	/// </summary>
	IEnumerator WaitShowNextLv()
	{
		yield return new WaitForSeconds(1.2f);
		ItemManager.isPassCampaign = false;
		if (FindObjectOfType<DialogConfirm>() == null)
		{
			int curLv = DecodeData.Get(GAMESTATE.LEVEL, 1);
			listLevel[curLv - 1].ClickLevel();
		}
	}

	/// <summary>
	/// On a failed check nothing is shown and callback is not invoked.
	/// </summary>
	public void OnCheckSyncCallback(SyncData data,bool success,Action<bool> callback)
	{
		if (success)
		{
			SingletonPopup<SavedGamePopup>.Instance.Show();
			SingletonPopup<SavedGamePopup>.Instance.SetData(data, (restore) =>
			{
				// A restore first reports true. It then reloads item and achievement data and
				// shows a restart message whose confirm quits. A five-second timer also quits
				// whether or not the player confirms.
				if (restore)
				{
					if(callback != null)
					{
						callback(true);
					}
					Singleton<ItemManager>.Instance.UpdateData();
					Singleton<AchivermentManager>.Instance.LoadData();
					string message = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_restart_game_update);
					SingletonPopup<DialogConfirm>.Instance.Show(message, null, () =>
					{
						SwipPrefShip swipPrefShip = new SwipPrefShip();
						swipPrefShip.CheckSwipShip();
						Application.Quit();
					});
					StartCoroutine(Util.IDelayForSecond(5, () =>
					{
						Application.Quit();
					}));
				}
				else{
					if(callback != null)
					{
						callback(false);
					}
				}
			});
		}
	}



	#endregion

	#region BUTTON
	/// <summary>
	/// Checks run in order: level below 11, then no network, then no Facebook login. Each shows a
	/// message or popup and returns. The login popup's callback computes the CP range and loads the
	/// "Tournament" scene, the same steps the logged-in path runs directly.
	/// </summary>
	public void ClickTournament()
	{
		ItemManager.isLoginFBInvite = false;
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) < 11)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 10), null, null);
			return;
		}
		if (!ButtonController.IsNetworkAvailable)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_check_internet"), null, null);
			return;
		}
		if (!SingletonGame<FBManager>.Instance.isLogin)
		{
			SingletonPopup<PopupLoginFB>.Instance.Show(() =>
			{
				ItemManager.activeTourCP = RoomManager.CalcCPRange();
				Singleton<WaitScene>.Instance.LoadScene("Tournament");
			});
			return;
		}

		ItemManager.activeTourCP = RoomManager.CalcCPRange();
		Singleton<WaitScene>.Instance.LoadScene("Tournament");
	}

	/// <summary>
	/// The tab handlers each leave exactly one group active, give its button sprSelect and give the
	/// other two sprUnselect.
	/// </summary>
	void ClickCampaign()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		groupBoss.SetActive(false);
		groupCampaign.SetActive(true);
		groupEndless.SetActive(false);
		btnCampaign.GetComponent<Image>().sprite = sprSelect;
		btnEndless.GetComponent<Image>().sprite = sprUnselect;
		btnBoss.GetComponent<Image>().sprite = sprUnselect;
	}
	void ClickEndless()
	{
		ItemManager.shipRecommend = 0;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		groupBoss.SetActive(false);
		groupCampaign.SetActive(false);
		groupEndless.SetActive(true);
		btnCampaign.GetComponent<Image>().sprite = sprUnselect;
		btnEndless.GetComponent<Image>().sprite = sprSelect;
		btnBoss.GetComponent<Image>().sprite = sprUnselect;

		// The unlock level comes from remote config. Below it a message appears, but the endless
		// tab stays selected.
		int minLv = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.unlock_endless_level);

		if (DecodeData.Get(GAMESTATE.LEVEL, 0) < minLv)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_level, 10));
		}
	}
	void ClickBoss()
	{
		ItemManager.shipRecommend = 0;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		groupBoss.SetActive(true);
		groupCampaign.SetActive(false);
		groupEndless.SetActive(false);
		btnCampaign.GetComponent<Image>().sprite = sprUnselect;
		btnEndless.GetComponent<Image>().sprite = sprUnselect;
		btnBoss.GetComponent<Image>().sprite = sprSelect;
	}

	void ClickPlayEndless()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) < 10)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_level, 10));
		}
		else
		{
			// DownloadAll is called only when the milestone is at least 10. If it returns true,
			// this call ends, and the callback calls ClickPlayEndless again on success. Otherwise
			// the custom item popup opens.
			if (EndlessLevelGenerator.GetSaveMileStone >= 10 && MGLoadBundle.DownloadAll((success) =>
			{
				if (success) ClickPlayEndless();
			}))
					return;
			
			SingletonPopup<UICustomItem>.Instance.Show(true);
		}
	}
	void ClickHelpEndless()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		string url = GAMESTATE.Url[GameManager.levelScene - 1];
		url = GAMESTATE.Url[140];
		// An empty entry opens nothing.
		if (url == string.Empty)
		{
			return;
		}
		Application.OpenURL(url);
	}
	#endregion

	#region FACEBOOK
	public void ClickLogin()
	{
		SingletonGame<FBManager>.Instance.OnLoginClick(null);
	}
	#endregion
	void ShowRewardWeekyQuest(int currentQuest)
	{
		// Tickets (reward1) are granted for every quest. reward2 goes to gold or crystal, and both
		// amounts are passed to the reward popup with item type ids {34, 1} or {34, 2}.
		Singleton<ItemManager>.Instance.SetTicketMiniship(WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward1);

		if (currentQuest != 11 && currentQuest != 12)
		{
			Singleton<GoldInapp>.Instance.UpdateGold(WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward2, CollectGold.WeekyQuest);
			int[] getListTypeItem = new int[2] { 34, 1 };
			int[] getListNumber = new int[2] { WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward1, WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward2 };
			UIRewardAll.instance.ShowItem(getListTypeItem, getListNumber, false, false, 0, null);
		}
		else
		{
			Singleton<GoldInapp>.Instance.UpdateCrystal(WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward2, CollectCrystal.WeekyQuest);
			int[] getListTypeItem = new int[2] { 34, 2 };
			int[] getListNumber = new int[2] { WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward1, WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward2 };
			UIRewardAll.instance.ShowItem(getListTypeItem, getListNumber, false, false, 0, null);
		}
	}

	/// <summary>
	/// Handed to the x2 video flow as a coroutine. When it runs, it grants the same quest reward
	/// again after 0.1 s, and that second grant is the doubling.
	/// </summary>
	IEnumerator WaitShowReward(int quest)
	{
		yield return new WaitForSeconds(0.1f);
		ShowRewardWeekyQuest(quest);
	}

	/// <summary>
	/// VIP players never get the offer. Quests 1 to 6 get it on a 50/50 roll, and later quests
	/// never do. ClaimWeekyQuest then rolls 0 to 99 against rate_Weeky_X2Reward, so a rate of 30
	/// gives 15% overall for quests 1 to 6.
	/// </summary>
	bool CheckShowButtonX2Reward(int quest)
	{
		if (DecodeData.Get(GAMESTATE.VIP, 0) > 0)
		{
			return false;
		}
		int random = UnityEngine.Random.Range(0, 2);   ///>: 50/50 chance
		if (quest <= 6)
		{
			if (random == 1)
			{
				return true;
			}

		}
		return false;
	}

	void ClaimWeekyQuest()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		rewardQuest.SetActive(false);
		int currentQuest = Singleton<ItemManager>.Instance.GetCurrentWeekyQuest();
		// The clan contribution is 200 times the ticket reward, so reward1 of 3 adds 600 points.
		Singleton<DungRequestBehaviour>.Instance.ContributeClanPoint(ClanPointSupply.WeeklyQuest, 200 * WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward1);
		DailyQuestManager.UpdateData(1, TypeDailyQuest.CAMPAIN, 7);
		ShowRewardWeekyQuest(currentQuest);
		if (CheckShowButtonX2Reward(currentQuest))
		{
			var rate = UnityEngine.Random.Range(0, 100);
			if (rate < ItemManager.rate_Weeky_X2Reward)
			{
				UIRewardAll.instance.ShowVideoX2(WaitShowReward(currentQuest));
			}
		}

		// The local timeWaittingQuest and countWaitting hide the fields of the same names. They
		// hold the remaining "CountDownWeekyQuest" time, and the fields are refreshed through
		// UpdateTime at the end.
		var timeWaittingQuest = Singleton<ItemManager>.Instance.ReadTimestamp("CountDownWeekyQuest", Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(0));
		TimeSpan countWaitting = timeWaittingQuest - Singleton<TimeFromToGoogle>.Instance.Now();
		Singleton<ItemManager>.Instance.SetItemWeekyQuest(0);
		Singleton<AnalysticManager>.Instance.CollectTicket(WeekyQuestManager.instance.listWeekyQuest[currentQuest - 1].reward1, CollectTicket.Quest.ToString());
		// After quest 12 the cycle advances with true. VIP 12 and above stamp both timestamps with
		// now, so there is no wait. Others wait until timeRemainQuest.
		if (Singleton<ItemManager>.Instance.GetCurrentWeekyQuest() == 12)
		{
			Singleton<ItemManager>.Instance.SetCurrentWeekyQuest(true);
			if (DecodeData.Get(GAMESTATE.VIP, 0) >= 12)
			{
				Singleton<ItemManager>.Instance.WriteTimestamp("TimeWeekyQuest", Singleton<TimeFromToGoogle>.Instance.Now());
				Singleton<ItemManager>.Instance.WriteTimestamp("TimeWaittingQuest", Singleton<TimeFromToGoogle>.Instance.Now());
			}
			else
			{
				timeWaittingQuest = ItemManager.timeRemainQuest;
				Singleton<ItemManager>.Instance.WriteTimestamp("TimeWaittingQuest", timeWaittingQuest);
			}
		}
		else
		{
			Singleton<ItemManager>.Instance.SetCurrentWeekyQuest(false);
			// For other quests, VIP 12 and above stamp the countdown with now. Otherwise an
			// expired countdown starts a new cooldown from timeCooldownQuest for the current week,
			// and a running countdown is carried into "TimeWaittingQuest".
			if (DecodeData.Get(GAMESTATE.VIP, 0) >= 12)
			{
				timeWaittingQuest = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(0);
				Singleton<ItemManager>.Instance.WriteTimestamp("CountDownWeekyQuest", timeWaittingQuest);
			}
			else if (countWaitting.TotalSeconds <= 0)
			{
				timeWaittingQuest = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(ItemManager.timeCooldownQuest[Singleton<ItemManager>.Instance.GetCurrentWeek()]);
				Singleton<ItemManager>.Instance.WriteTimestamp("CountDownWeekyQuest", timeWaittingQuest);
			}
			else
			{
				timeWaittingQuest = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(countWaitting.TotalSeconds);
				Singleton<ItemManager>.Instance.WriteTimestamp("TimeWaittingQuest", timeWaittingQuest);
			}
		}
		isCountTime = true;
		// UpdateTime comes before CheckQuestAvailable so the panel is rebuilt with the new wait.
		UpdateTime();
		CheckQuestAvailable();
	}

}
