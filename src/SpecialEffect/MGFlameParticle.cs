using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// For burn particle system like fire, lava, etc.
/// </summary>
public class MGFlameParticle : MonoBehaviour
{
    public ParticleSystem ps;
    ParticleSystem.TriggerModule trig;
    /// <summary>
    /// If true, this will affect player.
    /// </summary>
    [Tooltip("If true, this will affect player.")]
    public bool isEnemy = true;
    public float tempPerHit = 3;
    // Start is called before the first frame update
    void Start()
    {
        if(ps == null) {
            ps = GetComponent<ParticleSystem>();
        }
        if(ps != null) {
            this.trig = ps.trigger;
            if(this.isEnemy) {
                // Only slot 0 is set, and only for enemy flames; Player.Instance must exist by
                // Start.
                this.trig.SetCollider(0, Player.Instance.col3D);
            }
        }
    }

    /// <summary>
    /// Reused across calls; GetTriggerParticles refills it each time.
    /// </summary>
    List<ParticleSystem.Particle> enter = new List<ParticleSystem.Particle>();
    void OnParticleTrigger() {
        if (this.isEnemy) {
            this.ps.GetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);

            // Each particle entering in this call adds tempPerHit: 4 particles at 3 add 12.
            foreach (ParticleSystem.Particle p in enter) {
                Player.Instance.temperature += tempPerHit;
            }
        }
    }
}
