/*
 * Copies the sorting layer name and order onto this object's Renderer whenever its values are
 * validated in the Editor.
 */
using UnityEngine;

public class MGSetRendererLayer : MonoBehaviour
{
    public string layerId;
    public int layerIndex;

    private void OnValidate()
    {
        Renderer rend = GetComponent<Renderer>();
        rend.sortingLayerName = layerId;
        rend.sortingOrder = layerIndex;
    }
}
