/*
 * Builds a fixed list of 1000 tournament waves for one league, with a boss every tenth wave. The
 * random generator is seeded from the day of the year and the league, so repeated GenerateLevel
 * calls on the same day for the same league produce the same list. Init clamps the league to
 * Range_1..Range_5 and should be called before GenerateLevel.
 */
using System;
using System.Collections;
using UnityEngine;

public class TournamentLevelGenerator : TSingleton<TournamentLevelGenerator>
{
    public const int MAX_WAVE = 1000;
    public const int BOSS_WAVE_DELTA = 10;

    ArrayList levels = new ArrayList();
    CPRange cpRange = CPRange.Range_1;

    public ArrayList Levels
    {
        get { return levels; }
    }

    public void Init(CPRange range)
    {
        if (range < CPRange.Range_1) range = CPRange.Range_1;
        if (range > CPRange.Range_5) range = CPRange.Range_5;
        cpRange = range;
    }

    public void GenerateLevel()
    {
        levels.Clear();
        int league = (int)cpRange;
        // For day 45 and league 3 the seed is 453. A System.Random with the same seed repeats the
        // same sequence.
        System.Random random = new System.Random(AsynDateTime.Now.Date.DayOfYear * 10 + league);
        for (int i = 1; i <= MAX_WAVE; i++)
        {
            TourLevelInfo info = new TourLevelInfo();
            if (i % BOSS_WAVE_DELTA == 0)
            {
                // The boss number rises every ten waves, plus a random bonus of 0 up to the league
                // number.
                int boss = Mathf.Clamp(i / BOSS_WAVE_DELTA + random.Next(0, league + 1), 1, SyncDataUtil.TOTAL_BOSS);
                info.levelName = string.Format("DataBossCampaign/LevelBoss{0}-{1}", boss * 4, 1);
                // Only boss waves get bossHP, which grows by 200 per wave index.
                info.bossHP = 1000f * league + 200f * i;
            }
            else
            {
                // min is capped at MAX_LEVEL - 8, so the exclusive range of min to min + 8 (min to
                // min + 7) stays within the level count.
                int min = Mathf.Min(1 + i / 4 + (league - 1) * 4, SyncDataUtil.MAX_LEVEL - 8);
                int level = random.Next(min, min + 8);
                // Multiples of 4 are bumped up by one, so a normal wave never uses one.
                if (level % 4 == 0) level++;
                info.levelName = string.Format("Level{0}-{1}", level, random.Next(1, 9));
                info.enemyHP = 10f * league + 2f * i;
            }
            levels.Add(info);
        }
    }
}
