/*
 * Occasionally spawns a pooled "EnemyLucky" at this object's position in campaign levels 30 and
 * up, endless mode or tournaments. Each coroutine pass waits 50 to 199 seconds, rolls a 5 percent
 * chance and restarts itself. The chain ends for good once ItemManager reports seven or more lucky
 * collects.
 */
using System.Collections;
using UnityEngine;

public class SpawnLucky : MonoBehaviour
{
    private int random;

    private int randomTime;

    private Transform mTrans;

    private const int MAX_ITEM = 7;

    private void Start()
    {
        mTrans = base.gameObject.transform;
        if ((GameManager.levelScene >= 30 && GameManager.Instance.isCampaign) || GameManager.Instance.endless || GameManager.Instance.isTournament)
        {
            StartCoroutine(WaitSpawn());
        }
    }

    private IEnumerator WaitSpawn()
    {
        if (GameManager.state == GameState.Begin)
        {
            yield return null;
        }
        if (Singleton<ItemManager>.Instance.GetCollectLucky() >= MAX_ITEM)
        {
            yield return null;
        }
        else
        {
            // The integer Range excludes its maximum, so the wait is 50 to 199 whole seconds.
            randomTime = Random.Range(50, 200);
            yield return new WaitForSeconds(randomTime);
            // While the save-me dialog is showing, the roll is skipped and a fresh wait starts.
            if (UIGameplay.instance.dialogSaveMe.activeInHierarchy)
            {
                StartCoroutine(WaitSpawn());
            }
            else
            {
                random = Random.Range(0, 100);
                if (random < 5)
                {
                    PoolUtils.Spawn("EnemyLucky", mTrans.position, mTrans.rotation);
                    Singleton<ItemManager>.Instance.SetCollectLucky(1);
                }
                StartCoroutine(WaitSpawn());
            }
        }
    }
}
