// Stand-in for Uni Bullet Hell's UbhCircleShot: _BulletNum bullets at once, evenly spread around the full circle.
using UnityEngine;

public class UbhCircleShot : UbhBaseShot
{
    public override void Shot()
    {
        if (_BulletNum <= 0 || _BulletSpeed <= 0f)
        {
            Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed is not set.");
            return;
        }
        if (_Shooting) return;
        _Shooting = true;
        float step = 360f / _BulletNum;
        for (int i = 0; i < _BulletNum; i++)
        {
            UbhBullet bullet = GetBullet(transform.position, transform.rotation);
            if (bullet == null) break;
            ShotBullet(bullet, _BulletSpeed, step * i);
            AutoReleaseBulletGameObject(bullet.gameObject);
        }
        FinishedShot();
    }
}
