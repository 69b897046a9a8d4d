/*
 * Tweens localRotation from one set of Euler angles to another with DOTween. It can pick the pair
 * at random from a list. With procRandom, each pair is used once before the list refills, like
 * drawing from a shuffled deck. If an Animator is linked, the duration is divided by its speed so
 * the turn keeps pace with that animation.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MGRotationPair
{
    public Vector3 from;
    public Vector3 to;
}

public class MGTweenRotation : MonoBehaviour
{
    public float duration = 1f;
    public bool playOnEnable = true;
    public bool fromStart = true;
    public List<MGRotationPair> randomPairs;
    public Vector3 from;
    public Vector3 to;
    public RotateMode rotateMode;
    public Animator relativeAnimSpeed;
    float curDuration = 0;
    Tween twn;
    List<MGRotationPair> currentPairs;
    public bool autoRandomize = true;
    public bool procRandom = true;

    private void OnEnable()
    {
        if (playOnEnable)
            Play();
    }

    public void Randomize()
    {
        if(randomPairs != null)
        {
            // The working copy refills from randomPairs whenever it is empty or has not been made
            // yet.
            if (currentPairs == null || currentPairs.Count == 0)
                currentPairs = new List<MGRotationPair>(randomPairs);
            if (currentPairs != null && currentPairs.Count > 0)
            {
                var pair = currentPairs.GetRandomElement();
                from = pair.from;
                to = pair.to;

                if (procRandom)
                    currentPairs.Remove(pair);
            }
        }

        // When autoRandomize is off, Play never calls this method. In that case this method does
        // the reset itself: it kills the running tween and, with fromStart, snaps to the new from.
        if (!autoRandomize)
        {
            if (twn != null && twn.IsActive())
                twn.Kill();
            if (fromStart)
                transform.localRotation = Quaternion.Euler(from);
        }
    }

    public void Play()
    {

        if (relativeAnimSpeed != null)
        {
            if(relativeAnimSpeed.speed == 0)
            {
                Debug.LogError("ERROR: Relative anim speed is zero, cannot divide.");
                return;
            }
            // For example, a duration of 1 with animator speed 2 gives a 0.5 second turn.
            curDuration = duration / relativeAnimSpeed.speed;
        }
        else
            curDuration = duration;

        if(autoRandomize)
            Randomize();

        if (twn != null && twn.IsActive())
            twn.Kill();

        if (fromStart)
            transform.localRotation = Quaternion.Euler(from);

        twn = transform.DOLocalRotate(to, curDuration, rotateMode);
    }
}
