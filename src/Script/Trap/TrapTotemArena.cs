/*
 * Active places 1 to 4 totem impacts at random points, spaced by one random 1 to 3 second step.
 * For example, a step of 2 gives totems at 2, 4, 6 and 8 seconds.
 */
using System.Collections;
using UnityEngine;
public class TrapTotemArena : MonoBehaviour
{
    private float randomTime;

    private float nextTime;

    public void Active()
    {
        randomTime = Random.Range(1f, 3f);
        nextTime = 0f;
        int num = Random.Range(1, 5);
        for (int i = 0; i < num; i++)
        {
            StartCoroutine(WaitSpawn(i));
        }
    }

    private IEnumerator WaitSpawn(int index)
    {
        nextTime += randomTime;
        Vector3 posRandom = new Vector3(Random.Range(-3f, 3f), Random.Range(-1f, 5.5f), 0f);
        yield return new WaitForSeconds(nextTime);
        BulletController.SpawnImpact("TrapTotem", posRandom, Quaternion.identity);
    }
}
