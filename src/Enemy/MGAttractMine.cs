/*
 * Moves the mine toward the player while the player is within attractRange, at speed units per
 * second, pausing when the game is paused. On touching an object tagged Player or bull, it spawns
 * the named impact effect and despawns through the pool.
 */
using UnityEngine;

public class MGAttractMine : MonoBehaviour
{
    public float attractRange = 3f;
    public float speed = 1.5f;
    public string explosionEffect = "Explosion";

    Transform mTrans;

    void Awake()
    {
        mTrans = transform;
    }

    void Update()
    {
        if (GameManager.state == GameManager.State.Pause || PlayerController.Instance == null)
        {
            return;
        }
        Vector3 target = PlayerController.Instance.TransformPref.position;
        // Copying the mine's z keeps distance and movement in the XY plane, so depth differences
        // never block the pull.
        target.z = mTrans.position.z;
        if (Vector3.Distance(mTrans.position, target) <= attractRange)
        {
            mTrans.position = Vector3.MoveTowards(mTrans.position, target, speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player") || c.CompareTag("bull"))
        {
            BulletController.SpawnImpact(explosionEffect, mTrans.position, Quaternion.identity);
            PoolUtils.Despawn(mTrans, 0f);
        }
    }
}
