using System;
using UnityEngine;

public partial class ItemManager
{
	public static CPRange activeTourCP;
	public static SalePackType showedPack;
	public static GamePlayMode PlayMode;
	public static PWMData pwmData;
	public static ChannelData pwmChannelInfo;

	public void AddNormalChest(int value, CollectChest from)
	{
		AddNormalChest(value);
		Singleton<AnalysticManager>.Instance.CollectNormalChest(from);
	}

	public void AddEpicChest(int value, CollectChest from)
	{
		AddEpicChest(value);
		Singleton<AnalysticManager>.Instance.CollectEpicChest(from);
	}

	public void UpdateCP()
	{
		combatPower = new CombatPowerManager().CalculateTotalCP();
		UnityEngine.PlayerPrefs.SetInt("CombatPower", combatPower);
	}

	public SalePackType GetSalePackRandom()
	{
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

	public static void ParsePvPRandomConfig(ref PvPGameConfig config)
	{
		pvpRandomShip = TSingleton<PVPRandomModeController>.Instance.IsRandomShipOpening() ? UnityEngine.Random.Range(0, 10) : -1;
	}

	partial void LoadDecodedData()
	{
		vip = DecodeData.Get(GAMESTATE.VIP, 0);
		UpdateValueBoss();
	}

	public void UpdateValueBoss()
	{
		lvBossSee = DecodeData.Get(GAMESTATE.LEVEL_BOSS, 0);
		lvBoss = PlayerPrefs.GetInt("LevelBoss", lvBossSee);
	}

	public void SetVip(int level, int maxVip)
	{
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
		return index == 1 ? 1 : DecodeData.Get(GAMESTATE.SUPER_WING + index, 0);
	}

	public void SetSuperWing(int index, int value)
	{
		DecodeData.Set(GAMESTATE.SUPER_WING + index, value);
	}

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

	public int GetUserStar()
	{
		int star = 0;
		for (int i = 1; i <= 200; i++)
		{
			star += DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + i, 0);
		}
		return star;
	}

	public int GetAllCurrentStar()
	{
		int star = GetUserStar();
		for (int i = 1; i <= 200; i++)
		{
			star += GetPassLevelSpecial(i) + GetPassSkinSpecial(i) + GetPassDroneSpecial(i);
		}
		return star;
	}
}
