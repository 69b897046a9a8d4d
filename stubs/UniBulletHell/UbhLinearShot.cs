// Stand-in for Uni Bullet Hell's UbhLinearShot: _BulletNum bullets one after another along _Angle, _BetweenDelay apart.
using System.Collections;
using UnityEngine;

public class UbhLinearShot : UbhBaseShot
{
    [Range(0f, 360f)]
    public float _Angle = 180f;
    public float _BetweenDelay = 0.1f;

    public override void Shot()
    {
        if (_BulletNum <= 0 || _BulletSpeed <= 0f)
        {
            Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed is not set.");
            return;
        }
        if (_Shooting) return;
        StartCoroutine(ShotCoroutine());
    }

    IEnumerator ShotCoroutine()
    {
        _Shooting = true;
        for (int i = 0; i < _BulletNum; i++)
        {
            if (i > 0 && _BetweenDelay > 0f) yield return UbhTimer.Instance.Wait(_BetweenDelay);
            UbhBullet bullet = GetBullet(transform.position, transform.rotation);
            if (bullet == null) break;
            ShotBullet(bullet, _BulletSpeed, _Angle);
            AutoReleaseBulletGameObject(bullet.gameObject);
        }
        FinishedShot();
    }
}
