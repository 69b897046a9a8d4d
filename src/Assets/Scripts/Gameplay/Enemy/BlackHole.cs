/*
 * Pooled hazard that lasts lifeTime seconds, pulling the player toward its center while the player
 * is within radius, then despawning. Pause freezes both the timer and the pull.
 */
using UnityEngine;

public class BlackHole : MonoBehaviour
{
    public float lifeTime = 4f;
    public float radius = 2.5f;
    public float pullSpeed = 1.2f;

    Transform mTrans;
    float timeLeft;

    void Awake()
    {
        mTrans = transform;
    }

    void OnEnable()
    {
        // Resets the timer on every reuse from the pool.
        timeLeft = lifeTime;
    }

    void Update()
    {
        if (GameManager.state == GameManager.State.Pause)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f)
        {
            PoolUtils.Despawn(mTrans, 0f);
            return;
        }
        if (PlayerController.Instance == null)
        {
            return;
        }
        Transform player = PlayerController.Instance.TransformPref;
        Vector3 center = mTrans.position;
        // Copying the player's z limits distance and movement to the x/y plane, so the player's
        // depth never changes.
        center.z = player.position.z;
        if (Vector3.Distance(player.position, center) <= radius)
        {
            // Moves at most pullSpeed units per second and never overshoots the center.
            player.position = Vector3.MoveTowards(player.position, center, pullSpeed * Time.deltaTime);
        }
    }
}
