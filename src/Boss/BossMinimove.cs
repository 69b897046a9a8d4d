/*
 * Each frame, rotates the object about its local z axis toward the player. It returns to 0 when
 * keepStraight is set or there is no player. Each step applies a proportional lerp and then a
 * fixed-rate step, so it slows near the target but still reaches it.
 */
using UnityEngine;

public class BossMinimove : MonoBehaviour
{
    public bool keepStraight;
    public float rotSpeed = 2f;
    public float nonLerpDegPerSec = 20f;
    public float speedMult = 1f;

    void Update()
    {
        float target = 0f;
        PlayerController player = PlayerController.Instance;
        if (!keepStraight && player != null)
        {
            Vector3 dir = player.transform.position - transform.position;
            // The angle of the player-to-object vector, minus 90, makes the local down axis face
            // the player.
            target = Mathf.Atan2(-dir.y, -dir.x) * Mathf.Rad2Deg - 90f;
            if (transform.parent != null)
            {
                // Subtracting the parent's z turns the world angle into a local one.
                target -= transform.parent.eulerAngles.z;
            }
        }
        float dt = Time.deltaTime * speedMult;
        float current = transform.localEulerAngles.z;
        // Clamp01 caps the lerp factor at 1; rotSpeed 2 with a 0.6 s frame would otherwise give
        // 1.2 and overshoot.
        float next = Mathf.LerpAngle(current, target, Mathf.Clamp01(rotSpeed * dt));
        next = Mathf.MoveTowardsAngle(next, target, nonLerpDegPerSec * dt);
        Vector3 euler = transform.localEulerAngles;
        euler.z = next;
        transform.localEulerAngles = euler;
    }
}
