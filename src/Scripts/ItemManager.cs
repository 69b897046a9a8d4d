/*
 * A scene singleton and a large static store of session flags, counters and tuning values. Its
 * accessors persist player progress in PlayerPrefs, or through DecodeData under GAMESTATE keys for
 * VIP, boss level, mini ships, super wings and campaign stars. Awake derives screen-shape flags,
 * then calls UpdateData to reload combat power, league, consumable counts, active skins and
 * decoded values. UpdateCP recomputes combat power, then the league, then stores the power. Most
 * setters read the stored value, adjust it and write it back; within this class, only the
 * consumable updaters call PlayerPrefs.Save, and only when asked.
 */
using System;
using UnityEngine;

public class ItemManager : Singleton<ItemManager>
{
	public enum TypeAds
	{
		ADMOB
	}

	public static TypeAds typeAds;
	public static int vip;
	public static int combatPower;
	public static bool isIpad;
	public static bool isIphoneX;

	/// <summary>
	/// Consumable counts that UpdateData loads from PlayerPrefs and the UpdateNum methods write
	/// back, clamped at zero.
	/// </summary>
	public static int numBoom;
	public static int numLife;
	public static int numPower;
	public static int numShield;
	public static int numSuper;
	public static bool activeBoom;
	public static bool activeInvi;
	public static bool life;
	public static bool powerUp;
	public static bool superPower;
	public static bool isInvi;
	public static int typeActiveBomb;

	public static PvPMode pvpMode;
	public static int maxPlayer = 2;
	public static int tournamentLeague;
	public static bool isPvpFullSkill;
	public static bool isReplayPvP;
	public static bool enableShowRandomShip;
	/// <summary>
	/// -1 means no random ship; ParsePvPRandomConfig sets 0 to 9 when random mode is open, and
	/// IsPVPRandomShip tests for a non-negative value.
	/// </summary>
	public static int pvpRandomShip = -1;
	public static int pvpWinConsecutive;
	public static bool pwmPublicChannel;
	public static bool loadSuccess;
	public static bool peerLoadSuccess;
	public static bool fromChat;
	public static bool testReplay;
	public static bool forceWinTest;

	public static CPRange activeTourCP;
	public static SalePackType showedPack;
	public static GamePlayMode PlayMode;
	public static PWMData pwmData;
	public static ChannelData pwmChannelInfo;

	public static int levelSpecial;
	public static bool isSpecialMode;
	public static bool isSpecialSkin;
	public static bool isSpecialDrone;
	public static int levelDroneSpecial;
	public static int droneSpecialMode;
	public static int lvBoss;
	public static int lvBossSee;
	public static bool isPassCampaign;
	public static bool isBackBoss;
	public static bool isBackSelectLV;
	public static bool isHome;
	public static bool isPause;
	public static bool isDrag;
	public static bool isBottom;
	public static bool statusFirstGame;
	public static float totalDameInTurn;
	public static float totalDameBossWorld;
	public static int enemyDeathCount;
	public static int spawBonusIndex;
	public static bool checkDrop;
	public static int checkWatchVideoBonus;
	public static int countAvaiableMini;
	public static int dropRateQuest;

	/// <summary>
	/// Active skin for each of ships 1 to 10, loaded from SkinActive keys by EnableSkinSuperLeague
	/// or zeroed by DisableSkinSuperLeague.
	/// </summary>
	public static int indexSkinSpaceship1;
	public static int indexSkinSpaceship2;
	public static int indexSkinSpaceship3;
	public static int indexSkinSpaceship4;
	public static int indexSkinSpaceship5;
	public static int indexSkinSpaceship6;
	public static int indexSkinSpaceship7;
	public static int indexSkinSpaceship8;
	public static int indexSkinSpaceship9;
	public static int indexSkinSpaceship10;

	public static int startShip;
	public static int shipRecommend;
	public static int shipNotiRequire;
	public static int droneNotiRequire;
	public static int cardRecommend;
	public static int levelShowRecommend;
	public static int shipTryNow;
	public static int skinTryNow;
	public static int miniShipTryNow;
	public static bool isTryNowEvent;
	public static bool isRecommendShowFirst;
	public static bool isGoShipSale;
	public static bool isInUpgrade;
	public static int clickUpgradeGame;
	public static int clickUpgradeHome;

