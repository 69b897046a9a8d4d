/*
 * Builds a 48-entry wave list for a PvP match from a combat-power bracket, or loads one from JSON,
 * and can serialize it back. CreateLevelData clamps the bracket. It fills every sixth wave with a
 * random boss level and mode, and the rest with a random campaign level whose range grows with the
 * wave number. The per-bracket tables are indexed by bracket value minus one. GetNextWave and
 * Levels read whichever list CreateLevelData or ParseLevelData set last.
 */
using System;
using UnityEngine;
using JsonFx.Json;

public class PvPLevelGenerator : TSingleton<PvPLevelGenerator>
{
    /// <summary>
    /// A boss delta of 6 makes waves 6, 12, …, 48 boss waves; CAMPAIN_BOSS_WAVE_DELTA spaces the
    /// campaign boss levels at 4, 8, …, 116.
    /// </summary>
    public const int TARGET_MAX_WAVE = 48;
    public const int TARGET_BOSS_WAVE_DELTA = 6;
    public const int CAMPAIN_BOSS_WAVE_DELTA = 4;
    public const int CURRENT_MAX_MULTI_BOSS = 29;

    /// <summary>
    /// Highest boss mode allowed per bracket, indexed by (int)cpRange - 1.
    /// </summary>
    private BossMode[] maxBossModeConfigs = new BossMode[]
    {
        BossMode.Easy,
        BossMode.Easy,
        BossMode.Medium,
        BossMode.Medium,
        BossMode.Medium,
        BossMode.Crazy
    };

    /// <summary>
    /// Bounds of the normal-level range at wave 1 per bracket; the IncRatio tables add per-wave
    /// growth to each bound.
    /// </summary>
    private int[] startWaveMinRange = new int[]
    {
        4,
        6,
        8,
        10,
        12,
        16
    };

    private int[] startWaveMaxRange = new int[]
    {
        9,
        11,
        13,
        15,
        17,
        24
    };

    private int[] minRangeIncRatio = new int[]
    {
        1,
        1,
        2,
        3,
        3,
        4
    };

    private int[] maxRangeIncRatio = new int[]
    {
        2,
        2,
        3,
        4,
        5,
        5
    };

    /// <summary>
    /// Reset to 0 by CreateLevelData and ParseLevelData; IsLevelEnded compares it with
    /// TARGET_MAX_WAVE.
    /// </summary>
    private int playingWaveIndex = 0;

	private int[] allBossLevels;
    private PvPLevelData[] pvpLevelData;
    private CPRange cPRange;

    public PvPLevelData GetNextWave(int waveIndex)
    {
        return pvpLevelData[waveIndex];
    }

    public bool IsLevelEnded()
    {
        return playingWaveIndex >= TARGET_MAX_WAVE;
    }

    public void CreateLevelData(CPRange cpRange)
    {
        // Clamped first because the bracket value minus one indexes the per-bracket tables.
        ValideCPRange(ref cpRange);
        allBossLevels = GetAllBossLevels();
        pvpLevelData = new PvPLevelData[TARGET_MAX_WAVE];
        // Wave numbers run 1..48 while the array is zero-based, hence i-1.
        for(int i=1;i<=TARGET_MAX_WAVE;i++)
        {
            if(IsBossWave(i))
            {
                pvpLevelData[i-1] = RandomBossWave(cpRange, i);
            }
            else
            {
                pvpLevelData[i-1] = RandomNormalWave(cpRange, i);
            }
        }
        playingWaveIndex = 0;
    }

    public PvPLevelData[] Levels { get { return pvpLevelData; } }

    public void ParseLevelData(string jsonLevelData)
    {
        // A null or empty string keeps the previous wave list but still restarts the index.
        playingWaveIndex = 0;

        if (!string.IsNullOrEmpty(jsonLevelData))
        {
            pvpLevelData = JsonFx.Json.JsonReader.Deserialize<PvPLevelData[]>(jsonLevelData);
        }
    }

    public string ToJsonString()
    {
        return JsonFx.Json.JsonWriter.Serialize(pvpLevelData);
    }

    int[] GetAllBossLevels()
	{
		int[] all = new int[CURRENT_MAX_MULTI_BOSS];
		for (int i = 0; i < all.Length; i++) {
			all [i] = CAMPAIN_BOSS_WAVE_DELTA * (i + 1);
		}
		return all;
	}

    PvPLevelData RandomBossWave(CPRange cpRange, int wave)
    {
        PvPLevelData bossLevelData = new PvPLevelData();
        bossLevelData.B = true;
        bossLevelData.L = GetRandomBossLevelByCP(cpRange, wave);
        BossMode bossMode = GetRandomBossModeByCP(cpRange);
		bossLevelData.W = (int)bossMode;
        return bossLevelData;
    }

