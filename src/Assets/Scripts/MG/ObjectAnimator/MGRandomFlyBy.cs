/*
 * Repeatedly flies a tweened object along randomly picked from/to pairs of local positions. After
 * an initial delay, it aims the object along the path, plays the MGTweenPosition tween, stretches
 * the collider transforms along Y and clears the listed effects. It then waits gap seconds and
 * picks the next pair. With pseudoRandom on, pairs are drawn without repeats until the pool
 * refills. Disabling stops the loop and can restore the pose captured in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class MGVectorPair
{
    public Vector3 from;
    public Vector3 to;
}

public class MGRandomFlyBy : MonoBehaviour
{
    public float delay = 0.5f;
    public float gap = 2f;
    public float flyDur = 1f;
    public bool pseudoRandom = true;
    public bool runOnEnabled;
    public bool resetOnDisabled = true;
    public float colScaleTo = 3f;
    public Transform[] cols;
    private Tween[] twnScale;

    public MGTweenPosition twn;

    public MGVectorPair[] pairs;
    private List<MGVectorPair> curPairs;
    private MGVectorPair curPair;

    private Vector3 oriPos;
    private Quaternion oriRot;

    private Quaternion rotTarg;

    public MGAutoClearEffect[] effectClears;

    private void Awake()
    {
        oriPos = twn.transform.localPosition;
        oriRot = twn.transform.localRotation;

        if (cols.Length > 0)
        {
            // twnScale stays null when there are no cols, and FlyBy checks for that before
            // scaling.
            twnScale = new Tween[cols.Length];
        }
    }

    private void OnEnable()
    {
        if (runOnEnabled)
        {
            StartFlyBy();
        }
    }

    private void OnDisable()
    {
        StopFlyBy();

        if (resetOnDisabled)
        {
            twn.transform.localPosition = oriPos;
            twn.transform.localRotation = oriRot;
        }
    }

    public void StartFlyBy()
    {
        // Copying pairs gives each start a fresh draw pool without touching the serialized array.
        curPairs = new List<MGVectorPair>(pairs);
        StartCoroutine(DelayStart());
    }

    public void StopFlyBy()
    {
        StopAllCoroutines();
        twn.Stop();
    }

    private void RollNewPair()
    {
        if (curPairs.Count == 0) curPairs = new List<MGVectorPair>(pairs);
        curPair = curPairs[UnityEngine.Random.Range(0, curPairs.Count)];
        if (pseudoRandom) curPairs.Remove(curPair);
    }

    private IEnumerator DelayStart()
    {
        RollNewPair();
        twn.transform.localPosition = curPair.from;

        // Delay...
        yield return new WaitForSeconds(delay);
        StartCoroutine(FlyBy());
    }

    private IEnumerator FlyBy()
    {
        // Looks from the end point back toward the start in world space, with Vector3.back as up.
        // Zeroing x and y then keeps only the z and w parts of the quaternion.
        rotTarg = Quaternion.LookRotation(twn.transform.parent.TransformPoint(curPair.from) - twn.transform.parent.TransformPoint(curPair.to), Vector3.back);
        rotTarg.x = rotTarg.y = 0;
        twn.transform.rotation = rotTarg;


        twn.from = curPair.from;
        twn.to = curPair.to;
        twn.duration = flyDur;
        twn.PlayForward(true);

        if (twnScale != null)
        {
            for (int i = 0; i < twnScale.Length; i++)
            {
                // Kills any earlier scale tween on the same collider so two tweens never drive its
                // scale at once.
                if (twnScale[i] != null) twnScale[i].Kill();
                twnScale[i] = cols[i].DOScaleY(colScaleTo, flyDur);
            }
        }

        // Clear all raining effects
        foreach (MGAutoClearEffect eff in effectClears)
        {
            eff.Clear();
        }

        // gap counts from the start of a flight, not its end.
        yield return new WaitForSeconds(gap);
        RollNewPair();
        // Each pass starts a new coroutine instead of looping, so StopAllCoroutines in StopFlyBy
        // is what ends the chain.
        StartCoroutine(FlyBy());
    }
}
