/*
 * Suggests a stronger ship to the player, based on per-level counts of starts and losses kept for
 * this session. The first suggestion comes on a level's third start and enables later ones. After
 * that, every fifth loss on a level brings another suggestion, unless the card recommendation has
 * been flagged. GetSuitableShip maps level and game mode to a ship and keeps it only when it
 * exceeds the highest ship index owned.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ShipRecommender : TSingleton<ShipRecommender>
{
    private ShipType currentShip;
    private bool isFistRecommended;

    private const int LOSE_COUNT_MAX = 5;

    private const int FIRST_PLAY_COUNT_MAX = 2;

    /// <summary>
    /// Indexed directly by level, so levels must lie in 0–160; the counters live only in memory and
    /// start at zero each session.
    /// </summary>
    private int[] levelLoseCounters = new int[161];

    private int[] firstLevelCounters = new int[161];
    private bool isRecommendingCard;

    private void Awake()
    {
        for (int i = 0; i < levelLoseCounters.Length; i++)
        {
            levelLoseCounters[i] = 0;
            firstLevelCounters[i] = 0;
        }
        currentShip = ShipType.NoThing;
    }

    public void Init()
    {
    }

    public ShipType GetRecommendShipOnStart(int level, GameMode gameMode, int currentShipIndex)
    {
        // Fires only when the counter is exactly 2 before the increment below, that is on the
        // third start of that level, and never again for it.
        if (firstLevelCounters[level] == FIRST_PLAY_COUNT_MAX)
        {
            currentShip = ShipType.NoThing;
            currentShip = GetSuitableShip(level, gameMode, currentShipIndex);
            isFistRecommended = true;
        }
        firstLevelCounters[level]++;
        // Each call schedules its own reset, so a ship computed here is cleared one second later;
        // other calls return whatever currentShip holds at that moment.
        Invoke("ResetState", 1f);
        return currentShip;
    }

    private void ResetState()
    {
        currentShip = ShipType.NoThing;
    }

    public bool IsShouldRecommendCard(int level)
    {
        // True only while the level's start count is exactly 6; it then zeroes the loss counter
        // and blocks GetRecommendShip until a later call clears the flag.
        isRecommendingCard = firstLevelCounters[level] == LOSE_COUNT_MAX + 1;
        if (isRecommendingCard)
        {
            levelLoseCounters[level] = 0;
        }

        return isRecommendingCard;
    }

    public ShipType GetRecommendShip(int level, GameMode gameMode, int currentShipIndex, bool isWin)
    {
        // No loss-based suggestion before the first start-time suggestion in this session, or
        // while a card suggestion is active.
        if (!isFistRecommended || isRecommendingCard)
        {
            return ShipType.NoThing;
        }

        if (isWin)
        {
            levelLoseCounters[level] = 0;
            return ShipType.NoThing;
        }

        levelLoseCounters[level]++;

        currentShip = ShipType.NoThing;
        // Every fifth consecutive loss gives a suggestion: losses 5, 10, 15 compute one, losses
        // 1–4 and 6–9 return NoThing; a win resets the count.
        if (levelLoseCounters[level] % LOSE_COUNT_MAX == 0)
        {
            currentShip = GetSuitableShip(level, gameMode, currentShipIndex);
        }
        return currentShip;
    }

    private ShipType GetSuitableShip(int level, GameMode gameMode, int currentShipIndex)
    {
        ShipType recommedShipType = ShipType.NoThing;
        // Any mode other than Normal or Hard uses the crazy table.
        if (gameMode == GameMode.Normal)
        {
            recommedShipType = RecommendShipByNormalLevel(level);
        }
        else if (gameMode == GameMode.Hard)
        {
            recommedShipType = RecommendShipByHardLevel(level);
        }
        else
        {
            recommedShipType = RecommendShipByCrazyLevel(level);
        }
        int ownedMaxShip = GetMaxOwnedShipIndex();

        // Compares the enum's integer value with an owned index, so this only holds while ShipType
        // values line up with the indices 1–10 checked below; NoThing is returned when the
        // suggested ship is not above the best owned one.
        if ((int)recommedShipType > ownedMaxShip)
        {
            return recommedShipType;
        }
        return ShipType.NoThing;
    }

    public static int GetMaxOwnedShipIndex()
    {
        int maxOwned = 0;
        // Checks ship indices 1 to 10; a stored value of 1 marks a ship as owned, and 0 is
        // returned when none is.
        for (int i = 1; i <= 10; i++)
        {
            int value = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0);
            if (value == 1 && maxOwned < i)
            {
                maxOwned = i;
            }
        }
        return maxOwned;
    }

    private ShipType RecommendShipByNormalLevel(int level)
    {
        // Normal mode assigns a ship to each ten-level band starting at 10 and up to 100; e.g.
        // level 25 gives Ship5, while levels below 10 or above 100 give NoThing.
        if (level >= 10 && level <= 19)
        {
            return ShipType.Ship4;
        }
        if (level >= 20 && level <= 29)
        {
            return ShipType.Ship5;
        }
        if (level >= 30 && level <= 39)
        {
            return ShipType.Ship6;
        }
        if (level >= 40 && level <= 49)
        {
            return ShipType.Ship7;
        }
        if (level >= 50 && level <= 59)
        {
            return ShipType.Ship8;
        }
        if (level >= 60 && level < 70)
        {
            return ShipType.Ship9;
        }
        if (level >= 70 && level <= 100)
        {
            return ShipType.Ship10;
        }
        return ShipType.NoThing;
    }

    private ShipType RecommendShipByHardLevel(int level)
    {
        // Hard mode bands start at level 1 and run one ship ahead of Normal; e.g. level 25 gives
        // Ship6 here but Ship5 in Normal.
        if (level >= 1 && level <= 10)
        {
            return ShipType.Ship4;
        }
        if (level >= 11 && level <= 20)
        {
            return ShipType.Ship5;
        }
        if (level >= 21 && level <= 30)
        {
            return ShipType.Ship6;
        }
        if (level >= 31 && level <= 40)
        {
            return ShipType.Ship7;
        }
        if (level >= 41 && level <= 50)
        {
            return ShipType.Ship8;
        }
        if (level >= 51 && level <= 60)
        {
            return ShipType.Ship9;
        }
        if (level >= 61 && level <= 100)
        {
            return ShipType.Ship10;
        }
        return ShipType.NoThing;
    }

    private ShipType RecommendShipByCrazyLevel(int level)
    {
        // Crazy mode starts at Ship5 and reaches Ship10 from level 51 to 100.
        if (level >= 1 && level <= 10)
        {
            return ShipType.Ship5;
        }
        if (level >= 11 && level <= 20)
        {
            return ShipType.Ship6;
        }
        if (level >= 21 && level <= 30)
        {
            return ShipType.Ship7;
        }
        if (level >= 31 && level <= 40)
        {
            return ShipType.Ship8;
        }
        if (level >= 41 && level <= 50)
        {
            return ShipType.Ship9;
        }
        if (level >= 51 && level <= 100)
        {
            return ShipType.Ship10;
        }
        return ShipType.NoThing;
    }
}
