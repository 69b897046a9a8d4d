/*
 * When enabled with a valid delay range and an explosion prefab, the object waits a random time
 * and then explodes. To explode, it spawns an MGEBullExplosion from the pool, or reuses the
 * previous one when reuseExp is set. It places the explosion at its own position, registers itself
 * as the owner, restarts the explosion and triggers it, and then deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGEBull : MonoBehaviour
{
    [Tooltip("Piece to be spawned on explode.")]
    public GameObject prefabExplosion;
    /// <summary>
    /// Holds the last spawned explosion. It is reused only when reuseExp is set; otherwise each
    /// Explode call replaces it.
    /// </summary>
    MGEBullExplosion explosion;
    [Tooltip("Use default (world zero) rotation.")]
    public bool useDefRotation;
    public bool reuseExp;
    [Tooltip("Must have exactly 2 elements to work.")]
    // Explosion delay.
    public float[] explodeDelayRange = new float[2];
    public float speedMult = 1f;

    void OnEnable()
    {
        // Skips the timer if the range isn't exactly two positive values or there is no prefab.
        // Explode can still be called directly.
        if (explodeDelayRange.Length != 2 || explodeDelayRange[0] <= 0 || explodeDelayRange[1] <= 0 || prefabExplosion == null)
            return;
        StartCoroutine(DelayExplode());
    }

    IEnumerator DelayExplode()
    {
        // The float Random.Range includes both ends, so a range of {1, 3} gives a delay anywhere
        // from 1 to 3 seconds.
        yield return new WaitForSeconds(Random.Range(explodeDelayRange[0], explodeDelayRange[1]));
        Explode();
    }

    public void Explode()
    {
        if ((!reuseExp || explosion == null) && prefabExplosion != null)
        {
            explosion = PoolUtils.Spawn(prefabExplosion.transform, transform.position, Quaternion.identity).GetComponent<MGEBullExplosion>();
            explosion.transform.SetParent(UbhObjectPool.Instance.transform);
        }
        if (explosion != null)
        {
            explosion.owner = this;
            explosion.transform.position = transform.position;
            explosion.transform.rotation = useDefRotation ? Quaternion.Euler(Vector3.zero) : transform.rotation;
            // Turning the object off and then on makes its components run OnDisable and OnEnable
            // again, even when it was already active.
            explosion.gameObject.SetActive(false);
            explosion.gameObject.SetActive(true);
            explosion.Explode();
        }
        // Deactivates rather than destroying the GameObject. Re-enabling it runs OnEnable, which
        // starts a new delay.
        Destroy();
    }

    public void Destroy()
    {
        gameObject.SetActive(false);
    }
}
