using System;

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
}
