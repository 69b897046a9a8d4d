/*
 * Computes the player's combat power (CP) from saved progress and uses it to place the player in a
 * PvP bracket and to order a list of ids. CalculateTotalCP reads ship, skin, upgrade, mini-ship,
 * card and wing data through DecodeData and ItemManager, combining the per-ship values from
 * CalculateAllShipCP with card, mini-ship and wing totals. GetPvPRangeByCombat maps a CP value
 * onto ascending thresholds. GetDevideCPRange splits one bracket into five sub-steps to decide
 * where the player's entry sits among four generated ids. No state is kept between calls, so every
 * result is recomputed from stored data.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Application = UnityEngine.Application;
using Random = UnityEngine.Random;
using SystemInfo = UnityEngine.Device.SystemInfo;

public class CombatPowerManager
{
    public const int MAX_SHIP = 10;
    public const int MAX_MINISHIP = 8;
    public const int MAX_CARD = 10;

    public const int DEFAULL_CP  = 10000;
    /// <summary>
    /// Base CP per ship, indexed by zero-based ship number; CalculateShipCP raises this base when
    /// the ship has a skin.
    /// </summary>
    public int[] unlockedShipCPs = new int[]{10000,15000,15000,20000,30000,40000,50000,70000,100000,130000};
    public int[] unlockedMiniCPs = new int[]{2000,4000,6000,8000,10000,12000,14000,16000};
    /// <summary>
    /// Percentage bonuses per ship index, added for each owned skin tier; for example skins3 gives
    /// ship 0 a 200 percent bonus on its raised base.
    /// </summary>
    public float[] skins1 = new float[] {60f, 50f, 50f, 50f, 40f, 30f, 25f, 20f, 15f, 15f};
    public float[] skins2 = new float[] {100f, 100f, 100f, 100f, 70f, 60f, 50f, 40f, 30f, 25f};
    public float[] skins3 = new float[] {200f, 100f, 100f, 100f, 70f, 60f, 50f, 40f, 30f, 25f};
    /// <summary>
    /// Save keys for the ten cards; each stored value is a level used as an index into cardLevelCP,
    /// so it must be 0 to 4.
    /// </summary>
    private string[] cardListPref = new string[]{"CardSheildTimeDC","CardTimeSuperDC","CardDamageDC","CardPowerDC","CardSnowBulletDC","CardSnowEnemyDC","CardBombDamageDC","CardDroneTimeDC","CardQuestDropDC","CardLuckyShipDC"};
    private float[] cardLevelCP =new float[]{0,5000,10000,15000,20000};
    private float[] wingCP =new float[]{10000,15000,20000,30000};
    /// <summary>
    /// Ascending CP thresholds separating five PvP brackets.
    /// </summary>
    public float[] combatPowerPvPRanges = new float[] {90000, 127000, 147000, 161000};

    /// <summary>
    /// Sums the first ship's CP, the highest ship CP, a tenth of all ship CPs, all card CP, all
    /// mini-ship CP and the wing CP, then floors to a multiple of 100, so 123456.7 becomes 123400.
    /// A saved CheatCP value, when present, replaces the computed total.
    /// </summary>
    public int CalculateTotalCP()
    {
        float totalCP = 0;
        float[] listShipCPs = CalculateAllShipCP();
        float[] listMiniShipCPs = CalculateAllMiniShipCP();
        totalCP = listShipCPs[0] + GetMaxShipCP(listShipCPs) +SumAverageAllCP(listShipCPs)
            + TotalAllCardCP()
                  + SumAverageAllMiniCP(listMiniShipCPs)+ GetWingCP();
        totalCP = (int)(totalCP / 100) * 100;
        if (PlayerPrefs.HasKey("CheatCP"))
        {
            totalCP = PlayerPrefs.GetInt("CheatCP");
        }
        return (int)totalCP;
    }
    /// <summary>
    /// Only the highest-numbered owned wing counts, because each match overwrites the total instead
    /// of adding to it; wing i reads wingCP[i - 2], so wing 2 gives 10000.
    /// </summary>
    private float GetWingCP()
    {
        float totalCP = 0;
        for (int i = 2; i <= SyncDataUtil.MAX_WING; i++)
        {
            if (ItemManager.Instance.GetSuperWing(i) == 1)
            {
                totalCP = wingCP[i - 2];
            }
        }
        return totalCP;
    }
    /// <param name="CPRanges"> if CPRanges is empty, = combatPowerPvPRanges = {90000, 127000, 147000, 161000};</param>
    /// <returns> Range from 1 to 5</returns>
    public int GetPvPRangeByCombat(int cp, float[] CPRanges = null)
    {
        if (CPRanges == null || (CPRanges != null && CPRanges.Length == 0))
        {
            CPRanges = combatPowerPvPRanges;
        }

        for (int i = 0; i < CPRanges.Length; i++)
        {
            if (cp < CPRanges[i])
            {
                return i + 1;
            }
        }

        return CPRanges.Length + 1;
    }
    /// <summary>
    /// Same bracket lookup, using the current total CP.
    /// </summary>
    public int GetPvPRangeByCombat( float[] CPRanges = null)
    {
        int cp = CalculateTotalCP();
        return GetPvPRangeByCombat(cp, CPRanges);
    }
    /// <summary>
    /// Takes a 1-based bracket and returns ids where the zero-based bracket value marks the
    /// player's slot among four ids, original bracket * 10 + 1 to 4; the higher the player's CP
    /// within the bracket, the later that slot.
    /// </summary>
    public int[] GetDevideCPRange(float[] CPRanges, int range)
    {
        // With isPvpFullSkill set, the CP is never computed.
        if (ItemManager.isPvpFullSkill)
        {
            return  new int[DEFAULL_CP];
        }
        if (CPRanges == null || (CPRanges != null && CPRanges.Length == 0))
        {
            CPRanges = combatPowerPvPRanges;
        }

        // From here range is zero-based, while stepAdderAmBot stays ten times the original 1-based
        // value.
        range--;
        int totalScore = CalculateTotalCP();
        int stepAdderAmBot = (range + 1) * 10;
        float stepValue = 0;
        int stepCount = 5;
        float cpRangeMin = 30000;
        // The lowest bracket is divided between 30000 and the first threshold, the top bracket
        // starts at the last threshold with fixed 10000 steps, and the others are divided evenly
        // between their two thresholds. Example: bracket 2 with the defaults gives a minimum of
        // 90000 and a step of (127000 - 90000) / 5 = 7400.
        if (range == 0)
        {
            stepCount = 5;
            cpRangeMin = 30000;
            stepValue = (float) (CPRanges[0] - cpRangeMin) / stepCount;
        }
        else if (range == CPRanges.Length)
        {
            stepCount = 5;
            cpRangeMin = (float) CPRanges[range - 1];
            stepValue = 10000;
        }
        else
        {
            stepCount = 5;
            cpRangeMin = (float) CPRanges[range - 1];
            stepValue = (float) (CPRanges[range] - cpRangeMin)/stepCount;
        }

        // Lower bounds of the five sub-steps; continuing the example, 90000, 97400, 104800, 112200
        // and 119600.
        float[] stepRange=new float[stepCount];
        for (int i = 0; i < stepCount; i++)
        {
            stepRange[i] = cpRangeMin + i * stepValue;
        }
        if (stepCount == 3)
        {
            if (totalScore >= stepRange[0] && totalScore < stepRange[1])
            {
                int[] indexPayer = {range, stepAdderAmBot + 1, stepAdderAmBot + 2};
                return indexPayer;
            }
            else if (totalScore >= stepRange[1] && totalScore < stepRange[2])
            {
                if (Random.Range(0, 2) == 1)
                {
                    int[] indexPayer = {stepAdderAmBot + 1, stepAdderAmBot + 2, range};
                    return indexPayer;
                }
                else
                {
                    int[] indexPayer = {stepAdderAmBot + 1, range, stepAdderAmBot + 2};
                    return indexPayer;
                }

                
            }
            else
            {
                int[] indexPayer = {stepAdderAmBot + 2, stepAdderAmBot + 1, range};
                return indexPayer;
            }
        }
        else if (stepCount == 5)
        {
            if (totalScore >= stepRange[0] && totalScore < stepRange[1])
            {
                int[] indexPayer = {range, stepAdderAmBot + 1, stepAdderAmBot + 2, stepAdderAmBot + 3, stepAdderAmBot + 4};
                return indexPayer;
            }
            else if (totalScore >= stepRange[1] && totalScore < stepRange[2])
            {

                 if (Random.Range(0, 2) == 1)
                    {
                        int[] indexPayer = {stepAdderAmBot + 1, range,stepAdderAmBot + 2, stepAdderAmBot + 3, stepAdderAmBot + 4};
                        return indexPayer;                      
                    }
                    else
                    {
                        int[] indexPayer = {stepAdderAmBot + 1,stepAdderAmBot + 2, range, stepAdderAmBot + 3, stepAdderAmBot + 4};
                        return indexPayer;
                    }

            }
            else if (totalScore >= stepRange[2] && totalScore < stepRange[3])
            {
                 if (Random.Range(0, 2) == 1)
                    {
                        if (Random.Range(0, 2) == 1)
                        {
                            int[] indexPayer = {stepAdderAmBot + 2, stepAdderAmBot + 1,stepAdderAmBot + 3, range, stepAdderAmBot + 4};
                            return indexPayer;
                        }
                        else
                        {
                            int[] indexPayer = {stepAdderAmBot + 2, stepAdderAmBot + 1,stepAdderAmBot + 3, stepAdderAmBot + 4, range};
                            return indexPayer;
                        }

                    }
                    else
                    {
                        if (Random.Range(0, 2) == 1)
                        {
                            int[] indexPayer = {stepAdderAmBot + 2,stepAdderAmBot + 3, stepAdderAmBot + 1, range, stepAdderAmBot + 4};
                            return indexPayer;
                        }
                        else
                        {
                            int[] indexPayer = {stepAdderAmBot + 2,stepAdderAmBot + 3, stepAdderAmBot + 1,stepAdderAmBot + 4, range};
                            return indexPayer;
                        }

                    }
            }
            else if (totalScore >= stepRange[3] && totalScore < stepRange[4])
            {
                     if (Random.Range(0, 2) == 1)
                    {
                        int[] indexPayer = {stepAdderAmBot + 3, stepAdderAmBot + 2,stepAdderAmBot + 4, stepAdderAmBot + 1, range};
                        return indexPayer;
                    }
                    else
                    {
                        int[] indexPayer = {stepAdderAmBot + 3,stepAdderAmBot + 4, stepAdderAmBot + 2,stepAdderAmBot + 1, range};
                        return indexPayer;
                    }
            
            }
            else 
            {
                int[] indexPayer = {stepAdderAmBot + 4, stepAdderAmBot + 3,stepAdderAmBot + 2,stepAdderAmBot + 1, range};
                return indexPayer;
            }
        }

        int[] index = {range, stepAdderAmBot + 1, stepAdderAmBot + 2};
        return index;
    }
    /// <summary>
    /// Ships the player does not own still count as DEFAULL_CP, so they raise the average and can
    /// be the first or the highest entry.
    /// </summary>
    private float[] CalculateAllShipCP()
    {
        float[] allShipCP = new float[10];
        int[] allShip1Skin = GetOwnedSkins(1);
        int[] allShip2Skin = GetOwnedSkins(2);
        int[] allShip3Skin = GetOwnedSkins(3);
        int indexOwnedShip=0;
        for (int i=1;i<= 10;i++)
        {
           indexOwnedShip = i-1;
            // Ownership is stored as 1; any other value means not owned.
            int ownedShip = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0);
            if (ownedShip == 1)
            {
                allShipCP[indexOwnedShip] = CalculateShipCP(indexOwnedShip, allShip1Skin[indexOwnedShip], allShip2Skin[indexOwnedShip], allShip3Skin[indexOwnedShip]);
            }
            else
            {
                allShipCP[indexOwnedShip]=  DEFAULL_CP;
            }
        }
        return allShipCP;
    }
    /// <summary>
    /// Raises the ship's base by the highest owned skin tier (+30000, +20000 or +10000), adds 10
    /// percent of that raised base per upgrade level, then adds each owned skin's percentage.
    /// Example: ship 0 with only skin 1 and 5 levels gives 20000 + 10000 + 12000 = 42000.
    /// </summary>
    private float CalculateShipCP(int shipIndex, int ownedSkin1Index = 0, int ownedSkin2Index = 0, int ownedSkin3Index = 0)
    {
        // Only the shipIndex entry of this copy is read or changed, so the unlockedShipCPs field
        // keeps its values.
        int[] ships = new int[unlockedShipCPs.Length];
        for (int i = 0; i < ships.Length; i++)
        {
            ships[i] = unlockedShipCPs[i];
        }

        if (ownedSkin3Index != 0)
        {
            ships[shipIndex] = unlockedShipCPs[shipIndex] + 30000;
        }
        else if (ownedSkin2Index != 0)
        {
            ships[shipIndex] = unlockedShipCPs[shipIndex] + 20000;
        }
        else if (ownedSkin1Index != 0)
        {
            ships[shipIndex] = unlockedShipCPs[shipIndex] + DEFAULL_CP;
        }

        int totalUpgradeLvl = GetMaxUpgrade(shipIndex);
        float shipTotalCP = ships[shipIndex];
        shipTotalCP += ships[shipIndex] * totalUpgradeLvl * 0.1f;
        // Skin percentages stack, so owning several tiers adds each tier's bonus on the same
        // raised base.
        if (ownedSkin1Index != 0)
        {
            shipTotalCP += ships[shipIndex] * skins1[shipIndex] / 100;
        }

        if (ownedSkin2Index != 0)
        {
            shipTotalCP += ships[shipIndex] * skins2[shipIndex] / 100;
        }

        if (ownedSkin3Index != 0)
        {
            shipTotalCP += ships[shipIndex] * skins3[shipIndex] / 100;
        }

        return (shipTotalCP);
    }

    /// <summary>
    /// Unowned mini-ships contribute 0, unlike unowned ships.
    /// </summary>
    private float[] CalculateAllMiniShipCP()
    {
        float[] allShipCP = new float[MAX_MINISHIP];

        int indexOwnedShip=0;
        for (int i=1;i<= MAX_MINISHIP;i++)
        {
            indexOwnedShip = i-1;
            int ownedShip = DecodeData.Get(GAMESTATE.MINI_SHIP + i.ToString(), 0);;
            if (ownedShip == 1)
            {
                allShipCP[indexOwnedShip] = CalculateMiniShipCP(indexOwnedShip);
            }
            else
            {
                allShipCP[indexOwnedShip]=0;
            }
        }
        return allShipCP;
    }
    /// <summary>
    /// Adds 10 percent of the base per level, with the level capped at 10, so a mini-ship at most
    /// doubles; mini-ship 0 at level 10 gives 2000 + 2000 = 4000.
    /// </summary>
    private float CalculateMiniShipCP(int miniShipIndex)
    {

        float shipTotalCP = unlockedMiniCPs[miniShipIndex];
            int totalUpgradeLvl = GetMaxUpgradeMini(miniShipIndex);
            shipTotalCP += unlockedMiniCPs[miniShipIndex] * totalUpgradeLvl * 0.1f;
        
        return (shipTotalCP);
    }
    /// <summary>
    /// The upgrade level is the power-up count capped at 10 plus the limit level capped at 4, so it
    /// is at most 14.
    /// </summary>
    private int GetMaxUpgrade(int shipIndex)
    {
        int LimitPower = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + (shipIndex + 1), 0);
        int highestLimit = DecodeData.Get(GAMESTATE.LIMIT_POWER + (shipIndex + 1), 0);


        if (LimitPower > 10)
        {
            LimitPower = 10;
        }

        if (highestLimit > 4)
        {
            highestLimit = 4;
        }

        return LimitPower + highestLimit;
    }
    
    private int GetMaxUpgradeMini(int miniShipIndex)
    {
        int LevelMini = DecodeData.Get(GAMESTATE.POWER_MINI_SHIP + (miniShipIndex + 1), 0);


        if (LevelMini > 10)
        {
            LevelMini = 10;
        }


        return LevelMini;
    }
    /// <summary>
    /// Returns one stored skin value per ship for the given tier; CalculateShipCP treats any
    /// nonzero value as owned.
    /// </summary>
    private int[] GetOwnedSkins(int skin)
    {
        int[] ownedShips = new int[10];

        for (int j = 1; j <= 10; j++)
        {
            ownedShips[j - 1] = DecodeData.Get(GAMESTATE.SKIN + j + skin, 0);
        }
        
        return ownedShips;
    }

    /// <summary>
    /// Starts at 0, so the result is never below 0.
    /// </summary>
    private float GetMaxShipCP(float[] listShipCP)
    {
        float CP = 0;
        for (int i = 0; i < listShipCP.Length; i++)
        {
            if (CP < listShipCP[i])
            {
                CP = listShipCP[i];
            }
        }

        return CP;
    }

    /// <summary>
    /// Divides by 10 whatever the array length; CalculateAllShipCP returns ten entries.
    /// </summary>
    private float SumAverageAllCP(float[] listShipCPs)
    {
        float totalCP = 0;
        for (int i = 0; i < listShipCPs.Length; i++)
        {
            totalCP += listShipCPs[i];
        }

        return totalCP / 10;
    }
    /// <summary>
    /// Returns the plain sum of mini-ship CPs, not an average.
    /// </summary>
    private float SumAverageAllMiniCP(float[] listShipCPs)
    {
        float totalCP = 0;
        for (int i = 0; i < listShipCPs.Length; i++)
        {
            totalCP += listShipCPs[i];
        }

        return totalCP;
    }
    /// <summary>
    /// Card levels must be 0 to 4 to index the five entries of cardLevelCP; a card at level 2 adds
    /// 10000.
    /// </summary>
    private float[] CalculateAllCardCP()
    {
        float[] allCardCP = new float[10];
        for (int i = 0; i < allCardCP.Length; i++)
        {
            int level = DecodeData.Get(cardListPref[i], 0);
            allCardCP[i] = cardLevelCP[level];
        }
        return allCardCP;
    }
    private float TotalAllCardCP()
    {
        float[] allCardCP= CalculateAllCardCP();
        float totalCP = 0;
        for (int i = 0; i < allCardCP.Length; i++)
        {
            totalCP += allCardCP[i];
        }
        return totalCP;
    }
}