    /// <summary>
    /// Picks a 1-based slot in allBossLevels from a window that moves with wave/6. Example: Range_2
    /// at wave 12 gives start=2*4-3=5 and end=9, so slots 5..8 are chosen, giving levels 20..32.
    /// </summary>
    int GetRandomBossLevelByCP(CPRange cpRange, int pvpWave)
    {
        int bossIndex = 0;
        int start = 0;
        int end = 0;

        switch (cpRange)
        {
            case CPRange.Range_1:
                start = Mathf.FloorToInt(pvpWave / TARGET_BOSS_WAVE_DELTA) * 3 - 2;
                end = start + 3;
                break;
            case CPRange.Range_2:
                start = Mathf.FloorToInt(pvpWave / TARGET_BOSS_WAVE_DELTA) * 4 - 3;
                end = start + 4;
                break;
            case CPRange.Range_3:
                start = Mathf.FloorToInt(pvpWave / TARGET_BOSS_WAVE_DELTA) * 5 - 4;
                end = start + 5;
                break;
            case CPRange.Range_4:
                start = Mathf.FloorToInt(pvpWave / TARGET_BOSS_WAVE_DELTA) * 6 - 5;
                end = start + 6;
                break;
            case CPRange.Range_5:
                start = Mathf.FloorToInt(pvpWave / TARGET_BOSS_WAVE_DELTA) * 7 - 6;
                end = start + 7;
                break;
            default:
                break;
        }

        // Windows past the last boss are pinned to slots 22..28, since int Random.Range excludes
        // end. E.g. Range_5 at wave 30 gives start=29 and end=36, which become end=29 and
        // start=22.
        if(end >= CURRENT_MAX_MULTI_BOSS)
        {
            end = CURRENT_MAX_MULTI_BOSS;
            start = end - 7;
        }
        bossIndex = UnityEngine.Random.Range(start, end);
		return allBossLevels[bossIndex - 1];
	}

    BossMode GetRandomBossModeByCP(CPRange cpRange)
    {
        // int Random.Range excludes its upper bound, so +1 lets the bracket's highest mode be
        // picked; picks start at 1.
        int maxPossibleBossMode = (int)maxBossModeConfigs[(int)cpRange - 1];
        return (BossMode)UnityEngine.Random.Range(1, maxPossibleBossMode + 1);
    }

    PvPLevelData RandomNormalWave(CPRange cpRange, int pvpWave)
    {
        PvPLevelData nextLevelData = new PvPLevelData();
        nextLevelData.B = false;
        int lvl = RandomNormalLevel(cpRange, pvpWave);
		// Waves 1-8 use their own number as W. Later waves get a random W of 1-9, widened to 1-10
		// when the level is not a multiple of 4.
		int wave = pvpWave <= 8 ? pvpWave : UnityEngine.Random.Range (1, 10);
		if (lvl % 4 != 0 && pvpWave > 8) {
			wave =UnityEngine.Random.Range(1, 11);
		}
        nextLevelData.L = lvl;
		nextLevelData.W = wave;
        return nextLevelData;
    }

    /// <summary>
    /// The range grows linearly with the wave number, which is capped at 20. Example for table
    /// index 0 at wave 5: min=4+4*1=8, max=9+4*2=17, so levels 8..16.
    /// </summary>
    int RandomNormalLevel(CPRange cpRange, int pvpWave)
    {
        int indexCPRange = ((int)cpRange) - 1;
        if (pvpWave >= 20) pvpWave = 20;
        int min = startWaveMinRange[indexCPRange] + (pvpWave - 1) * minRangeIncRatio[indexCPRange];
        int max = startWaveMaxRange[indexCPRange] + (pvpWave - 1) * maxRangeIncRatio[indexCPRange];
        return UnityEngine.Random.Range(min, max);
    }

    void ValideCPRange(ref CPRange cpRange)
    {
        if (cpRange > CPRange.Range_5)
        {
            cpRange = CPRange.Range_5;
        }
        else if (cpRange < CPRange.Range_1)
        {
            cpRange = CPRange.Range_1;
        }
    }

    /// <summary>
    /// Takes the 1-based wave number.
    /// </summary>
    bool IsBossWave(int waveIndex)
    {
        return waveIndex % TARGET_BOSS_WAVE_DELTA == 0;
    }

    public int WaveIndex { get { return playingWaveIndex; } }
}
