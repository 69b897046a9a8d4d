/*
 * Sets the sorting layer and order on this object's renderer when it starts, and can destroy the
 * object after timeLife seconds unless dontDes is set by the time that timer fires.
 */
using UnityEngine;

public class SetLayer : MonoBehaviour
{
    public int orderLayer;

    public string layerName;

    public float timeLife;

    public bool dontDes;

    private void Start()
    {
        // With or without a ParticleSystem, GetComponent<Renderer> reads the renderer on this same
        // GameObject; the branch only changes the route to it.
        if (base.GetComponent<ParticleSystem>() != null)
        {
            base.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layerName;
            base.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = orderLayer;
        }
        else
        {
            base.GetComponent<Renderer>().sortingLayerName = layerName;
            base.GetComponent<Renderer>().sortingOrder = orderLayer;
        }

        // A timeLife of zero or less schedules nothing, so the object is never destroyed by this
        // script.
        if (timeLife > 0)
        {
            Invoke("Des", timeLife);
        }
    }

    private void Des()
    {
        // Checked when the timer fires, not in Start, so setting dontDes during the lifetime still
        // cancels the destroy.
        if (dontDes)
        {
            return;
        }
        Object.Destroy(base.gameObject);
    }
}
