/*
 * Computes gold rewards from level numbers. LevelToGoldReward and LevelBossToGoldReward hold
 * banded base values, scaled up 25% per difficulty step and divided by a ratio. The endless
 * methods derive a per-wave reward from the previous wave's value and add a boss reward for each
 * passed boss. The campaign methods add a boss bonus, doubled when vip exceeds 3, on levels
 * divisible by 4.
 */
using System.Collections;

public class EndGameGoldManager
{
    public EndGameGoldManager()
    {
    }

    public int EndlessWaveGoldReward(int wave)
    {
        int rev = 0;
        if (wave > 1)
        {
            rev = LevelToGoldReward(wave - 1, 0, 100);
        }

        // Integer math runs left to right: wave 5 reads level 4 as 1400/100 = 14, then
        // (10+14)/2*4/10*10 = 40; wave 1 gives 0.
        rev = (10 + rev) / 2 * (wave - 1) / 10 * 10;

        return rev;
    }

    public int TotalEndlessGoldReward(int wave, ArrayList passedBosses)
    {
        int rev = 0;
        if (wave > 1)
        {
            rev = LevelToGoldReward(wave - 1, 0, 100);
        }

        rev = (10 + rev) / 2 * (wave - 1) / 10 * 10;

        rev += EndlessGoldBossReward(passedBosses);

        return rev;
    }

    public int EndlessGoldBossReward(ArrayList passedBosses)
    {
        int rev = 0;
        for (int i = 0; i < passedBosses.Count; i++)
        {
            EndlessWave w = (EndlessWave) passedBosses[i];
            // Boss level is the wave level divided by 4: level 8 gives boss level 2, and
            // (200+200)/10 = 40 gold.
            rev += LevelBossToGoldReward(w.level / 4, 10);
        }

        return rev;
    }

    public int TotalCampainGoldReward(int levelScene, int difficultLevelCampaign, int divideRatio, int vip)
    {
        int rev = LevelToGoldReward(levelScene, difficultLevelCampaign, divideRatio);
        // Level 8, difficulty 0, ratio 1 and vip 0 give a base of 1800 plus a boss bonus of 400,
        // for 2200 in total.
        if (levelScene % 4 == 0)
        {
            int bossGlod = CampainGoldBossReward(levelScene, difficultLevelCampaign, divideRatio, vip);
            rev += bossGlod;
        }

        return rev;
    }

    public int CampainGoldBossReward(int levelScene, int difficultLevelCampaign, int divideRatio, int vip)
    {
        int rev = 0;
        if (levelScene % 4 == 0)
        {
            int bossGlod = (vip > 3 ? 2 : 1) * LevelBossToGoldReward(levelScene / 4, divideRatio);
            rev += bossGlod;
        }

        return rev;
    }

    public int LevelToGoldReward(int level, int difficultLevel, int divideRatio)
    {
        int gold = 0;
        if (level == 0)
        {
            gold = 1000;
        }
        else if (level <= 20)
        {
            gold = 1000;
            gold += 100*level;
        }
        else if (level <= 60)
        {
            gold = 3000;
            // Bands step more slowly as level rises: level 25 gives 3000 + 100*2 = 3200.
            gold += 100*((level - 20)/2);
        }
        else if (level <= 100)
        {
            gold = 5000;
            gold += 100*((level - 60)/3);
        }
        else
        {
            gold = 5800;
            gold += 100*((level - 100)/4);
        }

        // Difficulty 2 multiplies by 1.5, turning 1800 into 2700; the cast truncates any fraction.
        gold = (int) (gold*(1 + difficultLevel*0.25f));
        // A ratio of 0 skips division; ratios 10 and 1 then round down to multiples of 10 and 100.
        if (divideRatio != 0)
        {
            gold /= divideRatio;
        }

        if (divideRatio == 10)
        {
            gold = (gold/10)*10;
        }

        if (divideRatio == 1)
        {
            gold = (gold/100)*100;
        }

        return gold;
    }

    public int LevelBossToGoldReward(int levelBoss, int divideRatio, int difficultLevel = 0)
    {
        int gold = 0;
        if (levelBoss == 0)
        {
            gold = 0;
        }
        else if (levelBoss <= 10)
        {
            gold = 200;
            gold += 100*levelBoss;
        }
        else
        {
            gold = 1200;
            gold += 100*((levelBoss - 10)/2);
        }

        gold = (int) (gold*(1 + difficultLevel*0.25f));
        if (divideRatio != 0)
        {
            gold /= divideRatio;
        }

        return gold;
    }
}
