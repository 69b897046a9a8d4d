/*
 * Registers its impact type with MGEffectManager while enabled and removes it when disabled.
 */
using UnityEngine;

public class MGImpactEffect : MonoBehaviour
{
    public ImpactType iType;
    private void OnEnable() {
        MGEffectManager.AddImpact(this.iType);
    }
    private void OnDisable() {
        MGEffectManager.RemoveImpact(this.iType);
    }
}