	/// <summary>
	/// Tuning values, all zero at start except rate_Slow_Motion; CheckShowPopupInapp reads
	/// cooldown_Popup_Inapp as seconds, and GetStarterPackOnDay reads day_starterpack as a day
	/// step.
	/// </summary>
	public static int rate_DailyGift_X2Reward;
	public static int rate_DailyTask_X2Reward;
	public static int rate_Spin_X2Reward;
	public static int rate_Weeky_X2Reward;
	public static float rate_Slow_Motion = 0.1f;
	public static int on_off_DailyGift_X2Reward_HotItem;
	public static int on_off_DailyTask_X2Reward_Task3;
	public static int on_off_DailyTask_X2Reward_Task5;
	public static int on_off_Vip1_LastUpgrade;
	public static int cooldown_First_VideoBonus;
	public static int cooldown_FreeGold_Video;
	public static int cooldown_Popup_Inapp;
	public static int rateInappPopupEndgame;
	public static int rateRecommendPopup;
	public static int showLogicReviveGold;
	public static int showVideoTurn2Rivive;
	public static int offset_percent_gold_revive;
	public static int max_crystal_bonus_video;
	public static int position_subscription_shop;
	public static int day_starterpack;
	public static int check_vip_for_starterpack;
	public static int typeStarterPack1;
	public static int time_grateful;

	public static bool isStarterPackShow;
	public static bool isSubcriptionShow;
	public static bool isShowSubscription;
	public static bool isShowedSub;
	public static bool isBestSaleShow;
	public static bool isBestSaleShowed;
	public static bool isSaleInappShow;
	public static bool isPVPInappShow;
	public static bool isShowX2InappPVP;
	public static bool isVipShow;
	public static bool isShowRate;
	public static bool isShowDailyGift;
	public static bool isShowSaleSession;
	public static bool isShowUIDronePopup;
	public static bool isShowBoosterPopup;
	public static bool isDialogInappShow;
	public static bool isOneTimeOffer;
	public static bool isRewardDailyGift;
	public static bool isSpinChest;
	public static bool isAnimGoldReceive;
	public static bool isCheckRentGun;
	public static bool isCurrentEvent;
	public static bool isLoginFBInvite;
	public static bool allowClickShop = true;
	public static int packBestSaling;
	public static int starterPackGroup;
	public static int firstCrystalPrice;
	public static int firstStarterPrice;
	public static int idPackSub;
	public static int typeInappShow;
	public static int countGoHome;

	public static bool isQuestAvaiable = true;
	/// <summary>
	/// Holds the local time from static initialization until UpdateTimeWeekyQuest replaces it with
	/// the next Monday at midnight.
	/// </summary>
	public static DateTime timeRemainQuest = DateTime.Now;
	public static TimeSpan countDownWeekyQuest;
	public static int[] timeCooldownQuest = { 0, 3600, 3600, 3600, 3600 };

	public int secFreeSpin;

	/// <summary>
	/// WEEK_QUEST_COUNT sets how many weeks GetCurrentWeek cycles through, MAX_WEEKY_QUEST caps the
	/// weekly quest step, and MAX_SALE_SHOW limits how often each sale pack is shown.
	/// </summary>
	private const int WEEK_QUEST_COUNT = 4;
	private const int MAX_WEEKY_QUEST = 12;
	private const int MAX_SALE_SHOW = 3;

	private void Awake()
	{
		// Ratio of the long side to the short side, guarded against a zero dimension: 2048x1536
		// gives 1.33 (isIpad), 2436x1125 gives about 2.17 (isIphoneX), and ratios in between leave
		// both false.
		float aspect = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Max(1, Mathf.Min(Screen.width, Screen.height));
		isIpad = aspect < 1.5f;
		isIphoneX = aspect > 2f;
		UpdateData();
	}

