/*
 * Restores the module to a set fraction of its maximum health each time this component is enabled.
 * When that health is above zero, it also revives the module by showing and syncing its health
 * bar, re-enabling its hit box and clearing its dead flag. It can optionally drop the burning
 * effect references and re-register a shield generator with its boss controller.
 */
using UnityEngine;

public class MGSetHealthOnEnable : MonoBehaviour
{
    public MGBaseModule module;
    [Range(0, 1f)]
    public float targetHealthPerc = 1f;
    public bool removeBurning = false;

    private void OnEnable()
    {
        if (module == null)
        {
            // Falls back to a module on the same GameObject when none is assigned in the
            // Inspector.
            module = GetComponent<MGBaseModule>();
        }
        if (module != null)
        {
            // Example: targetHealthPerc 0.5 with maxHp 200 gives health 100. A value of 0 leaves
            // health at zero and skips the revival block.
            module.health = targetHealthPerc * module.maxHp;
            if (module.health > 0)
            {
                if (module.healthBar != null && !module.healthBar.gameObject.activeSelf)
                {
                    // Enable healthbar if bosscontroller allows it.
                    if (module.parentBossController == null || !module.parentBossController.hideHealthBars)
                    {
                        module.healthBar.gameObject.SetActive(true);
                    }
                    module.healthBar.progress = module.hp / module.maxHp;
                }
                module.hitBox.enabled = true;
                module.isDead = false;
            }

            if (removeBurning)
            {
                module.effectBurning = null;
                module.prefabBurning = null;
            }

            // The Contains check stops the shieldGens list from getting duplicates when this
            // object is enabled repeatedly.
            if (module.isShieldGen && !module.parentBossController.shieldGens.Contains(module))
            {
                module.parentBossController.shieldGens.Add(module);
            }
        }
    }
}
