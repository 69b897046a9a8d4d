/*
 * Shakes target by jumping it between oriPos minus and plus distance along direction every gap
 * seconds, starting on the minus side. The static targets list stops two enabled shakers from
 * driving the same transform, and disabling restores oriPos.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGAnimShake : MonoBehaviour {
    static public List<Transform> targets = new List<Transform>();
    public Transform target;
    public Vector3 direction = Vector3.up;
    public Vector3 oriPos;
    public float gap = .02f;
    public float distance = .05f;

    bool isUp;

    void OnEnable() {
        if (targets.Contains(target)) {
            return;
        }
        targets.Add(target);
        StartCoroutine(DelayMove());
    }

    System.Collections.IEnumerator DelayMove() {
        target.localPosition = oriPos + direction * (isUp ? distance : -distance);
        isUp = !isUp;
        yield return new WaitForSeconds(gap);
        StartCoroutine(DelayMove());
    }

    void OnDisable() {
        if (targets.Contains(target)) {
            targets.Remove(target);
            StopAllCoroutines();
            target.localPosition = oriPos;
        }
    }
}
