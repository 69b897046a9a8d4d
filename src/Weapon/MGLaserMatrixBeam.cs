/*
 * Runs one beam. The charge phase plays the charge sound and shows the laser object for
 * chargeTime. The fire phase then swaps to the ray and muzzle for lifeTime, and Stop turns
 * everything off. Both waits are multiplied by owner.timeMult, so owner must be set first, which
 * MGLaserMatrix does in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Beam segment for MGLaserMatrix
/// </summary>
public class MGLaserMatrixBeam : MonoBehaviour
{
    public MGLaserMatrix owner;
    public AudioSource asCharge, asBeam;
    public GameObject muzzle, ray, laser;
    public float chargeTime = .5f, lifeTime = 1;

    public void Play() {
        // Stopping first makes a replay restart from the charge phase.
        Stop();
        StartCoroutine(_Play());
    }

    IEnumerator _Play() {
        if (asCharge != null) {
            asCharge.Play();
        }
        laser.SetActive(true);
        yield return new WaitForSeconds(chargeTime * owner.timeMult);

        if (asBeam != null) {
            asBeam.Play();
        }
        laser.SetActive(false);
        ray.SetActive(true);
        muzzle.SetActive(true);
        yield return new WaitForSeconds(lifeTime * owner.timeMult);

        Stop();
    }

    public void Stop() {
        StopAllCoroutines();
        muzzle.SetActive(false);
        ray.SetActive(false);
        laser.SetActive(false);
    }
}
