/*
 * Copies saved values from older plain PlayerPrefs keys into the keys named in GAMESTATE, all
 * through Set. Set and Get form a pair: when GAMESTATE.isUseDataDecode is false, values are stored
 * as an encoded binary string, and otherwise as a plain int under a shortened key. Get must run
 * under the same flag value that Set used, or it reads the wrong key or format.
 */
using System;
using UnityEngine;

public static class DecodeData
{
	public static void CovertData()
	{
		Set(GAMESTATE.GOLD, PlayerPrefs.GetInt("Gold", 0));
		Set(GAMESTATE.CRYSTAl, PlayerPrefs.GetInt("TotalCrystal", 0));
		for (int i = 1; i <= SyncDataUtil.MAX_LEVEL; i++)
		{
			Set(GAMESTATE.PASS_CAMPAIGN + i, PlayerPrefs.GetInt("PassCampaign" + i, 0));
		}
		Set(GAMESTATE.VIP_POINT, PlayerPrefs.GetInt("PointVip", 0));
		Set(GAMESTATE.VIP, PlayerPrefs.GetInt("Vip"));
		for (int j = 1; j <= SyncDataUtil.MAX_DRONE; j++)
		{
			Set(GAMESTATE.MINI_SHIP + j, PlayerPrefs.GetInt("MiniShip" + j, 0));
		}
		for (int k = 1; k <= SyncDataUtil.MAX_DRONE; k++)
		{
			Set(GAMESTATE.POWER_MINI_SHIP + k, PlayerPrefs.GetInt("PowerMiniShip" + k, 0));
		}
		Set(GAMESTATE.CARD_SUPER_TIME, PlayerPrefs.GetInt("CardTimeSuper", 0));
		Set(GAMESTATE.CARD_DAMAGE, PlayerPrefs.GetInt("CardDamage", 0));
		Set(GAMESTATE.CARD_POWER, PlayerPrefs.GetInt("CardPower", 0));
		Set(GAMESTATE.CARD_SLOW_BULLET, PlayerPrefs.GetInt("CardSnowBullet", 0));
		Set(GAMESTATE.CARD_SLOW_ENEMY, PlayerPrefs.GetInt("CardSnowEnemy", 0));
		Set(GAMESTATE.CARD_SHEILD_TIME, PlayerPrefs.GetInt("CardSheildTime", 0));
		Set(GAMESTATE.CARD_BOMB_DAME, PlayerPrefs.GetInt("CardBombDamage", 0));
		Set(GAMESTATE.CARD_DRONE_TIME, PlayerPrefs.GetInt("CardDroneTime", 0));
		Set(GAMESTATE.CARD_QUEST_DROP, PlayerPrefs.GetInt("CardQuestDrop", 0));
		Set(GAMESTATE.CARD_LUCKY_SHIP, PlayerPrefs.GetInt("CardLuckyShip", 0));
		for (int l = 1; l <= 10; l++)
		{
			for (int m = 1; m <= 3; m++)
			{
				// GAMESTATE.SKIN + l + m is string concatenation, so l = 2 and m = 3 give the
				// suffix "23", matching the old key "Skin23".
				Set(GAMESTATE.SKIN + l + m, PlayerPrefs.GetInt("Skin" + l + m, 0));
			}
		}
		for (int n = 1; n <= 10; n++)
		{
			// Ships 1 to 3 are always written as 1, whatever the old prefs hold; ships 4 to 10
			// copy their old value.
			if (n <= 3)
			{
				Set(UpgradeWP.GetSpaceShipPrefsNew(n), 1);
			}
			else
			{
				Set(UpgradeWP.GetSpaceShipPrefsNew(n), PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(n), 0));
			}
		}
		for (int limitIndex = 1; limitIndex <= 10; limitIndex++)
		{
			Set(GAMESTATE.LIMIT_POWER + limitIndex, PlayerPrefs.GetInt("LimitPower" + limitIndex, 0));
		}
		for (int powerIndex = 1; powerIndex <= 10; powerIndex++)
		{
			Set(GAMESTATE.POWER_UP_SHIP + powerIndex, PlayerPrefs.GetInt("PowerUpShip" + powerIndex, 0));
		}
		Set(GAMESTATE.PVP_POINT, PlayerPrefs.GetInt("RankPoint"));
		Set(GAMESTATE.LEVEL_BOSS, PlayerPrefs.GetInt("LevelBossSee", 0));
	}

	public static void Set(string key, int value)
	{
		if (!GAMESTATE.isUseDataDecode)
		{
			// Worked example: value 3 gives 3 * 32 + 5 = 101, which is stored as the string
			// "1100101".
			long encoded = value * 32 + 5;
			string binary = Convert.ToString(encoded, 2);
			PlayerPrefs.SetString(key, binary);
		}
		else
		{
			// Drops the last two characters of key to form the plain PlayerPrefs key, so keys must
			// be at least two characters long.
			PlayerPrefs.SetInt(key.Substring(0, key.Length - 2), value);
		}
	}

	public static int Get(string key, int defaulValue = 0)
	{
		if (!GAMESTATE.isUseDataDecode)
		{
			string stored = PlayerPrefs.GetString(key, string.Empty);
			// A missing key or an empty stored string returns defaulValue without parsing.
			if (string.IsNullOrEmpty(stored))
			{
				return defaulValue;
			}
			long encoded = Convert.ToInt64(stored, 2);
			// This reverses Set: "1100101" parses to 101, and (101 - 5) / 32 = 3. Any decoded
			// value below zero is clamped to 0.
			int result = (int)((encoded - 5) / 32);
			if (result < 0)
			{
				result = 0;
			}
			return result;
		}
		return PlayerPrefs.GetInt(key.Substring(0, key.Length - 2), defaulValue);
	}
}
