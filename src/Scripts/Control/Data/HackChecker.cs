/*
 * Detects implausible save data and marks the player as a hacker, both in the static isHacker flag
 * and in a persisted PlayerPrefs marker. On Start, CheckHack reads the marker first; if it is set,
 * the flag is raised without running any other check. Otherwise it checks the campaign star total,
 * the saved level, the endless generator and the PvP points. Any failure raises the flag and
 * writes the marker, so later launches stop at the first step. CheckTournamentResult gives the
 * same treatment to wave counts above 250.
 */
using UnityEngine;

public class HackChecker : MonoBehaviour
{
	private void Awake()
	{
		// Published in Awake so other scripts' Start methods can reach this object.
		HackChecker.instance = this;
	}

	private void Start()
	{
		this.CheckHack();
	}

	public bool CheckTournamentResult(int wave)
	{
		if (wave > 250)
		{
			HackChecker.isHacker = true;
			this.WriteDataHacker();
			return true;
		}
		return false;
	}

	private bool ReadDataHack()
	{
		bool result = false;
		string @string = PlayerPrefs.GetString("GIANLAN1");
		if (@string == "gianlan")
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void WriteDataHacker()
	{
		PlayerPrefs.SetString("GIANLAN1", "gianlan");
	}

	public void CheckHack()
	{
		if (this.ReadDataHack())
		{
			HackChecker.isHacker = true;
			return;
		}
		int num = this.CountStar();
		// The star total may not exceed three per level for MAX_LEVEL - 1 levels, and it may not
		// be negative.
		if (num > (SyncDataUtil.MAX_LEVEL - 1) * 3 || num < 0)
		{
			HackChecker.isHacker = true;
			this.WriteDataHacker();
			return;
		}
		int num2 = DecodeData.Get(GAMESTATE.LEVEL, 0);
		if (num2 < 0 || num2 > SyncDataUtil.MAX_LEVEL)
		{
			HackChecker.isHacker = true;
			this.WriteDataHacker();
			return;
		}
		if (Singleton<EndlessLevelGenerator>.Instance.IsHack())
		{
			HackChecker.isHacker = true;
			this.WriteDataHacker();
			return;
		}
		PvPRankUser pvPRankUser = new PvPRankUser();
		pvPRankUser.pvpPoint = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
		int levelPvP = PVPPointCalculator.GetLevelPvP(pvPRankUser.pvpPoint);
		// Every three PvP levels form one badge, and the level's place within its group gives the
		// stars; level 5 gives badge 2 with (5-1)%3+1 = 2 stars.
		int num3 = (levelPvP - 1) / 3 + 1;
		pvPRankUser.badge = (PvPBadge)num3;
		if (pvPRankUser.pvpPoint < PVPPointCalculator.PointDatas[1])
		{
			pvPRankUser.stars = 0;
		}
		else
		{
			pvPRankUser.stars = (levelPvP - 1) % 3 + 1;
		}
		// Flags points above 200000, one star with more than 100000 points or more than
		// PointDatas[15], or a badge whose points pass the PointDatas entry at that badge's third
		// level.
		if (pvPRankUser.pvpPoint > 200000 || (pvPRankUser.pvpPoint > 100000 && pvPRankUser.stars == 1) || (pvPRankUser.pvpPoint > PVPPointCalculator.PointDatas[15] && pvPRankUser.stars == 1) || (pvPRankUser.badge == PvPBadge.Bronze && pvPRankUser.pvpPoint > PVPPointCalculator.PointDatas[3]) || (pvPRankUser.badge == PvPBadge.Silver && pvPRankUser.pvpPoint > PVPPointCalculator.PointDatas[6]) || (pvPRankUser.badge == PvPBadge.Gold && pvPRankUser.pvpPoint > PVPPointCalculator.PointDatas[9]) || (pvPRankUser.badge == PvPBadge.Platinum && pvPRankUser.pvpPoint > PVPPointCalculator.PointDatas[12]))
		{
			HackChecker.isHacker = true;
			this.WriteDataHacker();
			return;
		}
	}

	private int CountStar()
	{
		int num = 0;
		for (int i = 1; i <= SyncDataUtil.MAX_LEVEL; i++)
		{
			num += DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + i, 0);
		}
		return num;
	}

	public static bool isHacker;

	public static HackChecker instance = null;
}
