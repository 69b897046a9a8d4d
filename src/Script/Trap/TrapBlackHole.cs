/*
 * Active schedules 2 to 4 black-hole impacts. Each lands at a random point in the lower play area
 * after its own 1 to 3 second delay.
 */
using System.Collections;
using UnityEngine;
public class TrapBlackHole : MonoBehaviour
{
    private float randomTime;

    public void Active()
    {
        int num = Random.Range(2, 5);
        for (int i = 0; i < num; i++)
        {
            StartCoroutine(WaitSpawn(i));
        }
    }

    private IEnumerator WaitSpawn(int index)
    {
        randomTime = Random.Range(1f, 3f);
        Vector3 posRandom = new Vector3(Random.Range(-3.5f, 3.5f), Random.Range(-6f, -2f), 0f);
        yield return new WaitForSeconds(randomTime);
        BulletController.SpawnImpact("BlackHole", posRandom, Quaternion.identity);
    }
}
