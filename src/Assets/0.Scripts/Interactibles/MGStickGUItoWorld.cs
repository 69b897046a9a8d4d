/*
 * Keeps a screen-space UI element over a world object each frame. It projects the target position
 * plus offset through the main camera and keeps its own z.
 */
using DG.Tweening;
using UnityEngine;

public class MGStickGUItoWorld : MonoBehaviour
{
    public Transform targetWorldObject;
    public Vector3 offset;

    void Start()
    {
        
    }

    void Update()
    {
        if(targetWorldObject != null)
        {
            var wanted = Camera.main.WorldToScreenPoint(targetWorldObject.position + offset);
            if (this.transform.position.x != wanted.x || this.transform.position.y != wanted.y)
                this.transform.position = new Vector3(wanted.x, wanted.y, transform.position.z);
        }
    }
}
