/*
 * Computes PvP point gains and losses for one-on-one, two-on-two and four-player matches from
 * point tiers and a league bonus. The constructor loads a short list of recent opponent ids from
 * PlayerPrefs, and AddOpponents appends to that list and saves it. The one-on-one formulas read
 * the list to shrink points against repeat opponents.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PVPPointCalculator
{
	public LastOpponentId mLastOpponentId;

	public PVPPointCalculator()
	{
		this.LoadLastOpponents();
	}

	private void LoadLastOpponents()
	{
		string @string = PlayerPrefs.GetString("lastOpponent", string.Empty);
		if (!string.IsNullOrEmpty(@string))
		{
			this.mLastOpponentId = JsonReader.Deserialize<LastOpponentId>(@string);
		}
		else
		{
			this.mLastOpponentId = new LastOpponentId();
		}
	}

	/// <summary>
	/// Empty ids are ignored. Once the list reaches ten ids the oldest is dropped, so at most nine
	/// remain after a call. The list is saved again on each accepted call.
	/// </summary>
	public void AddOpponents(string opponentId)
	{
		if (string.IsNullOrEmpty(opponentId))
		{
			return;
		}
		this.mLastOpponentId.opponents.Add(opponentId);
		if (this.mLastOpponentId.opponents.Count >= 10)
		{
			this.mLastOpponentId.opponents.RemoveAt(0);
		}
		string value = JsonWriter.Serialize(this.mLastOpponentId);
		PlayerPrefs.SetString("lastOpponent", value);
	}

	/// <summary>
	/// Created rooms give zero. Otherwise the result is 20 minus the tier gap plus the league
	/// bonus, integer-divided by n*(n+1) for n repeats in the history. Example: 150 points is tier
	/// 3, an opponent's 40 is tier 1 and CPRange 1 adds 0, giving 18; after two earlier meetings
	/// 18/6 = 3.
	/// </summary>
	public int GetPVP2WinPoint(bool isCreateRoom, CPRange myCPRange, int myPoint, string opponentId, int opponentPoint)
	{
		int num = 0;
		if (!isCreateRoom)
		{
			num = 20 - (PVPPointCalculator.GetLevelPvP(myPoint) - PVPPointCalculator.GetLevelPvP(opponentPoint)) + this.GetBonusPointByLeage(myCPRange);
			int playCountThisOpponent = this.GetPlayCountThisOpponent(opponentId);
			if (playCountThisOpponent != 0)
			{
				num /= playCountThisOpponent * (playCountThisOpponent + 1);
			}
		}
		return num;
	}

	/// <summary>
	/// Same shape as the win formula, but the tier gap is added to 15, so the win example gives 17
	/// before the repeat division.
	/// </summary>
	public int GetPVP2LosePoint(bool isCreateRoom, CPRange myCPRange, int myPoint, string opponentId, int opponentPoint)
	{
		int num = 0;
		if (!isCreateRoom)
		{
			num = 15 + (PVPPointCalculator.GetLevelPvP(myPoint) - PVPPointCalculator.GetLevelPvP(opponentPoint)) + this.GetBonusPointByLeage(myCPRange);
			int playCountThisOpponent = this.GetPlayCountThisOpponent(opponentId);
			if (playCountThisOpponent != 0)
			{
				num /= playCountThisOpponent * (playCountThisOpponent + 1);
			}
		}
		return num;
	}

	/// <summary>
	/// Averages the one-on-one value over all four pairings of our two points against the two
	/// opponents. Each pairing is already reduced for repeats, and the sum is integer-divided by 4.
	/// </summary>
	public int GetPVP2Vs2WinPoint(CPRange myCPRange, int[] ourPoints, string[] optTeamMateId, int[] optTeammatePoint)
	{
		int num = (this.GetPVP2WinPoint(false, myCPRange, ourPoints[0], optTeamMateId[0], optTeammatePoint[0]) + this.GetPVP2WinPoint(false, myCPRange, ourPoints[1], optTeamMateId[0], optTeammatePoint[0]) + this.GetPVP2WinPoint(false, myCPRange, ourPoints[0], optTeamMateId[1], optTeammatePoint[1]) + this.GetPVP2WinPoint(false, myCPRange, ourPoints[1], optTeamMateId[1], optTeammatePoint[1])) / 4;
		return num;
	}

	public int GetPVP2Vs2LosePoint(CPRange myCPRange, int[] ourPoints, string[] optTeamMateId, int[] optTeammatePoint)
	{
		int num = (this.GetPVP2LosePoint(false, myCPRange, ourPoints[0], optTeamMateId[0], optTeammatePoint[0]) + this.GetPVP2LosePoint(false, myCPRange, ourPoints[1], optTeamMateId[0], optTeammatePoint[0]) + this.GetPVP2LosePoint(false, myCPRange, ourPoints[0], optTeamMateId[1], optTeammatePoint[1]) + this.GetPVP2LosePoint(false, myCPRange, ourPoints[1], optTeamMateId[1], optTeammatePoint[1])) / 4;
		return num;
	}

	/// <summary>
	/// Measures the locally stored PvP point against three opponents and averages by integer
	/// division. The bonus is then added once; repeat opponents are not reduced here.
	/// </summary>
	public int GetPVP4WinPoint(CPRange myCPRange, int[] optPoint)
	{
		int num = 0;
		for (int i = 1; i < 4; i++)
		{
			num += 20 - (PVPPointCalculator.GetLevelPvP(DecodeData.Get(GAMESTATE.PVP_POINT, 0)) - PVPPointCalculator.GetLevelPvP(optPoint[i - 1]));
		}
		int bonusPointByLeage = this.GetBonusPointByLeage(myCPRange);
		num /= 3;
		return num + bonusPointByLeage;
	}

	public int GetPVP4LosePoint(CPRange myCPRange, int[] optPoint)
	{
		int num = 0;
		for (int i = 1; i < 4; i++)
		{
			num += 15 + (PVPPointCalculator.GetLevelPvP(DecodeData.Get(GAMESTATE.PVP_POINT, 0)) - PVPPointCalculator.GetLevelPvP(optPoint[i - 1]));
		}
		int bonusPointByLeage = this.GetBonusPointByLeage(myCPRange);
		num /= 3;
		return num + bonusPointByLeage;
	}

	/// <summary>
	/// CPRange 1 to 6 maps to bonuses 0 to 20 in steps of 4; any other value indexes outside the
	/// array and throws.
	/// </summary>
	private int GetBonusPointByLeage(CPRange cpRange)
	{
		int[] array = new int[]
		{
			0,
			4,
			8,
			12,
			16,
			20
		};
		return array[(int)(cpRange - 1)];
	}

	/// <summary>
	/// Returns the first tier whose threshold is at least the point. A point of 0 or less is tier
	/// 0, 50 is tier 1 and 51 is tier 2; anything above 100000 stays at 15.
	/// </summary>
	public static int GetLevelPvP(int point)
	{
		for (int i = 0; i < PVPPointCalculator.PointDatas.Length; i++)
		{
			if (point <= PVPPointCalculator.PointDatas[i])
			{
				return i;
			}
		}
		return PVPPointCalculator.PointDatas.Length - 1;
	}

	/// <summary>
	/// opponentId must be non-null whenever the history is non-empty, since Equals is called on it.
	/// </summary>
	public int GetPlayCountThisOpponent(string opponentId)
	{
		int num = 0;
		for (int i = 0; i < this.mLastOpponentId.opponents.Count; i++)
		{
			if (opponentId.Equals(this.mLastOpponentId.opponents[i]))
			{
				num++;
			}
		}
		return num;
	}

	public static int[] PointDatas = new int[]
	{
		0,
		50,
		100,
		200,
		500,
		1000,
		2000,
		4000,
		7000,
		10000,
		15000,
		20000,
		30000,
		50000,
		70000,
		100000
	};
}

public class LastOpponentId
{
	public List<string> opponents = new List<string>();
}
