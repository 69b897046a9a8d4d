/*
 * Tracks one saved win point that rises with consecutive PvP wins and falls on losses, and turns
 * it into cooldown and HP bonuses. Awake loads the point and two streak counters, one per mode,
 * from PlayerPrefs, after a remote-config flag may raise both floors to zero. Win and Lose change
 * these values in memory, and OnApplicationQuit writes all three back. The bonus getters read only
 * the current point, so they reflect every Win or Lose call made since Awake.
 */
using UnityEngine;

public class PVPDifficultController : TSingleton<PVPDifficultController>
{
    /// <summary>
    /// Per-win increments indexed by the current 2-player streak: the first win adds 1, and the
    /// tenth and every later win add 10.
    /// </summary>
    public int[] addOnWinPVP2 = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10};
    public int[] addOnWinPVP4 = new int[] { 2, 4, 6, 8, 10,12, 14, 16, 18, 20 };
    /// <summary>
    /// Taken off the point on each loss, before Lose applies its floor rules.
    /// </summary>
    public int subOnLose = 10;
    int winCountPvP2;
	int winCountPvP4;
    int winPoint;
    /// <summary>
    /// minWinPoint is used only in Awake and minWinPointWithWonUser only in Lose; both become 0
    /// when the remote flag equals 1.
    /// </summary>
    int minWinPoint = -50;
    int minWinPointWithWonUser = -100;

    void Awake()
    {
        int isImpactPVPDifficultConfig = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.win_point_pvp_difficult_config);
        if(isImpactPVPDifficultConfig == 1)
        {
            minWinPoint = 0;
            minWinPointWithWonUser = 0;
        }
        winPoint = GetWinPoint();
        winCountPvP2 = GetWinCount(true);
        winCountPvP4 = GetWinCount(false);
        // A stored point of 0 is also the default on a fresh install, so a player missing either
        // WinMulti flag starts at minWinPoint instead, e.g. -50.
        if(winPoint == 0)
        {
            bool hadWinMulti2 = PlayerPrefs.GetInt("WinMulti2", 0) != 0;
            bool hadWinMulti4 = PlayerPrefs.GetInt("WinMulti4", 0) != 0;
            if(!hadWinMulti2 || !hadWinMulti4)
            {
                winPoint = minWinPoint;
            }
        }
    }

    public int WinPoint
    {
        get
        {
            return winPoint;
        }
    }

    /// <summary>
    /// Resets only the streak of the given mode, so a 2-player loss leaves a 4-player streak
    /// intact.
    /// </summary>
    public void Lose(bool pvp2)
    {
        if(pvp2)
        {
            winCountPvP2 = 0;
        }
        else
        {
            winCountPvP4 = 0;
        }
        // Example: at point 5 with a WinMulti flag set, 5-10=-5 is raised to 0; with neither flag
        // set, -95-10=-105 is clamped to -100.
        winPoint -= subOnLose;
        if(winPoint < 0)
        {
            bool hadWinMulti2 = PlayerPrefs.GetInt("WinMulti2", 0) != 0;
            bool hadWinMulti4 = PlayerPrefs.GetInt("WinMulti4", 0) != 0;
            if(hadWinMulti2 || hadWinMulti4)
            {
                winPoint = 0;
            }
            else
            {
                if(winPoint < minWinPointWithWonUser)
                {
                    winPoint = minWinPointWithWonUser;
                }
            }
        }
    }
    public void Win(bool pvp2)
    {
        if (pvp2)
        {
            winCountPvP2 += 1;
            // Streaks past the table length reuse the last entry, so the index never goes beyond
            // 9.
            if(winCountPvP2 >= addOnWinPVP2.Length)
            {
                winPoint += addOnWinPVP2[addOnWinPVP2.Length - 1];
            }
            else
            {
                winPoint += addOnWinPVP2[winCountPvP2 - 1];
            }
        }
        else
        {
            winCountPvP4 += 1;
            if (winCountPvP4 >= addOnWinPVP4.Length)
            {
                winPoint += addOnWinPVP4[addOnWinPVP4.Length - 1];
            }
            else
            {
                winPoint += addOnWinPVP4[winCountPvP4 - 1];
            }
        }
        // Wins cap the point at 100.
        if(winPoint > 100)
        {
            winPoint = 100;
        }
    }

    /// <summary>
    /// Values are written only here, so a session that ends without a quit event keeps the
    /// previously stored point and streaks.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveWinCount(true);
        SaveWinCount(false);
        SaveWinPoint();
    }

    void SaveWinCount(bool pvp2)
    {
		PlayerPrefs.SetInt("WinPVPCounter" + (pvp2 ? "2" : "4"), pvp2 ? winCountPvP2 : winCountPvP4);
    }
    int GetWinCount(bool pvp2)
    {
		return PlayerPrefs.GetInt ("WinPVPCounter" + (pvp2 ? "2" : "4"), 0);
    }

    void SaveWinPoint()
    {
		PlayerPrefs.SetInt("impactWinPoint", winPoint);
    }

    int GetWinPoint()
    {
        return PlayerPrefs.GetInt("impactWinPoint", 0);
    }
    /// <summary>
    /// One unit per 30 points above the threshold, e.g. point 70 with threshold 40 gives 1.0; at or
    /// below the threshold it gives 0.
    /// </summary>
    public float GetBonusCooldownShipDuration(int optWinPoint)
    {
        if(winPoint > optWinPoint)
        {
            return (winPoint - optWinPoint) / 30f;
        }
        return 0f;
    }

    /// <summary>
    /// The point must reach every threshold, and the loop stops at the first one it misses. The
    /// integer average of the thresholds is then subtracted, e.g. point 60 with {30, 45} gives
    /// (60-37)/30.
    /// </summary>
    public float GetBonusCooldownShipDuration(int[] optWinPoints)
    {
        int totalOptionWP = 0;
        bool isPassAll = true;
        for(int i=0;i< optWinPoints.Length; i++)
        {
            totalOptionWP += optWinPoints[i];
            if(winPoint < optWinPoints[i])
            {
                isPassAll = false;
                break;
            }
        }
        if(isPassAll)
        {
            return (winPoint - totalOptionWP/ optWinPoints.Length) / 30f;
        }
        return 0f;
    }

    /// <summary>
    /// Half a unit per point above the threshold, e.g. point 60 with threshold 40 gives 10.
    /// </summary>
    public float GetBonusHPPercentage(int optWinPoint)
    {
        if (winPoint > optWinPoint)
        {
            return (winPoint - optWinPoint) * 0.5f;
        }
        return 0f;
    }

    /// <summary>
    /// Uses the same all-thresholds test and integer average as the cooldown version, scaled by 0.5
    /// instead of divided by 30.
    /// </summary>
    public float GetBonusHPPercentage(int[] optWinPoints)
    {
        int totalOptionWP = 0;
        bool isPassAll = true;
        for (int i = 0; i < optWinPoints.Length; i++)
        {
            totalOptionWP += optWinPoints[i];
            if (winPoint < optWinPoints[i])
            {
                isPassAll = false;
                break;
            }
        }
        if (isPassAll)
        {
            return (winPoint - totalOptionWP / optWinPoints.Length) * 0.5f;
        }
        return 0f;
    }
}
