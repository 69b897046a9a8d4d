/// <summary>
/// Holds a snapshot of player state as public fields with no behavior: counters, flags and scores
/// as ints, identifiers and other values as strings, and per-item tables as int or string arrays.
/// The only code is the constructor, which gives every array field a fixed length, several taken
/// from SyncDataUtil constants, so a new instance can be indexed without first checking the arrays
/// for null. Scalar ints start at zero, while every string field and every element of the string
/// arrays starts as null. Nothing here checks or limits the values stored, so callers own that.
/// </summary>
public class SyncData
{
	/// <summary>
	/// Null on a new instance, because the constructor sets no string fields; code that reads it
	/// before it is assigned has to cope with null.
	/// </summary>
	public string deviceId;

	public int syncCounter;

	public int reinstallSyncCounter;

	public int level;

	public int gold;

	public int crystals;

	public int firstTutorialPass;

	public int eventCoins;

	public int eventLevel;

	public int seeBossLevel;

	/// <summary>
	/// Sized by SyncDataUtil.MAX_LEVEL, the same length as starBoss, passCampains and
	/// PassCampaignDC, so one index in 0 to MAX_LEVEL - 1 is valid in all four arrays.
	/// </summary>
	public int[] highScores;

	public int[] litmitPowers;

	public int[] numSpaceships;

	public int[] powerUpSpaceships;

	public int[] x2Inapps;

	public int[] skills;

	public int[] ownedShips;

	public int[] indexSkins;

	public int vipPoint;

	public int[] passCampains;

	public int superTimeCard;

	public int damageCard;

	public int powerCard;

	public int slowBulletCard;

	public int slowEnemyCard;

	public int sheildTimeCard;

	public int bomdamageCard;

	public int luckyShipCard;

	public string userName;

	public string currentID;

	public string currentVRs;

	public int activeCard;

	public int activeDay;

	public int activeBoomItem;

	public int activeInviItem;

	public int activeLife;

	public int allDayReturn;

	public int[] archiverment;

	public int begin;

	public int clickFour;

	public int clickOne;

	public int clickThree;

	public int clickTwo;

	public int combatPower;

	public int coutBoosterUse;

	public int coutChickenKill;

	public int coutMake;

	public int crystalDrop14;

	public int day;

	public int dayReturn;

	public int DTBoss;

	public int DTCampaign;

	public int DTEndless;

	public int DTPVP;

	public int firstLoginFB;

	public int[] goldInvites;

	public int mileStoneWave;

	public int highestEndlessWave;

	public int isBottom;

	public int isTouch;

	public int itemSale;

	public int levelBoss;

	public int levelBossCheck;

	public int LoseMulti2Player;

	public int LoseMulti4Player;

	public int maxStagePassEndless;

	public int music;

	public int newGame;

	public int numBoom;

	public int numLife;

	public int numPower;

	public int numShield;

	public int numSpin;

	public int numSuper;

	public int rateGame;

	public int removeAdsNew;

	public int saveGame;

	public int saveLife;

	public int saveNumOfWave;

	public int savePower;

	public int saveScore;

	public int saveTime;

	public int saveTypeShip;

	public int endlessWaveIndex;

	public int secFreeSpin;

	public int sound;

	public int[] starBoss;

	public int[] startPacks;

	public int sumStar;

	public int timeSale;

	public int timesKillboss;

	public int timesPassWaveCampaign;

	public int timesPlayEndless;

	public int timesPlayPVP;

	public int timesRollLuckySpin;

	public int timesUpgradeSpaceship;

	public int timesVictoryCampaign;

	public int unityGraphicsQuality;

	public int winMulti2Player;

	public int winMulti4Player;

	public int x2Crystal;

	public int x2Gold;

	public int year;

	public int checkEvent;

	public int language;

	public int vip;

	public int[] collectVips;

	/// <summary>
	/// Its length is three times SyncDataUtil.MAX_LEVEL, not MAX_LEVEL itself; for example, a
	/// MAX_LEVEL of 10 gives 30 entries.
	/// </summary>
	public int[] crystalDrops;

	public int checkupdate_v2;

	public int rankPoint;

	public int wave;

	public int claimLeague1;

	public int claimLeague2;

	public int claimLeague3;

	public int claimLeague4;

	public int claimLeague5;

	public int tscore;

	public int mbscore;

	public int playerOnTop;

	public int checkAdShowFirstOpen;

	public int highWaveTournament;

	public int loseMulti4Pvp;

	public int winMulti4PvP;

	public int levelBossCheck_v2;

	public int rankPvP;

	public int claimVideo;

	public int checkFree;

	public int isCountSpin;

	public int highScoreKey;

	public int coutSpinS8;

	public int claimDailyQuest1;

	public int claimDailyQuest3;

	public int claimDailyQuest5;

	/// <summary>
	/// This array, progressItemDailyQuest and idItemDailyQuest each get length 6, so an index from
	/// 0 to 5 is valid in all three.
	/// </summary>
	public int[] claimItemDailyQuest;

	public int[] progressItemDailyQuest;

	public int[] idItemDailyQuest;

	public int[] listAchievementClaimed;

	public int timeJoinTournament;

	public int timeJoinEvent;

	public int timeWinPVPConsecutive;

	public int ownSkinSpaceship;

	public int ownDrone;

	public int collectQuestItem;

	public int playWorldBoss;

	public int getFBFriend;

	public int getPVPRankLevel;

	public int firstSwipShip;

	public int[] claimChestBoss;

