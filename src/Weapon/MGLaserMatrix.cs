/*
 * Plays groups of beams one after another. Each MGLaserMatrixSeq starts its beams together, then
 * waits delayAfter × timeMult before the next group starts. Awake gives every child beam
 * (including inactive ones) this matrix as its owner, its charge and life times, and any assigned
 * audio sources. timeMult also scales each beam's own waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGLaserMatrix : MonoBehaviour
{
    public AudioSource asCharge, asBeam;
    public List<MGLaserMatrixSeq> sequences;
    public float chargeTime = .5f, lifeTime = 1, timeMult = 1;
    public bool playOnAwake = true;

    void Awake() {
        MGLaserMatrixBeam[] beams = GetComponentsInChildren<MGLaserMatrixBeam>(true);
        foreach(var b in beams) {
            b.owner = this;
            b.chargeTime = this.chargeTime;
            b.lifeTime = this.lifeTime;
            if(this.asCharge != null) {
                b.asCharge = this.asCharge;
            }
            if (this.asBeam != null) {
                b.asBeam = this.asBeam;
            }
        }
    }

    private void OnEnable() {
        // The playOnAwake flag is checked on every enable, not only the first.
        if (playOnAwake) {
            Play();
        }
    }

    public void Play() {
        StartCoroutine(_Play());
    }

    IEnumerator _Play() {
        foreach (MGLaserMatrixSeq seq in sequences) {
            foreach (var b in seq.beams) {
                b.Play();
            }
            yield return new WaitForSeconds(seq.delayAfter * timeMult);
        }
    }

    public void Stop() {
        // Stops the sequence coroutine and every beam in every group.
        StopAllCoroutines();
        foreach (MGLaserMatrixSeq seq in sequences) {
            foreach (var b in seq.beams) {
                b.Stop();
            }
        }
    }
}

/// <summary>
/// Serializable so that groups can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class MGLaserMatrixSeq {
    public MGLaserMatrixBeam[] beams;
    public float delayAfter;
}
