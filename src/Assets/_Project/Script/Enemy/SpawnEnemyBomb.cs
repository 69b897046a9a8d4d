/*
 * Spawns pooled "EnemyBomb" enemies at random intervals for as long as it runs, but only when a
 * special skin is active or on one specific level. Each pass picks a random delay and a random x
 * at this object's height, waits, spawns, then restarts itself. StopAction ends the chain and
 * StartAction begins a new one.
 */
using UnityEngine;

public class SpawnEnemyBomb : MonoBehaviour
{
    public static SpawnEnemyBomb instance;

    private Vector3 posSpawn;

    private Transform mTransform;

    private float randomTime;

    private WaitForSeconds waitTime;

    private float randomPosX;

    private void Awake()
    {
        instance = this;
        mTransform = base.gameObject.transform;
    }

    private void Start()
    {
        StartAction();
    }

    public void StopAction()
    {
        StopAllCoroutines();
    }

    public void StartAction()
    {
        if (ItemManager.isSpecialSkin || GameManager.levelScene == 144)
        {
            StartCoroutine(WaitSpawnBomb());
        }
    }

    private System.Collections.IEnumerator WaitSpawnBomb()
    {
        // The float Range includes both ends, so delays fall anywhere from 0 to 9 seconds. The
        // spawn point is fixed before the wait, not after it.
        randomTime = Random.Range(0f, 9f);
        waitTime = new WaitForSeconds(randomTime);
        randomPosX = Random.Range(-3.2f, 3.2f);
        posSpawn.Set(randomPosX, mTransform.position.y, 0f);
        yield return waitTime;
        Enemy enemyBomb = PoolUtils.Spawn<Enemy>("EnemyBomb", posSpawn, Quaternion.identity);
        StartCoroutine(WaitSpawnBomb());
    }
}
