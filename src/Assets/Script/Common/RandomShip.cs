/*
 * Cycles the ship avatar through random ship images 1 to 10 every 0.1 seconds, except in PvP
 * replays, until StopRandomShip shows the zero-based shipIndex as image shipIndex+1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomShip : MonoBehaviour
{
    public ImageChange shipAvatar;

    public void RandomShipAnimate()
    {
        if(ItemManager.isReplayPvP == false)
        StartCoroutine(AnimateRandomShip());
    }

    public IEnumerator AnimateRandomShip()
    {
        while (true)
        {
            shipAvatar.ChangeImageUI(Random.Range(1, 11), false);
            yield return new WaitForSeconds(.1f);
        }
    }

    public void StopRandomShip(int shipIndex)
    {
        StopAllCoroutines();
        shipAvatar.ChangeImageUI(shipIndex + 1, false);
    }
}
