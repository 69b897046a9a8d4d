/*
 * Scores how prominently a sale pack is shown, using the player's level and the ships recorded in
 * DecodeData; 10 is the default and 0 the lowest. CalculatePercentage turns one pack's score into
 * a share of a total.
 */
using UnityEngine;

public class SalePackInfo
{
	public SalePackType packType;

	public int defaultViewScore;

	public int viewScore;

	public SalePackInfo(SalePackType packType)
	{
		this.packType = packType;
		defaultViewScore = 10;
		viewScore = defaultViewScore;
	}

	public int CalculateViewScore(int level)
	{
		// Ship packs drop to 0 once the player owns a ship at or beyond the listed index or
		// reaches the level threshold. Otherwise viewScore keeps its previous value, and
		// DroneTicket, LegendaryPack and GoldCardPack never change it.
		int num = DecodeData.Get(GAMESTATE.LEVEL, 0);
		switch (packType)
		{
		case SalePackType.DroneTicket:
		case SalePackType.LegendaryPack:
		case SalePackType.GoldCardPack:
			break;
		case SalePackType.FlowShip:
			if (OwnedStrongerShip(3) || num >= 20)
			{
				viewScore = 0;
			}
			break;
		case SalePackType.LaserShip:
			if (OwnedStrongerShip(4) || num >= 30)
			{
				viewScore = 0;
			}
			break;
		case SalePackType.ArrangeShip:
			if (OwnedStrongerShip(5) || num >= 40)
			{
				viewScore = 0;
			}
			break;
		case SalePackType.ThroughShip:
			if (OwnedStrongerShip(6) || num >= 50)
			{
				viewScore = 0;
			}
			break;
		case SalePackType.PirateKing:
			if (OwnedStrongerShip(7) || num > 80)
			{
				viewScore = 0;
			}
			break;
		case SalePackType.Terminator:
			if (OwnedStrongerShip(8))
			{
				viewScore = 0;
			}
			break;
		case SalePackType.GunPack:
			// Each owned ship subtracts a doubling weight. Owning ships 3 and 5 gives 10 − 1 − 4 =
			// 5, owning 4 and 6 gives 10 − 2 − 8 = 0, and anything below 0 is clamped to 0.
			viewScore = defaultViewScore;
			if (OwnedShip(3))
			{
				viewScore--;
			}
			if (OwnedShip(4))
			{
				viewScore -= 2;
			}
			if (OwnedShip(5))
			{
				viewScore -= 4;
			}
			if (OwnedShip(6))
			{
				viewScore -= 8;
			}
			if (viewScore < 0)
			{
				viewScore = 0;
			}
			break;
		case SalePackType.UltraPack:
			// If both checks apply, the later one wins and the score is 0.
			if (OwnedStrongerShip(7))
			{
				viewScore = 5;
			}
			if (OwnedShip(6))
			{
				viewScore = 0;
			}
			break;
		case SalePackType.SuperShip:
			// Owning ships 7 and 8 gives 10 − 4 − 8 = −2, which is clamped to 0.
			viewScore = defaultViewScore;
			if (OwnedShip(7))
			{
				viewScore -= 4;
			}
			if (OwnedShip(8))
			{
				viewScore -= 8;
			}
			if (viewScore < 0)
			{
				viewScore = 0;
			}
			break;
		case SalePackType.X2InappCrystal:
			viewScore = 0;
			break;
		}
		return viewScore;
	}

	public bool DoubleGoldBought()
	{
		if (PlayerPrefs.GetInt("DoubleGold", 0) == 1)
		{
			return true;
		}
		return false;
	}

	private bool OwnedStrongerShip(int shipIndex)
	{
		// Checks ship indices from shipIndex to 9; the prefs keys are one-based, hence i + 1.
		for (int i = 0; i < 10; i++)
		{
			if (i >= shipIndex && DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i + 1), 0) == 1)
			{
				return true;
			}
		}
		return false;
	}

	private bool OwnedShip(int shipIndex)
	{
		if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(shipIndex + 1), 0) == 1)
		{
			return true;
		}
		return false;
	}

	public float CalculatePercentage(int totalViewScore)
	{
		// The math is integer before conversion: viewScore 5 with a total of 30 gives 500 / 30 =
		// 16, returned as 16.0. A total of 0 throws DivideByZeroException.
		return viewScore * 100 / totalViewScore;
	}
}
