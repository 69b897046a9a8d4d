/*
 * Picks a bonus ship to drop, weighted by the ships the player has unlocked. GetRandomShip
 * rebuilds the weight lists on every call: it builds a list sorted from the highest ship id down,
 * passes the weight of locked ships on to lower ones, and collects the owned ships into
 * mOwnedShipList. It then totals their weights in mTotalPercent and draws a number against their
 * running sums. The steps share these fields, so they must run in this order.
 */
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;

public class RandomBonusManager
{
    private float mTotalPercent;
    /// <summary>
    /// Holds one flag per ship id 1 to 10 at index id-1, where 1 means unlocked; the sorting loop
    /// reads all ten entries.
    /// </summary>
    public List<int> mUnlockedShips = new List<int>();
    public List<BonusShipInfo> mSortedShipList = new List<BonusShipInfo>();
    public List<BonusShipInfo> mOwnedShipList = new List<BonusShipInfo>();

    /// <summary>
    /// Base weights for ship ids 1 to 10, read at index id-1.
    /// </summary>
    private static float[] randomShipPercentages =
        {100, 100, 100, 110, 120, 130, 140, 150, 160, 170};

    public RandomBonusManager(List<int> unlockedShips)
    {
        mUnlockedShips = unlockedShips;
    }

    /// <summary>
    /// Returns ShipType.NoThing when the draw lands on the current ship or on a ship that has
    /// reached its drop limit.
    /// </summary>
    public ShipType GetRandomShip(int currentShip)
    {
        mSortedShipList = GetSortedOwnedShipList();
        mOwnedShipList.Clear();
        mTotalPercent = 0f;
        float mTotalPercentPlain = GetTotalNotOwnedShipPercent(ref mOwnedShipList);
        RecalculateOwnedShipsPercentage(ref mOwnedShipList, mTotalPercentPlain, currentShip);
        RemoveCurrentShipPercent(ref mOwnedShipList, currentShip);
        LimitPercentSpaceShip(ref mOwnedShipList);
        int mRandomShip = RandomShip();
        if (mRandomShip == currentShip)
        {
            return ShipType.NoThing;
        }

        return CheckTwoTimeDropSpaceShip(mRandomShip);
    }

    private ShipType CheckTwoTimeDropSpaceShip(int _index)
    {
        // The limit defaults to 5, can come from the cross-ads config, and is raised to at least
        // 2.
        int limitMax = 5;
        if (CrossAdsManager.Instance.Config != null)
        {
            limitMax = CrossAdsManager.Instance.Config.bonusShipLimitMax;
        }

        if (limitMax < 2)
        {
            limitMax = 2;
        }

        if (GAMESTATE.turnDropSpaceShip[_index - 1] >= limitMax)
        {
            return ShipType.NoThing;
        }

        return (ShipType)_index;
    }

    /// <summary>
    /// Ships above the highest unlocked id are skipped. That ship comes first and its weight is
    /// scaled by GAMESTATE.percentLuckyShip. Every lower id is then added with its base weight and
    /// its owned flag.
    /// </summary>
    private List<BonusShipInfo> GetSortedOwnedShipList()
    {
        List<BonusShipInfo> sortedList = new List<BonusShipInfo>();
        bool isHasNotLuckyShip = true;
        for (int i = 10; i >= 1; i--)
        {
            if (isHasNotLuckyShip)
            {
                if (mUnlockedShips[i - 1] == 1)
                {
                    BonusShipInfo ship = new BonusShipInfo();
                    ship.id = i;
                    ship.percentBonus = GetShipPercentConfig(i - 1) * GAMESTATE.percentLuckyShip;
                    ship.isOwned = true;
                    sortedList.Add(ship);
                    isHasNotLuckyShip = false;
                }
            }
            else
            {
                BonusShipInfo ship = new BonusShipInfo();
                ship.id = i;
                ship.percentBonus = GetShipPercentConfig(i - 1);
                ship.isOwned = mUnlockedShips[i - 1] == 1;
                sortedList.Add(ship);
            }
        }

        return sortedList;
    }

    private float GetShipPercentConfig(int shipIndex)
    {
        return randomShipPercentages[shipIndex];
    }

    private float GetTotalNotOwnedShipPercent(ref List<BonusShipInfo> ownedShipList)
    {
        float mTotalPercentPlain = 00;
        int count = mSortedShipList.Count;

        // Each locked entry spreads its weight evenly over all later entries. For example, with [A
        // owned, B locked 100, C owned 100], C becomes 100 + 100/(3-2) = 200.
        for (int i = 1; i <= count; i++)
        {
            if (mSortedShipList[i - 1].isOwned == false)
            {
                for (int j = i; j < count; j++)
                {
                    mSortedShipList[j].percentBonus += mSortedShipList[i - 1].percentBonus / (count - i);
                }
            }
        }

        for (int i = 1; i <= count; i++)
        {
            // The first entry is skipped here and is appended last by
            // RecalculateOwnedShipsPercentage.
            if (mSortedShipList[i - 1].isOwned && i != 1)
            {
                ownedShipList.Add(mSortedShipList[i - 1]);
            }
        }

        return mTotalPercentPlain;
    }

    private void RecalculateOwnedShipsPercentage(
        ref List<BonusShipInfo> ownedShipList, float totalNotOwnedShipPercent, int currentShip)
    {
        ownedShipList.Add(mSortedShipList[0]);
    }

    private void RemoveCurrentShipPercent(ref List<BonusShipInfo> ownedShipList, int currentShip)
    {
        for (int i = 0; i < ownedShipList.Count; i++)
        {
            mTotalPercent += ownedShipList[i].percentBonus;
        }
    }

    private void LimitPercentSpaceShip(ref List<BonusShipInfo> ownedShipList)
    {
        for (int i = 0; i < ownedShipList.Count; i++)
        {
            // Turns each weight into its share of 100; for weights 200 and 150 that gives about
            // 57.1 and 42.9.
            ownedShipList[i].percent = ownedShipList[i].percentBonus / mTotalPercent * 100;
        }
    }

    private float GetTotalPercentFromStartToIndex(int index)
    {
        float mParTotal = 0f;
        if (index != 0)
        {
            for (int i = 0; i < index; i++)
            {
                mParTotal += mOwnedShipList[i].percentBonus;
            }
        }

        return mParTotal;
    }

    /// <summary>
    /// Returns the id of the owned ship whose running-sum band holds the draw, or -1 if none
    /// matches. With weights [200, 150], a draw of 220 falls in the band 200 to 350 and picks the
    /// second ship. On an exact boundary the later band wins.
    /// </summary>
    private int RandomShip()
    {
        var temp = -1;
        float num = Random.Range(1f, mTotalPercent - 1f);
        for (int i = 1; i <= mOwnedShipList.Count; i++)
        {
            if (num >= GetTotalPercentFromStartToIndex(i - 1) && num <= GetTotalPercentFromStartToIndex(i))
            {
                temp = mOwnedShipList[i - 1].id;
            }
        }

        return temp;
    }
}
