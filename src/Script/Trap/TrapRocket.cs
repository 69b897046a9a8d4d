/*
 * Active launches between 4 and noti.Length rockets. Each one shows its warning after 1 to 5
 * seconds, then 1.5 seconds later hides it and spawns a pooled EnemyBomb at the warning's x with y
 * = 8.
 */
using System.Collections;
using UnityEngine;
public class TrapRocket : MonoBehaviour
{
    public GameObject[] noti;

    private float randomTime;

    private WaitForSeconds waitExplose;

    private int maxRocket;

    private void Awake()
    {
        waitExplose = new WaitForSeconds(1.5f);
    }

    public void Active()
    {
        // The integer Range excludes its maximum, hence the +1. This also means noti needs at
        // least four entries.
        maxRocket = Random.Range(4, noti.Length + 1);
        for (int j = 0; j < maxRocket; j++)
        {
            StartCoroutine(WaitSpawn(j));
        }
    }

    private IEnumerator WaitSpawn(int index)
    {
        randomTime = Random.Range(1f, 5f);
        yield return new WaitForSeconds(randomTime);
        noti[index].SetActive(value: true);
        // Only the warning's x is used; every rocket starts at the same height.
        Vector3 posSpawn = new Vector3(noti[index].transform.position.x, 8f, 0f);
        yield return waitExplose;
        noti[index].SetActive(value: false);
        Enemy enemyBomb = PoolUtils.Spawn<Enemy>("EnemyBomb", posSpawn, Quaternion.identity);
    }
}
