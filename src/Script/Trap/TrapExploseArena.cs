/*
 * Active launches 3 to 5 explosions. Each one moves its warning object to a random point, shows it
 * after 1 to 3 seconds, hides it two seconds later and spawns the explosion impact at that point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TrapExploseArena : MonoBehaviour
{
    public List<GameObject> noti;

    private float randomTime;

    private WaitForSeconds waitExplose;

    private void Awake()
    {
        waitExplose = new WaitForSeconds(2f);
    }

    public void Active()
    {
        int num = Random.Range(3, 6);
        for (int i = 0; i < num; i++)
        {
            StartCoroutine(WaitSpawn(i));
        }
    }

    private IEnumerator WaitSpawn(int index)
    {
        randomTime = Random.Range(1f, 3f);
        Vector3 posRandom = new Vector3(Random.Range(-3f, 3f), Random.Range(-5f, 0f), 0f);
        // The index runs up to 4, so noti needs at least five entries, one per possible explosion.
        noti[index].transform.position = posRandom;
        yield return new WaitForSeconds(randomTime);
        noti[index].SetActive(value: true);
        yield return waitExplose;
        noti[index].SetActive(value: false);
        BulletController.SpawnImpact("FxTrapExplose", posRandom, Quaternion.identity);
    }
}
