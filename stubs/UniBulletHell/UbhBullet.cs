// Stand-in for Uni Bullet Hell's UbhBullet: moves along its angle (0 = up, counter-clockwise) by speed and acceleration,
// turns toward a homing target, and goes back to the pool after its lifetime or when far out of bounds.
using UnityEngine;

public class UbhBullet : MonoBehaviour
{
    const float Bound = 100f;

    bool shooting;
    float speed;
    float accelerationSpeed;
    float angle;
    bool homing;
    Transform homingTarget;
    float homingAngleSpeed;
    float lifeLeft = -1f;

    internal void Shot(float speed, float angle, float accelerationSpeed, bool homing, Transform homingTarget, float homingAngleSpeed)
    {
        this.speed = speed;
        this.angle = angle;
        this.accelerationSpeed = accelerationSpeed;
        this.homing = homing;
        this.homingTarget = homingTarget;
        this.homingAngleSpeed = homingAngleSpeed;
        lifeLeft = -1f;
        transform.rotation = Quaternion.Euler(0f, 0f, angle);
        shooting = true;
    }

    internal void AutoRelease(float seconds) { lifeLeft = seconds; }

    internal void Stop()
    {
        shooting = false;
        lifeLeft = -1f;
        homingTarget = null;
    }

    void OnDisable() { Stop(); }

    void Update()
    {
        if (!shooting) return;
        float dt = UbhTimer.Instance.deltaTime;
        if (homing && homingTarget != null && homingAngleSpeed > 0f)
        {
            float toTarget = UbhUtil.GetAngleFromTwoPosition(transform, homingTarget);
            angle = Mathf.MoveTowardsAngle(angle, toTarget, homingAngleSpeed * dt);
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
        speed += accelerationSpeed * dt;
        transform.position += Quaternion.Euler(0f, 0f, angle) * Vector3.up * (speed * dt);

        if (lifeLeft >= 0f)
        {
            lifeLeft -= dt;
            if (lifeLeft <= 0f)
            {
                UbhObjectPool.Instance.ReleaseBullet(this);
                return;
            }
        }
        Vector3 p = transform.position;
        if (Mathf.Abs(p.x) > Bound || Mathf.Abs(p.y) > Bound) UbhObjectPool.Instance.ReleaseBullet(this);
    }
}
