/*
 * Decides once, in Start, whether to light an unlock badge or an upgrade badge by comparing the
 * player's level, gold, crystal, pieces and tickets with fixed cost tables. The checks run in
 * priority order: ship unlock, then mini ship unlock, then ship power and limit upgrades. The
 * first that passes shows its badge and stops the rest. A passing check also writes the ship or
 * drone id into the static ItemManager.shipNotiRequire or droneNotiRequire. Per-ship tables are
 * flat arrays indexed by ship id minus one, in blocks of ten entries for power and four for limit.
 */
using UnityEngine;

public class CheckNotiUpgrade : MonoBehaviour
{
    public bool isHome;

    public GameObject notiUnlock;
    public GameObject notiUpgrade;

    /// <summary>
    /// Read at ship id minus one. Ids 1 to 3 hold zero because CheckNotiUnlock starts at ship 4.
    /// </summary>
    int[] levelUnlock = { 0, 0, 0, /* 4 */ 5, /* 5 */ 13, /* 6 */ 21, /* 7 */ 29, /* 8 */ 37, /* 9 */ 53, /* 10 */ 71 };
    /// <summary>
    /// Entries for ships 4 to 7 are checked against gold and entries for ships 8 and 9 against
    /// crystal. Ship 10 ignores its entry and compares pieces with SyncDataUtil.PIECE_UNLOCK_GUN10.
    /// </summary>
    int[] costUnlock = { 0, 0, 0, /* 4 */ 10000, /* 5 */ 20000,/* 6 */ 40000, /* 7 */ 60000, /* 8 */ 180, /* 9 */ 320, /* 10 */ 50};

    /// <summary>
    /// Holds four limit steps per ship at index (id - 1) * 4 + current limit. For example, ship 2
    /// at limit 1 reads index 5, which is level 7.
    /// </summary>
    int[] conditionLimit = { 1, 6, 11, 36, /* 1 TT */
                             2, 7, 14, 28, /* 2 HP*/
                             3, 8, 15, 29, /* 3 MM*/
                             5, 10, 20, 40, /* 4 AUTO*/
                             14, 19, 29, 49, /* 5 SENKU*/
                             23, 29, 41, 65, /* 6 HIDOKA*/
                             30, 37, 51, 79, /* 7 NINA*/
                             38, 46, 62, 94, /* 8 ATSU*/
                             52, 62, 82, 122, /* 9 HOSHI*/
                             75, 90, 115, 160 /* 10 ZERO*/
    };
    /// <summary>
    /// Parallel to conditionLimit. Ship 10 pays in pieces, ship 1 pays in crystal at limit 3, and
    /// every other case pays in gold.
    /// </summary>
    int[] costLimit = { 1000, 20000, 50000, 50, /* 1 TT */
                        2000, 10000, 30000, 60000, /* 2 HP*/
                        3000, 15000, 35000, 70000, /* 3 MM*/
                        4000, 20000, 40000, 80000, /* 4 AUTO*/
                        5000, 25000, 50000, 100000, /* 5 SENKU*/
                        6000, 30000, 60000, 120000, /* 6 HIDOKA*/
                        7000, 40000, 80000, 160000, /* 7 NINA*/
                        10000, 50000, 100000, 200000, /* 8 ATSU*/
                        20000, 60000, 150000, 100, /* 9 HOSHI*/
                        5, 10, 20, 40 /* 10 ZERO*/
    };

