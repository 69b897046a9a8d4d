/*
 * Central holder of shared game state. It has string keys for stored values and audio names, and
 * mutable static fields for user, clan, PvP, boss, leaderboard, sale and award data that are read
 * and written across the program. The only instance members are two avatar sprite arrays and
 * helpers that pick a clan avatar and filter friends. The statics start from the defaults given
 * here and keep their values for the life of the process.
 */
using System;
using System.Collections.Generic;
using Clan;
using UnityEngine;

public class GAMESTATE : Singleton<GAMESTATE>
{
	/// <summary>
	/// Storage keys. Several are passed to DecodeData.Get and Set in GoldInapp and ItemManager,
	/// some with an index appended, so changing a value loses access to data saved under the old
	/// key.
	/// </summary>
	public const string GOLD = "GoldDC";
	public const string CRYSTAl = "TotalCrystalDC";
	public const string LEVEL = "LevelDC";
	public const string LEVEL_BOSS = "LevelBossSeeDC";
	public const string VIP = "VipDC";
	public const string VIP_POINT = "PointVipDC";
	public const string SKIN = "SkinDC";
	public const string MINI_SHIP = "MiniShipDC";
	public const string POWER_MINI_SHIP = "PowerMiniShipDC";
	public const string POWER_UP_SHIP = "PowerUpShipDC";
	public const string LIMIT_POWER = "LimitPowerDC";
	public const string PASS_CAMPAIGN = "PassCampaignDC";
	public const string PVP_POINT = "RankPointDC";
	public const string SUPER_WING = "SuperWingDC";
	public const string ITEM_BOMB_THUNDER = "ItemBombThunderDC";
	public const string FIRST_BUY_INAPP = "FirstBuyInappDC";
	public const string CARD_SUPER_TIME = "CardTimeSuperDC";
	public const string CARD_DAMAGE = "CardDamageDC";
	public const string CARD_POWER = "CardPowerDC";
	public const string CARD_SLOW_BULLET = "CardSnowBulletDC";
	public const string CARD_SLOW_ENEMY = "CardSnowEnemyDC";
	public const string CARD_SHEILD_TIME = "CardSheildTimeDC";
	public const string CARD_BOMB_DAME = "CardBombDamageDC";
	public const string CARD_DRONE_TIME = "CardDroneTimeDC";
	public const string CARD_QUEST_DROP = "CardQuestDropDC";
	public const string CARD_LUCKY_SHIP = "CardLuckyShipDC";
	public const string CLAIM_CHEST_BOSS = "CLAIM_CHEST_BOSS";
	public const string FIRST_PLAY_BOSSWORLD = "FIRST_PLAY_BOSSWORLD";
	public const string FIRST_PLAY_CLAN = "FIRST_PLAY_CLAN";
	public const string FIRST_PLAY_EVENT = "FIRST_PLAY_EVENT";
	public const string FIRST_PLAY_PVP = "FIRST_PLAY_PVP";
	public const string FIRST_PLAY_TOURNAMENT = "FIRST_PLAY_TOURNAMENT";
	public const string PREF_CLAIM_DAILY_QUEST = "PREF_CLAIM_DAILY_QUEST";
	public const string PREF_CLAIM_ITEM_QUEST = "PREF_CLAIM_ITEM_QUEST";
	public const string STARTER_PACK_BUYED = "STARTER_PACK_BUYED";
	public const string STATE_GUN10_ENDLESS = "STATE_GUN10_ENDLESS";

	/// <summary>
	/// Sound and music identifiers kept as plain strings.
	/// </summary>
	public const string SOUND_CLICK = "click";
	public const string SOUND_CLICK_GETCOINDAILY = "click_getcoindaily";
	public const string SOUND_COIN = "coin";
	public const string SOUND_BOMB = "bomb";
	public const string SOUND_DANGER = "danger";
	public const string SOUND_ENEMY_DIE = "enemy_die";
	public const string SOUND_STONE_EXPLOSE = "stone_explose";
	public const string SOUND_SPIN = "spin";
	public const string SOUND_SHIPSWITCH = "shipswitch";
	public const string SOUND_TRANSFORM10 = "transform10";
	public const string SOUND_TWIN_LASER = "twin_laser";
	public const string SOUND_DAILY_START = "daily_start";
	public const string SOUND_DAILY_SUCCESS = "daily_success";
	public const string SOUND_DAILYTASK_START = "dailytask_start";
	public const string SOUND_DAILYTASK_SUCCESS = "dailytask_success";
	public const string SOUND_MINI_1_2 = "mini_1_2";
	public const string SOUND_MINI_3 = "mini_3";
	public const string SOUND_MINI_4 = "mini_4";
	public const string SOUND_MINI_5 = "mini_5";
	public const string SOUND_MINI_7 = "mini_7";
	public const string SOUND_MINI_FLY = "mini_fly";
	public const string MUSIC_MENU1 = "menu1";
	public const string MUSIC_MENU2 = "menu2";
	public const string MUSIC_GAMEPLAY1 = "gameplay1";
	public const string MUSIC_GAMEPLAY2 = "gameplay2";
	public const string MUSIC_GAMEPLAY3 = "gameplay3";
	public const string MUSIC_GAMEPLAY4 = "gameplay4";
	public const string MUSIC_BOSS_WORLD = "boss_world";
	public const string MUSIC_DEFEAT = "defeat";
	public const string MUSIC_VICTORY2 = "victory2";

