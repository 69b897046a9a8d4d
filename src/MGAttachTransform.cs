/*
 * Copies a target's world position and rotation each LateUpdate, each copy switchable; nothing
 * happens without a target.
 */
using UnityEngine;

public class MGAttachTransform : MonoBehaviour
{
    public Transform target;
    public bool attachPosition = true;
    public bool attachRotation = true;

    /// <summary>
    /// LateUpdate runs after the target's own Update, so this follows its final pose for the frame.
    /// </summary>
    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (attachPosition)
        {
            transform.position = target.position;
        }
        if (attachRotation)
        {
            transform.rotation = target.rotation;
        }
    }
}
