/*
 * Makes a bullet bounce off colliders ahead of it. Each frame it raycasts along its up axis,
 * remembers a matching hit point and the reflected heading, and turns to that heading when it
 * reaches the point or starts moving away from it. A short cooldown after each bounce stops the
 * ray from catching the same surface again, and maxBounces caps the count.
 */
using UnityEngine;

public class MGBouncingBullet : MonoBehaviour
{
    public AudioClip acBounce;
    public ParticleSystem psBounce;
    /// <summary>
    /// 0 means no limit.
    /// </summary>
    public int maxBounces = 0;
    public LayerMask layer;
    float bounceDistance = 0.1f;
    float rayLength = 1;
    float lastDistance = 0;
    float bounceCooldown = 0.1f;
    float curBounceCooldown = -1;
    int curBounces = 0;
    public GameObject ebull;
    Vector2 lastHitPoint;
    Vector2 lastResult;

    /// <summary>
    /// Only colliders with exactly this name count; an empty filter accepts any collider on the
    /// layer.
    /// </summary>
    public string nameFilter = "BoxReflect";

    void OnEnable()
    {
        curBounces = 0;
        // Each enable starts with zero bounces and no pending hit.
        Init();
    }

    void Update()
    {
        if (curBounceCooldown > 0)
        {
            curBounceCooldown -= Time.deltaTime;
        }

        CastRay();
    }

    public void Init()
    {
        // A zero hit point is what CheckBounce treats as no pending hit.
        lastHitPoint = Vector2.zero;
        lastDistance = 0;
        curBounceCooldown = -1;
        lastResult = Vector2.zero;
    }

    public void CastRay()
    {
        if (curBounceCooldown > 0)
        {
            return;
        }

        // The ray is rayLength (1 unit) long, so hits are found just ahead of the bullet.
        var ray = Physics2D.Raycast(transform.position, transform.up, rayLength, layer);
        CheckBounce(ray);
    }

    private void CheckBounce(RaycastHit2D hit)
    {
        if (hit.collider != null)
        {
            if (string.IsNullOrEmpty(nameFilter) || hit.collider.name == nameFilter)
            {
                lastHitPoint = hit.point;
                // The surface normal used is the hit object's right axis, not the ray's hit
                // normal.
                lastResult = Vector2.Reflect(transform.up, hit.transform.right);
            }
        }

        if (lastHitPoint != Vector2.zero)
        {
            var curDistance = (lastHitPoint - (Vector2)transform.position).magnitude;
            // Bounces once within bounceDistance (0.1) of the point, or when the distance grows
            // again, which catches a bullet that passed the point between frames.
            if (curDistance <= bounceDistance || (lastDistance > 0 && lastDistance < curDistance))
            {
                Bounce(lastResult);
            }
            else
            {
                lastDistance = curDistance;
            }
        }
    }

    bool IsOffscreen()
    {
        return
            transform.localPosition.y <= -EBull.limitY ||
            transform.localPosition.y >= EBull.limitY ||
            transform.localPosition.x <= -EBull.limitX ||
            transform.localPosition.x >= EBull.limitX;
    }

    private void Bounce(Vector2 direction)
    {
        // A bullet whose linked ebull object is inactive does not bounce.
        if (ebull != null && !ebull.activeSelf)
        {
            return;
        }

        if (maxBounces > 0 && curBounces >= maxBounces)
        {
            return;
        }

        curBounces += 1;

        // Particles play only while the bullet is inside the ±EBull.limitX/limitY area; the sound
        // plays regardless.
        if (psBounce != null && !IsOffscreen())
        {
            psBounce.Play(true);
        }

        if (acBounce != null)
        {
            SoundManager.instance.PlaySoundFx(acBounce);
        }

        // Keeps the current forward axis and turns the up axis toward the new heading.
        transform.rotation = Quaternion.LookRotation(transform.forward, direction);
        Init();
        // For 0.1 seconds after a bounce, no rays are cast.
        curBounceCooldown = bounceCooldown;
    }
}
