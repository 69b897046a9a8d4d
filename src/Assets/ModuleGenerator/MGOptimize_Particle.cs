/*
 * Adapts a particle system's load to the measured frame rate. Every loopInterval seconds, Optimize
 * moves either the emission rate-over-distance multiplier or maxParticles by one step: down when
 * the FPS counter reads below minFrameRate, up when above, clamped into range. Awake finds the FPS
 * counter and the system and fills in missing steps, and OnEnable starts the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGOptimize_Particle : MonoBehaviour {
    /// <summary>
    /// Static, so one threshold applies to every instance.
    /// </summary>
    public static int minFrameRate = 55;
    public float loopInterval = 1f;
    public float[] range = {0.1f, 1};
    public float step;
    public bool useEmission = true;
    int stepI;
    public ParticleSystem ps;
    ParticleSystem.MainModule main;
    ParticleSystem.EmissionModule emi;
    int[] rangeI;

    void Awake() {
        if (FPS_CSharp.instance == null) {
            FPS_CSharp.instance = Camera.main.gameObject.GetOrAddComponent<FPS_CSharp>();
        }

        if (!useEmission) {
            rangeI = new int[2];
            rangeI[0] = Mathf.RoundToInt(range[0]);
            rangeI[1] = Mathf.RoundToInt(range[1]);
        }
        if (step == 0) {
            // The default step is a tenth of the range, so {0.1, 1} gives 0.09.
            step = (range[1] - range[0]) * 0.1f;
        }
        if (stepI == 0) {
            // The integer step comes from the float range rounded up, so {50, 200} gives 15 and
            // {0.1, 1} gives 1.
            stepI = Mathf.CeilToInt((range[1] - range[0]) * 0.1f);
        }

        if (ps == null) {
            ps = GetComponent<ParticleSystem>();
        }
        if (ps != null) {
            main = ps.main;
            emi = ps.emission;
            // A found system replaces the inspector loopInterval with its maximum start lifetime.
            loopInterval = main.startLifetime.constantMax;
        }
    }

    void OnEnable() {
        StartCoroutine(LoopOptimize());
    }

    IEnumerator LoopOptimize() {
        Optimize();
        yield return new WaitForSeconds(loopInterval);
        StartCoroutine(LoopOptimize());
    }

    public void Optimize() {
        if (FPS_CSharp.instance != null) {
            if (useEmission) {
                // A frame rate exactly equal to minFrameRate changes nothing in either mode.
                if (FPS_CSharp.instance.frameRate < minFrameRate && emi.rateOverDistanceMultiplier > range[0]) {
                    emi.rateOverDistanceMultiplier = Mathf.Clamp(emi.rateOverDistanceMultiplier - step, range[0], range[1]);
                } else if (FPS_CSharp.instance.frameRate > minFrameRate && emi.rateOverDistanceMultiplier < range[1]) {
                    emi.rateOverDistanceMultiplier = Mathf.Clamp(emi.rateOverDistanceMultiplier + step, range[0], range[1]);
                }
            } else {
                if (FPS_CSharp.instance.frameRate < minFrameRate && main.maxParticles > rangeI[0]) {
                    main.maxParticles = Mathf.Clamp(main.maxParticles - stepI, rangeI[0], rangeI[1]);
                } else if (FPS_CSharp.instance.frameRate > minFrameRate && main.maxParticles < rangeI[1]) {
                    main.maxParticles = Mathf.Clamp(main.maxParticles + stepI, rangeI[0], rangeI[1]);
                }
            }
        }
    }
}