    /// <summary>
    /// Holds ten power steps per ship at index (id - 1) * 10 + current power. For example, ship 3
    /// at power 2 reads index 22, which is level 8.
    /// </summary>
    int[] conditionPower = { 0, 4, 8, 12, 16, 20, 24, 28, 32, 36, // 1 TT
                1, 4, 7,  10, 13,  16, 19, 22, 25, 28, // 2 HP
                2, 5, 8, 11, 14, 17, 20, 23, 26, 29, // 3 MM
                5, 9, 13, 17, 21, 25, 29, 33, 37, 41, // 4 AUTO
                13, 17, 21, 25, 29, 33, 37, 41, 45, 49, // 5 SENKU
                22, 27, 32, 37, 42, 47, 52, 57, 62, 67, // 6 HIDOKA
                29, 34, 39, 44, 49, 54, 59, 64, 69, 74, // 7 NINA
                36, 41, 46, 51, 56, 61, 66, 71, 76, 81,// 8 ATSU
                53, 59, 65, 71, 77, 83, 89, 95, 101, 107,// 9 HOSHI
                72, 79, 86, 93, 100, 107, 114, 121, 128, 135 // 10 ZERO
    };
    /// <summary>
    /// Parallel to conditionPower. Ships 1 and 9 pay in crystal from power 7 upward, ship 10 pays
    /// in pieces, and the rest pay in gold.
    /// </summary>
    int[] costPower = { 1000, 3000, 8000, 12000, 16000, 20000, 24000, 20, 25, 30, // 1 TT
                2000, 3000, 5000, 7000, 9000, 11000, 13000, 15000, 17000, 19000, // 2 HP
                3000, 4000, 6000, 8000, 10000, 12000, 14000, 16000, 18000, 20000, // 3 MM
                4000, 6000, 9000, 12000, 15000, 18000, 21000, 24000, 27000, 30000,// 4 AUTO
                5000, 8000, 12000, 16000, 20000, 24000, 28000, 32000, 36000, 40000,// 5 SENKU
                6000, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 45000, 50000,// 6 HIDOKA
                7000, 12000, 18000, 24000, 30000, 36000, 42000, 48000, 54000, 60000,// 7 NINA
                8000, 14000, 21000, 28000, 35000, 42000, 49000, 56000, 63000, 70000,// 8 ATSU
                10000, 20000, 30000, 40000, 60000, 80000, 100000, 40, 50, 60, // 9 HOSHI
                2, 4, 6, 8, 10, 12, 14, 16, 18, 20 // 10 ZERO
    };

    /// <summary>
    /// These three tables are indexed by the id of the highest owned drone, so with no drone owned,
    /// entry 0 prices drone 1.
    /// </summary>
    int[] ticketUnlockMini = { 10, 20, 30, 40, 50, 60, 70, 80 };
    int[] goldUnlockMini = { 2000, 5000, 10000, 17000, 26000, 37000, 50000, 70000 };
    int[] pieceUnlockMini = { 10, 20, 30, 40, 50, 60, 70, 80 };

    void Start()
    {
        // Unlock badges take priority, and both unlock checks share the notiUnlock object.
        if (CheckNotiUnlock())
        {
            notiUnlock.SetActive(true);
            return;
        }
        if (CheckNotiUnlockMini())
        {
            notiUnlock.SetActive(true);
            return;
        }
        if (CheckNotiUpgradeLv())
        {
            Debug.Log("ItemManager.shipNotiRequire:" + ItemManager.shipNotiRequire);
            // The upgrade badge appears only while the click counter for the current screen, home
            // or game, is still zero.
            if (isHome)
            {
                if (ItemManager.clickUpgradeHome == 0)
                    notiUpgrade.SetActive(true);
            }
            else
            {
                if (ItemManager.clickUpgradeGame == 0)
                    notiUpgrade.SetActive(true);
            }
        }

    }

