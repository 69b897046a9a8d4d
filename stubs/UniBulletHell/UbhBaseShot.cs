// Stand-in for Uni Bullet Hell's UbhBaseShot, with this game's own additions (homingMult, recoilCtrl, SetSpeedMult).
using UnityEngine;

public class UbhBaseShot : MonoBehaviour
{
    /// <summary>
    /// Fixed here; Uni Bullet Hell reads it from the _AutoReleaseTime field.
    /// </summary>
    const float AutoReleaseTime = 10f;

    public GameObject _BulletPrefab;
    public int _BulletNum = 10;
    public float _BulletSpeed = 2f;
    public float _AccelerationSpeed;
    public float homingMult = 1f;
    [System.NonSerialized]
    public MGRecoilController recoilCtrl;

    protected bool _Shooting;
    float speedMult = 1f;

    protected virtual void Awake() { }

    protected virtual void OnDisable() { _Shooting = false; }

    public virtual void Shot() { }

    public void SetSpeedMult(float mult) { speedMult = mult; }

    protected UbhBullet GetBullet(Vector3 position, Quaternion rotation)
    {
        if (_BulletPrefab == null)
        {
            Debug.LogWarning("Cannot generate a bullet because BulletPrefab is not set.");
            return null;
        }
        return UbhObjectPool.Instance.GetBullet(_BulletPrefab, position, rotation);
    }

    protected void ShotBullet(UbhBullet bullet, float speed, float angle, bool homing = false, Transform homingTarget = null, float homingAngleSpeed = 0f)
    {
        if (bullet == null) return;
        bullet.Shot(speed * speedMult, angle, _AccelerationSpeed * speedMult, homing, homingTarget, homingAngleSpeed);
    }

    protected void AutoReleaseBulletGameObject(GameObject bulletObject)
    {
        if (bulletObject == null) return;
        UbhBullet bullet = bulletObject.GetComponent<UbhBullet>();
        if (bullet != null) bullet.AutoRelease(AutoReleaseTime);
    }

    /// <summary>
    /// Uni Bullet Hell also notifies a shot-finished callback receiver here; this stub does not.
    /// </summary>
    protected void FinishedShot() { _Shooting = false; }
}
