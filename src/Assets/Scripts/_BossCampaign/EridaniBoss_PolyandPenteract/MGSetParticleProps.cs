/*
 * Editor helper that applies a sorting layer and order to the renderers of every child particle
 * system when the activate checkbox is toggled.
 */
using UnityEngine;

public class MGSetParticleProps : MonoBehaviour
{
    [Tooltip("Click this to set props. This variable's value does not matter.")]
    public bool activate;
    private bool oldActivate;


    public string sortingLayer;
    public int sortingOrder = -654321;

    private void OnValidate()
    {
        if (!MGUtils.isOnEditor) return;
        // Only a change in activate triggers the pass, so editing the other fields alone does
        // nothing.
        if (oldActivate == activate) return;
        oldActivate = activate;

        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
        {
            SetProps(ps);
        }
    }

    public void SetProps(ParticleSystem ps)
    {
        ParticleSystemRenderer rend = ps.GetComponent<ParticleSystemRenderer>();
        if (rend != null)
        {
            if (!string.IsNullOrEmpty(sortingLayer))
            {
                rend.sortingLayerName = sortingLayer;
            }

            // -654321 marks the order as unset, and an empty layer name is skipped the same way,
            // keeping the renderer's existing value.
            if (sortingOrder != -654321)
            {
                rend.sortingOrder = sortingOrder;
            }
        }
    }
}
