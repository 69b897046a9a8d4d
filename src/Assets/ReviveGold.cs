/// <summary>
/// Maps campaign level, endless stage or event level to a gold revive cost, in steps of 1000.
/// </summary>
public class ReviveGold
{
	public ReviveGold()
	{
	}

	/// <summary>
	/// Levels 1-10 cost 1000, and each further 20 levels add 1000, up to 8000 for 131-150; levels
	/// outside 1-150 also get 8000. Each difficulty step adds 1000, e.g. level 45 at difficulty 2
	/// gives 3000 + 2000 = 5000.
	/// </summary>
	public int CampainReviveGold(int level, int difficultLevelCampaign)
	{
		int num = 1000;
		if (level >= 1 && level <= 10)
		{
			num = 1000;
		}
		else if (level >= 11 && level <= 30)
		{
			num = 2000;
		}
		else if (level >= 31 && level <= 50)
		{
			num = 3000;
		}
		else if (level >= 51 && level <= 70)
		{
			num = 4000;
		}
		else if (level >= 71 && level <= 90)
		{
			num = 5000;
		}
		else if (level >= 91 && level <= 110)
		{
			num = 6000;
		}
		else if (level >= 111 && level <= 130)
		{
			num = 7000;
		}
		else if (level >= 131 && level <= 150)
		{
			num = 8000;
		}
		else
		{
			num = 8000;
		}
		num += difficultLevelCampaign * 1000;
		return num;
	}

	/// <summary>
	/// Stages 1, 2-4, 5-9, 10-15 and 16-23 cost 1000 to 5000; any other stage, including 0 or
	/// negatives, costs 6000.
	/// </summary>
	public int EndlessReviveGold(int stage)
	{
		int result = 1000;
		if (stage == 1)
		{
			result = 1000;
		}
		else if (stage >= 2 && stage <= 4)
		{
			result = 2000;
		}
		else if (stage >= 5 && stage <= 9)
		{
			result = 3000;
		}
		else if (stage >= 10 && stage <= 15)
		{
			result = 4000;
		}
		else if (stage >= 16 && stage <= 23)
		{
			result = 5000;
		}
		else
		{
			result = 6000;
		}
		return result;
	}

	/// <summary>
	/// Levels up to 4, negatives included, cost 1000, and each next band of 4 adds 1000, up to 5000
	/// for 17-20; above 20 the initial 1000 is returned.
	/// </summary>
	public int EventReviveGold(int level)
	{
		int result = 1000;
		if (level <= 4)
		{
			result = 1000;
		}
		else if (level >= 5 && level <= 8)
		{
			result = 2000;
		}
		else if (level >= 9 && level <= 12)
		{
			result = 3000;
		}
		else if (level >= 13 && level <= 16)
		{
			result = 4000;
		}
		else if (level >= 17 && level <= 20)
		{
			result = 5000;
		}
		return result;
	}
}
