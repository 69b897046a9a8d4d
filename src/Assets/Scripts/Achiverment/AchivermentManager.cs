/*
 * Keeps achievement progress in static counters: it restores them from PlayerPrefs and the encoded
 * game state, and writes them back in UpdateData. Start seeds the endless stage counter once per
 * install, then LoadData restores the counters and recomputes the derived ones (stars, skins,
 * drones, PvP rank) from item and game state. LoadData also parses a tab-separated text table into
 * four parallel lists. The getters hand those lists out, and DataPerform returns the counters as
 * one array in a fixed order. The counters are static, so every reader shares the same values.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class AchivermentManager : Singleton<AchivermentManager> {

	public TextAsset data;
	public ArrayList listContent = new ArrayList();
	public ArrayList goldMake = new ArrayList();
	public ArrayList idsAchivement = new ArrayList();
	public ArrayList checkNum = new ArrayList();

	#region achiverment

	public static int levelPassCampaignMode;

	public static int timesVictoryCampaign;

	public static int timesPlayEndless;

	public static int timesPlayPVP;

	public static int timesKillboss;

	public static int maxStagePassEndless;
	
	public static int timesPassWaveCampaign;

	public static int coutChickenKill;

	public static int coutBossKill;

	public static int coutBoosterUse;

	public static int timesUpgradeSpaceship;

	public static int timesRollLuckySpin;

	public static int totalStarCampain;

	public static int levelComplete3Star;

	public static int timeJoinTournament;

	public static int timeJoinEvent;

	public static int timeWinPVPConsecutive;
	
	public static int ownSkinSpaceship;

	public static int ownDrone;

	public static int collectQuestItem;

	public static int playWorldBoss;

	public static int getFBFriend;

	public static int getPVPRankLevel;

	public static int getClanPoint;

	public static int donateToClan;

	public static int rewardCrystalArena;
	
	#endregion

	void Start()
	{
		// The flag is set right after seeding, so the seed runs only on the first launch. For
		// example, a saved milestone of 5 seeds 4.
		if(PlayerPrefs.GetInt("FirstGetStage", 0) == 0)
		{
			maxStagePassEndless = EndlessLevelGenerator.GetSaveMileStone - 1;
			PlayerPrefs.SetInt("FirstGetStage",1);
		}
		LoadData();
	}

	public void LoadData()
	{
		// The stored level is one more than the number of levels passed, so the default of 1 gives
		// 0. UpdateData adds the 1 back before saving.
		levelPassCampaignMode = DecodeData.Get(GAMESTATE.LEVEL, 1) - 1;
		timesVictoryCampaign = PlayerPrefs.GetInt("timesVictoryCampaign");
		timesPlayEndless = PlayerPrefs.GetInt("timesPlayEndless");
		timesPlayPVP = PlayerPrefs.GetInt("timesPlayPVP");
		timesKillboss = PlayerPrefs.GetInt("timesKillboss");
		// A saved value replaces the current one only if it is above milestone − 1. With milestone
		// 5, a saved 3 leaves the seeded 4 in place.
		if(PlayerPrefs.GetInt("maxStagePassEndless") > EndlessLevelGenerator.GetSaveMileStone - 1)
			maxStagePassEndless = PlayerPrefs.GetInt("maxStagePassEndless");
		timesPassWaveCampaign = PlayerPrefs.GetInt("timesPassWaveCampaign");
		coutChickenKill = PlayerPrefs.GetInt("coutChickenKill");
		coutBoosterUse = PlayerPrefs.GetInt("coutBoosterUse");
		timesUpgradeSpaceship = PlayerPrefs.GetInt("timesUpgradeSpaceship");
		timesRollLuckySpin = PlayerPrefs.GetInt("timesRollLuckySpin");
		// Stars, skins, drones and PvP rank are recomputed here instead of being read back, even
		// though UpdateData saves some of them.
		UpdateCampaignStar();
		timeJoinTournament = PlayerPrefs.GetInt("timeJoinTournament");
		timeJoinEvent = PlayerPrefs.GetInt("timeJoinEvent");
		timeWinPVPConsecutive = PlayerPrefs.GetInt("timeWinPVPConsecutive");
		UpdateOwnSkin();
		UpdateOwnDrone();
		collectQuestItem = PlayerPrefs.GetInt("collectQuestItem");
		playWorldBoss = PlayerPrefs.GetInt("playWorldBoss");
		getFBFriend = PlayerPrefs.GetInt("getFBFriend");
		CheckLevelPVPRank();
		getClanPoint = PlayerPrefs.GetInt("getClanPoint");
		donateToClan = PlayerPrefs.GetInt("donateToClan");
		rewardCrystalArena = PlayerPrefs.GetInt("rewardCrystalArena");

		// Each line needs at least three tab-separated fields: content, gold, and the target
		// number used by the check.
		string text = data.text.ToString();
		var lines = text.Split('\n');
		// Entries are appended without clearing the lists first, so calling LoadData again
		// duplicates every row.
		for (int i = 0; i < lines.Length; i++) {
			var element = lines[i].Split('\t');
			listContent.Add(element[0]);
			idsAchivement.Add("Archiverment"+i/6);
			checkNum.Add(element[2]);
			goldMake.Add(element[1]);
		}		
	}
	
	/// <summary>
	/// The getters return the live lists, so a caller's edits change the manager's data.
	/// </summary>
	public ArrayList GetContent()
	{
		return listContent;
	}
	public ArrayList GetGoldSuccess()
	{
		return goldMake;
	}
	
	public ArrayList GetIds()
	{
		return idsAchivement;
	}
	
	public ArrayList GetNumMax()
	{
		return checkNum;
	}

	/// <summary>
	/// Builds a new 28-element array on each call, so changing the result does not touch the
	/// counters. coutBossKill is not included.
	/// </summary>
	public int[] DataPerform()
	{
		int[] data = new int[]
		{ 
			levelPassCampaignMode,
			-1,
			-2,
			-3,
			timesVictoryCampaign,
			timesPlayEndless,
			timesPlayPVP,
			maxStagePassEndless,
			timesPassWaveCampaign,
			coutChickenKill,
			timesKillboss,
			coutBoosterUse,
			timesUpgradeSpaceship,
			timesRollLuckySpin,
			totalStarCampain,
			levelComplete3Star,
			timeJoinTournament,
			timeJoinEvent,
			timeWinPVPConsecutive,

			ownSkinSpaceship,
			ownDrone,
			collectQuestItem,
			playWorldBoss,
			getFBFriend,
			getPVPRankLevel,
			getClanPoint,
			donateToClan,
			rewardCrystalArena
		};
		
		return data;
	}

	public void UpdateData()
	{
		// During the tutorial the campaign level is left unwritten, so tutorial progress does not
		// overwrite it.
		if(!TSingleton<GameContext>.Instance.isTutorial)
			DecodeData.Set(GAMESTATE.LEVEL, levelPassCampaignMode + 1);
		PlayerPrefs.SetInt("timesVictoryCampaign", timesVictoryCampaign);
		PlayerPrefs.SetInt("timesPlayEndless", timesPlayEndless);
		PlayerPrefs.SetInt("timesPlayPVP", timesPlayPVP);
		PlayerPrefs.SetInt("timesKillboss", timesKillboss);
		PlayerPrefs.SetInt("maxStagePassEndless", maxStagePassEndless);
		PlayerPrefs.SetInt("timesPassWaveCampaign", timesPassWaveCampaign);
		PlayerPrefs.SetInt("coutChickenKill", coutChickenKill);
		PlayerPrefs.SetInt("coutBoosterUse", coutBoosterUse);
		PlayerPrefs.SetInt("timesUpgradeSpaceship", timesUpgradeSpaceship);
		PlayerPrefs.SetInt("timesRollLuckySpin", timesRollLuckySpin);
		PlayerPrefs.SetInt("timeJoinTournament", timeJoinTournament);
		PlayerPrefs.SetInt("timeJoinEvent", timeJoinEvent);
		PlayerPrefs.SetInt("timeWinPVPConsecutive", timeWinPVPConsecutive);
		PlayerPrefs.SetInt("ownSkinSpaceship", ownSkinSpaceship);
		PlayerPrefs.SetInt("ownDrone", ownDrone);
		PlayerPrefs.SetInt("collectQuestItem", collectQuestItem);
		PlayerPrefs.SetInt("playWorldBoss", playWorldBoss);
		PlayerPrefs.SetInt("getFBFriend", getFBFriend);
		PlayerPrefs.SetInt("getPVPRankLevel", getPVPRankLevel);
		PlayerPrefs.SetInt("getClanPoint", getClanPoint);
		PlayerPrefs.SetInt("donateToClan", donateToClan);
		PlayerPrefs.SetInt("rewardCrystalArena", rewardCrystalArena);
	}

	void CheckLevelPVPRank()
	{
		int pvpPoint = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
		PvPRankUser pvPRankUser = new PvPRankUser();
		pvPRankUser.pvpPoint = pvpPoint;

		// The rank level is derived from the stored PvP point total each time data loads.
		getPVPRankLevel = PVPPointCalculator.GetLevelPvP(pvPRankUser.pvpPoint);
	}

	/// <summary>
	/// Sums the stored stars of levels 1 through the current level and adds bonus stars. Example:
	/// level 3 with stars 3, 2, 1 gives a total of 6 and one 3-star level.
	/// </summary>
	public void UpdateCampaignStar()
	{
		levelComplete3Star = 0;
		totalStarCampain = 0;
		int bonusStar = 0;

		// Special levels and skins are read for indices 0–10 (eleven each). A drone at index 1–10
		// adds one bonus star once its value reaches 3.
		for(int i = 0; i <= 10; ++i)
		{
			bonusStar += ItemManager.Instance.GetPassLevelSpecial(i);
			bonusStar += ItemManager.Instance.GetPassSkinSpecial(i);
		}

		for(int i = 1; i <= 10; i++)
		{
			if(ItemManager.Instance.GetPassDroneSpecial(i) >= 3)
				bonusStar ++;
		}

		for(int i = 1; i <= DecodeData.Get(GAMESTATE.LEVEL, 1); ++i)
		{
			totalStarCampain += DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + i, 1);
			if(DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + i, 1) == 3)
				levelComplete3Star ++;
		}
		totalStarCampain += bonusStar;
	}

	public void UpdateOwnDrone()
	{
		ownDrone = 0;

		// Counts drones 1–7 whose stored value equals 1, so the result is at most 7.
		for(int i = 1; i <= 7; i ++)
		{
			if(ItemManager.Instance.GetMiniShip(i) == 1)
				ownDrone++;
		}
	}

	public void UpdateOwnSkin()
	{
		ownSkinSpaceship = 0;

		for(int i = 1; i <= 10; i++)
		{
			ownSkinSpaceship += CheckSkinShip(i);
		}
	}

	/// <summary>
	/// Counts how many of the four entries for a ship read 1. UpdateOwnSkin therefore totals at
	/// most 40 across its ten ships.
	/// </summary>
	private int CheckSkinShip(int typeShip)
	{
		int count = 0;
		for(int i = 1; i < 5; i ++)
		{
			if(DecodeData.Get(GAMESTATE.SKIN + typeShip + i, 0) == 1)
				count++;
		}
		return count;
	}
}
