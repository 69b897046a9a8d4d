/*
 * Plays a list of MGAnimBase animations in sequence on a coroutine. Before each next entry it
 * waits that entry's afterDelay scaled by shotDelayMult, and it restarts from the top when loop is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MGAnimGroup : MonoBehaviour {
    public MGAnimEvent owner;
    public bool loop;
    public bool stopOnPlay;
    public List<MGAnimInfo> anims;

    public float shotDelayMult = 1f;

    public virtual void Play() {
        if (GameManager.state != GameManager.State.Playing || owner.owner.isJumping) {
            return;
        }
        // stopOnPlay also stops the child anims; otherwise only the pending sequence is cancelled.
        if (stopOnPlay) {
            Stop();
        } else {
            this.StopAllCoroutines();
        }
        StartCoroutine(StartPlaying());
    }

    IEnumerator StartPlaying() {
        foreach (MGAnimInfo animInfo in anims) {
            animInfo.anim.Play();
            // Example: an afterDelay of 0.5 with shotDelayMult 2 waits 1 s.
            yield return new WaitForSeconds(animInfo.afterDelay * shotDelayMult);
        }
        if (loop) {
            StartCoroutine(StartPlaying());
        }
    }

    public virtual void Stop() {
        StopAllCoroutines();
        foreach (MGAnimInfo animInfo in anims) {
            animInfo.anim.Stop(false);
        }
    }
}

[System.Serializable]
public class MGAnimInfo {
    public MGAnimBase anim;
    public float afterDelay;
}