	public void UpdateData()
	{
		combatPower = PlayerPrefs.GetInt("CombatPower", 0);
		tournamentLeague = (int)RoomManager.CalcCPRange();
		numBoom = PlayerPrefs.GetInt("NumBoom", 0);
		numLife = PlayerPrefs.GetInt("NumLife", 0);
		numPower = PlayerPrefs.GetInt("NumPower", 0);
		numShield = PlayerPrefs.GetInt("NumShield", 0);
		numSuper = PlayerPrefs.GetInt("NumSuper", 0);
		EnableSkinSuperLeague();
		LoadDecodedData();
	}

	private void LoadDecodedData()
	{
		vip = DecodeData.Get(GAMESTATE.VIP, 0);
		UpdateValueBoss();
	}

	public void UpdateValueBoss()
	{
		lvBossSee = DecodeData.Get(GAMESTATE.LEVEL_BOSS, 0);
		// LevelBoss falls back to the decoded seen-boss level when it was never stored.
		lvBoss = PlayerPrefs.GetInt("LevelBoss", lvBossSee);
	}

	public void UpdateNumBoom(bool save = true)
	{
		SaveCount("NumBoom", ref numBoom, save);
	}

	public void UpdateNumLife(bool save = true)
	{
		SaveCount("NumLife", ref numLife, save);
	}

	public void UpdateNumPower(bool save = true)
	{
		SaveCount("NumPower", ref numPower, save);
	}

	public void UpdateNumShield(bool save = true)
	{
		SaveCount("NumShield", ref numShield, save);
	}

	public void UpdateNumSuper(bool save = true)
	{
		SaveCount("NumSuper", ref numSuper, save);
	}

	/// <summary>
	/// Negative counts are clamped to zero both in the field, through ref, and in storage;
	/// save=false leaves the disk write to a later PlayerPrefs.Save.
	/// </summary>
	private static void SaveCount(string key, ref int value, bool save)
	{
		if (value < 0)
		{
			value = 0;
		}
		PlayerPrefs.SetInt(key, value);
		if (save)
		{
			PlayerPrefs.Save();
		}
	}

	public int GetTicketMiniship()
	{
		return PlayerPrefs.GetInt("TicketMiniship", 0);
	}

	public void SetTicketMiniship(int value)
	{
		// Adds a delta without going below zero: 3 tickets with -5 stores 0.
		PlayerPrefs.SetInt("TicketMiniship", Mathf.Max(0, GetTicketMiniship() + value));
	}

	public int GetSeenNewMini(int index)
	{
		return PlayerPrefs.GetInt("SeenNewMini" + index, 0);
	}

	public int GetSeenNewShip(int index)
	{
		return PlayerPrefs.GetInt("SeenNewShip" + index, 0);
	}

	public void SetSeenNewShip(int index)
	{
		PlayerPrefs.SetInt("SeenNewShip" + index, 1);
	}

	public int GetButtonHaveNotice(int ship)
	{
		// Defaults to 1, so a ship with no stored entry counts as having a notice.
		return PlayerPrefs.GetInt("ButtonHaveNotice" + ship, 1);
	}

	public void CheckButtonHaveNotice(int ship, bool haveNotice = true)
	{
		PlayerPrefs.SetInt("ButtonHaveNotice" + ship, haveNotice ? 1 : 0);
	}

	public void SetClickSkin(int ship, int value)
	{
		PlayerPrefs.SetInt("ClickSkin" + ship, value);
	}

	public void AddNumSpaceShip(int ship, int value)
	{
		PlayerPrefs.SetInt("NumSpaceship" + ship, PlayerPrefs.GetInt("NumSpaceship" + ship, 0) + value);
	}

	public int GetPiece()
	{
		return PlayerPrefs.GetInt("Piece", 0);
	}

	public void AddPiece(int value)
	{
		PlayerPrefs.SetInt("Piece", Mathf.Max(0, GetPiece() + value));
	}

	public int GetNormalChest()
	{
		return PlayerPrefs.GetInt("NormalChest", 0);
	}

	public int GetEpicChest()
	{
		return PlayerPrefs.GetInt("EpicChest", 0);
	}

	public void AddNormalChest(int value)
	{
		PlayerPrefs.SetInt("NormalChest", Mathf.Max(0, GetNormalChest() + value));
	}

