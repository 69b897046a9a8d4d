/*
 * Plays or stops every particle system in pss together, and plays them each time the object is
 * enabled if playOnEnable is set.
 */
using UnityEngine;

public class MGParticleGroup : MonoBehaviour {
    public bool playOnEnable;
    public ParticleSystem[] pss;

    public void Play() {
        foreach (ParticleSystem ps in pss) {
            ps.Play();
        }
    }
    
    public void Stop() {
        foreach (ParticleSystem ps in pss) {
            ps.Stop();
        }
    }

    private void OnEnable() {
        if(playOnEnable) {
            Play();
        }
    }
}
