/*
 * Active picks each laser with a two-in-three chance and then enables the chosen ones one after
 * another, 3.5 to 5 seconds apart, through a cumulative nextTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TrapLaserArena : MonoBehaviour
{
    public GameObject[] laser;

    private List<int> listIndexActive;

    private float nextTime;

    public void Active()
    {
        listIndexActive = new List<int>();
        nextTime = 0f;
        for (int i = 0; i < laser.Length; i++)
        {
            // Integer Range(0, 3) yields 0, 1 or 2, so only a 2 skips this laser. It is possible
            // for no laser to be picked.
            if (Random.Range(0, 3) <= 1)
            {
                listIndexActive.Add(i);
            }
        }
        for (int j = 0; j < listIndexActive.Count; j++)
        {
            StartCoroutine(ShowLaser(listIndexActive[j]));
        }
    }

    private IEnumerator ShowLaser(int index)
    {
        float randomTime = Random.Range(3.5f, 5f);
        nextTime += randomTime;
        yield return new WaitForSeconds(nextTime);
        laser[index].SetActive(value: true);
    }
}