    private bool CheckNotiUnlock()
    {
        for (int i = 4; i <= 10; i++)
        {
         
            // A ship qualifies when the level meets its threshold and its ship pref decodes to 0.
            if (DecodeData.Get(GAMESTATE.LEVEL) >= levelUnlock[i - 1] && DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i)) == 0)
            {
                if (i >= 4 && i <= 7)
                {
                    // The seen flag must also still be 0, so a ship the player has already seen
                    // raises no badge even when it is affordable.
                    if (Singleton<GoldInapp>.Instance.CheckGold(costUnlock[i - 1]) && Singleton<ItemManager>.Instance.GetSeenNewShip(i) == 0)
                    {
                        ItemManager.shipNotiRequire = i;
                        return true;
                    }
                }
                else if (i == 8 || i == 9)
                {
                    if (Singleton<GoldInapp>.Instance.CheckCrystal(costUnlock[i - 1]) && Singleton<ItemManager>.Instance.GetSeenNewShip(i) == 0)
                    {
                        ItemManager.shipNotiRequire = i;
                        return true;
                    }
                }
                else if (i == 10)
                {
                    if (Singleton<ItemManager>.Instance.GetPiece() >= SyncDataUtil.PIECE_UNLOCK_GUN10 && Singleton<ItemManager>.Instance.GetSeenNewShip(i) == 0)
                    {
                        ItemManager.shipNotiRequire = i;
                        return true;
                    }
                }

            }
        }

        return false;
    }

    private bool CheckNotiUpgradeLv()
    {
        int limit = 0;
        int power = 0;
        for (int i = 1; i <= 10; i++)
        {
            // Only ships whose pref decodes to nonzero are considered for upgrades.
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i)) != 0)
            {
                power = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + i);
                // The power < 10 guard keeps the index inside this ship's block of ten. A maxed
                // ship skips directly to the limit check.
                if (power < 10 && DecodeData.Get(GAMESTATE.LEVEL) >= conditionPower[(i - 1) * 10 + power])
                {
                    if (i == 10)
                    {
                        if (Singleton<ItemManager>.Instance.GetPiece() >= costPower[(i - 1) * 10 + power])
                        {
                            ItemManager.shipNotiRequire = i;
                            return true;
                        }
                    }
                    else
                    {
                        if ((i == 1 || i == 9) && power >= 7)
                        {
                            if (Singleton<GoldInapp>.Instance.CheckCrystal(costPower[(i - 1) * 10 + power]))
                            {
                                ItemManager.shipNotiRequire = i;
                                return true;
                            }
                        }
                        else if (Singleton<GoldInapp>.Instance.CheckGold(costPower[(i - 1) * 10 + power]))
                        {
                            ItemManager.shipNotiRequire = i;
                            return true;
                        }
                    }
                }

                // Reached only when the power check did not return for this ship, so power
                // upgrades outrank limit upgrades ship by ship.
                limit = DecodeData.Get(GAMESTATE.LIMIT_POWER + i);
                // The limit < 4 guard keeps the index inside this ship's block of four.
                if (limit < 4 && DecodeData.Get(GAMESTATE.LEVEL) >= conditionLimit[(i - 1) * 4 + limit])
                {
                    if (i == 10)
                    {
                        if (Singleton<ItemManager>.Instance.GetPiece() >= costLimit[(i - 1) * 4 + limit])
                        {
                            ItemManager.shipNotiRequire = i;
                            return true;
                        }
                    }
                    else if (i == 1 && limit == 3)
                    {
                        if (Singleton<GoldInapp>.Instance.CheckCrystal(costLimit[(i - 1) * 4 + limit]))
                        {
                            ItemManager.shipNotiRequire = i;
                            return true;
                        }
                    }
                    else if (Singleton<GoldInapp>.Instance.CheckGold(costLimit[(i - 1) * 4 + limit]))
                    {
                        ItemManager.shipNotiRequire = i;
                        return true;
                    }
                }
            }
        }

        return false;
    }


    public bool CheckNotiUnlockMini()
    {
        int current = 0;
        // Records the highest id owned rather than a count, so owning drones 1 and 3 gives current
        // = 3.
        for (int i = 1; i <= SyncDataUtil.MAX_DRONE; i++)
        {
            if (Singleton<ItemManager>.Instance.GetMiniShip(i) == 1)
            {
                current = i;
            }
        }
        // When the last drone is owned, there is nothing left to unlock.
        if (current == SyncDataUtil.MAX_DRONE)
        {
            return false;
        }
        // The drone after the highest owned one must still read 0 to be offered.
        if (Singleton<ItemManager>.Instance.GetMiniShip(current + 1) == 0)
        {
            // Either tickets plus gold or pieces alone suffice. For example, at current = 0 the
            // player needs 10 tickets and 2000 gold, or 10 pieces.
            if ((Singleton<ItemManager>.Instance.GetTicketMiniship() >= ticketUnlockMini[current] && Singleton<GoldInapp>.Instance.CheckGold(goldUnlockMini[current]))
                || Singleton<ItemManager>.Instance.GetPiece() >= pieceUnlockMini[current])
            {
                // As with ships, the badge is raised only while the seen flag for that drone is
                // still 0.
                if (Singleton<ItemManager>.Instance.GetSeenNewMini(current + 1) == 0)
                {
                    ItemManager.droneNotiRequire = current + 1;
                    return true;
                }
            }
        }
        return false;
    }
}
