/*
 * Moves a pooled stone projectile. StartMove tweens it to a holding point in 0.5 s, and two
 * seconds after it is enabled it dives over 1.6 s to a random x between -5 and 5 at y -9.
 */
using DG.Tweening;
using UnityEngine;

public class StoneBullet : MonoBehaviour
{
    public Transform mTrans;
    private Transform playerTrans;
    private float timeWait;
    private bool isFire;
    private Vector3 target;

    void Start()
    {
        if (GameManager.Instance != null)
        {
            playerTrans = GameManager.Instance.player.transform;
        }
        else
        {
            playerTrans = GameObject.Find("Character").transform;
        }
    }

    public void StartMove(Vector3 pos)
    {
        mTrans.DOMove(pos, 0.5f);
    }
    void OnEnable()
    {
        // Reset on every enable because the pool reuses instances.
        isFire = false;
        timeWait = 0;
        
    }
    void Update()
    {
        timeWait += Time.deltaTime;
        if(timeWait >= 2 && !isFire)
        {
            target.Set(Random.Range(-5f, 5f), -9f, 0);
            isFire = true;
            mTrans.DOMove(target, 1.6f);
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("flore") || c.CompareTag("destroyall"))
        {
            PoolUtils.Despawn(mTrans);
        }
        else if (c.CompareTag("shield"))
        {
            PoolUtils.Despawn(mTrans);
            PoolUtils.Spawn("EffHitBull8", mTrans.position, Quaternion.identity);
        }
        else if (c.CompareTag("bull"))
        {
            // A player bullet is despawned while the stone keeps going.
            PoolUtils.Despawn(c.transform);
            PoolUtils.Spawn("EffBossHit", mTrans.position, Quaternion.identity);
        }
    }
}