	/// <summary>
	/// Reports only the source to analytics, not the amount.
	/// </summary>
	public void AddNormalChest(int value, CollectChest from)
	{
		AddNormalChest(value);
		Singleton<AnalysticManager>.Instance.CollectNormalChest(from);
	}

	public void AddEpicChest(int value)
	{
		PlayerPrefs.SetInt("EpicChest", Mathf.Max(0, GetEpicChest() + value));
	}

	public void AddEpicChest(int value, CollectChest from)
	{
		AddEpicChest(value);
		Singleton<AnalysticManager>.Instance.CollectEpicChest(from);
	}

	public void SetVip(int level, int maxVip)
	{
		// Clamped into 0..maxVip before storing, so level 12 with maxVip 10 stores 10.
		vip = Mathf.Clamp(level, 0, maxVip);
		DecodeData.Set(GAMESTATE.VIP, vip);
	}

	public int GetMiniShip(int index)
	{
		return DecodeData.Get(GAMESTATE.MINI_SHIP + index, 0);
	}

	public int GetPowerMiniShip(int index)
	{
		return DecodeData.Get(GAMESTATE.POWER_MINI_SHIP + index, 0);
	}

	public int GetSuperWing(int index)
	{
		// Index 1 always reads as owned, without reading storage.
		return index == 1 ? 1 : DecodeData.Get(GAMESTATE.SUPER_WING + index, 0);
	}

	public void SetSuperWing(int index, int value)
	{
		DecodeData.Set(GAMESTATE.SUPER_WING + index, value);
	}

	/// <summary>
	/// Returns the highest index from 2 to 6 whose wing is owned, not a count: owning 2 and 5 gives
	/// 5, and owning none gives 1.
	/// </summary>
	public int GetMaxWing()
	{
		int max = 1;
		for (int i = 2; i <= 6; i++)
		{
			if (GetSuperWing(i) == 1)
			{
				max = i;
			}
		}
		return max;
	}

	public int GetSuperWingUsing()
	{
		return PlayerPrefs.GetInt("SuperWingUsing", 1);
	}

	public void SetSuperWingUsing(int index)
	{
		PlayerPrefs.SetInt("SuperWingUsing", index);
	}

	public int GetPassLevelSpecial(int level)
	{
		return PlayerPrefs.GetInt("PassLevelSpecial" + level, 0);
	}

	public void SetPassLevelSpecial(int level)
	{
		PlayerPrefs.SetInt("PassLevelSpecial" + level, 1);
	}

	public int GetPassSkinSpecial(int level)
	{
		return PlayerPrefs.GetInt("PassSkinSpecial" + level, 0);
	}

	public void SetPassSkinSpecial(int level)
	{
		PlayerPrefs.SetInt("PassSkinSpecial" + level, 1);
	}

	public int GetPassDroneSpecial(int level)
	{
		return PlayerPrefs.GetInt("PassDroneSpecial" + level, 0);
	}

	public void SetPassDroneSpecial(int level, int mode)
	{
		// Keeps only the best mode: a stored 2 with mode 1 stays 2.
		if (mode > GetPassDroneSpecial(level))
		{
			PlayerPrefs.SetInt("PassDroneSpecial" + level, mode);
		}
	}

