/*
 * Counts consecutive losses, saved under the loseCounter pref, and uses them to decide whether a
 * wave gets one boosted enemy and which one. Lose adds one, Win resets the count to zero, and both
 * save at once. The threshold comes from maxLoses, whose rows follow levelRanges and whose columns
 * follow waves, so those arrays must keep matching lengths.
 */
using System;
using UnityEngine;

public class LevelDifficultController : TSingleton<LevelDifficultController>
{
    private int loseCount = 0;
    public int[] levelRanges = new[] { 5, 15, 35, 65, 105, 155 };

    const string pref = "loseCounter";
    public int[] waves = new[] {1, 3, 5};

    public int[,] maxLoses = new[,]
    {
        {1, 2, 3}, //level 0 to 5
        {2, 4, 6},
        {4, 6, 8},
        {7, 10, 13},
        {11, 15, 19},
        {16, 21, 26}
    };
    private void Start()
    {
        loseCount = GetPref();
    }

    public void Lose()
    {
        loseCount++;
        SavePref();
    }

    public void Win()
    {
        loseCount = 0;
        SavePref();
    }

    private void SavePref()
    {
        PlayerPrefs.SetInt(pref, loseCount);
    }

    int GetPref()
    {
        return PlayerPrefs.GetInt(pref, 0);
    }

    /// <summary>
    /// return -1 is no add
    /// </summary>
    /// <param name="level"></param>
    /// <param name="waveIndex"></param>
    /// <returns></returns>
    public int GetEnemyNumberToAddPowerOrSuper(int level, int waveIndex, int maxEnemyOfWave)
    {
        if (level <= 0 || waveIndex < 0)
            return -1;
        bool flag = false;
        int arrayIndex = 0;
        // Only waves 1, 3 and 5 (waveIndex 0, 2 and 4) qualify; the position of the match picks
        // the maxLoses column.
        for(int i = 0; i < waves.Length; i++)
        {
            if(waveIndex + 1  == waves[i])
            {
                flag = true;
                arrayIndex = i;
                break;
            }
        }

        if (!flag)
            return -1;
        // For example, level 20 falls in range 2 and waveIndex 2 maps to column 1, so
        // maxLoses[2,1] = 6 losses are needed.
        int condition = GetLoseCondition(level, arrayIndex);
        int losLevel = GetLevelIndexRange(level);
        if (loseCount >= condition)
        {
            if (losLevel == 0 && arrayIndex == 0)
            {
                return 1;
            }
            // Unity's int Random.Range excludes its upper bound, so the result runs from 1 to
            // min(15, maxEnemyOfWave) - 1.
            return UnityEngine.Random.Range(1, Mathf.Min(15, maxEnemyOfWave));
        }

        return -1;
    }


    public int GetLoseCondition(int level, int arrayIndex)
    {
        int lv = GetLevelIndexRange(level);
        return maxLoses[lv, arrayIndex];
    }


    /// <summary>
    /// Counts how many range bounds the level exceeds. Levels above 155 would give 6 and are
    /// clamped to the last row, 5.
    /// </summary>
    int GetLevelIndexRange(int level)
    {
        int range = 0;
        for(int i = 0; i < levelRanges.Length; i++)
        {
            if(level <= levelRanges[i])
            {
                break;
            }

            range++;
        }

        if (range >= levelRanges.Length)
            range = levelRanges.Length - 1;
        return range;
    }
}