	/// <summary>
	/// Unlike the int fields, these string fields have no value from the constructor, and they stay
	/// null until assigned.
	/// </summary>
	public string normalChest;

	public string epicChest;

	public string wingSuper;

	public string wingSuperUsing;

	public string ticketMiniship;

	public int bestTimeEndless;

	public int gun10StateEndless;

	public string piece;

	public string ticket;

	/// <summary>
	/// The constructor sizes this array by SyncDataUtil.MAX_DRONE and gives powerMiniships a fixed
	/// 10, so the two can differ in length.
	/// </summary>
	public int[] ownedMiniships;

	public int[] powerMiniships;

	public int goldSubscription;

	public int totalDayInGoldSubscription;

	public string timeGetGoldSubscription;

	public string typeSubGold;

	public int crystalSubscription;

	public int totalDayInCrystalSubscription;

	public string timeGetCrystalSubscription;

	public string typeSubCrystal;

	public int legendarySubscription;

	public int totalDayInLegendarySubscription;

	public string timeGetLegendarySubscription;

	public string typeSubLegendary;

	public int CheckClaimEndLess;

	public string FriendListB;

	/// <summary>
	/// Same length as passLevelSpecialSkin, SyncDataUtil.MAX_LEVEL_SPECIAL, so one index is valid
	/// in both.
	/// </summary>
	public int[] passLevelSpecial;

	public int[] passLevelSpecialSkin;

	public int cardDroneTime;

	public int cardQuestDrop;

	public int countViewRewardedVideo;

	public int countOpenRewardedVideo;

	public int countClickRewardedVideo;

	public int secWeekyQuest;

	public int[] rewardPVPRank;

	public string goldDC;

	public string CrystalDC;

	public string LevelDC;

	/// <summary>
	/// The string arrays get their lengths in the constructor, but each element starts as null and
	/// not as an empty string.
	/// </summary>
	public string[] PassCampaignDC;

	public string vipPointDC;

	public string vipDC;

	public string[] miniShipDC;

	public string[] powerMiniShipDC;

	public string[] spaceShipDC;

	public string[] limitPowerDC;

	public string[] powerUpDC;

	public string[] skinDC;

	public string cardSuperTimeDC;

	public string cardDamageDC;

	public string cardPowerDC;

	public string cardSlowBulletDC;

	public string cardSlowEnemyDC;

	public string cardSheildTimeDC;

	public string cardBombDameDC;

	public string cardDroneTimeDC;

	public string cardQuesrDropDC;

	public string cardLuckyShipDC;

	public string pvpPointDC;

	public string levelBossDC;

	public string firsTimeSyncData;

	public string firsTimeConvertData;

	public string[] passDroneMission;

	/// <summary>
	/// Allocates arrays only; it sets no scalar or string field, so those keep the language
	/// defaults of zero and null.
	/// </summary>
	public SyncData()
	{
		// Any index at or past these lengths throws IndexOutOfRangeException, because the arrays
		// never grow.
		this.highScores = new int[SyncDataUtil.MAX_LEVEL];
		this.litmitPowers = new int[10];
		this.numSpaceships = new int[10];
		this.powerUpSpaceships = new int[10];
		this.x2Inapps = new int[6];
		// Sized by SyncDataUtil.MAX_SKIN, while indexSkins gets a fixed 10.
		this.skills = new int[SyncDataUtil.MAX_SKIN];
		this.ownedShips = new int[10];
		this.ownedMiniships = new int[SyncDataUtil.MAX_DRONE];
		this.powerMiniships = new int[10];
		this.indexSkins = new int[10];
		this.goldInvites = new int[4];
		this.startPacks = new int[6];
		this.starBoss = new int[SyncDataUtil.MAX_LEVEL];
		this.collectVips = new int[12];
		// With a MAX_LEVEL of 10, this array would hold 30 ints.
		this.crystalDrops = new int[3 * SyncDataUtil.MAX_LEVEL];
		this.passCampains = new int[SyncDataUtil.MAX_LEVEL];
		this.archiverment = new int[SyncDataUtil.MAX_ACHIVEMENT];
		this.claimItemDailyQuest = new int[6];
		this.progressItemDailyQuest = new int[6];
		this.idItemDailyQuest = new int[6];
		// archiverment is sized by MAX_ACHIVEMENT and this array by TOTAL_ACHIEVEMENT, two
		// separate constants, so the arrays need not match in length.
		this.listAchievementClaimed = new int[SyncDataUtil.TOTAL_ACHIEVEMENT];
		this.claimChestBoss = new int[SyncDataUtil.TOTAL_BOSS];
		this.passLevelSpecial = new int[SyncDataUtil.MAX_LEVEL_SPECIAL];
		this.passLevelSpecialSkin = new int[SyncDataUtil.MAX_LEVEL_SPECIAL];
		this.rewardPVPRank = new int[15];
		this.PassCampaignDC = new string[SyncDataUtil.MAX_LEVEL];
		this.miniShipDC = new string[SyncDataUtil.MAX_DRONE];
		this.powerMiniShipDC = new string[SyncDataUtil.MAX_DRONE];
		this.spaceShipDC = new string[10];
		this.limitPowerDC = new string[10];
		this.powerUpDC = new string[10];
		// skinDC gets a fixed length of 50, which does not come from any SyncDataUtil constant.
		this.skinDC = new string[50];
		// Gets 8 slots, each null until a caller writes a string into it.
		this.passDroneMission = new string[8];
	}
}
