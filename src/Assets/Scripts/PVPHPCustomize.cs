/*
 * Gives a minimum HP that grows linearly with the wave index within a league.
 */
using UnityEngine;

public class PVPHPCustomize 
{
    private static float[] minHPs = new float[]
    {
        5f,
        6f,
        7f,
        8f,
        9f,
        10f
    };

    private static float[] hpStep = new float[]
    {
        1f,
        1.2f,
        1.4f,
        1.6f,
        1.8f,
        2f
    };

    /// <summary>
    /// Tables are indexed by league value minus one; e.g. table index 2 at wave 5 gives 7 + 1.4*5 =
    /// 14.
    /// </summary>
    public static float GetMinHP(LeagueType leagueType, int waveIndex)
    {
        int inLeagueIndex = (int)leagueType - 1;
        return minHPs[inLeagueIndex] + hpStep[inLeagueIndex] * waveIndex;
    }
}