	public static string user_id = string.Empty;
	/// <summary>
	/// new hides an inherited member of the same name, so GAMESTATE.name refers to this static
	/// string.
	/// </summary>
	public static new string name = string.Empty;
	public static string user_email = string.Empty;
	/// <summary>
	/// Sent with award requests and updated from event info replies when they carry a name.
	/// </summary>
	public static string nameEvent = string.Empty;
	public static Texture2D avatar;
	public static bool isUseDataDecode;

	/// <summary>
	/// Fields with an initializer start non-null; fields without one, such as clanPvPMatch and
	/// clanBoss, start null.
	/// </summary>
	public static ClanInfo clanInfo = new ClanInfo();
	public static string idLeader = string.Empty;
	public static string nameLeader = string.Empty;
	public static string rankClan = string.Empty;
	public static int expandCost;
	public static int remainDonateClan;
	public static bool inFirst27Day;
	/// <summary>
	/// Starts true, unlike the other flags here.
	/// </summary>
	public static bool isClan = true;
	public static ClanPvPMatch clanPvPMatch;
	/// <summary>
	/// global:: binds to the type in the global namespace, which matters if an imported namespace
	/// has a type of the same name.
	/// </summary>
	public static global::ClanPvPHistory dataEndClanPvP = new global::ClanPvPHistory();
	public static int turnPlayClanPvP;
	public static ClanBossInfo clanBoss;
	public static int freeTurn;
	public static long mScore;
	public static int keyGamePlay;
	public static ReadClanTourConfigResponse clanTourConfig;
	public static int resetClanMarketRemain;
	public static string videoClan = string.Empty;
	public static string videoPvPClan = string.Empty;

	public static bool isPvP;
	/// <summary>
	/// Written by GetAwardEvent for ranks 1 to 20 only and by GetInforEvent for positive ranks
	/// only.
	/// </summary>
	public static int rank;
	public static string rankGlobal = "--";
	public static string rankCountry = "--";
	public static string[] Url = NewUrls();
	public static List<UserEndless> ENDLESS = new List<UserEndless>();
	public static List<UserEndless> usLB = new List<UserEndless>();
	/// <summary>
	/// GetInforEvent replaces this list as a whole and never appends to it.
	/// </summary>
	public static List<UserEndless> EV = new List<UserEndless>();
	public static List<string> ListIdFriend = new List<string>();
	public static Message Mes = new Message();
	public static int IsMessage;
	public static int IsGift;
	public static bool GetEvent;
	public static int CheckClamGive;
	public static int hasLiveOps;
	public static int _has_rentpack;

	public static WorldBossConfig bossWorld = new WorldBossConfig();
	public static bool isBossWorld;
	public static bool isBossWorldGoing;
	public static bool isMaxTurnInBossWorld;
	public static int timeWaitForOneTurn;
	public static bool isWaitting;

	public static Dictionary<int, Vector3> listSwappEne = new Dictionary<int, Vector3>();
	public static int[] turnDropSpaceShip = new int[10];
	public static float percentLuckyShip = 1f;
	public static int lastLoseLevel;
	public static int recordlevelPlay;
	public static bool scrollLevelFirstTime = true;

	public static DataBestSale dataBestSale = new DataBestSale();
	public static bool isBestSale;
	/// <summary>
	/// Captured once, when the class's static fields initialize, which is not tied to any sale
	/// starting.
	/// </summary>
	public static DateTime timeStartBestSaleInDevice = DateTime.UtcNow;
	public static bool isPauseAds;
	public static bool isPushNotification = true;
	public static bool isCheckUpdate;

	public static MemberInfo memberInfo = new MemberInfo();
	public static ReadTopClanTourResponse clanTourInfo;
	public static User Us = new User();
	public static List<User> USall = new List<User>();
	public static List<User> USfr = new List<User>();
	public static List<User> UScontry = new List<User>();
	public static List<User> friend = new List<User>();
	/// <summary>
	/// award starts as an empty Award, while awardevent starts null.
	/// </summary>
	public static Award award = new Award();
	public static Award awardevent;

	public Sprite[] listAvatarClan;
	public Sprite[] listAvatarClanVip;

	/// <summary>
	/// Picks the VIP list when avatarVip is non-zero and clamps the index: avatar 9 with five
	/// sprites returns the last sprite and -1 returns the first. An empty or unassigned list
	/// returns null.
	/// </summary>
	public Sprite GetAvatarClan(int avatar, int avatarVip)
	{
		Sprite[] list = avatarVip != 0 ? listAvatarClanVip : listAvatarClan;
		if (list == null || list.Length == 0)
		{
			return null;
		}
		return list[Mathf.Clamp(avatar, 0, list.Length - 1)];
	}

	/// <summary>
	/// Keeps the users in the static friend list whose c equals the argument, and returns null
	/// rather than an empty list when none match, so callers must check for null.
	/// </summary>
	public List<User> GetFriendByLevel(int level)
	{
		List<User> result = friend.FindAll(user => user.c == level);
		return result.Count > 0 ? result : null;
	}

	/// <summary>
	/// Fills all 141 slots with string.Empty, so indexing Url from 0 to 140 never yields null.
	/// </summary>
	private static string[] NewUrls()
	{
		string[] urls = new string[141];
		for (int i = 0; i < urls.Length; i++)
		{
			urls[i] = string.Empty;
		}
		return urls;
	}
}
