/*
 * Destroys its own object in the first LateUpdate after a target that was once set becomes null or
 * destroyed.
 */
using UnityEngine;

public class MGAttachExistance : MonoBehaviour
{
    public GameObject target;
    /// <summary>
    /// Prevents destroying when target was never assigned.
    /// </summary>
    bool hadTarget;

    void LateUpdate()
    {
        if (target != null)
        {
            hadTarget = true;
        }
        else if (hadTarget)
        {
            Destroy(gameObject);
        }
    }
}
