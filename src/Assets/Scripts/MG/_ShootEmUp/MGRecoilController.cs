/*
 * Gives a unit a recoil kick that settles back. Shots call Recoil to add an offset; LateUpdate
 * applies the total once to the container's local position, then eases it back toward zero on
 * later frames. Awake links every child UbhBaseShot, inactive ones included, that has no
 * controller yet.
 */
using UnityEngine;

public class MGRecoilController : MonoBehaviour
{
    [Tooltip("The dedicated container used for applying recoil knockback.")]
    public Transform recoilContainer;

    [HideInInspector]
    public UbhBaseShot[] allShots;

    [Tooltip("How quickly this unit can recover from recoil.")]
    public float recoilRecoverSpeed = 1f;

    private Vector3 recoilDir = Vector3.zero;

    private void Awake()
    {
        if (recoilContainer == null) recoilContainer = transform;

        allShots = GetComponentsInChildren<UbhBaseShot>(true);
        if (allShots != null)
        {
            foreach (UbhBaseShot shot in allShots)
            {
                if (shot.recoilCtrl == null) shot.recoilCtrl = this;
            }
        }
    }

    private void LateUpdate()
    {
        if (recoilContainer != null)
        {
            if (recoilDir != Vector3.zero)
            {
                // Kicks added in the same frame are summed, applied together, then cleared.
                recoilContainer.localPosition += recoilDir;
                recoilDir = Vector3.zero;
            }
            else if (recoilContainer.localPosition != Vector3.zero)
            {
                // Continue recover until the original stance.
                recoilContainer.localPosition = Vector3.Lerp(recoilContainer.localPosition, Vector3.zero,
                    Time.deltaTime * recoilRecoverSpeed);
            }
        }
    }

    public void Recoil(Vector3 direction)
    {
        recoilDir += direction;
    }
}
