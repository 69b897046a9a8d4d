/*
 * Drives a stone-throwing mini boss. After scaling its hp by campaign difficulty it loops an
 * attack: the animation idles for cooldownAtt, switches to attack, and then four pooled
 * StoneBullets are spawned at posMini 0.3 s apart. Each stone is sent to a random point in a
 * different quarter around the boss, upper-left, lower-left, upper-right and lower-right, where
 * StoneBullet holds it before diving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniBossStone : MonoBehaviour
{
    public Animator anim;
    public Transform posMini;
    public float cooldownAtt;
    private WaitForSeconds waitAttack;
    private WaitForSeconds delayAttack;
    private Vector3 posSpawn;

    private Transform mTrans;
    private Enemy enemy;
    // Start is called before the first frame update
    void Awake()
    {
        mTrans = GetComponent<Transform>();
        // Built in Awake from cooldownAtt, so later changes to that field do not alter the
        // cooldown.
        waitAttack = new WaitForSeconds(cooldownAtt);
        delayAttack = new WaitForSeconds(0.3f);
        enemy = GetComponent<Enemy>();
    }

    void Start()
    {
        if (GameManager.Instance != null)
        {
            enemy.hp += 0.25f * GameManager.difficultLevelCampaign * enemy.hp;
        }
        StartCoroutine(AttackStone());
    }
    void OnDestroy()
    {
        SpawnEnemy.count--;
    }
    IEnumerator AttackStone()
    {
        anim.SetBool("isAttack", false);
        yield return waitAttack;
        anim.SetBool("isAttack", true);
        yield return delayAttack;
        // x runs from -3.5 to one unit left of the boss; y runs from 0.5 to 2 units above it.
        posSpawn.Set(Random.Range(-3.5f, mTrans.position.x - 1f), Random.Range(mTrans.position.y + 0.5f, mTrans.position.y + 2f), 0);
        StoneBullet tmpBull = PoolUtils.Spawn<StoneBullet>("StoneBullet", posMini.position, Quaternion.identity);
        tmpBull.StartMove(posSpawn);
        yield return delayAttack;
        posSpawn.Set(Random.Range(-3.5f, mTrans.position.x - 1f), Random.Range(mTrans.position.y - 0.5f, mTrans.position.y - 2f), 0);
        StoneBullet tmpBull1 = PoolUtils.Spawn<StoneBullet>("StoneBullet", posMini.position, Quaternion.identity);
        tmpBull1.StartMove(posSpawn);
        yield return delayAttack;
        posSpawn.Set(Random.Range(mTrans.position.x + 1f, 3.5f), Random.Range(mTrans.position.y + 0.5f, mTrans.position.y + 2f), 0);
        StoneBullet tmpBull2 = PoolUtils.Spawn<StoneBullet>("StoneBullet", posMini.position, Quaternion.identity);
        tmpBull2.StartMove(posSpawn);
        yield return delayAttack;
        posSpawn.Set(Random.Range(mTrans.position.x + 1f, 3.5f), Random.Range(mTrans.position.y - 0.5f, mTrans.position.y - 2f), 0);
        StoneBullet tmpBull3 = PoolUtils.Spawn<StoneBullet>("StoneBullet", posMini.position, Quaternion.identity);
        tmpBull3.StartMove(posSpawn);
        // Restarts the cycle; it ends only when this object is disabled or destroyed.
        StartCoroutine(AttackStone());
    }
}