	/// <summary>
	/// Sums the decoded campaign stars for levels 1 to 200; each call makes 200 DecodeData reads.
	/// </summary>
	public int GetUserStar()
	{
		int star = 0;
		for (int i = 1; i <= 200; i++)
		{
			star += DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + i, 0);
		}
		return star;
	}

	/// <summary>
	/// Adds the special-level, skin and drone entries for the same 200 levels; drone entries hold a
	/// mode, so each adds its mode value rather than 1.
	/// </summary>
	public int GetAllCurrentStar()
	{
		int star = GetUserStar();
		for (int i = 1; i <= 200; i++)
		{
			star += GetPassLevelSpecial(i) + GetPassSkinSpecial(i) + GetPassDroneSpecial(i);
		}
		return star;
	}

	public void UpdateCP()
	{
		// Recomputes power with CombatPowerManager, derives the league from RoomManager, then
		// stores the power without calling PlayerPrefs.Save.
		combatPower = new CombatPowerManager().CalculateTotalCP();
		tournamentLeague = (int)RoomManager.CalcCPRange();
		UnityEngine.PlayerPrefs.SetInt("CombatPower", combatPower);
	}

	public int GetVibrate()
	{
		return PlayerPrefs.GetInt("Vibrate", 1);
	}

	public void SetVibrate(int value)
	{
		PlayerPrefs.SetInt("Vibrate", value);
	}

	public int GetShowChat()
	{
		return PlayerPrefs.GetInt("ShowChat", 0);
	}

	public int GetWLPercent(int maxPlayer)
	{
		int win = PlayerPrefs.GetInt("WinMulti" + maxPlayer, 0);
		int lose = PlayerPrefs.GetInt("LoseMulti" + maxPlayer, 0);
		// Integer percentage, truncated: 2 wins and 1 loss gives 66, and no games gives 0 instead
		// of dividing by zero.
		return win + lose == 0 ? 0 : win * 100 / (win + lose);
	}

	public int GetPVPMatchX2()
	{
		return PlayerPrefs.GetInt("PVPMatchX2", 0);
	}

	public void SetPVPMatchX2(int value)
	{
		// Adds a delta clamped at zero, while SetMaxPVPMatchX2 raises the count to a value but
		// never lowers it.
		PlayerPrefs.SetInt("PVPMatchX2", Mathf.Max(0, GetPVPMatchX2() + value));
	}

	public void SetMaxPVPMatchX2(int value)
	{
		PlayerPrefs.SetInt("PVPMatchX2", Mathf.Max(GetPVPMatchX2(), value));
	}

	public int GetDayTotalPlay()
	{
		return PlayerPrefs.GetInt("DayTotalPlay", 0);
	}

	public void SetDayTotalPlay()
	{
		// Counts distinct local calendar days played; repeated calls on the same day change
		// nothing.
		string today = DateTime.Now.ToString("yyyyMMdd");
		if (PlayerPrefs.GetString("LastDayPlay", string.Empty) != today)
		{
			PlayerPrefs.SetString("LastDayPlay", today);
			PlayerPrefs.SetInt("DayTotalPlay", GetDayTotalPlay() + 1);
		}
	}

	public void SetSessionOnDay()
	{
		// The session count is keyed by the current day number, so a new key starts once
		// SetDayTotalPlay advances it.
		PlayerPrefs.SetInt("SessionOnDay" + GetDayTotalPlay(), PlayerPrefs.GetInt("SessionOnDay" + GetDayTotalPlay(), 0) + 1);
	}

	public int GetStarterPackOnDay()
	{
		// A stage from 1 to 4 that advances every day_starterpack play days. With day_starterpack
		// 3, days 0-2 give 1, days 3-5 give 2, and 9 or more give 4; a zero or negative setting
		// gives 1.
		return day_starterpack <= 0 ? 1 : Mathf.Min(4, GetDayTotalPlay() / day_starterpack + 1);
	}

	public int GetGroupUserInapp()
	{
		if (!PlayerPrefs.HasKey("GroupUserInapp"))
		{
			// The first call assigns group 0 or 1 at random (the int Range excludes 2) and stores
			// it, so the group stays fixed afterwards.
			PlayerPrefs.SetInt("GroupUserInapp", UnityEngine.Random.Range(0, 2));
		}
		return PlayerPrefs.GetInt("GroupUserInapp", 0);
	}

	public int GetOneTimeOffer(int pack)
	{
		// 1 means the offer is still available; SetOneTimeOffer writes 0.
		return PlayerPrefs.GetInt("OneTimeOffer" + pack, 1);
	}

	public void SetOneTimeOffer(int pack)
	{
		PlayerPrefs.SetInt("OneTimeOffer" + pack, 0);
	}

	public int GetCountSaleShow(int pack)
	{
		return PlayerPrefs.GetInt("CountSaleShow" + pack, 0);
	}

	public void SetCountSaleShow(int pack)
	{
		PlayerPrefs.SetInt("CountSaleShow" + pack, GetCountSaleShow(pack) + 1);
	}

	public SalePackType GetSalePackRandom()
	{
		// Starts at a random position and walks the pack values in a cycle, returning the first
		// pack shown fewer than three times; if every pack has reached the limit, it returns the
		// random start.
		Array packs = Enum.GetValues(typeof(SalePackType));
		int start = UnityEngine.Random.Range(0, packs.Length);
		for (int i = 0; i < packs.Length; i++)
		{
			SalePackType pack = (SalePackType)packs.GetValue((start + i) % packs.Length);
			if (GetCountSaleShow((int)pack) < MAX_SALE_SHOW)
			{
				return pack;
			}
		}
		return (SalePackType)packs.GetValue(start);
	}

	public int GetCountNotSaleShow(int pack)
	{
		return PlayerPrefs.GetInt("CountNotSaleShow" + pack, 0);
	}

	public void SetCountNotSaleShow(int pack, bool increase = true)
	{
		// increase=false resets the count to zero.
		PlayerPrefs.SetInt("CountNotSaleShow" + pack, increase ? GetCountNotSaleShow(pack) + 1 : 0);
	}

	public int GetCountShowSub(int pack)
	{
		return PlayerPrefs.GetInt("CountShowSub" + pack, 0);
	}

	public void SetCountShowSub(int pack, int value)
	{
		PlayerPrefs.SetInt("CountShowSub" + pack, value);
	}

	public bool CheckShowPopupInapp()
	{
		// A popup never shown reads as MinValue and passes, and each pass records the current
		// time, so the check itself starts the next cooldown.
		DateTime last = ReadTimestamp("TimeShowPopupInapp", DateTime.MinValue);
		if ((DateTime.Now - last).TotalSeconds < cooldown_Popup_Inapp)
		{
			return false;
		}
		WriteTimestamp("TimeShowPopupInapp", DateTime.Now);
		return true;
	}

	public void StartTimeSpamInter()
	{
		WriteTimestamp("TimeSpamInter", DateTime.Now);
	}

	public bool CheckSpamInter()
	{
		// True only when counting is enabled and the stored time is not in the future; a missing
		// stamp reads as MinValue and passes the time test.
		return PlayerPrefs.GetInt("StartCountSpamInter", 0) == 1 && ReadTimestamp("TimeSpamInter", DateTime.MinValue) <= DateTime.Now;
	}

	public int GetCollectLucky()
	{
		return PlayerPrefs.GetInt("CollectLucky", 0);
	}

	public void SetCollectLucky(int value)
	{
		// Passing 0 resets the value; any other value is added, so -2 subtracts with no lower
		// bound.
		PlayerPrefs.SetInt("CollectLucky", value == 0 ? 0 : GetCollectLucky() + value);
	}

	public void SetCountClickVideoReward()
	{
		PlayerPrefs.SetInt("CountClickVideoReward", PlayerPrefs.GetInt("CountClickVideoReward", 0) + 1);
	}

	public int GetTimeReceiveCrystal()
	{
		return PlayerPrefs.GetInt("TimeReceiveCrystal", 0);
	}

	public void SetTimeReceiveCrystal(int value)
	{
		PlayerPrefs.SetInt("TimeReceiveCrystal", value);
	}

	public int GetTurnDontWatchVideo()
	{
		return PlayerPrefs.GetInt("TurnDontWatchVideo", 0);
	}

	public void SetTurnDontWatchVideo(int value)
	{
		// Same rule as SetCollectLucky: zero resets, and any other value is added.
		PlayerPrefs.SetInt("TurnDontWatchVideo", value == 0 ? 0 : GetTurnDontWatchVideo() + value);
	}

	public int GetCurrentWeek()
	{
		// Whole weeks since a fixed reference date, cycled through 1 to WEEK_QUEST_COUNT: 9 weeks
		// gives 9 % 4 + 1 = 2.
		return (int)((DateTime.Now.Date - new DateTime(2018, 1, 1)).TotalDays / 7) % WEEK_QUEST_COUNT + 1;
	}

	public void UpdateTimeWeekyQuest()
	{
		DateTime now = DateTime.Now;
		// Days until the next Monday; on a Monday this is 0, so the deadline moves a full week
		// ahead, and a Wednesday gives (1 - 3 + 7) % 7 = 5.
		int daysToMonday = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
		timeRemainQuest = now.Date.AddDays(daysToMonday == 0 ? 7 : daysToMonday);
		countDownWeekyQuest = timeRemainQuest - now;
		int week = GetCurrentWeek();
		// A change in week resets progress to step 1 and items to 0; the comparison uses the
		// cycled week index.
		if (PlayerPrefs.GetInt("WeekyQuestWeek", 0) != week)
		{
			PlayerPrefs.SetInt("WeekyQuestWeek", week);
			PlayerPrefs.SetInt("CurrentWeekyQuest", 1);
			PlayerPrefs.SetInt("ItemWeekyQuest", 0);
		}
	}

	public int GetCurrentWeekyQuest()
	{
		return PlayerPrefs.GetInt("CurrentWeekyQuest", 1);
	}

	public void SetCurrentWeekyQuest(bool isDone)
	{
		// isDone jumps straight to the cap of 12; otherwise the quest advances one step and stops
		// at 12.
		PlayerPrefs.SetInt("CurrentWeekyQuest", isDone ? MAX_WEEKY_QUEST : Mathf.Min(MAX_WEEKY_QUEST, GetCurrentWeekyQuest() + 1));
	}

	public int GetItemWeekyQuest()
	{
		return PlayerPrefs.GetInt("ItemWeekyQuest", 0);
	}

	public void SetItemWeekyQuest(int value)
	{
		// Same rule as SetCollectLucky: zero resets, and any other value is added.
		PlayerPrefs.SetInt("ItemWeekyQuest", value == 0 ? 0 : GetItemWeekyQuest() + value);
	}

	/// <summary>
	/// Uses the same binary DateTime format as TimeFromToGoogle.ReadTimeStamp; missing or zero
	/// entries give the default.
	/// </summary>
	public DateTime ReadTimestamp(string key, DateTime defaultValue)
	{
		long temp;
		if (!long.TryParse(PlayerPrefs.GetString(key, "0"), out temp) || temp == 0)
		{
			return defaultValue;
		}
		return DateTime.FromBinary(temp);
	}

	public void WriteTimestamp(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}

	public static DateTime ConvertTimestampToUTCtime(long timestamp)
	{
		// Treats the value as milliseconds since the Unix epoch and returns a UTC DateTime.
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(timestamp);
	}

	public static void EnableSkinSuperLeague()
	{
		indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive" + 1, 0);
		indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive" + 2, 0);
		indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive" + 3, 0);
		indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive" + 4, 0);
		indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive" + 5, 0);
		indexSkinSpaceship6 = PlayerPrefs.GetInt("SkinActive" + 6, 0);
		indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive" + 7, 0);
		indexSkinSpaceship8 = PlayerPrefs.GetInt("SkinActive" + 8, 0);
		indexSkinSpaceship9 = PlayerPrefs.GetInt("SkinActive" + 9, 0);
		indexSkinSpaceship10 = PlayerPrefs.GetInt("SkinActive" + 10, 0);
	}

	public static void DisableSkinSuperLeague()
	{
		// Zeroes all ten skin slots without touching the saved SkinActive values, which
		// EnableSkinSuperLeague loads again.
		indexSkinSpaceship1 = indexSkinSpaceship2 = indexSkinSpaceship3 = indexSkinSpaceship4 = indexSkinSpaceship5 = 0;
		indexSkinSpaceship6 = indexSkinSpaceship7 = indexSkinSpaceship8 = indexSkinSpaceship9 = indexSkinSpaceship10 = 0;
	}

	public static bool IsPVPRandomShip()
	{
		return pvpRandomShip >= 0;
	}

	public static void ParsePvPRandomConfig(ref PvPGameConfig config)
	{
		// Picks ship 0 to 9 at random (the int Range excludes 10) when random-ship mode is open,
		// and -1 otherwise.
		pvpRandomShip = TSingleton<PVPRandomModeController>.Instance.IsRandomShipOpening() ? UnityEngine.Random.Range(0, 10) : -1;
	}

	public static void CheckResetPVPRandomShip()
	{
		// During a replay the previous pick is kept; otherwise it resets to -1.
		if (!isReplayPvP)
		{
			pvpRandomShip = -1;
		}
	}
}
