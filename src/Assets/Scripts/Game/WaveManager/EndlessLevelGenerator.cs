/*
 * Builds, saves and restores the list of waves for endless mode, and keeps the player's milestone
 * and best-wave progress in PlayerPrefs. The static members read and write persistent counters
 * such as the 1-based saved milestone, the highest wave and the final-reset flag, while instance
 * state holds the wave list for one 0-based milestone. GenerateLevel restores the list through
 * LoadSavedLevels, keeps the current one, or builds a new one with CreateLevels. GetNextWave and
 * IsReachMileStone then move playingIndex and clearedCount through that list, and SaveEndless
 * writes it back as text. EnableGenerateLevel must run before GenerateLevel will replace a list
 * already built for the same milestone.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class EndlessLevelGenerator : Singleton<EndlessLevelGenerator>
{
    const string KEY_MILESTONE = "mileStoneWave";
    const string KEY_HIGHEST_WAVE = "highestEndlessWave";
    const string KEY_WAVE_INDEX = "endlessWaveIndex";
    const string KEY_LEVELS = "endlessLevels";
    const string KEY_LEVELS_MILESTONE = "endlessLevelsMileStone";
    const string KEY_RESET_FINAL = "endlessResetFinalMileStone";
    /// <summary>
    /// In CreateLevels, waves 5, 10, 15 and so on are boss waves, since each is a multiple of this
    /// value.
    /// </summary>
    const int BOSS_WAVE_DELTA = 5;

    /// <summary>
    /// Wave count for each milestone. GenerateLevel, IsReachMileStone and CreateLevels index it
    /// from 0, while GetTargetMileStone and GetTotalPoints take the 1-based saved milestone.
    /// </summary>
    static readonly int[] mileStoneWaves = { 10, 15, 20, 25, 30, 35, 40, 45, 50, 60 };
    /// <summary>
    /// Parallel to rewardQualities: the same index gives a reward's type and amount, so index 0 is
    /// Gold with 5000. Both arrays have one entry per milestone.
    /// </summary>
    static readonly EndlessRewardType[] rewardTypes =
    {
        EndlessRewardType.Gold, EndlessRewardType.Crystal, EndlessRewardType.Normal, EndlessRewardType.Gold, EndlessRewardType.Crystal,
        EndlessRewardType.Normal, EndlessRewardType.Epic, EndlessRewardType.Gold, EndlessRewardType.Crystal, EndlessRewardType.Epic
    };
    static readonly int[] rewardQualities = { 5000, 5, 1, 10000, 10, 2, 1, 20000, 20, 2 };

    public ArrayList levels = new ArrayList();
    /// <summary>
    /// Reused buffer that the PassedBosses getter rebuilds on every read.
    /// </summary>
    ArrayList passedBosses = new ArrayList();
    int waveIndex;
    /// <summary>
    /// Index of the wave last handed out. SaveEndless saves it, and LoadSavedLevels restores it as
    /// waveIndex.
    /// </summary>
    int playingIndex;
    /// <summary>
    /// Number of waves counted as cleared. It equals the playing index until IsReachMileStone jumps
    /// it to the full list length.
    /// </summary>
    int clearedCount;
    /// <summary>
    /// Stays at -1 until the first GenerateLevel. SaveEndless stores it so that LoadSavedLevels can
    /// reject a list saved for a different milestone.
    /// </summary>
    int generatedMileStone = -1;
    /// <summary>
    /// When false, a repeat GenerateLevel for the same milestone keeps the existing list.
    /// </summary>
    bool canGenerate = true;

    public static int GetSaveMileStone
    {
        // Defaults to 1, so the saved milestone is 1-based.
        get { return PlayerPrefs.GetInt(KEY_MILESTONE, 1); }
    }

    public static void SaveMileStone()
    {
        // Has no upper bound. Once it passes the number of milestones, IsReachAllMileStone returns
        // true.
        PlayerPrefs.SetInt(KEY_MILESTONE, GetSaveMileStone + 1);
    }

    public static bool IsResetFinalMilstone()
    {
        return PlayerPrefs.GetInt(KEY_RESET_FINAL, 0) == 1;
    }

    public static void ResetFinalMileStone()
    {
        // Puts the saved milestone back on the last one (10), so IsReachAllMileStone turns false
        // until the next SaveMileStone.
        PlayerPrefs.SetInt(KEY_MILESTONE, mileStoneWaves.Length);
        PlayerPrefs.SetInt(KEY_RESET_FINAL, 1);
    }

    public static int GetHighestWave()
    {
        return PlayerPrefs.GetInt(KEY_HIGHEST_WAVE, 0);
    }

    public static void SaveHighestWave(int wave)
    {
        // Only ever raises the stored record; a lower or equal wave is ignored.
        if (wave > GetHighestWave())
        {
            PlayerPrefs.SetInt(KEY_HIGHEST_WAVE, wave);
        }
    }

    public static void ResetHighestWave()
    {
        PlayerPrefs.SetInt(KEY_HIGHEST_WAVE, 0);
    }

    public static void ResetWaveIndex()
    {
        PlayerPrefs.SetInt(KEY_WAVE_INDEX, 0);
        // Removing the saved list makes LoadSavedLevels return false, so the next restore falls
        // back to a kept or newly built list.
        PlayerPrefs.DeleteKey(KEY_LEVELS);
        PlayerPrefs.DeleteKey(KEY_LEVELS_MILESTONE);
    }

    public int WaveIndex
    {
        get { return waveIndex; }
    }

    public ArrayList PassedBosses
    {
        get
        {
            // The same list instance is returned every time, so a reference a caller holds changes
            // on the next read.
            passedBosses.Clear();
            // Collects the boss waves among the first clearedCount entries, which are the ones
            // already cleared.
            for (int i = 0; i < clearedCount && i < levels.Count; i++)
            {
                EndlessWave wave = (EndlessWave)levels[i];
                if (wave.IsBossWave)
                {
                    passedBosses.Add(wave);
                }
            }
            return passedBosses;
        }
    }

    public void GenerateLevel(int levelMilestone, bool fromLastSave)
    {
        // Out-of-range milestones are clamped to 0..9, so 12 becomes 9.
        levelMilestone = Mathf.Clamp(levelMilestone, 0, mileStoneWaves.Length - 1);
        // The current list is kept only when generation is disabled, the milestone is the same and
        // waves already exist.
        bool keep = !canGenerate && generatedMileStone == levelMilestone && levels.Count > 0;
        waveIndex = 0;
        // A saved list is tried only when fromLastSave is true, and only a successful load sets
        // waveIndex. Otherwise waveIndex stays 0, and a new list is built unless keep is true.
        if (!(fromLastSave && LoadSavedLevels(levelMilestone)) && !keep)
        {
            CreateLevels(levelMilestone);
        }
        generatedMileStone = levelMilestone;
        playingIndex = waveIndex;
        clearedCount = waveIndex;
        // Blocks rebuilding until EnableGenerateLevel is called.
        canGenerate = false;
    }

    public void EnableGenerateLevel()
    {
        canGenerate = true;
    }

    public EndlessWave GetNextWave(int index)
    {
        // Expects GenerateLevel to have filled levels. Indexes past the end return the last wave.
        index = Mathf.Clamp(index, 0, levels.Count - 1);
        playingIndex = index;
        // Every wave before the one now being played counts as cleared.
        clearedCount = index;
        return (EndlessWave)levels[index];
    }

    public bool IsReachMileStone(int levelMilestone)
    {
        int target = mileStoneWaves[Mathf.Clamp(levelMilestone, 0, mileStoneWaves.Length - 1)];
        // Needs both the last wave in play and enough waves cleared. For milestone 0 (10 waves),
        // GetNextWave(9) gives 9 + 1 >= 10 and 9 >= 9, so the result is true. clearedCount then
        // becomes 10, which lets PassedBosses include the final boss.
        bool reached = levels.Count > 0 && clearedCount + 1 >= target && playingIndex >= levels.Count - 1;
        if (reached)
        {
            clearedCount = levels.Count;
        }
        return reached;
    }

    public bool IsReachAllMileStone()
    {
        // True only after SaveMileStone has moved past the last milestone, meaning a saved value
        // of 11 or more.
        return GetSaveMileStone > mileStoneWaves.Length;
    }

    public int GetTargetMileStone(int mileStone)
    {
        // Takes the 1-based milestone: 1 gives 10 and 3 gives 20. Values of 0 or less give 10, and
        // values above 10 give 60.
        return mileStoneWaves[Mathf.Clamp(mileStone - 1, 0, mileStoneWaves.Length - 1)];
    }

    public float GetStageProgress(int mileStone)
    {
        // A best wave of 12 against milestone 2 (target 15) gives 0.8. Clamp01 caps the result at
        // 1.
        return Mathf.Clamp01(GetHighestWave() / (float)GetTargetMileStone(mileStone));
    }

    public int GetTotalPoints(int mileStone)
    {
        int total = 0;
        // Adds the targets of the milestones already completed to the best wave: milestone 3 gives
        // 10 + 15 + highest.
        for (int i = 0; i < mileStone - 1 && i < mileStoneWaves.Length; i++)
        {
            total += mileStoneWaves[i];
        }
        return total + GetHighestWave();
    }

    public EndlessRewardInfo GetRewardInfo(int index)
    {
        // Out-of-range indexes fall back to the first or last reward.
        index = Mathf.Clamp(index, 0, rewardTypes.Length - 1);
        EndlessRewardInfo info = new EndlessRewardInfo();
        info.type = rewardTypes[index];
        info.quality = rewardQualities[index];
        return info;
    }

    public bool IsHack()
    {
        int mileStone = GetSaveMileStone;
        // A valid saved milestone is 1 to 11, where 11 is reached after the last SaveMileStone.
        // The best wave must lie between 0 and the last target, 60.
        if (mileStone < 1 || mileStone > mileStoneWaves.Length + 1)
        {
            return true;
        }
        int highest = GetHighestWave();
        return highest < 0 || highest > mileStoneWaves[mileStoneWaves.Length - 1];
    }

    public void SaveEndless()
    {
        PlayerPrefs.SetInt(KEY_WAVE_INDEX, playingIndex);
        PlayerPrefs.SetInt(KEY_LEVELS_MILESTONE, generatedMileStone);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < levels.Count; i++)
        {
            EndlessWave wave = (EndlessWave)levels[i];
            if (i > 0) sb.Append(';');
            // Each wave is written as "level,wave,bossFlag", with waves joined by ';'. Two normal
            // waves look like "5,3,0;7,8,0". LoadSavedLevels splits this same format.
            sb.Append(wave.level).Append(',').Append(wave.wave).Append(',').Append(wave.IsBossWave ? 1 : 0);
        }
        PlayerPrefs.SetString(KEY_LEVELS, sb.ToString());
        // Flushes PlayerPrefs to disk now rather than waiting for application quit.
        PlayerPrefs.Save();
    }

    bool LoadSavedLevels(int levelMilestone)
    {
        string data = PlayerPrefs.GetString(KEY_LEVELS, string.Empty);
        // Fails when nothing is saved or the list belongs to another milestone. The default of -1
        // never matches, because the milestone is already clamped to 0 or more.
        if (string.IsNullOrEmpty(data) || PlayerPrefs.GetInt(KEY_LEVELS_MILESTONE, -1) != levelMilestone)
        {
            return false;
        }
        levels.Clear();
        foreach (string item in data.Split(';'))
        {
            string[] parts = item.Split(',');
            EndlessWave wave = new EndlessWave();
            // For boss entries, ParseBossWave is called first with the saved level divided by 4.
            // The saved level and wave are then assigned afterwards, so they replace whatever the
            // parse set.
            if (parts[2] == "1")
            {
                wave.ParseBossWave(int.Parse(parts[0]) / 4);
            }
            wave.level = int.Parse(parts[0]);
            wave.wave = int.Parse(parts[1]);
            levels.Add(wave);
        }
        // The restored position is clamped into the list's range.
        waveIndex = Mathf.Clamp(PlayerPrefs.GetInt(KEY_WAVE_INDEX, 0), 0, levels.Count - 1);
        return true;
    }

    void CreateLevels(int levelMilestone)
    {
        levels.Clear();
        // One wave is created for each wave in the milestone's target, so the list length equals
        // the target.
        int count = mileStoneWaves[levelMilestone];
        for (int i = 1; i <= count; i++)
        {
            EndlessWave wave = new EndlessWave();
            if (i % BOSS_WAVE_DELTA == 0)
            {
                // Random.Range with ints excludes the upper bound, so this adds 0 or 1. For
                // milestone 1 and wave 10, the result is 2 + 2 + (0 or 1), so boss 4 or 5, clamped
                // to 1..TOTAL_BOSS.
                int bossNumber = Mathf.Clamp(levelMilestone * 2 + i / BOSS_WAVE_DELTA + UnityEngine.Random.Range(0, 2), 1, SyncDataUtil.TOTAL_BOSS);
                wave.ParseBossWave(bossNumber);
            }
            else
            {
                // Level difficulty rises with both milestone and wave position. For milestone 0
                // and wave 3, min is 2 and the level is drawn from 2 to 5, since the upper bound
                // is exclusive.
                int min = 1 + levelMilestone * 4 + i / 2;
                int level = Mathf.Clamp(UnityEngine.Random.Range(min, min + 4 + levelMilestone), 1, SyncDataUtil.MAX_LEVEL);
                wave.level = level;
                // Sub-wave is 1 to 8, because the upper bound is exclusive.
                wave.wave = UnityEngine.Random.Range(1, 9);
            }
            levels.Add(wave);
        }
    }
}
