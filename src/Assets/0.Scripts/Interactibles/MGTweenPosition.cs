/*
 * Tweens localPosition toward to after a delay, using DOTween. The first PlayForward records the
 * current local position as from, and later calls reuse it. When reset is true, the object snaps
 * back to from before the tween starts.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGTweenPosition : MGTweener
{
    public Vector3 from;
    public Vector3 to;
    public float delay;
    public bool playOnAwake;
    public int repeats;
    public bool isPingPong;
    public Ease ease = Ease.Linear;
    Tweener twn;
    bool isFromSet = false;

    public override void PlayForward(bool reset = true)
    {
        if (!isFromSet)
        {
            from = transform.localPosition;
            isFromSet = true;
        }

        // Killing the old tween first keeps two tweens from driving the position at the same time.
        if (twn != null)
            twn.Kill();

        if(reset)
            transform.localPosition = from;
        StartCoroutine(Delay());
    }

    public override void Stop()
    {
        base.Stop();

        if (twn != null)
            twn.Kill();
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(delay);
        // A nonzero repeats value loops that many times, where DOTween treats -1 as endless. With
        // ping-pong each loop goes there and back; otherwise each loop restarts from the start.
        if(repeats != 0)
        {
            if(isPingPong)
                twn = DOTween.To(()=> { return transform.localPosition; },x=> { transform.localPosition = x; }, to, duration).SetLoops(repeats, LoopType.Yoyo)
                .SetEase(ease);
            else    
                twn = DOTween.To(()=> { return transform.localPosition; },x=> { transform.localPosition = x; }, to, duration).SetLoops(repeats, LoopType.Restart)
                .SetEase(ease);

        }
        else if(isPingPong)
        {
            twn = DOTween.To(() => { return transform.localPosition; }, x => { transform.localPosition = x; }, to, duration).SetLoops(2, LoopType.Yoyo)
            .SetEase(ease);
        }
        else
        {
            twn = DOTween.To(() => { return transform.localPosition; }, x => { transform.localPosition = x; }, to, duration)
            .SetEase(ease);
        }
    }

    void OnEnable()
    {
        if (playOnAwake)
            PlayForward();
    }
}
