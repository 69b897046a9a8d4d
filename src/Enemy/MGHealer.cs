/*
 * An enemy that heals the weakest living module of targetShip. It picks a target again every
 * acTarcDelay seconds and plays a particle stream toward that module while it heals it.
 */
using UnityEngine;

public class MGHealer : MGEnemy {

    public MGBossController targetShip;
    public Transform healingToolContainer;
    public ParticleSystem healingTool;
    ParticleSystem.MainModule healingTool_main;
    public MGBaseModule targetModule;
    public bool isHealing;
    public float healingRate = .01f;
    /// <summary>
    /// curAcTarcdelay starts at -1, so the first Update searches for a target immediately.
    /// </summary>
    float acTarcDelay = 2, curAcTarcdelay = -1;

    // Start is called before the first frame update
    protected override void Start() {
        base.Start();
        healingTool_main = healingTool.main;
    }

    public MGBaseModule AcquireTarget() {
        MGBaseModule target = null;
        if (targetShip != null && GameManager.state == GameManager.State.Playing) {
            // A minHp of 0 means no candidate yet, and dead modules are skipped. With health
            // ratios 0.8, 0.3 and 0 the 0.3 module is picked. The result is null when the game
            // state is not Playing or no module is alive.
            float minHp = 0;
            foreach (MGBaseModule bm in targetShip.childModules) {
                float hpRatio = bm.health / bm.maxHp;
                if (hpRatio > 0) {
                    if (minHp <= 0 || hpRatio < minHp) {
                        minHp = hpRatio;
                        target = bm;
                    }
                }
            }
        }
        return target;
    }

    protected override void Update() {
        base.Update();
        if (curAcTarcdelay > 0) {
            curAcTarcdelay -= Time.deltaTime;
        }
        else {
            curAcTarcdelay = acTarcDelay;
            targetModule = AcquireTarget();
        }
        if (targetModule != null) {
            if(targetModule.health < targetModule.maxHp) {
                // Heals healingRate of maxHp per second, clamped at maxHp. For example, maxHp 200
                // and rate 0.01 give 2 hp per second.
                targetModule.health = Mathf.Clamp(targetModule.health + (targetModule.maxHp * healingRate * Time.deltaTime), 0, targetModule.maxHp);
                StartHealing();

                healingToolContainer.rotation = Quaternion.Euler(0,0,MGUtils.Get2DRotationToward(targetModule.transform.position, healingToolContainer.position));

                // Particle lifetime grows with distance: 10 units gives 1 second.
                healingTool_main.startLifetime = (targetModule.transform.position - healingToolContainer.position).magnitude * .1f;
            }
            else {
                StopHealing();
            }
        }
        else {
            StopHealing();
        }
    }

    public void StartHealing() {
        if (!healingTool.isPlaying) {
            healingTool.Play(true);
        }
    }

    public void StopHealing() {
        if (healingTool.isPlaying) {
            healingTool.Stop(true);
        }
    }
}
