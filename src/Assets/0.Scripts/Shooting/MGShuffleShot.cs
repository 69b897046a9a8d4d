/*
 * Fires one UbhBaseShot from several points in turn, moving the shot onto each point before
 * calling Shot. Each pass visits every point once, either shuffled or in order. With fixedGap the
 * passes repeat until StopShooting is called; otherwise there is a single pass spread over
 * totalShotDur. When hasLinger is set, each point's particle system plays as that point fires.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGShuffleShot : MonoBehaviour
{
    [Tooltip("From which points shots will be fired.")]public Transform[] shotPoints;
    [Tooltip("If set, gap will be calculated so that all shot points will be cycled through once.")]
    public float totalShotDur = 2f;
    [Tooltip("If set, totalShotDur won't be used. Infinite loops till StopShooting is called.")]
    public float fixedGap = 0f;
    public UbhBaseShot shot;
    [Tooltip("Either shuffled or sequenced.")]
    public bool isShuffled = true;
    private float gap = 0.2f;
    private List<Transform> curShotPoints;
    private int shotIndex = 0;
    public bool useLocalAngle = false;
    public bool hasLinger = false;
    Dictionary<Transform, ParticleSystem> psLingers;

    void Awake()
    {
        if (hasLinger)
        {
            psLingers = new Dictionary<Transform, ParticleSystem>();
            // ShootFrom looks points up here, so with hasLinger each point needs a ParticleSystem.
            // A point listed twice makes Add throw.
            foreach (var p in shotPoints)
                psLingers.Add(p, p.GetComponent<ParticleSystem>());
        }
    }

    public void StartShooting()
    {
        // Stops any earlier sequence so that a restart does not run two at once.
        StopAllCoroutines();

        if (fixedGap > 0)
            this.gap = fixedGap;
        else
            gap = totalShotDur / (float)shotPoints.Length;

        StartCoroutine(_StartShooting());
    }

    public void StopShooting()
    {
        StopAllCoroutines();
    }

    IEnumerator _StartShooting()
    {
        // Copying the array before shuffling leaves shotPoints in its set order.
        curShotPoints = new List<Transform>(shotPoints);

        if (isShuffled)
            curShotPoints.Shuffle();

        foreach (var point in curShotPoints)
        {
            ShootFrom(point);

            yield return new WaitForSeconds(gap);
        }

        if (fixedGap > 0)
            StartCoroutine(_StartShooting());
    }

    void ShootFrom(Transform point)
    {
        shot.transform.position = point.position;
        if (useLocalAngle)
            shot.transform.rotation = point.rotation;
        shot.Shot();

        if(hasLinger)
            psLingers[point].Play();
    }
}
