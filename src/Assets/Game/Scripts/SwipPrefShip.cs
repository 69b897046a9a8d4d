/*
 * One-time migration of ship ownership: ships 1 to 3, and any ship flagged owned under the old
 * key, get value 1 under the new key. A saved flag then stops reruns.
 */
using UnityEngine;

public class SwipPrefShip
{
    public void CheckSwipShip()
    {
        if (PlayerPrefs.GetInt("firstSwipShip", 0) == 1) return;
        for (int ship = 1; ship <= 10; ship++)
        {
            if (ship <= 3 || PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(ship), 0) == 1)
            {
                DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(ship), 1);
            }
        }
        PlayerPrefs.SetInt("firstSwipShip", 1);
        PlayerPrefs.Save();
    }
}
