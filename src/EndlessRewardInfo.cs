/*
 * EndlessRewardInfo pairs a reward type with an amount, and EndlessWave names one endless-mode
 * wave by its wave and level numbers. Waves sort by the sum of those two numbers, highest first.
 * LevelName builds a level resource name from them, and switches to a boss-campaign path once
 * ParseBossWave has flagged the wave.
 */
using UnityEngine;
using System;

public class EndlessRewardInfo
{
    public EndlessRewardType type;
    public int quality;
}

[Serializable]
public class EndlessWave : IComparable
{
    public int wave;
    public int level;
    bool isBossWave;

    #region Properties
    public bool IsBossWave
    {
        get { return isBossWave; }
    }

    public int SumWaveLevel
    {
        get { return wave + level; }
    }

    public string LevelName
    {
        get
        {
            return isBossWave ? string.Format("DataBossCampaign/LevelBoss{0}-{1}", this.level, this.wave)
                                        : string.Format("Level{0}-{1}", this.level, this.wave);
        }
    }
    #endregion

    public int CompareTo(object obj)
    {
        if (obj == null) return 1;

        EndlessWave otherWave = obj as EndlessWave;
        // Compares the other wave against this one, so larger sums sort first; a wave with sum 5
        // comes before one with sum 2.
        if (otherWave != null)
            return otherWave.SumWaveLevel.CompareTo(this.SumWaveLevel);
        else
            throw new ArgumentException("Object is not a EndlessWave");
    }

    public EndlessWave ParseBossWave(int bossNumber)
    {
        this.isBossWave = true;
        // For example, bossNumber 2 gives level 8 and wave 1, so LevelName is
        // "DataBossCampaign/LevelBoss8-1"; the same instance is changed and returned.
        this.level = bossNumber * 4;
        this.wave = 1;
        return this;
    }
}
