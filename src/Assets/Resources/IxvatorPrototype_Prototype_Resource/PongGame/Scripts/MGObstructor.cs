/*
 * Destroys bullets tagged bull that enter this trigger during play. When boss is set, it first
 * spawns a hit effect a third of a unit above the bullet.
 */
using UnityEngine;

public class MGObstructor : MonoBehaviour {
    public bool boss = true;
    void OnTriggerEnter2D(Collider2D c) {
        if (c.CompareTag("bull") && GameManager.state == GameManager.State.Playing) {
            var BC = c.gameObject.GetComponent<BulletController>();
            if (BC != null) {
                if (boss) {
                    // typeBull 8, or 6 with skin index 2, gets the EffHitBull8 effect, and every
                    // other case uses EffBossHit.
                    if (PlayerController.Instance.typeBull == 8) {
                        BulletController.SpawnImpact("EffHitBull8", c.gameObject.transform.position + Vector3.up / 3, Quaternion.identity, ImpactType.BulletImpact);
                    } else if (PlayerController.Instance.typeBull == 6 && ItemManager.indexSkinSpaceship7 == 2) {
                        BulletController.SpawnImpact("EffHitBull8", c.gameObject.transform.position + Vector3.up / 3, Quaternion.identity, ImpactType.BulletImpact);
                    } else {
                        BulletController.SpawnImpact("EffBossHit", c.gameObject.transform.position + Vector3.up / 3, Quaternion.identity, ImpactType.BulletImpact);
                    }
                }
                BC.Destroy();
            }  
        }
    }
}
