/*
 * Despawns its object through the pool a fixed time after each enable.
 */
using UnityEngine;
using System.Collections;

public class EffectRelease : MonoBehaviour {

    public float time = 1f;
    private Transform mTransform;

    private WaitForSeconds waitHide;


    void Awake()
    {
        // Built once from time, so later changes to time have no effect.
        waitHide = new WaitForSeconds(time);
        mTransform = transform;
    }

    void OnEnable()
    {
        StartCoroutine(DestroyAfferDelay());
    }

    IEnumerator DestroyAfferDelay()
    {
        yield return waitHide;
        PoolUtils.Despawn(mTransform);
    }
}
